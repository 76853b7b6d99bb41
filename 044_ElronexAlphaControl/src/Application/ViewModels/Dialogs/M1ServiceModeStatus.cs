/*
 * Status row for the wait on service mode. It shows a passed or an in-progress text, and empty
 * text for any other status; the text is bold only while in progress. The percentage and
 * notifications come from TaskStatus.
 */
using System.Windows;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	public class M1ServiceModeStatus : TaskStatus
	{
		public override string StatusText
		{
			get
			{
				switch (_status)
				{
					case OperationStatus.Passed:
						return Resources.M1ServiceModeStatusPassed;
					case OperationStatus.InProgress:
						return Resources.M1ServiceModeStatusInProgress;
					default:
						return string.Empty;
				}
			}
		}

		public override FontWeight StatusFontWeight
		{
			get
			{
				return _status == OperationStatus.InProgress ? FontWeights.Bold : FontWeights.Normal;
			}
		}

		public override string Name => Resources.M1ServiceMode;
	}
}
