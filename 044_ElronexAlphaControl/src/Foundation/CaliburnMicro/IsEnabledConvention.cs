/*
 * Adds a naming convention that binds an element's IsEnabled to a view model property. Register
 * adds an IsEnabled convention for FrameworkElement and wraps the current
 * ViewModelBinder.BindProperties. For each named element, the wrapper looks up a matching property
 * and binds it. It then hands the full element list to the previous binder, so normal name-based
 * bindings still happen. Each call to Register wraps the binder once more.
 */
using System;
using System.Reflection;
using System.Windows;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    public static class IsEnabledConvention
    {
        public static void Register()
        {
            ConventionManager.AddElementConvention<FrameworkElement>(UIElement.IsEnabledProperty, "IsEnabled", "IsEnabledChanged");

            var baseBindProperties = ViewModelBinder.BindProperties;

            ViewModelBinder.BindProperties = (frameWorkElements, viewModels) =>
            {
                // Checks for properties to bind
                foreach (var frameworkElement in frameWorkElements)
                {
                    var tuple = GetMatchingPropertyInfo(frameworkElement, viewModels);

                    if (tuple == null)
                    {
                        continue;
                    }

                    // This is always the FrameworkElement convention registered above, whatever
                    // the element's own type, so the binding target is IsEnabled rather than the
                    // type's default property.
                    var element = typeof(FrameworkElement);
                    var selectedConvention = ConventionManager.GetElementConvention(element);

                    // An existing binding on IsEnabled is left in place.
                    ConventionManager.SetBindingWithoutBindingOverwrite(viewModels, tuple.Item2,
                        tuple.Item1, frameworkElement, selectedConvention,
                        selectedConvention.GetBindableProperty(frameworkElement));
                }

                return baseBindProperties(frameWorkElements, viewModels);
            };
        }

        private static Tuple<PropertyInfo, string> GetMatchingPropertyInfo(FrameworkElement frameworkElement, Type viewModels)
        {
            // Candidate names are tried in order, each matched case-insensitively, and the first
            // match wins. For an element named Save the order is IsSaveEnabled, then SaveEnabled,
            // then SaveIsEnabled.
            var suggestedName = "Is" + frameworkElement.Name + "Enabled";

            var propertyInfoWithIsPefix = ConventionManager.GetPropertyCaseInsensitive(viewModels, suggestedName);

            if (propertyInfoWithIsPefix != null)
            {
                return new Tuple<PropertyInfo, string>(propertyInfoWithIsPefix, suggestedName);
            }

            suggestedName = frameworkElement.Name + "Enabled";

            var propertyInfoWithEnabledPefix = ConventionManager.GetPropertyCaseInsensitive(viewModels, suggestedName);

            if (propertyInfoWithEnabledPefix != null)
            {
                return new Tuple<PropertyInfo, string>(propertyInfoWithEnabledPefix, suggestedName);
            }

            suggestedName = frameworkElement.Name + "IsEnabled";

            var propertyInfoWithIsEnabledPefix = ConventionManager.GetPropertyCaseInsensitive(viewModels, suggestedName);

            if (propertyInfoWithIsEnabledPefix != null)
            {
                return new Tuple<PropertyInfo, string>(propertyInfoWithIsEnabledPefix, suggestedName);
            }

            return null;
        }
    }
}
