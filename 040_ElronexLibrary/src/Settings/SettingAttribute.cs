namespace Elronex.Library.Settings
{
	using System;

	/// <summary>
	/// Only one setting marker is allowed per class or property. A duplicate is a compile error.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
	public class SettingAttribute : Attribute
	{
		/// <summary>
		/// Gets or sets the name of the setting. Can only be empty if
		/// the attribute is applied to a property
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the default value of the setting
		/// </summary>
		public object DefaultValue { get; set; }
	}
}
