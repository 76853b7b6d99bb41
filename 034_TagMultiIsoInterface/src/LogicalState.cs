// ReSharper disable InconsistentNaming
namespace Tag.MultiIsoInterface
{
    /// <summary>
    /// The values 0 and 1 are explicit, so a state can be cast to or from a bit.
    /// </summary>
    public enum LogicalState
    {
        Low = 0,
        High = 1
    }
}
