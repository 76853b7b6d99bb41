/*
 * Base for a named status row with a simulated percentage. Setting Status raises a change
 * notification for every derived property. The percentage advances on reads of PercentDone and on
 * IncPercents, and stays at or below 98 until the status becomes Passed.
 */
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	public abstract class TaskStatus : PropertyChangedBase
	{
		private const int timeOutPercent = 98;
		private int _percent;

		public abstract string StatusText { get; }

		public abstract string Name { get; }

		/// <summary>
		/// Each read while InProgress advances the value: by 3 below 50, by 2 below 80, then by 1
		/// up to 98. For example, a read at 48 gives 51, a read at 79 gives 81, and a read at 98
		/// stays at 98. Passed gives 100, and any other status resets the value to 0.
		/// </summary>
		public int PercentDone
		{
			get
			{
				switch (_status)
				{
					case OperationStatus.Passed:
						_percent = 100;
						break;

					case OperationStatus.InProgress:
						if (_percent < 50)
						{
							_percent = _percent + 3;
						}
						else if (_percent < 80)
						{
							_percent = _percent + 2;
						}
						else
						{
							AddPercent();
						}
						break;

					default:
						_percent = 0;
						break;
				}
				return _percent;
			}
		}

		private void AddPercent()
		{
			_percent = _percent + 1;
			if (_percent > timeOutPercent)
			{
				_percent = _percent - 1;
			}
		}

		/// <summary>
		/// An in-progress value never passes 98 and Passed sets 100, so in practice this is true
		/// only while the bar sits at the 98 cap.
		/// </summary>
		public bool IsTimeout => _percent >= timeOutPercent && _percent < 100;

		protected OperationStatus _status;

		public OperationStatus Status
		{
			get { return _status; }
			set
			{
				_status = value;
				NotifyAll();
			}
		}

		private void NotifyAll()
		{
			NotifyOfPropertyChange(() => Status);
			NotifyOfPropertyChange(() => StatusText);
			NotifyOfPropertyChange(() => StatusFontWeight);
			NotifyOfPropertyChange(() => PercentDone);
			NotifyOfPropertyChange(() => IsTimeout);
		}

		public virtual FontWeight StatusFontWeight
		{
			get { return FontWeights.Normal; }
		}

		public void ResetPercent()
		{
			_percent = 0;
		}

		/// <summary>
		/// Applies only the 1-point step, only while in progress, and then notifies every property.
		/// </summary>
		public void IncPercents()
		{
			if (_status == OperationStatus.InProgress)
			{
				AddPercent();
				NotifyAll();
			}

		}
	}
}
