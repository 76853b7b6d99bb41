/*
 * Records five optional timestamps for a ParCheck history and converts them to and from the
 * TelemetryStateIcmParCheckHistory message. The class has the same shape as EvacuationHistory,
 * with ClearedAt and NoResponseAt in place of ResetAt. Getters read their field under ReadLock,
 * and setters delegate to the base's SetPropertyIfChanged with the field by ref. ToProtoBuf reads
 * all five inside one ReadLock scope, and FromProtoBuf writes all five through the setters inside
 * one WriteLock scope, so a whole message is handled in one locked step either way.
 */
using Elronex.AlphaService.Messages.Helper;

namespace Elronex.AlphaService.Telemetry
{
    public class ParCheckHistory : Elronex.AlphaService.Telemetry.Helper.SynchonizedNotifyPropertyChangedBase, global::Elronex.AlphaService.Telemetry.IParCheckHistory, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Each field backs exactly one property below and is changed only by ref inside
        /// SetPropertyIfChanged, never assigned directly in this class.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _requestedAt;
        private global::System.Nullable<global::System.DateTime> _receivedAt;
        private global::System.Nullable<global::System.DateTime> _confirmedAt;
        private global::System.Nullable<global::System.DateTime> _clearedAt;
        private global::System.Nullable<global::System.DateTime> _noResponseAt;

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
                // Both type arguments are the nullable DateTime, and the lambda is cast explicitly
                // to an expression tree so the base receives the property, not its current value.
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

        public global::System.Nullable<global::System.DateTime> ClearedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return this._clearedAt;
                }
            }
            set
            {
                this.SetPropertyIfChanged<global::System.Nullable<global::System.DateTime>, global::System.Nullable<global::System.DateTime>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => this.ClearedAt), ref this._clearedAt, value);
            }
        }

        public global::System.Nullable<global::System.DateTime> NoResponseAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return this._noResponseAt;
                }
            }
            set
            {
                this.SetPropertyIfChanged<global::System.Nullable<global::System.DateTime>, global::System.Nullable<global::System.DateTime>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => this.NoResponseAt), ref this._noResponseAt, value);
            }
        }

        public virtual global::Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmParCheckHistory ToProtoBuf()
        {
            // The five reads happen inside one ReadLock scope, matching FromProtoBuf, which does
            // its five writes inside one WriteLock scope; the getters below take ReadLock again
            // while it is held.
            using (ReadLock.Acquire())
            {
                return new global::Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmParCheckHistory
                {
                    // Properties map one to one onto the message's snake_case fields, so a new
                    // timestamp must be added both here and in FromProtoBuf to survive a round
                    // trip.
                    requested_at = this.RequestedAt.ToProtoBuf(),
                    received_at = this.ReceivedAt.ToProtoBuf(),
                    confirmed_at = this.ConfirmedAt.ToProtoBuf(),
                    cleared_at = this.ClearedAt.ToProtoBuf(),
                    no_response_at = this.NoResponseAt.ToProtoBuf()
                };
            }
        }

        public virtual void FromProtoBuf(global::Elronex.AlphaService.Telemetry.Messages.TelemetryStateIcmParCheckHistory protoBuf)
        {
            // A null protoBuf throws NullReferenceException on the first field read, before any
            // property changes.
            using (WriteLock.Acquire())
            {
                this.RequestedAt = protoBuf.requested_at.ToNullableDateTime();
                this.ReceivedAt = protoBuf.received_at.ToNullableDateTime();
                this.ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
                this.ClearedAt = protoBuf.cleared_at.ToNullableDateTime();
                // Values are applied in order; if a ToNullableDateTime call throws, assignments
                // already made in this method stay in place and are not undone.
                this.NoResponseAt = protoBuf.no_response_at.ToNullableDateTime();
            }
        }
    }
}
