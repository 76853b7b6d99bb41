/*
 * Edits the Bluetooth name of a configuration, validates it against printable-ASCII naming rules,
 * and writes it into a new SystemConfiguration message. Both constructors install the validation
 * callback before any name is assigned, then start from an empty name or from the name carried in
 * an existing configuration.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1RenameModel : ValidationWithChildrenModelBase, IModelView
    {
        public static G1RenameModel NewModel
        {
            get { return new G1RenameModel(); }
        }

        public Guid ID { get; set; }

        private string _bluetoothName;

        public string BluetoothName
        {
            get { return _bluetoothName; }
            set
            {
                if (_bluetoothName != value)
                {
                    _bluetoothName = value;
                    NotifyOfPropertyChange(() => BluetoothName);
                }
            }
        }

        public G1RenameModel()
        {
            SetValidation();

            BluetoothName = string.Empty;
        }

        public G1RenameModel(SystemConfiguration config)
        {
            // This constructor does not chain to the parameterless one, so it repeats the
            // SetValidation call itself.
            SetValidation();

            LoadFromProto(config);
        }

        private void SetValidation()
        {
            Validation = this.WithValidations()
                .ValidateWithCallback(() => BluetoothName, ValidateBluetoothName);
        }

        private string ValidateBluetoothName(string bluetoothName)
        {
            // Returning an empty string marks the name as valid; the resource text is the error
            // shown otherwise.
            if (IsInValidBluetoothName(bluetoothName))
                return Resources.BluetoothNameError;
            else
                return "";
        }

        /// <summary>
        /// Examples: "Fire 1" passes, " Fire" fails on the leading space, "" fails as empty, and
        /// "Café" fails because é lies outside 0x20–0x7E.
        /// </summary>
        private bool IsInValidBluetoothName(string bluetoothName)
        {
            //Bluetooth Naming Rules
            //Printable characters in the ASCII table between 32 and 126 only.
            Regex regEx = new Regex(@"[^\x20-\x7E]+");
            // The name must not be null here: IsMatch throws ArgumentNullException on null before
            // the whitespace check runs.
            var invalidCharacter = regEx.IsMatch(bluetoothName);

            //No leading space
            //Not empty
            return (string.IsNullOrWhiteSpace(bluetoothName)
                    || bluetoothName.StartsWith(" "))
                    || invalidCharacter;
        }

        private void LoadFromProto(SystemConfiguration config)
        {
            BluetoothName = config.HasBluetoothName ? config.bluetoothName : string.Empty;
        }

        public SystemConfiguration ToProto()
        {
            if (HasErrors)
                throw new InvalidDataException(Error);

            var proto = new SystemConfiguration();

            // An empty name leaves the field unset in the message.
            if (!string.IsNullOrEmpty(BluetoothName))
                proto.bluetoothName = BluetoothName;

            return proto;
        }
    }
}
