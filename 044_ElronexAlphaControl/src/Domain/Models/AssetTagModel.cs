/*
 * Copies an asset tag record into readonly fields at construction and converts the numeric fields
 * to text or a date on every property read. Site and component codes go through the nested enums,
 * whose Description attributes supply the display text via EnumHelper. The build time is read as a
 * Windows file time.
 */
using System;
using System.ComponentModel;

namespace Elronex.AlphaControl.Domain.Models
{
    /// <summary>
    /// Read-only view over a ELRONEX.AssetTagInfo, turning its numeric codes into display text.
    /// </summary>
    public class AssetTagModel : ValidationWithChildrenModelBase, IAssetTagModel
    {
        private readonly int _productionSite;
        private readonly int _shiftNumber;
        private readonly long _buildDateAndTime;
        private readonly string _partNumber;
        private readonly string _serialNumber;
        private readonly string _salesOrderNumber;
        private readonly int _componentTypeId;

        public string ProductionSite
        {
            get { return ProductionSiteConverter(_productionSite); }
        }

        public string ShiftNumber
        {
            get { return ShiftNumberCoverter(_shiftNumber); }
        }

        public DateTime BuildDate
        {
            get { return DateConverter(_buildDateAndTime); }
        }

        public string PartNumber
        {
            get { return _partNumber; }
        }

        public string SerialNumber
        {
            // Upper-cased with invariant rules on each read; a null serial makes this getter
            // throw.
            get { return _serialNumber.ToUpperInvariant(); }
        }

        public string SalesOrderNumber
        {
            get { return _salesOrderNumber; }
        }

        public string ComponentType
        {
            get { return CompnentTypeConverter(_componentTypeId); }
        }

        public AssetTagModel(ELRONEX.AssetTagInfo tagInfo)
        {
            // Values are taken once, so later changes to tagInfo do not reach this model.
            _productionSite = tagInfo.productionSite;
            _shiftNumber = tagInfo.shiftNumber;
            _buildDateAndTime = tagInfo.buildDateAndTime;
            _partNumber = tagInfo.partNumber;
            _serialNumber = tagInfo.serialNumber;
            _salesOrderNumber = tagInfo.salesOrderNumber;
            _componentTypeId = tagInfo.componentTypeId;
        }

        private static DateTime DateConverter(long ticks)
        {
            // Reads the value as a Windows file time and converts it to local time; a negative
            // value makes FromFileTime throw ArgumentOutOfRangeException.
            return DateTime.FromFileTime(ticks);
        }

        private static string ProductionSiteConverter(int prodSite)
        {
            // Only the low byte of the code is kept in an unchecked context; for example, 257
            // becomes 1 and shows "Berlin". Any code whose low byte is above 3 has no member.
            var site = (PlantLocations)(byte)prodSite;

            return EnumHelper<PlantLocations>.GetDescriptionValue(site);
        }

        private static string CompnentTypeConverter(int componentId)
        {
            ComponentTypes type = (ComponentTypes)componentId;

            return EnumHelper<ComponentTypes>.GetDescriptionValue(type);
        }

        private static string ShiftNumberCoverter(int shiftNumber)
        {
            // Plain decimal text of the shift number; for example, 2 gives "2".
            return shiftNumber.ToString() ?? "";
        }

        internal static class EnumHelper<T>
        {
            public static string GetDescriptionValue(T value)
            {
                // GetField returns null for a value that is not a defined member, such as site 4
                // or component 0, which gives empty text.
                var field = value.GetType().GetField(value.ToString());
                if (field == null)
                {
                    return string.Empty;
                }

                object[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

                if (attributes == null)
                {
                    return string.Empty;
                }

                // A field with no Description attribute falls back to its member name. Every
                // member of the two enums below carries one, so their Description text is what
                // callers see.
                if (attributes.Length == 0)
                {
                    return value.ToString();
                }

                return ((DescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// Stored as byte to match the cast in ProductionSiteConverter; codes 0 to 3 are defined.
        /// </summary>
        internal enum PlantLocations : byte
        {

            [Description("SMUR")]
            SMUR = 0,

            [Description("Berlin")]
            Berlin = 1,

            [Description("Other")]
            Other = 2,

            [Description("Unknown")]
            Unknown = 3
        };

        /// <summary>
        /// Codes start at 1, so component 0 has no member.
        /// </summary>
        internal enum ComponentTypes : int
        {

            [Description("Backplate Assembly")]
            BackplateAssemby = 1,

            [Description("Cylinder Assembly")]
            CylinderAssembly = 2,

            [Description("Facepiece - Part Number")]
            FacePiecePN = 3,

            [Description("Facepiece - ATO Number")]
            FacePieceATO = 4,

            [Description("Control Module")]
            ControlModule = 5,

            [Description("Power Module")]
            PowerModule = 6,

            [Description("Regulator Module")]
            RegulatorModule = 7,

            [Description("Lunar")]
            Lunar = 8

        };
    }
}
