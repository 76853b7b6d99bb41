/*
 * Declares the node identity, name and timestamp every cloud command carries.
 */
namespace Elronex.AlphaService.Telemetry.Messages.Interfaces
{
    public interface ICloudCommand
    {
        byte[] node_id { get; set; }

        string node_name { get; set; }

        long timestamp { get; set;}
    }
}
