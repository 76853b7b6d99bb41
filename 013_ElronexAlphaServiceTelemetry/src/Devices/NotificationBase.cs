namespace Elronex.AlphaService.Telemetry.Devices
{
	using System;
	using System.Linq.Expressions;
	using Elronex.AlphaService.Telemetry.Helper;

	public abstract class NotificationBase : SynchonizedNotifyPropertyChangedBase, INotification
	{
		#region Fields
		// Properties
		protected Guid _id;
		protected Severity _severity;
		protected DateTime _createdAt;
		/// <summary>
		/// Null means not confirmed; setting it back to null puts the notification back in the
		/// unconfirmed state.
		/// </summary>
		protected DateTime? _confirmedAt;
		protected INotificationConfirmer _confirmedBy;
		// Link indicator
		private bool _isLocal;
		#endregion Fields

		#region INotification

		public Guid Id
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _id;
				}
			}
			set
			{
				SetPropertyIfChanged(() => Id, ref _id, value);
			}
		}

		public Severity Severity
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _severity;
				}
			}
			set
			{
				SetPropertyIfChanged(() => Severity, ref _severity, value);
			}
		}

		public DateTime CreatedAt
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _createdAt;
				}
			}
			set
			{
				SetPropertyIfChanged(() => CreatedAt, ref _createdAt, value);
			}
		}

		/// <summary>
		/// ConfirmedAt default is null. Set to null to resume operation.
		/// </summary>
		public DateTime? ConfirmedAt
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _confirmedAt;
				}
			}
			set
			{
				SetPropertyIfChanged(() => ConfirmedAt, ref _confirmedAt, value);
			}
		}

		/// <summary>
		/// ConfirmedBy default is null. Set to null to resume operation.
		/// </summary>
		public INotificationConfirmer ConfirmedBy
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _confirmedBy;
				}
			}
			set
			{
				SetPropertyIfChanged(() => ConfirmedBy, ref _confirmedBy, value);
			}
		}

		/// <summary>
		/// Indicates if a notification is local or from the hub.
		/// </summary>
		public bool IsLocal
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _isLocal;
				}
			}
			set
			{
				// Written under the lock but without a change event, unlike the other properties,
				// so listeners are not told.
				using (WriteLock.Acquire())
				{
					_isLocal = value;
				}
			}
		}
		#endregion INotification
	}
}
