namespace Elronex.AlphaControl.Controls {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;

    /// <summary>
    /// Custom proxy class to use string formatting in the controls, e.g. DateTime
    /// Acutally a string can be formatted without custom code as such: StringForamt=\{0:yyyy-MM-dd\}
    /// https://docs.microsoft.com/en-us/dotnet/standard/base-types/formatting-types
    /// </summary>
    public class StringFormatProxy : FrameworkElement
    {
        /// <summary>
        /// Dependency property for a string format (https://msdn.microsoft.com/en-us/library/ms753376.aspx)
        /// </summary>
        public static readonly DependencyProperty StringFormatProperty = DependencyProperty.Register("StringFormat", typeof(string),
                                                                                                     typeof(StringFormatProxy), new PropertyMetadata("{0}", DataChanged));

        /// <summary>
        /// Gets or sets the formatting string
        /// </summary>
        public string StringFormat
        {
            set => SetValue(StringFormatProperty, value);
            get => (string)GetValue(StringFormatProperty);
        }

        /// <summary>
        /// Dependency property for a value which will be formatted
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object),
                                                                                              typeof(StringFormatProxy), new PropertyMetadata("{0}", DataChanged));

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public object Value
        {
            set => SetValue(ValueProperty, value);
            get => GetValue(ValueProperty);
        }

        /// <summary>
        /// Triggers the update of our resulting string
        /// </summary>
        private static void DataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Every format, value and list change recomputes Result through UpdateValue.
            if (sender is StringFormatProxy format)
                format.UpdateValue();
        }

        /// <summary>
        /// Dependency property for the resulting string
        /// </summary>
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(string),
                                                                                               typeof(StringFormatProxy), new PropertyMetadata(null));

        /// <summary>
        /// Gets the resulting string
        /// </summary>
        public string Result
        {
            set => SetValue(ResultProperty, value);
            get => (string)GetValue(ResultProperty);
        }

        /// <summary>
        /// Dependency property for multiple values which will be formatted
        /// Usage: StringFormat="{}Bin {0}, Pos {1} {2}" ValueList="{Binding BinId,Pos.X,Pos.Y}"
        /// </summary>
        public static readonly DependencyProperty ValueListProperty = DependencyProperty.Register("ValueList", typeof(List<object>),
                                                                                                  typeof(StringFormatProxy), new PropertyMetadata(null, DataChanged));

        /// <summary>
        /// Gets or sets a list of values used for formating a specific string which contains more than one formatting option
        /// </summary>
        public List<object> ValueList
        {
            set => SetValue(ValueListProperty, value);
            get => (List<object>)GetValue(ValueListProperty);
        }
        public void UpdateValue()
        {
            if (this.ValidateFormatValues())
            {
                // ValueList wins over Value whenever it is set, even if the format has a single
                // placeholder.
                this.Result = this.ValueList != null ? String.Format(this.StringFormat, this.ValueList.ToArray()) : String.Format(this.StringFormat, this.Value);
            }
        }

        /// <summary>
        /// Validates the amount of format values in complex formatting scenarios
        /// </summary>
        private bool ValidateFormatValues()
        {
            // Finds the highest placeholder index, skipping escaped braces; "{0} {2}" gives 3. No
            // placeholder yields -1, so the count becomes 0.
            Int32 formatCount = Regex.Matches(this.StringFormat, @"(?<!\{)\{([0-9]+).*?\}(?!})").
                Cast<Match>().
                Select(m => Int32.Parse(m.Groups[1].Value)).
                DefaultIfEmpty(-1).
                Max() + 1;

            // 1. no complex scenario, e.g. String format is "{0}" (no item count in value list)
            // 2. the number of list items equals to the amount of format options
            return formatCount <= 1 || (this.ValueList != null && this.ValueList.Count == formatCount);
        }
    }
}
