/*
 * Contract for settings shared across the service, including an identifier that is read-only.
 */
namespace Elronex.AlphaService.Contracts
{
    public interface ICommonSettings
    {
        string UniqueSystemId { get; }
        bool SkipFtdiCheck { get; set; }
    }
}
