/*
 * Represents the elapsed global par timer alarm. Its constructor sets no notification and its
 * properties use none: message and item name are fixed resource strings, severity is always Alarm,
 * and Id and CreatedAt are default values, identical for every instance.
 */
using System;
using Elronex.AlphaControl.Domain.Utility;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using ITelemetryService = Elronex.A2.Core.Telemetry.ITelemetryService;

namespace Elronex.AlphaControl.Domain.Models
{
    public class TelemetryNotificationModelGlobalParTimer : TelemetryNotificationBase
    {
        public TelemetryNotificationModelGlobalParTimer(ITelemetryService telemetryService, IIoC ioC) : base(telemetryService, ioC)
        {
        }
        public event EventHandler Confirmed;
        public override Guid Id => new Guid();
        public override DateTime CreatedAt => new DateTime();
        public override string Message => Resources.TelemetryAlarmParTimerElapsed;
        public override string ItemName => Resources.TelemetryParTimerNameGlobal;

        public override string Details => null;

        public override string AdditionalDetails => null;

        public override string Sound => null;
        public override Severity Severity => Severity.Alarm;
        /// <summary>
        /// Runs the base confirmation first, then raises Confirmed so subscribers see its result.
        /// </summary>
        public override void Confirm()
        {
            base.Confirm();

            Confirmed?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// A fixed alarm setting id, the same for every instance.
        /// </summary>
        protected override Guid GetDatabaseAlarmSettingId()
        {
            return new Guid("00000000-0000-0000-0000-000000000009");
        }
    }
}
