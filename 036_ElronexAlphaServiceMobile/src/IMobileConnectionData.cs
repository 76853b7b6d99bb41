/*
 * Connection details of one mobile client; Invalidate asks the implementation to refresh them.
 */
namespace Elronex.AlphaService.Mobile
{
    public interface IMobileConnectionData
    {
        string ClientId { get; }
        string ConnectionString { get; }
        bool IsRegistered { get; }

        void Invalidate();
    }
}
