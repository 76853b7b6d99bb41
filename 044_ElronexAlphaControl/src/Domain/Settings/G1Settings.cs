/*
 * Stores a default data log cylinder size as a string setting and exposes it as a nullable Guid.
 */
using System;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Domain.Settings
{
    public class G1Settings
    {
        [Setting(DefaultValue = "")]
        public string DefaultDataLogCylinderSize { get; set; }

        public Guid? DefaultDataLogCylinderSizeAsGuid
        {
            get
            {
                // Empty or unparsable text reads back as null.
                if (Guid.TryParse(DefaultDataLogCylinderSize, out Guid result))
                {
                    return result;
                }
                return null;
            }
            set
            {
                // Writing null stores an empty string, which reads back as null.
                DefaultDataLogCylinderSize = value?.ToString() ?? string.Empty;
            }
        }
    }
}
