using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.AlphaService.Telemetry.Helper;
using ProtoBuf;
using Elronex.AlphaService.Telemetry.Services;
using Elronex.Library.Extensions;
using Elronex.Library.Geolocation;
using Elronex.Library.Maths;
using Elronex.AlphaService.Telemetry.Services.GeoLocation;


namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
    /// <summary>
    /// Generic interface for all physical ICMs whether devices or Smartphones
    /// </summary>
    public abstract class PhysicalIcm : Icm, IPhysicalIcm, IDeviceWithTeam
    {
        #region IIcm implementation

        #region IncidentStatus
        /// <summary>
        /// The setter goes through SetIncidentState, so assignments follow the base class rules
        /// instead of writing the field directly.
        /// </summary>
        public new IcmIncidentState IncidentState { get { return base.IncidentState; } set { this.SetIncidentState(value); } }
        #endregion

        #region Retrievedby

        public IcmSetIncidentState IncidentStateSetBy { get; set; }

        public bool IsManualSet()
        {
            return this.IncidentStateSetBy == IcmSetIncidentState.ManualReached ||
                   this.IncidentStateSetBy == IcmSetIncidentState.ManualRetreat;
        }

        public bool IsPhysicalSet()
        {
            return this.IncidentStateSetBy == IcmSetIncidentState.PhysicalReached ||
                   this.IncidentStateSetBy == IcmSetIncidentState.PhysicalRetreat;
        }

        #endregion

        /// <summary>
        /// Returns whether the telemetric incident state can be changed or not.
        /// For example. For alpha scout only the owner can change the incident state
        /// </summary>
        public virtual bool CanChangeTelemetricIncidentStatus()
        {
            // The base class always denies the change, so a subclass must override the deny check
            // before the incident state switch below has any effect.
            if (DenyChangeTelemetricIncidentStatus())
            {
                return false;
            }
            switch (this.IncidentState)
            {
                // Only the retreat and was-on-location states permit a telemetric change; every
                // other state, including unknown ones, returns false.
                case IcmIncidentState.Available: // idle --> no idle state for AC
                case IcmIncidentState.OnLocation: // at incident and not reached by gps --> No Data
                    return false;
                case IcmIncidentState.OnWayBack: // left incident and started way back --> is retreating
                case IcmIncidentState.WasOnLocation: // back at incident site and stopped --> reached
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns whether the telemetric incident state can be changed or not in this state
        /// </summary>
        public virtual bool DenyChangeTelemetricIncidentStatus()
        {
            return true;
        }

        /// <summary>
        /// Triggered when manual incident status was changed
        /// </summary>
        protected override void ManualChangedIncidentState(IcmIncidentState newIncidentState)
        {
            // Only the reached and retreat transitions record who set them; manual changes to any
            // other state leave IncidentStateSetBy unchanged.
            if (newIncidentState == IcmIncidentState.OnLocation)
            {
                this.IncidentStateSetBy = IcmSetIncidentState.ManualReached;
            }
            else if (newIncidentState == IcmIncidentState.OnWayBack)
            {
                this.IncidentStateSetBy = IcmSetIncidentState.ManualRetreat;
            }
        }

        protected override void LogSetIncidentState()
        {
            // do nothing
        }

        protected override bool SupportSetIncidentState()
        {
            return false;
        }

        #endregion
    }
}
