namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// Connection state of this machine on the Alpha Personal Network, shown in the telemetry shell.
    /// </summary>
    public interface INetworkingInfoViewModel : IViewModelBase
    {
        bool IsConnected { get; }

        string ToolTip { get; }
    }
}
