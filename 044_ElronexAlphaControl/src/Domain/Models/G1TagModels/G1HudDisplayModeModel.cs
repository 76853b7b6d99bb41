/*
 * Edits an optional HUD display mode and converts it into a HudDisplayMode message, with Exists
 * following whether a mode is chosen. It also carries a fixed list of mode value names, given at
 * construction and exposed as FilterOut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1HudDisplayModeModel : ValidationChildModelBase
    {
        private SystemConfiguration.HudDisplayModeType? mDisplayMode;
        private readonly IEnumerable<object> mFilterOut;

        public SystemConfiguration.HudDisplayModeType? DisplayMode
        {
            get { return mDisplayMode; }
            set
            {
                if (mDisplayMode != value)
                {
                    mDisplayMode = value;
                    NotifyOfPropertyChange("DisplayMode");
                    Exists = mDisplayMode.HasValue;
                }
            }
        }

        public IEnumerable<object> FilterOut { get { return mFilterOut; } }

        public G1HudDisplayModeModel(IEnumerable<SystemConfiguration.HudDisplayModeType> toFilter)
        {
            // Stores the names rather than the enum values, and ToArray evaluates the query once,
            // so later changes to the source sequence are not seen.
            mFilterOut = (from t in toFilter select Enum.GetName(t.GetType(), t)).ToArray();
        }

        public G1HudDisplayModeModel(SystemConfiguration.HudDisplayMode mode, IEnumerable<SystemConfiguration.HudDisplayModeType> toFilter)
            : this(toFilter)
        {
            DisplayMode = mode.mode;
        }
           

        public SystemConfiguration.HudDisplayMode ToProto()
        {
            // Exists can be set apart from DisplayMode, so both are checked before Value is read.
            if (!Exists || !DisplayMode.HasValue)
                return null;

            return new SystemConfiguration.HudDisplayMode
            {
                mode = DisplayMode.Value
            };
        }
    }
}
