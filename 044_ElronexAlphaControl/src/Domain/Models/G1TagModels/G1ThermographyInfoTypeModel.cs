/*
 * Wraps a thermography info message as a bindable model in which the overlay state alone decides
 * whether the section exists. The message constructor copies overylay and, only when overylay is
 * present, units. Each setter raises a change notification and then recomputes Exists from
 * Overlay, so a Units value without an Overlay leaves the section absent. ToProto builds a fresh
 * message only while the section exists, and it writes units only when the overlay is ENABLED, so
 * Units set under any other overlay state stays in the model but is not sent.
 */
using static ELRONEX.Scba.G1.SystemConfiguration;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{

    public class G1ThermographyInfoTypeModel : ValidationChildModelBase
    {

        #region Private Fields

        private OperationalState? _overlay;
        private TemperatureUnitsType? _units;
        #endregion Private Fields

        #region Properties

        public OperationalState? Overlay
        {
            get { return _overlay; }
            set
            {
                if (_overlay != value)
                {
                    _overlay = value;
                    NotifyOfPropertyChange(() => Overlay);
                    // Exists follows Overlay only, so setting Overlay to null drops the section
                    // even while Units still holds a value.
                    RefreshExists();
                }
            }
        }

        public TemperatureUnitsType? Units
        {
            get { return _units; }
            set
            {
                if (_units != value)
                {
                    _units = value;
                    NotifyOfPropertyChange(() => Units);
                    // Units never changes Exists; this call only keeps the flag in step with the
                    // current Overlay.
                    RefreshExists();
                }
            }
        }
        #endregion Properties

        #region Constructors

        public G1ThermographyInfoTypeModel()
        {
        }

        public G1ThermographyInfoTypeModel(ThermographyInfoType info)
        {
            // Units are read only under a present overylay, so a message carrying units but no
            // overylay yields both properties null.
            if (info.HasOverylay)
            {
                Overlay = info.overylay;
                if (info.HasUnits)
                {
                    Units = info.units;
                }
                else
                {
                    Units = null;
                }
            }
            else
            {
                Overlay = null;
                Units = null;
            }
        }
        #endregion Constructors

        #region Private Methods

        private void RefreshExists()
        {
            Exists = Overlay != null;
        }

        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// Re-raises both properties so bindings refresh whenever the section is switched on or
        /// off.
        /// </summary>
        protected override void OnExistsChanged()
        {
            NotifyOfPropertyChange(() => Overlay);
            NotifyOfPropertyChange(() => Units);
        }
        #endregion Protected Methods

        #region Public Methods

        public ThermographyInfoType ToProto()
        {
            if (Exists && Overlay != null)
            {
                var tiType = new ThermographyInfoType { overylay = Overlay.Value };
                // For any overlay state other than ENABLED the message carries overylay alone and
                // Units is dropped.
                if (Overlay == OperationalState.ENABLED)
                {
                    if (Units != null)
                    {
                        tiType.units = Units.Value;
                    }
                }

                return tiType;
            }
            // A null result means no thermography message for this section.
            return null;
        }
        #endregion Public Methods
    }
}
