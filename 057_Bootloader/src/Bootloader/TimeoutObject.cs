/*
 * Empty marker that the checks treat as a timeout and count against retries.
 */
namespace Bootloader
{
    internal class TimeoutObject
    {
    }
}
