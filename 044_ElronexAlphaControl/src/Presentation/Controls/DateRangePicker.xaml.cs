/*
 * Lets the user pick a date range in a popup and shows it as text plus a day count, where a
 * default DateTime marks an open start or end. FromDate and ToDate are dependency properties whose
 * change callback runs InvalidateDateRange. That method classifies the pair through GetDateRange,
 * refreshes the day-count block and writes the range text into the textbox found in the visual
 * tree. Button handlers open and close the popup and set preset ranges through the same
 * properties, so they reuse that refresh.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Controls
{
    /// <summary>
    /// Interaction logic for DateRangePicker.xaml
    /// </summary>
    /// <k>ELRONEX-118</k>
    /// <requirement>
    /// In the left column the data grid
    /// shows the evaluated data between a start and stop.
    /// </requirement>
    public partial class DateRangePicker : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Kinds of range that GetDateRange derives from which ends are open and whether the set
        /// end falls on today's date.
        /// </summary>
        public enum DateRange
        {
            Range,
            Today,
            UntilToday,
            Since,
            Until
        }

        /// <summary>
        /// default(DateTime) stands for an open start; every change runs
        /// DatePropertyChangedCallback, also when set by a binding that skips the CLR setter.
        /// </summary>
        public static readonly DependencyProperty FromDateProperty =
            DependencyProperty.Register("FromDate",
                typeof(DateTime),
                typeof(DateRangePicker),
                new PropertyMetadata(default(DateTime), DatePropertyChangedCallback));

        /// <summary>
        /// default(DateTime) stands for an open end, with the same change callback as
        /// FromDateProperty.
        /// </summary>
        public static readonly DependencyProperty ToDateProperty =
            DependencyProperty.Register("ToDate",
                typeof(DateTime),
                typeof(DateRangePicker),
                new PropertyMetadata(default(DateTime), DatePropertyChangedCallback));

        /// <summary>
        /// Registered without metadata, so no change callback runs; only the CLR setter triggers a
        /// refresh.
        /// </summary>
        public static readonly DependencyProperty DateFormatProperty =
            DependencyProperty.Register("DateFormat",
                typeof(string),
                typeof(DateRangePicker),
                null);

        public DateRangePicker()
        {
            // Named elements such as textBlockDayCount exist only after InitializeComponent, so
            // the first refresh must come after it.
            InitializeComponent();

            this.InvalidateDateRange();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int DayCount
        {
            get
            {
                switch (GetDateRange(this.FromDate, this.ToDate))
                {
                    case DateRange.Today:
                        return 1;
                    case DateRange.UntilToday:
                        // Counts days from DateTime's minimum value, because the start is open.
                        return Math.Abs((DateTime.Now.Date - new DateTime()).Days) + 1;
                    case DateRange.Since:
                        return Math.Abs((DateTime.Now.Date - this.FromDate).Days) + 1;
                    case DateRange.Until:
                        return Math.Abs((this.ToDate - new DateTime()).Days) + 1;
                    default:
                        // TimeSpan.Days counts whole days, so times of day can lower the result;
                        // From 3 March 00:00 and To 5 March 00:00 give 2 + 1 = 3, and Abs keeps it
                        // positive when the ends are swapped.
                        return Math.Abs((this.ToDate - this.FromDate).Days) + 1;
                }
            }
        }

        public DateTime FromDate
        {
            get => (DateTime)this.GetValue(FromDateProperty);
            set
            {
                this.SetValue(FromDateProperty, value);
                // Bindings that set the dependency property directly do not raise this event; only
                // calls through this setter do.
                this.OnPropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get => (DateTime)this.GetValue(ToDateProperty);
            set
            {
                this.SetValue(ToDateProperty, value);
                this.OnPropertyChanged("ToDate");
            }
        }

        public string DateFormat
        {
            get => (string)this.GetValue(DateFormatProperty);
            set
            {
                this.SetValue(DateFormatProperty, value);
                // DateFormatProperty has no change callback, so the refresh is started here.
                this.InvalidateDateRange();
            }
        }

        private static void DatePropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            (dependencyObject as DateRangePicker).InvalidateDateRange();
        }

        /// <summary>
        /// Searches the visual tree depth-first and returns the first T whose Name matches, or the
        /// first T at all when childName is empty. A T with a different name is skipped without
        /// searching its own children. Returns null for a null parent or no match.
        /// </summary>
        private static T FindChild<T>(DependencyObject parent, string childName)
           where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            T result = null;
            var childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var childNode = child as T;
                if (childNode == null)
                {
                    result = FindChild<T>(child, childName);
                    if (result != null)
                    {
                        break;
                    }

                    continue;
                }

                if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement == null || frameworkElement.Name != childName)
                    {
                        continue;
                    }

                    result = (T)child;
                    break;
                }

                result = (T)child;
                break;
            }

            return result;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string GetFormattedDate(DateTime dateTime)
        {
            // Uses the current culture's short date pattern.
            return dateTime.ToShortDateString();
        }

        public static DateRange GetDateRange(DateTime fromDate, DateTime toDate)
        {

            // Both ends open means no limit at all, shown as until today.
            if (fromDate.Equals(new DateTime()) && toDate.Equals(new DateTime())) {
                return DateRange.UntilToday;
            }

            if (!fromDate.Equals(new DateTime()) && toDate.Equals(new DateTime()))
            {
                var fromDateOnly = fromDate.Date;

                // A start on today's date with an open end is reported as Today; any other start
                // gives Since.
                return !fromDateOnly.Equals(DateTime.Now.Date) ? DateRange.Since : DateRange.Today;
            }
            if (fromDate.Equals(new DateTime()) && !toDate.Equals(new DateTime()))
            {
                var toDateOnly = toDate.Date;
                // An open start whose end falls on today, as after a reset, counts as UntilToday
                // rather than Until.
                return !toDateOnly.Equals(DateTime.Now.Date) ? DateRange.Until : DateRange.UntilToday;
            }

            // Both ends set; this includes From and To on the same day, as set by the Today
            // button.
            return DateRange.Range;
        }

        private string GetDateRangeText(DateTime fromDate, DateTime toDate)
        {
            switch (GetDateRange(fromDate, toDate))
            {
                case DateRange.Today:
                    return this.GetFormattedDate(fromDate);
                case DateRange.UntilToday:
                    return Properties.Resources.DateRangePickerUntilToday;
                case DateRange.Since:
                    return $"{Properties.Resources.DateRangePickerSince} {this.GetFormattedDate(fromDate)}";
                case DateRange.Until:
                    return $"{Properties.Resources.DateRangePickerUntil} {this.GetFormattedDate(toDate)}";
                default:
                    // A Range within a single day is shown as one date.
                    if (fromDate.Date.Equals(toDate.Date))
                    {
                        return this.GetFormattedDate(fromDate);
                    }

                    // Puts the earlier date first, so reversed ends still read in order.
                    return $"{Properties.Resources.DateRangePickerSince} {this.GetFormattedDate(fromDate < toDate ? fromDate : toDate)} {Properties.Resources.DateRangePickerUntil} {this.GetFormattedDate(toDate > fromDate ? toDate : fromDate)}";
            }
        }

        private void InvalidateDateRange()
        {
            // Raised first so bindings on DayCount update even if the textbox below is not found.
            this.OnPropertyChanged("DayCount");

            var dateRange = GetDateRange(this.FromDate, this.ToDate);
            // Hidden rather than Collapsed keeps the block's layout space when open-ended ranges
            // hide the count.
            this.textBlockDayCount.Visibility = dateRange == DateRange.Range || dateRange == DateRange.Today ? Visibility.Visible : Visibility.Hidden;
            this.textBlockDayCount.Text = this.DayCount == 1 ? Properties.Resources.DateRangePickerOneDay : $"{Properties.Resources.DateRangePickerAmountOfDays}: {this.DayCount}";

            // The textbox may not be reachable before the control is loaded, hence the null check
            // and the repeat call in UserControl_Loaded.
            var textbox = FindChild<TextBox>(this, "textboxDateRange");
            if (textbox != null)
            {
                textbox.Text = this.GetDateRangeText(this.FromDate, this.ToDate);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.popupDateRange.IsOpen = true;
            this.popupDateRange.Focus();
        }

        private void popupDateRange_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the capture a CalendarItem holds after a selection lets the next click
            // reach other controls in the popup directly.
            if (Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
            {
                Mouse.Capture(null);
            }
        }

        private void Calendar_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Closes only while a CalendarItem holds mouse capture, so the double click came from
            // inside the calendar's date area.
            if (Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
            {
                this.popupDateRange.IsOpen = false;
            }
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.popupDateRange.IsOpen = false;
        }

        private void Button_Reset_Click(object sender, RoutedEventArgs e)
        {
            this.FromDate = new DateTime();
            // The start becomes open and the end becomes the last second of the current local day,
            // e.g. 23:59:59.
            this.ToDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
        }

        private void Button_Today_Click(object sender, RoutedEventArgs e)
        {
            // Both ends become today's midnight, which GetDateRange classifies as Range with a
            // DayCount of 1.
            this.FromDate = DateTime.Now.Date;
            this.ToDate = this.FromDate;

            // Moves both calendars to today's month so the new selection is in view.
            this.calendarFromDate.DisplayDate = this.FromDate;
            this.calendarToDate.DisplayDate = this.FromDate;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs the refresh again once the visual tree exists, so the textbox found by
            // FindChild gets its text.
            this.InvalidateDateRange();
        }
    }
}
