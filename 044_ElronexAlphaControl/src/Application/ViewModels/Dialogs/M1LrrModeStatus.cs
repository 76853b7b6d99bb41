/*
 * Status row for the LRR protocol update step. It shows a passed or an in-progress text, and empty
 * text for any other status; the percentage and notifications come from TaskStatus.
 */
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	public class M1LrrModeStatus : TaskStatus
	{
		public override string StatusText
		{
			get
			{
				switch (_status)
				{
					case OperationStatus.Passed:
						return Resources.M1LrrModeStatusPassed;
					case OperationStatus.InProgress:
						return Resources.M1LrrModeStatusInProgress;
					default:
						return string.Empty;
				}
			}
		}

		public override string Name => Resources.UpdateLrrProtocol;
	}
}
