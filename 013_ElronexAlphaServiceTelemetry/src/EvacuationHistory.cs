/*
 * Keeps four optional timestamps for one evacuation record and maps them to and from the
 * TelemetryStateIcmEvacuationHistory message. Every getter reads its backing field inside ReadLock
 * from the synchronized base class. Every setter passes the field by reference to the base's
 * SetPropertyIfChanged, together with an expression naming the property and the new value.
 * ToProtoBuf builds the message inside one read lock, and FromProtoBuf applies a message through
 * the setters inside one write lock, so each handles all four values in a single locked step.
 */
using Elronex.AlphaService.Messages.Helper;

namespace Elronex.AlphaService.Telemetry
{
    public class EvacuationHistory : Elronex.AlphaService.Telemetry.Helper.SynchonizedNotifyPropertyChangedBase, global::Elronex.AlphaService.Telemetry.IEvacuationHistory, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// These fields are read only under ReadLock by their getters and written only through
        /// SetPropertyIfChanged by their setters; nothing else in the class touches them.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _requestedAt;
        private global::System.Nullable<global::System.DateTime> _receivedAt;
        private global::System.Nullable<global::System.DateTime> _confirmedAt;
        private global::System.Nullable<global::System.DateTime> _resetAt;

        public global::System.Nullable<global::System.DateTime> RequestedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return this._requestedAt;
                }
            }
            set
            {
                // The expression tree identifies RequestedAt to the base class, and the field goes
                // by ref so the assignment itself happens inside SetPropertyIfChanged rather than
                // here.
                this.SetPropertyIfChanged<global::System.Nullable<global::System.DateTime>, global::System.Nullable<global::System.DateTime>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => this.RequestedAt), ref this._requestedAt, value);
            }
        }

        public global::System.Nullable<global::System.DateTime> ReceivedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return this._receivedAt;
                }
            }
            set
            {
                this.SetPropertyIfChanged<global::System.Nullable<global::System.DateTime>, global::System.Nullable<global::System.DateTime>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => this.ReceivedAt), ref this._receivedAt, value);
            }
        }

        public global::System.Nullable<global::System.DateTime> ConfirmedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return this._confirmedAt;
                }
            }
            set
            {
                this.SetPropertyIfChanged<global::System.Nullable<global::System.DateTime>, global::System.Nullable<global::System.DateTime>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => this.ConfirmedAt), ref this._confirmedAt, value);
            }
        }

        public global::System.Nullable<global::System.DateTime> ResetAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return this._resetAt;
                }
            }
            set
            {
                this.SetPropertyIfChanged<global::System.Nullable<global::System.DateTime>, global::System.Nullable<global::System.DateTime>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => this.ResetAt), ref this._resetAt, value);
            }
        }

        public virtual global::Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmEvacuationHistory ToProtoBuf()
        {
            // Each property getter used below takes ReadLock again while this outer read lock is
            // still held.
            using (ReadLock.Acquire())
            {
                return new global::Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmEvacuationHistory
                {
                    // How a null timestamp is encoded is left to the ToProtoBuf extension from
                    // Messages.Helper; ToNullableDateTime in FromProtoBuf is the matching
                    // conversion back.
                    requested_at = this.RequestedAt.ToProtoBuf(),
                    received_at = this.ReceivedAt.ToProtoBuf(),
                    confirmed_at = this.ConfirmedAt.ToProtoBuf(),
                    reset_at = this.ResetAt.ToProtoBuf()
                };
            }
        }

        public virtual void FromProtoBuf(global::Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmEvacuationHistory protoBuf)
        {
            // A null protoBuf throws NullReferenceException at the first field access, before any
            // property is assigned.
            using (WriteLock.Acquire())
            {
                // Assigning through the properties rather than the fields sends each of the four
                // values through SetPropertyIfChanged, in this order.
                this.RequestedAt = protoBuf.requested_at.ToNullableDateTime();
                this.ReceivedAt = protoBuf.received_at.ToNullableDateTime();
                this.ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
                this.ResetAt = protoBuf.reset_at.ToNullableDateTime();
            }
        }
    }
}
