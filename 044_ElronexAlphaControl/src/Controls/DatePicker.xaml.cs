/*
 * Edits a date through three combo boxes for year, month and day, kept in step with the Date
 * dependency property in both directions. Setting Date pushes the year, month and day into the
 * boxes while a flag is raised, so the boxes' change handlers do not write Date back. When the
 * user changes the year or month, the day list is rebuilt for that month, keeping the chosen day
 * where it still exists. Any selection change then writes a new Date once all three boxes have a
 * selection. Day entries read as the day number followed by the short weekday name.
 */
namespace Elronex.AlphaControl.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DatePicker.xaml.
    /// </summary>
    public partial class DatePicker : UserControl
    {
        public static readonly DependencyProperty DateProperty = DependencyProperty.RegisterAttached(
            "Date", typeof(DateTime), typeof(DatePicker), new FrameworkPropertyMetadata(DateTime.Now, DatePropertyChanged));

        /// <summary>
        /// Gets or sets the current date on this control.
        /// </summary>
        public DateTime Date
        {
            get { return (DateTime)this.GetValue(DateProperty); }
            set { this.SetValue(DateProperty, value); }
        }

        private static void DatePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue != args.NewValue)
            {
                // Selections are set in year, month, day order: each year or month change rebuilds
                // the day list, so the day index is applied last, against the list for the new
                // month.
                var datePicker = (DatePicker)dependencyObject;
                var dt = (DateTime)args.NewValue;
                datePicker._isInSettingDate = true;
                try
                {
                    // Years are held as ints, so the year itself is the selected item; months and
                    // days are addressed by zero-based index, so March is index 2 and the 31st is
                    // index 30.
                    datePicker.pickerBoxYear.SelectedItem = dt.Year;
                    datePicker.pickerBoxMonth.SelectedIndex = dt.Month - 1;
                    datePicker.pickerBoxDay.SelectedIndex = dt.Day - 1;
                }
                finally
                {
                    // Cleared in finally so an exception while selecting cannot leave later user
                    // edits permanently ignored.
                    datePicker._isInSettingDate = false;
                }
            }
        }

        public static readonly DependencyProperty DisplayWidthProperty = DependencyProperty.RegisterAttached(
            "DisplayWidth", typeof(DisplayWidth), typeof(DatePicker), new FrameworkPropertyMetadata(DisplayWidth.Default, DisplayWidthPropertyChanged));

        /// <summary>
        /// Gets or sets the display width of the date part.
        /// </summary>
        public DisplayWidth DisplayWidth
        {
            get { return (DisplayWidth)this.GetValue(DisplayWidthProperty); }
            set { this.SetValue(DisplayWidthProperty, value); }
        }

        private static void DisplayWidthPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue != args.NewValue)
            {
                var datePicker = (DatePicker)dependencyObject;
                // Small uses narrower boxes; every other DisplayWidth value falls back to the
                // wider default widths.
                if ((DisplayWidth)args.NewValue == DisplayWidth.Small)
                {
                    datePicker.pickerBoxYear.Width = 70;
                    datePicker.pickerBoxMonth.Width = 110;
                    datePicker.pickerBoxDay.Width = 70;
                }
                else
                {
                    datePicker.pickerBoxYear.Width = 100;
                    datePicker.pickerBoxMonth.Width = 120;
                    datePicker.pickerBoxDay.Width = 100;
                }
            }
        }

        /// <summary>
        /// Raised while Date is being pushed into the boxes; SetDateProperty checks it to avoid
        /// writing Date back from its own change.
        /// </summary>
        private bool _isInSettingDate;
        /// <summary>
        /// Bound as the day box's ItemsSource and refilled in place by UpdateDays rather than
        /// replaced, so the binding stays attached.
        /// </summary>
        private ObservableCollection<ImmutableStringWrapper> _days = new ObservableCollection<ImmutableStringWrapper>();

        /// <summary>
        /// Maps each weekday to its short localized name for the day labels.
        /// </summary>
        private readonly IDictionary<DayOfWeek, string> _dictDayAbrev = new Dictionary<DayOfWeek, string>
                               {
                                   { DayOfWeek.Sunday, Elronex.AlphaControl.Properties.Resources.DayOfTheWeekSundayShort }, 
                                   { DayOfWeek.Monday, Elronex.AlphaControl.Properties.Resources.DayOfTheWeekMondayShort }, 
                                   { DayOfWeek.Tuesday, Elronex.AlphaControl.Properties.Resources.DayOfTheWeekTuesdayShort }, 
                                   { DayOfWeek.Wednesday, Elronex.AlphaControl.Properties.Resources.DayOfTheWeekWednesdayShort }, 
                                   { DayOfWeek.Thursday, Elronex.AlphaControl.Properties.Resources.DayOfTheWeekThursdayShort }, 
                                   { DayOfWeek.Friday, Elronex.AlphaControl.Properties.Resources.DayOfTheWeekFridayShort }, 
                                   { DayOfWeek.Saturday, Elronex.AlphaControl.Properties.Resources.DayOfTheWeekSaturdayShort },
                               };

        public DatePicker()
        {
            InitializeComponent();

            var today = DateTime.Now;
            // Last day of the current month: the first of the month, plus one month, minus one
            // day; from 14 Feb 2023 this gives 1 Feb, then 1 Mar, then 28 Feb.
            DateTime endDate = new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(-1);
            // This first list covers only the days from today to the end of the month; UpdateDays
            // replaces it with the whole month once the closing Date assignment selects a year and
            // month.
            for (var dt = DateTime.Now; dt <= endDate; dt = dt.AddDays(1))
            {
                this._days.Add(new ImmutableStringWrapper { Value = $"{dt.Day} {this._dictDayAbrev[dt.DayOfWeek]}" });
            }

            this.pickerBoxDay.ItemsSource = this._days;
            this.pickerBoxMonth.ItemsSource = GetMonths();
            this.pickerBoxYear.ItemsSource = GetYears();
            this.pickerBoxYear.SelectionChanged += (sender, args) =>
            {
                // An unselected month (index −1) becomes null, and a missing year casts to null,
                // so UpdateDays returns without touching the list.
                int? selectedMonth = this.pickerBoxMonth.SelectedIndex != -1 ? this.pickerBoxMonth.SelectedIndex + 1 : default(int?);
                UpdateDays(selectedMonth, (int?)this.pickerBoxYear.SelectedItem);
                SetDateProperty();
            };
            this.pickerBoxMonth.SelectionChanged += (sender, args) =>
            {
                int? selectedMonth = this.pickerBoxMonth.SelectedIndex != -1 ? this.pickerBoxMonth.SelectedIndex + 1 : default(int?);
                UpdateDays(selectedMonth, (int?)this.pickerBoxYear.SelectedItem);
                SetDateProperty();
            };
            this.pickerBoxDay.SelectionChanged += (sender, args) =>
            {
                // The day selection is lost when UpdateDays clears the list; it is restored from
                // the current Date's day, capped at the last day available. Day 31 with a 30-day
                // list gives Math.Min(29, 30) = 29.
                if (this.pickerBoxDay.SelectedIndex == -1)
                {
                    int day = this.Date.Day;
                    this.pickerBoxDay.SelectedIndex = Math.Min(this._days.Count - 1, day - 1);
                }

                SetDateProperty();
            };

            this.Date = DateTime.Now;
        }

        private void SetDateProperty()
        {
            if (this._isInSettingDate)
            {
                return;
            }

            // Date is written only when all three boxes have a selection; indexes are converted
            // back to the one-based month and day.
            if (this.pickerBoxYear.SelectedItem != null && this.pickerBoxMonth.SelectedIndex >= 0 && this.pickerBoxDay.SelectedIndex >= 0)
            {
                this.Date = new DateTime((int)this.pickerBoxYear.SelectedItem, this.pickerBoxMonth.SelectedIndex + 1, this.pickerBoxDay.SelectedIndex + 1);
            }
        }

        /// <summary>
        /// Builds one label for every day of the given month, then refills the shared day
        /// collection and reselects a day.
        /// </summary>
        private void UpdateDays(int? month, int? year)
        {
            if (!month.HasValue || !year.HasValue)
            {
                return;
            }

            var newDays = new List<string>();
            var today = new DateTime(year.Value, month.Value, 1);
            var nextMonthStartDay = today.AddMonths(1);
            // Runs from the first of the month up to, not including, the first of the next month,
            // so February 2024 yields 29 labels.
            for (DateTime dt = new DateTime(today.Year, today.Month, 1); dt < nextMonthStartDay; dt = dt.AddDays(1))
            {
                newDays.Add($"{dt.Day} {this._dictDayAbrev[dt.DayOfWeek]}");
            }

            // Keeps the previously selected position: none selected becomes the first day, and a
            // position past the new month's end is clamped, so the 31st (index 30) in April
            // becomes index 29, the 30th.
            int selectedDay = this.pickerBoxDay.SelectedIndex;
            if (selectedDay == -1 && newDays.Any())
            {
                selectedDay = 0;
            }
            else if (selectedDay > newDays.Count - 1)
            {
                selectedDay = newDays.Count - 1;
            }

            this._days.Clear();
            newDays.ForEach(x => this._days.Add(new ImmutableStringWrapper { Value = x }));

            this.pickerBoxDay.SelectedIndex = selectedDay;
        }

        private IEnumerable<string> GetMonths()
        {
            yield return Elronex.AlphaControl.Properties.Resources.MonthJanuaryLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthFebruaryLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthMarchLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthAprilLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthMayLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthJuneLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthJulyLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthAugustLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthSeptemberLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthOctoberLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthNovemberLong;
            yield return Elronex.AlphaControl.Properties.Resources.MonthDecemberLong;
        }

        private IEnumerable<int> GetYears()
        {
            // Range(start, count) with count Year − 1890 ends at Year + 9; in 2024 it lists 134
            // years, 1900 through 2033.
            return Enumerable.Range(1900, DateTime.Now.Year - 1890);
        }

        /// <summary>
        /// The immutable string wrapper class to allow replacement of collection elements without having to delete and add.
        /// </summary>
        private class ImmutableStringWrapper : INotifyPropertyChanged
        {
            private string _value;
            public event PropertyChangedEventHandler PropertyChanged;

            public string Value
            {
                get
                {
                    return this._value;
                }
                set
                {
                    // Raises PropertyChanged for Value on every assignment, so bound views refresh
                    // even when the text is unchanged.
                    this._value = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
                }
            }

            /// <summary>
            /// Returns Value so an item displayed without a template shows its label text.
            /// </summary>
            public override string ToString()
            {
                return this.Value;
            }
        }
    }
}
