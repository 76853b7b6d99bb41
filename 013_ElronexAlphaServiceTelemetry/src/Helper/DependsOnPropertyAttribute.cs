using System;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// Attribute that allows INotifyPropertyChanged objects to indicate that their property value
    /// "depends" on one or more other properties. It's the NotifyPropertyChangedExtensions' extension method
    /// <seealso cref="NotifyPropertyChangedExtensions.RaisePropertyChanged(System.ComponentModel.INotifyPropertyChanged, string)"/>
    /// that inspects these attributes and aids in raising all associated PropertyChanged events.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class DependsOnPropertyAttribute : Attribute
    {
        /// <summary>
        /// Read by NotifyPropertyChangedExtensions to find which properties to re-raise when the
        /// named property changes.
        /// </summary>
        private readonly string _propertyName;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependsOnPropertyAttribute"/> class.
        /// </summary>
        /// <param name="propertyName">Name of the property this one depends on.</param>
        public DependsOnPropertyAttribute(string propertyName)
        {
            // The name is not checked here; a name with no matching public property simply never
            // triggers the dependent event.
            this._propertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the property this one depends on.
        /// </summary>
        public string PropertyName
        {
            get { return this._propertyName; }
        }
    }
}
