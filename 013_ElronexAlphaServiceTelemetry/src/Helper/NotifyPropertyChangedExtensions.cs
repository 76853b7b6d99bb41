using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// A set of extension methods for the INotifyPropertyChange interface.
    /// </summary>
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Caches per runtime type; Add on the dictionary interface throws if two threads fill the
        /// same type at once.
        /// </summary>
        private static readonly IDictionary<Type, IList<PropertyInfo>> PropertyCache = new ConcurrentDictionary<Type, IList<PropertyInfo>>();
        private static readonly IDictionary<Type, FieldInfo> FieldInfoCache = new ConcurrentDictionary<Type, FieldInfo>();

        /// <summary>
        /// Raises the <see cref="System.ComponentModel.INotifyPropertyChanged.PropertyChanged"/> event for the
        /// <see paramref="propertyName"/> and for each property that depends on the <see paramref="propertyName"/> property
        /// </summary>
        /// <param name="obj">The <see cref="System.ComponentModel.INotifyPropertyChanged"/> object to raise the event on.</param>
        /// <param name="propertyName">The name of the property.</param>
        public static void RaisePropertyChanged(this INotifyPropertyChanged obj, string propertyName)
        {
            // Reads the backing field of the PropertyChanged event, so only types with a
            // non-public instance field of that exact name raise anything.
            var propertyChangedDelegate = GetEventDelegate(obj);
            // Shared across the whole recursion so cycles between dependent properties stop after
            // each name is raised once.
            var calledProperties = new List<string>();
            RaiseDependentPropertyChange(obj, propertyName, propertyChangedDelegate, calledProperties);
        }

        /// <summary>
        /// Raises the <see cref="System.ComponentModel.INotifyPropertyChanged.PropertyChanged"/> event for the
        /// property identified by the <see paramref="propertySelector"/> expression and for each property that depends on this property.
        /// </summary>
        /// <typeparam name="TResult">The type of the T result.</typeparam>
        /// <param name="obj">The on object that raises the event</param>
        /// <param name="propertySelector">Expression that identifies the property to raise the event for.</param>
        public static void RaisePropertyChanged<TResult>(this INotifyPropertyChanged obj, Expression<Func<TResult>> propertySelector)
        {
            // Only a plain member access such as () => Name is handled; any other expression
            // raises nothing.
            var memberExpr = propertySelector.Body as MemberExpression;
            if (memberExpr != null)
            {
                obj.RaisePropertyChanged(memberExpr.Member.Name);
            }
        }

        private static void RaiseDependentPropertyChange(INotifyPropertyChanged obj, string propertyName, MulticastDelegate propertyChangedDelegate, IList<string> calledProperties)
        {
            if (null == propertyChangedDelegate)
            {
                return;
            }

            // Names that are not properties of the runtime type are ignored, which also stops
            // dependencies on misspelled names.
            if (obj.GetType().GetProperty(propertyName) == null)
            {
                return;
            }

            if (calledProperties.Contains(propertyName))
            {
                return;
            }

            calledProperties.Add(propertyName);

            // The property itself is raised before any of the properties that depend on it.
            InvokeDelegate(obj, propertyName, propertyChangedDelegate);

            var dependsOnThis = GetDependentProperties(obj, propertyName);
            dependsOnThis.ForEach(dependentProperty => RaiseDependentPropertyChange(obj, dependentProperty.Name, propertyChangedDelegate, calledProperties));
        }

        private static FieldInfo GetFieldInfoOfEvent(INotifyPropertyChanged obj)
        {
            var objType = obj.GetType();
            if (FieldInfoCache.ContainsKey(objType))
            {
                return FieldInfoCache[objType];
            }

            // A null field is cached too, so a type without such a field is not looked up by
            // reflection again.
            var fieldInfo = objType.GetField("PropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfoCache.Add(objType, fieldInfo);
            return fieldInfo;
        }

        private static MulticastDelegate GetEventDelegate(INotifyPropertyChanged obj)
        {
            var fieldInfo = GetFieldInfoOfEvent(obj);

            return (null == fieldInfo) ? null : fieldInfo.GetValue(obj) as MulticastDelegate;
        }

        private static void InvokeDelegate(INotifyPropertyChanged obj, string propertyName, MulticastDelegate propertyChangedDelegate)
        {
            var args = new PropertyChangedEventArgs(propertyName);
            // Calls each handler by reflection, so an exception from a handler arrives wrapped in
            // TargetInvocationException and stops the remaining handlers.
            propertyChangedDelegate.GetInvocationList().ForEach(handler => handler.Method.Invoke(handler.Target, new object[] { obj, args }));
        }

        private static IEnumerable<PropertyInfo> GetDependentProperties(INotifyPropertyChanged obj)
        {
            var objType = obj.GetType();
            if (PropertyCache.ContainsKey(objType))
            {
                return PropertyCache[objType];
            }

            var propertyInfo = objType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // Only public instance properties carrying at least one DependsOnPropertyAttribute are
            // kept for the per-name lookup.
            var result = propertyInfo.Where(prop => prop.GetCustomAttributes(typeof(DependsOnPropertyAttribute), true).Any()).ToList();

            PropertyCache.Add(objType, result);
            return result;
        }

        private static IEnumerable<PropertyInfo> GetDependentProperties(INotifyPropertyChanged obj, string nameOfBaseProperty)
        {
            var dependentTo = GetDependentProperties(obj);
            return dependentTo.Where(prop => prop.GetCustomAttributes(typeof(DependsOnPropertyAttribute), true)
                                             .Cast<DependsOnPropertyAttribute>()
                                             .Any(attr => attr.PropertyName == nameOfBaseProperty));
        }
    }
}
