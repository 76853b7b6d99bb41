/*
 * Exposes zip code, location, address and address-name strings, plus a list of key/value string
 * pairs, as dependency properties. Two selection handlers keep cmbZipCode and cmbCity in step. A
 * pair picked in either one writes its Key to ZipCode and its Value to Location, then selects the
 * same pair in the other one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Elronex.AlphaControl.Presentation.Controls
{
    /// <summary>
    /// Interaktionslogik für ZipLocStreetControl.xaml
    /// </summary>
    public partial class ZipLocStreetControl : UserControl
    {
		/// <summary>
		/// The string properties default to an empty string rather than null. Each registration
		/// sits beside a different property's wrapper, so match them by the registered name.
		/// </summary>
		public static readonly DependencyProperty ZipCodeProperty = DependencyProperty.Register("ZipCode", typeof(string), typeof(ZipLocStreetControl), new FrameworkPropertyMetadata(string.Empty));
		public string Location
		{
			get { return (string)GetValue(LocationProperty); }
			set { SetValue(LocationProperty, value); }
		}

		public static readonly DependencyProperty AddressNameProperty = DependencyProperty.Register("AddressName", typeof(string), typeof(ZipLocStreetControl), new FrameworkPropertyMetadata(string.Empty));
		public string Address
		{
			get { return (string)GetValue(AddressProperty); }
			set { SetValue(AddressProperty, value); }
		}

		public static readonly DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(string), typeof(ZipLocStreetControl), new FrameworkPropertyMetadata(string.Empty));
		public string AddressName
		{
			get { return (string)GetValue(AddressNameProperty); }
			set { SetValue(AddressNameProperty, value); }
		}

		public static readonly DependencyProperty LocationProperty = DependencyProperty.Register("Location", typeof(string), typeof(ZipLocStreetControl), new FrameworkPropertyMetadata(string.Empty));
		public string ZipCode
		{
			get { return (string)GetValue(ZipCodeProperty); }
			set { SetValue(ZipCodeProperty, value); }
		}

		/// <summary>
		/// No metadata is given here, so ZipCityList stays null until it is set or bound.
		/// </summary>
		public static readonly DependencyProperty ZipCityListProperty = DependencyProperty.Register("ZipCityList", typeof(ObservableCollection<KeyValuePair<string, string>>), typeof(ZipLocStreetControl));
		public ObservableCollection<KeyValuePair<string, string>> ZipCityList
		{
			get { return (ObservableCollection<KeyValuePair<string, string>>)GetValue(ZipCityListProperty); }
			set { SetValue(ZipCityListProperty, value); }
		}

		public ZipLocStreetControl()
        {
            InitializeComponent();
        }

		private void SelectionChangedZip(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				// Only the first added item is used. The cast requires that list entries are
				// KeyValuePair<string, string>.
				KeyValuePair<string, string> item = (KeyValuePair<string, string>)e.AddedItems[0];
				Location = item.Value;
				ZipCode = item.Key;
				// This raises SelectionChangedCity, which writes the same values again and selects
				// the pair in cmbZipCode. Since that pair is already selected, no further change
				// is raised, and the round trip ends.
				cmbCity.SelectedItem = item;
			}
		}

		private void SelectionChangedCity(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				KeyValuePair<string, string> item = (KeyValuePair<string, string>)e.AddedItems[0];
				Location = item.Value;
				ZipCode = item.Key;
				cmbZipCode.SelectedItem = item;
			}
		}
    }
}
