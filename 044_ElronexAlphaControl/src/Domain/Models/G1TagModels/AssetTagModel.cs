using System;
using System.ComponentModel;
using protoELRONEX = ELRONEX;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels {
    /// <summary>
    /// Data on production of the component
    /// </summary>
    public class AssetTagModel : ValidationWithChildrenModelBase {
        private readonly int _productionSite;
        private readonly int _shiftNumber;
        private readonly long _buildDateAndTime;
        private readonly string _partNumber;
        private readonly string _serialNumber;
        private readonly string _salesOrderNumber;
        private readonly int _componentTypeId;

        /// <summary>
        /// Production site converted from int to string
        /// </summary>
        public string ProductionSite {
            get { return ProductionSiteConverter(_productionSite); }
        }
        /// <summary>
        /// Shift number convert from int to string
        /// </summary>
        public string ShiftNumber {
            get { return ShiftNumberCoverter(_shiftNumber); }
        }
        /// <summary>
        /// BuildDateAndTime field converted from long (as file time) to DateTime
        /// </summary>
        public DateTime BuildDate {
            get { return DateConverter(_buildDateAndTime); }
        }
        /// <summary>
        /// Part number field
        /// </summary>
        public string PartNumber {
            get { return _partNumber; }
        }
        /// <summary>
        /// Serial number field
        /// </summary>
        public string SerialNumber {
            // The invariant culture keeps the uppercase serial the same whatever the display
            // culture is.
            get { return _serialNumber.ToUpperInvariant(); }
        }
        /// <summary>
        /// Sales order number field
        /// </summary>
        public string SalesOrderNumber {
            get { return _salesOrderNumber; }
        }
        /// <summary>
        /// Component type convert from int
        /// </summary>
        public string ComponentType {
            get { return CompnentTypeConverter(_componentTypeId); }
        }

        /// <summary>
        /// Create model from generated tags
        /// </summary>
        /// <param name="tagInfo"></param>
        public AssetTagModel(protoELRONEX.AssetTagInfo tagInfo) {
            // Fields are copied once here, so later changes to tagInfo do not reach this model.
            _productionSite = tagInfo.productionSite;
            _shiftNumber = tagInfo.shiftNumber;
            _buildDateAndTime = tagInfo.buildDateAndTime;
            _partNumber = tagInfo.partNumber;
            _serialNumber = tagInfo.serialNumber;
            _salesOrderNumber = tagInfo.salesOrderNumber;
            _componentTypeId = tagInfo.componentTypeId;
        }

        /// <summary>
        /// Get the Description string value from enum
        /// </summary>
        /// <typeparam name="T">enum template</typeparam>
        internal static class EnumHelper<T> {
            public static string GetDescriptionValue(T value) {
                // Converting a value that has no matching member gives a numeric name, so GetField
                // returns null.
                var fieldInfo = value.GetType().GetField(value.ToString());
                var attributes = fieldInfo == null ? null : fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
                // An undefined value gives an empty string. A member without a Description gives
                // its name. Otherwise the Description text is used.
                if (attributes == null) {
                    return string.Empty;
                } else if (attributes.Length.Equals(0)) {
                    return value.ToString();
                } else {
                    return attributes[0].Description;
                }
            }
        }

        /// <summary>
        /// Numbering starts at 1 to match the tag's component ids, so an id of 0 or above 7
        /// displays as an empty string.
        /// </summary>
        internal enum ComponentTypes {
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
            RegulatorModule = 7
        };

        /// <summary>
        /// Members are numbered implicitly from 0 (SMUR=0 to Unknown=3). Reordering or inserting
        /// members changes which site a stored id shows.
        /// </summary>
        internal enum PlantLocations : byte {
            [Description("SMUR")]
            SMUR,
            [Description("Berlin")]
            Berlin,
            [Description("Other")]
            Other,
            [Description("Unknown")]
            Unknown
        };

        /// <summary>
        /// Convert serialized file time to DateTime
        /// </summary>
        private static DateTime DateConverter(long ticks) {
            // The result is in local time. Negative values or values past DateTime's range throw
            // ArgumentOutOfRangeException.
            return DateTime.FromFileTime(ticks);
        }

        /// <summary>
        /// Enum must directly map to the integer values in the AssetTag message.
        /// </summary>
        private static string ProductionSiteConverter(int prodSite) {
            // The byte cast keeps only the low 8 bits, so 258 becomes 2 and shows "Other". Values
            // that land outside 0 to 3 show as an empty string.
            return EnumHelper<PlantLocations>.GetDescriptionValue((PlantLocations)(byte)prodSite);
        }

        /// <summary>
        /// Component type id converted to its description
        /// </summary>
        private static string CompnentTypeConverter(int componentId) {

            return EnumHelper<AssetTagModel.ComponentTypes>.GetDescriptionValue((AssetTagModel.ComponentTypes)componentId);
        }
        /// <summary>
        /// Shift number convert. Passes the int on as a string.
        /// </summary>
        private static string ShiftNumberCoverter(int shiftNumber) {
            // No range check is done, so 0 or negative shifts are shown exactly as stored.
            return "" + shiftNumber;
        }
    }
}
