/*
 * Lets the user pick an hour and a minute from two lists and keeps the DateTime Time property in
 * step with them both ways. Setting Time selects the matching list items. Changing either
 * selection rebuilds Time from today's date and both selections. A flag stops the selections
 * written by Time from writing Time back.
 */
namespace Elronex.AlphaControl.Controls 
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class TimePicker : UserControl 
    {
        /// <summary>
        /// True while TimePropertyChanged sets the selections, so SetTimeProperty ignores the
        /// SelectionChanged events this raises.
        /// </summary>
        private bool _isInSettingTime;

        public TimePicker() {
            InitializeComponent();

            pickerBoxHour.ItemsSource = Enumerable.Range(0, 24);
            pickerBoxMinute.ItemsSource = Enumerable.Range(0, 60);

            pickerBoxHour.SelectionChanged += (sender, args) => SetTimeProperty();
            pickerBoxMinute.SelectionChanged += (sender, args) => SetTimeProperty();

            Time = DateTime.Now;
        }

        public static readonly DependencyProperty TimeProperty = DependencyProperty.RegisterAttached("Time", typeof(DateTime), typeof(TimePicker),
            new FrameworkPropertyMetadata(DateTime.Now, TimePropertyChanged));

        public DateTime Time
        {
            get => (DateTime)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        private static void TimePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
            if (dependencyPropertyChangedEventArgs.OldValue != dependencyPropertyChangedEventArgs.NewValue) {
                var picker = (TimePicker)dependencyObject;
                var time = (DateTime)dependencyPropertyChangedEventArgs.NewValue;

                // Just to ensure a changed property does not trigger another property change
                // For that _isInSettingTime flag ist needed
                picker._isInSettingTime = true;
                try {
                    // Without the flag, selecting the hour first would build a Time from the new
                    // hour and the old minute before the minute is set.
                    picker.pickerBoxHour.SelectedItem = time.Hour;
                    picker.pickerBoxMinute.SelectedItem = time.Minute;
                } finally {
                    picker._isInSettingTime = false;
                }
            }
        }

        private void SetTimeProperty()
        {
            if (_isInSettingTime) {
                return;
            }

            // Both lists need a selection. Picking 14 and 30 gives today at 14:30:00, so seconds
            // are always zero.
            if (pickerBoxHour.SelectedItem != null && pickerBoxMinute.SelectedItem != null)
                Time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, (Int32)pickerBoxHour.SelectedItem, (Int32)pickerBoxMinute.SelectedItem, 0);
        }
    }
}
