/*
 * Entity class for a categorized key and value setting that always keeps its value as a string.
 * GetValue and SetValue convert to and from string, int, bool and double, and any other type
 * throws NotSupportedException. Doubles are stored with '.' as the decimal separator whatever the
 * culture, so a value written under one culture reads back correctly under another.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, Category = {Category}, Key = {Key}, Value = {Value}")]
	public class GlobalSetting : IDbEntityWithID
	{
		private const string DecimalSeparator = ".";
		private const string BoolTrueString = "true";
		private const string BoolFalseString = "false";

		public GlobalSetting()
		{
			ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public GlobalSettingCategory Category { get; set; }
		public string Key { get; set; }
		public string Value { get; set; }

		public T GetValue<T>(CultureInfo cultureInfo = null)
		{
			if (typeof(T) == typeof(string))
			{
				return (T)(object)Value;
			}
			else if (typeof(T) == typeof(int))
			{
				// int.Parse throws if Value is null or not a whole number.
				return (T)(object)int.Parse (Value);
			}
			else if (typeof(T) == typeof(bool))
			{
				// Any Value that is not a case-insensitive match for "true", including null or
				// "1", reads as false.
				return (T)(object)BoolTrueString.Equals (Value, StringComparison.OrdinalIgnoreCase);
			}
			else if (typeof(T) == typeof(double))
			{
				// A null culture falls back to CurrentUICulture. Example: with a culture whose
				// separator is ",", stored "1.5" becomes "1,5" before parsing, giving 1.5.
				cultureInfo = cultureInfo ?? CultureInfo.CurrentUICulture;
				return (T)(object)double.Parse(Value.Replace (DecimalSeparator, cultureInfo.NumberFormat.NumberDecimalSeparator), cultureInfo);
			}

			throw new NotSupportedException (string.Format ("type <{0}> not supported for value {1}", typeof(T).FullName, Value));
		}

		public void SetValue<T>(T value, CultureInfo cultureInfo = null)
		{
			if (typeof(T) == typeof(string))
			{
				Value = (string)(object)value;
				return;
			}
			else if (typeof(T) == typeof(int))
			{
				Value = value.ToString ();
				return;
			}
			else if (typeof(T) == typeof(bool))
			{
				Value = (bool)(object)value ? BoolTrueString : BoolFalseString;
				return;
			}
			else if (typeof(T) == typeof(double))
			{
				cultureInfo = cultureInfo ?? CultureInfo.CurrentUICulture;
				// The value is formatted with cultureInfo, so the Replace turns that culture's
				// separator into '.'.
				Value = ((double)(object)value).ToString(cultureInfo).Replace (cultureInfo.NumberFormat.NumberDecimalSeparator, DecimalSeparator);
				return;
			}

			throw new NotSupportedException (string.Format ("type <{0}> not supported for value {1}", typeof(T).FullName, value));
		}
	}
}
