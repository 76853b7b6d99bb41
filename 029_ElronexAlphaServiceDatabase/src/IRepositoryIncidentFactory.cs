/*
 * Creates Incident repositories configured for read-only use, change auto-detection and reuse.
 */
namespace Elronex.AlphaService.Database {
    public interface IRepositoryIncidentFactory {

        IRepositoryIncident Create(bool readOnly, bool autoDetectChanges, bool reuseRepositories);
    }
}
