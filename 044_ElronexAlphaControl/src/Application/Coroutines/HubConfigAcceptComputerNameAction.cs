namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// The user's answer in the dialog that asks when the hub takes its new computer name.
    /// </summary>
    public enum HubConfigAcceptComputerNameAction
    {
        Now,
        Later,
        Cancel
    }
}
