using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Elronex.Detector;
using Elronex.Internationalization;
using Elronex.Link.Access.Bottle;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.MeasureUnit;

namespace Elronex.Link.Controls
{
	public sealed partial class CalibrationControl: UserControl
	{
		readonly SensorInfo info;
		UnitType units;
		CalGas gasObj;

		/// <summary>
		/// Constructor used for Unit Controls
		/// </summary>
		/// <param name="info">Sensor information used to clip the entered value</param>
		public CalibrationControl(SensorInfo info)
		{
			InitializeComponent();
			this.info = info;
		}

		/// <summary>
		/// Constructor used for DownLoad Settings wizard
		/// </summary>
		/// <param name="owner">Owner form whose font is used</param>
		public CalibrationControl(IWin32Window owner)
		{
			// The owner's font is applied before InitializeComponent so the child controls are
			// created under it.
			this.Font = ((Form)owner).Font;
			this.InitializeComponent();
			maskedTextBox1.Mask = "";
			maskedTextBox1.Enabled = false;	// disable gas cal by default
		}

		/// <summary>
		/// Must run before GetCalGasFromControl or validation, since both read gasObj. Ends with
		/// DataChanged false, so loading a point does not count as an edit.
		/// </summary>
		public void SetCalPoint(GasDetector detector, CalGas gas)
		{
			// prepare control
			ResetControl();
			gasObj = gas;

			// set the unit value and scale
			var unitLookupLabel = UnitLabel.UnitLookupLabel(gas.Units);
			this.SetGasTypeText(gas.Gas);

			var culture = ResourceStrings.GetCurrentResourceCulture();
			var numberFormat = GasConcentrationNumberFormat.GetNumberFormatForGasChannel(unitLookupLabel);
			maskedTextBox1.Text = gas.Concentration.ToString(numberFormat, culture);

			// set the unit label
			SetUnitLabelText(gas);

			units = gas.Units;
			DataChanged = false;
		}

		private void SetGasTypeText(string text)
		{
			lblCellLabel.Text = text;
		}

		private void SetUnitLabelText(CalGas gas)
		{
			lblUnitType.Text = gas.GetLocalizedUnitLabel();
		}

		// resets control state
		private void ResetControl()
		{
			lblUnitType.Text = "";
			lblCellLabel.Text = "";
			lblCellLabel.ForeColor = Color.Black;

			GasTypeChangeRequested = false;
		}

		public CalGas GetCalGasFromControl()
		{
			//update gas concentration with value from the control (in case this has changed)
			float concentration;
			// Text that does not parse gives a concentration of 0.
			float.TryParse(this.maskedTextBox1.Text, NumberStyles.Number, ResourceStrings.GetCurrentResourceCulture(), out concentration);
			var gas = new CalGas(gasObj.Gas, concentration, this.units);
			return gas;
		}

		public bool DataChanged { get; private set; }

		public bool GasTypeChangeRequested { get; private set; }

		/// <summary>
		/// Is the control enabled?
		/// </summary>
		public bool IsEnabled
		{
			get { return this.Visible; }
		}

		public SensorInfo SensorInfo
		{
			get; set;
		}

		private void maskedTextBox1_Validating(object sender, CancelEventArgs e)
		{
			if (info == null)
				return;

			// Set on every validation, even when the value is unchanged.
			this.DataChanged = true; 

			CultureInfo culture = ResourceStrings.GetCurrentResourceCulture();
			double enteredValue = 0.0;
			double.TryParse(maskedTextBox1.Text, NumberStyles.Number, culture, out enteredValue);

			// get the unit label            
			var unitLookupLabel = UnitLabel.UnitLookupLabel(gasObj.Units);
			// get the numberformat 
			var numberFormat = GasConcentrationNumberFormat.GetNumberFormatForGasChannel(unitLookupLabel);

			// Unparsable text arrives here as 0 and is clipped like any other value, then written
			// back in the unit's number format.
			var clippedValue = DeviceRuleHelper.ClipCalLimit(enteredValue, info);
			maskedTextBox1.Text = clippedValue.ToString(numberFormat, culture);
		}
	}
}
