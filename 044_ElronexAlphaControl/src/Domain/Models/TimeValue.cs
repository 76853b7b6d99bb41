/*
 * Holds one timestamped sample: an optional integer value plus optional text. It offers two
 * comparisons: one checks the value and text only, the other also checks the timestamp.
 */
namespace Elronex.AlphaControl.Domain.Models {
	using System;
	using System.Diagnostics;
	using Elronex.Extensions;

	[DebuggerDisplay("TimeStamp = {TimeStamp}, Value = {Value}")]
	public class TimeValue {
		public TimeValue() {
			Value = null;
		}
		public TimeValue(DateTime timeStamp) {
			Value = null;
			TimeStamp = timeStamp;
		}
		public TimeValue(DatalogViewModel.AlarmTypes alarmType) {
			// Shifts the alarm type up by one, so an enum value of 0 gives Value 1.
			Value = 1 + (int) alarmType;
		}
		public TimeValue(DatalogViewModel.AlarmTypes alarmType, DateTime timeStamp) {
			Value = 1 + (int) alarmType;
			TimeStamp = timeStamp;
		}

		public DateTime TimeStamp { get; set; }
		public string AdditionalData { get; set; }
		public int? Value { get; set; }

		public bool AreValueAndAdditionalDataEqual(TimeValue toCompare) {
			if ( Value.HasValue != toCompare.Value.HasValue ) {
				return false;
			}

			// Either side null while the other is not counts as unequal; two nulls pass on to the
			// value check.
			if ( AdditionalData == null && toCompare.AdditionalData != null || AdditionalData != null && toCompare.AdditionalData == null ) {
				return false;
			}

			if ( !Value.Equals(toCompare.Value) ) {
				return false;
			}

			// Text compares with string.Equals, which is case-sensitive.
			return AdditionalData == null || AdditionalData.Equals(toCompare.AdditionalData);
		}

		/// <summary>
		/// Full equality is value and text as above, then an exact DateTime match on TimeStamp.
		/// </summary>
		public bool AreEqual(TimeValue toCompare) {
			if ( !AreValueAndAdditionalDataEqual(toCompare) ) {
				return false;
			}

			return TimeStamp.Equals(toCompare.TimeStamp);
		}
	}
}
