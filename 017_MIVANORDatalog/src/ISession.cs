/*
 * Defines the smallest session contract: an unsigned numeric session id.
 */
namespace MIVANOR.Datalog
{
    public interface ISession
    {
        uint SessionId { get; }
    }
}
