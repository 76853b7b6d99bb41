/*
 * Keeps three text boxes for company, department and user name in step with the labels stored on a
 * detector. InitHelperAndFields must run before anything else, because it stores the boxes,
 * records the normal back colour, hooks Enter/Validated and creates UIHelper. On validation, the
 * typed text is round-tripped through DeviceTools label encoding and replaced with the text the
 * device would hold; the field is highlighted when that differs. The Update methods write the
 * boxes to the device through IDeviceApi.CallEx, and the Refresh methods read them back. Feature
 * predicates decide which path runs, and a null detector counts as supporting every feature.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using Elronex.Detector;
using Elronex.IrDA;
using Elronex.Internationalization;
using Elronex.Stellar;
using Elronex.Stellar.Data;

namespace Elronex.Link.UI
{
    public class ElronexEncodingUI : ElronexUI
    {
        #region Public Methods

        /// <summary>
        /// oldColor is taken from the name box alone and is later restored on all three boxes.
        /// </summary>
        internal void InitHelperAndFields(TextBox companyTextBox, TextBox departmentTextBox, TextBox nameTextBox)
        {
            txCompany = companyTextBox;
            txDepartment = departmentTextBox;
            txName = nameTextBox;
            oldColor = txName.BackColor;
            txCompany.Validated += EncodingValidated;
            txCompany.Enter += UnValidated;
            txDepartment.Validated += EncodingValidated;
            txDepartment.Enter += UnValidated;
            txName.Validated += EncodingValidated;
            txName.Enter += UnValidated;
            UIHelper = new ConfigurationUserInterfaceHelper();
        }

        /// <summary>
        /// When clearing, the colour is reset only if the field still has the highlight colour, so
        /// any other colour set elsewhere is kept.
        /// </summary>
        private void HighLiteField(Control which, bool highLite)
        {
            Color hiliteColor = Color.AntiqueWhite;

            if (highLite)
                which.BackColor = hiliteColor;
            else if (which.BackColor == hiliteColor)
                which.BackColor = oldColor;
        }

        /// <summary>
        /// Hooked to Enter, so the warning colour disappears as soon as the user returns to a
        /// field.
        /// </summary>
        private void UnValidated(object sender, EventArgs e)
        {
            HighLiteField((TextBox)sender, false);
        }

        /// <summary>
        /// Runs for all three boxes but is gated on the name feature. It relies on sender being a
        /// TextBox.
        /// </summary>
        private void EncodingValidated(object sender, EventArgs e)
        {
            // check to see if this feature is supported
            if (!MeetsCriteria(CurrentDetector, DeviceRuleHelper.HasNameFeature))
                return;
            TextBox sendingTextBox = (TextBox)sender;
            string originalString = sendingTextBox.Text;
            // The round trip of encoding to bytes and decoding back yields exactly what the device
            // would store and return for this text.
            tools = MELVATIA.StellarSeries.DeviceTools.SetLabelData(null, originalString);
            byte[] labelBytes = tools.ToByte();
            tools = DeviceTools.GetLabelData(labelBytes);
            string encodedString = tools.FromLabelBytes();
            // Get Encoded String From Unencoded String
            string encCompanyStr = DeviceLabelEncoded.AdjustString(originalString, 10);
            // The comparison is made against the upper-cased, adjusted input, so a change of case
            // alone causes no highlight.
            encCompanyStr = encCompanyStr.ToUpper();
            sendingTextBox.Text = encodedString;

            if (encCompanyStr != encodedString)
                HighLiteField(sendingTextBox, true);
        }

         #endregion Public Methods

        #region Encoded Property Handling
        /// <summary> Update The Company Name, Department Name, And The User Name Of This Device</summary>
        internal bool UpdateLabel(ISerialCommunicator communicator, IDeviceApi api, TextBox txtLabel, Predicate<GasDetector> criteria, StellarInteraction.CallType whichType, int index)
        {
            // Clears any validation highlight before the write. An unsupported feature returns
            // true, so the caller logs no failure for it.
            HighLiteField(txtLabel, false);
            //
            // Check To See If This Feature Is Valid For This Product
            //
            if (!MeetsCriteria(CurrentDetector, criteria))
                return true;

            tools = DeviceTools.SetLabelData(null, txtLabel.Text);
            // Item1 of the returned tuple is the success flag of the device call.
            var tup = api.CallEx<DeviceLabelEncoded>(whichType, tools, tools.DeserializeIt, communicator);
            return tup.Item1;
        }

        /// <summary>
        /// Logs a failure using fieldName instead of returning it, so callers go on with the next
        /// label.
        /// </summary>
        internal void UpdateLabel(ISerialCommunicator communicator, IDeviceApi api, TextBox txtLabel, Predicate<GasDetector> criteria, StellarInteraction.CallType whichType,
                                                 int index, string fieldName)
        {
            if (!UpdateLabel(communicator, api, txtLabel, criteria, whichType, index))
                Trace.Logger.WriteLine("Could not set " + fieldName + " String");
        }

        internal void UpdateCompany(ISerialCommunicator communicator, IDeviceApi api)
        {
            UpdateLabel(communicator, api, txCompany, DeviceRuleHelper.HasCompanyNameFeature, StellarInteraction.CallType.SetCompanyName, 2, "Company");
        }

        internal void UpdateDepartment(ISerialCommunicator communicator, IDeviceApi api)
        {
            UpdateLabel(communicator, api, txDepartment, DeviceRuleHelper.HasDepartmentNameFeature, StellarInteraction.CallType.SetDepartmentName, 1, "Department");
        }

        /// <summary>
        /// Detectors with the name feature get the encoded user-name label. Others get a short
        /// ASCII name through SetAsciiName.
        /// </summary>
        internal void UpdateName(ISerialCommunicator communicator, IDeviceApi api)
        {
            if (MeetsCriteria(CurrentDetector, DeviceRuleHelper.HasNameFeature))
            {
                UpdateLabel(communicator, api, txName, DeviceRuleHelper.HasNameFeature, StellarInteraction.CallType.SetUserName, 0, "Name");
            }
            else
            {
                var response = api.CallEx<DeviceLabelShort>(StellarInteraction.CallType.SetAsciiName, new DeviceLabelShort(txName.Text), DeviceLabelShort.Deserialize, communicator);
                if (!response.Item1)
                    Trace.Logger.WriteLine("Could not set Name String");
            }
        }
        #endregion Encoded Property Handling
        
        #region Update Label From Device

        /// <summary>
        /// A null detector counts as meeting every criterion, so the parameterless Refresh
        /// overloads always go to the device.
        /// </summary>
        private bool MeetsCriteria(GasDetector detector, Predicate<GasDetector> criteria)
        {
            if (detector == null)
                return true;

            return criteria(detector);
        }

        /// <summary>
        /// The box first shows the localized "resNA" and is disabled. It stays that way when the
        /// feature is missing. On success it is filled from label data at index (2 company, 1
        /// department, 0 name) and enabled again.
        /// </summary>
        internal void RefreshLabel(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api, TextBox txtLabel, Predicate<GasDetector> criteria, StellarInteraction.CallType whichType, int index, string whichRes)
        {
            HighLiteField(txtLabel, false);
            string na = "resNA".GetString();
            UIHelper.SetTextBox(false, na, txtLabel);

            if (!MeetsCriteria(detector, criteria))
                return;
            
            tools = DeviceTools.GetLabelData(null, communicator, api, index);
            UIHelper.SetTextBox(true, tools.FromLabelBytes(), txtLabel);
        }

        internal void RefreshCompany(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            RefreshLabel(detector, communicator, api, txCompany, DeviceRuleHelper.HasCompanyNameFeature, StellarInteraction.CallType.GetCompanyName, 2, "resCompany");
        }

        internal void RefreshCompany(ISerialCommunicator communicator, IDeviceApi api)
        {
            RefreshCompany(null, communicator, api);
        }

        internal void RefreshDepartment(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            RefreshLabel(detector, communicator, api, txDepartment, DeviceRuleHelper.HasDepartmentNameFeature, StellarInteraction.CallType.GetDepartmentName, 1, "resDepartment");
        }

        internal void RefreshDepartment(ISerialCommunicator communicator, IDeviceApi api)
        {
            RefreshDepartment(null, communicator, api);
        }

        internal void RefreshName(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            if (MeetsCriteria(detector, DeviceRuleHelper.HasNameFeature))
            {
                // TrueCriteria is used because the name feature has just been checked on this
                // branch.
                RefreshLabel(detector, communicator, api, txName, TrueCriteria, StellarInteraction.CallType.GetUserName, 0, "resName");
            }
            else
            {
                string na = "resNA".GetString(); 
                UIHelper.SetTextBox(false, na, txName);
                // Unlike UpdateName, which only logs, a failed ASCII read here throws
                // UpdateFailedException.
                var tup = api.CallEx<InstrumentInfo>(StellarInteraction.CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);
                if (!tup.Item1)
                    throw new UpdateFailedException("resName");
                string name = tup.Item2.Name.Trim().ToUpper();
                // With TrueCriteria, this always enables the box and shows the trimmed,
                // upper-cased name, never "resNA".
                UIHelper.RefreshTextBoxItem(TrueCriteria, detector, name, na, txName);
            }
        }

        internal void RefreshName(ISerialCommunicator communicator, IDeviceApi api)
        {
            RefreshName(null, communicator, api);
        }

        private bool TrueCriteria(GasDetector detector)
        {
            return true;
        }
        #endregion Update Label From Device

        #region Private Fields
        private TextBox txCompany, txDepartment, txName;

        private Color oldColor;
        #endregion Private Fields
        /// <summary>
        /// Created in InitHelperAndFields and used by every Refresh method.
        /// </summary>
        internal ConfigurationUserInterfaceHelper UIHelper;
        /// <summary>
        /// Feature gate for validation and the Update methods. Refresh methods take their detector
        /// as a parameter instead.
        /// </summary>
        internal GasDetector CurrentDetector;
        /// <summary>
        /// Reassigned on every encode, write and read. It holds only the DeviceTools from the most
        /// recent call.
        /// </summary>
        private DeviceTools tools = DeviceTools.UnInitialzedTools();

    }
}
