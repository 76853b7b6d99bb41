/*
 * Fills and sets Windows Forms controls from a gas detector's configuration. A language combo box
 * is loaded with the device-supported cultures and can be set to a device language id. Each Set
 * method writes one control, or a params array of controls, where a null enabled flag leaves the
 * control's Enabled state unchanged. Each Refresh method first tests a Predicate against a
 * GasDetector and picks what to show from the result.
 */
using System;
using System.Windows.Forms;
using Elronex.Detector;
using Elronex.Internationalization;
using Elronex.Internationalization.Globalization;
using Elronex.Stellar;
using Elronex.Stellar.Primitives;

namespace Elronex.Link.UI
{
    internal class ConfigurationUserInterfaceHelper
    {
        #region Public Methods

        /// <summary>
        /// Appends one ComboItem per supported culture, keyed by its device language id, plus a
        /// final localized entry whose value is SupportedDeviceCultures.Invalid. Existing items are
        /// not cleared first.
        /// </summary>
        internal void LoadLanguageBox(ComboBox ncbLanguageDrop)
        {
            SupportedDeviceCultures support = new SupportedDeviceCultures();
            System.Globalization.CultureInfo[] cultureInfoWithDeviceSupports = support.GetCultures();

            CultureInfoWithDeviceSupport currentCultureInfo;
            ComboItem comboItem;

            // The foreach casts each CultureInfo element to CultureInfoWithDeviceSupport, so an
            // element of another type throws InvalidCastException.
            foreach (CultureInfoWithDeviceSupport cultureInfoWithDeviceSupport in cultureInfoWithDeviceSupports) 
            {
                currentCultureInfo = cultureInfoWithDeviceSupport;
                comboItem = ComboItem.New(currentCultureInfo.Capitalize(), (byte)currentCultureInfo.DeviceLanguageId);
                ncbLanguageDrop.Items.Add(comboItem);
            }
            
            ncbLanguageDrop.Items.Add(ComboItem.New("resLanguages".GetString(), SupportedDeviceCultures.Invalid));
        }

        /// <summary>
        /// Selects the first ComboItem whose Value equals languageId and skips items of other
        /// types. If nothing matches, the current selection is left as it is.
        /// </summary>
        internal void SetLanguageInComboBox(ComboBox comLanguage, int languageId)
        {
            foreach (object item in comLanguage.Items)
            {
                if (item is ComboItem)
                {
                    ComboItem box = item as ComboItem;

                    if (box.Value == languageId)
                    {
                        comLanguage.SelectedItem = item;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A null enabled keeps the box's current Enabled state, while a value of true or false
        /// overrides it. Checked is always written.
        /// </summary>
        public void SetCheckBox(bool? enabled, bool checkd, CheckBox box)
        {
            box.Enabled = enabled ?? box.Enabled;
            box.Checked = checkd;
        }

        /// <summary>
        /// Passing a single CheckBox binds to the non-params overload above. An empty array changes
        /// nothing.
        /// </summary>
        public void SetCheckBox(bool? enabled, bool checkd, params CheckBox[] boxes)
        {
            foreach (CheckBox box in boxes)
            {
                SetCheckBox(enabled, checkd, box);
            }
        }

        /// <summary>
        /// Same as the bool overload, except that the OptionState is turned into a tick through
        /// GetBool.
        /// </summary>
        public void SetCheckBox(bool? enabled, OptionState checkd, CheckBox box)
        {
            box.Enabled = enabled ?? box.Enabled;
            bool ticked = checkd.GetBool();
            box.Checked = ticked;
        }

        public void RefreshCheckBoxItem(Predicate<GasDetector> criteria, GasDetector detector, OptionState stateToSet, CheckBox uiElement)
        {
            RefreshCheckBoxItem(criteria, detector, stateToSet.GetBool(), uiElement);
        }

        /// <summary>
        /// When the detector passes, the box is enabled and set to stateToSet. Otherwise it is
        /// disabled and unchecked, whatever stateToSet is.
        /// </summary>
        public void RefreshCheckBoxItem(Predicate<GasDetector> criteria, GasDetector detector, bool stateToSet, CheckBox uiElement)
        {
            if (criteria(detector))
            {
                SetCheckBox(true, stateToSet, uiElement);
            }
            else
            {
                SetCheckBox(false, false, uiElement);
            }
        }

        /// <summary>
        /// NumericUpDown.Value throws ArgumentOutOfRangeException when daysTill lies outside the
        /// control's Minimum..Maximum range.
        /// </summary>
        internal void SetNumericUpDown(bool? enabled, byte daysTill, NumericUpDown upDown)
        {
            upDown.Enabled = enabled ?? upDown.Enabled;
            upDown.Value = daysTill;
        }

        /// <summary>
        /// Maps the flag to a value: true gives 1 and false gives 0. Each control then needs 0 or 1
        /// inside its range.
        /// </summary>
        public void SetNumericUpDown(bool? enabled, bool checkd, params NumericUpDown[] upDowns)
        {
            foreach (var upDown in upDowns)
            {
                SetNumericUpDown(enabled, checkd ? (byte)1 : (byte)0, upDown);
            }
        }

        /// <summary>
        /// A detector that fails the criteria leaves the control disabled and showing 0.
        /// </summary>
        public void RefreshNumericUpDownItem(Predicate<GasDetector> criteria, GasDetector detector, byte daysTill, NumericUpDown uiElement)
        {
            if (criteria(detector))
            {
                SetNumericUpDown(true, daysTill, uiElement);
            }
            else
            {
                SetNumericUpDown(false, 0, uiElement);
            }
        }

        /// <summary>
        /// An index of -1 clears the selection. Any other index outside the item range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetComboBox(bool? enabled, int selectedIndex, ComboBox box)
        {
            box.Enabled = enabled ?? box.Enabled;
            box.SelectedIndex = selectedIndex;
        }

        public void SetComboBox(bool? enabled, int selectedIndex, params ComboBox[] boxes)
        {
            foreach (var box in boxes)
            {
                SetComboBox(enabled, selectedIndex, box);
            }
        }

        /// <summary>
        /// Unlike the check box and numeric variants, a failing detector leaves the combo box
        /// enabled, with index 0 selected.
        /// </summary>
        public void RefreshComboBoxItem(Predicate<GasDetector> criteria, GasDetector detector, int selectedIndex, ComboBox uiElement)
        {
            if (criteria(detector))
            {
                SetComboBox(true, selectedIndex, uiElement);
            }
            else
            {
                SetComboBox(true, 0, uiElement);
            }
        }
        
        public void SetTextBox(bool? enabled, string textToSet, TextBox box)
        {
            box.Enabled = enabled ?? box.Enabled;
            box.Text = textToSet;
        }

        public void SetTextBox(bool? enabled, string textToSet, params TextBox[] boxes)
        {
            foreach (TextBox box in boxes)
            {
                SetTextBox(enabled, textToSet, box);
            }
        }

        /// <summary>
        /// Both branches enable the box. The criteria only picks between textToSet and defaultText.
        /// </summary>
        public void RefreshTextBoxItem(Predicate<GasDetector> criteria, GasDetector detector, string textToSet, string defaultText, TextBox uiElement)
        {
            if (criteria(detector))
            {
                SetTextBox(true, textToSet, uiElement);
            }
            else
            {
                SetTextBox(true, defaultText, uiElement);
            }
        }
        #endregion Public Methods
    }
}
