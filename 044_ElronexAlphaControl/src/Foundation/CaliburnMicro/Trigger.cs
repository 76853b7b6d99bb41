/*
 * Lets triggers be supplied as a plain list through the attached CaliburnInteraction.Triggers
 * property. When the property changes, the callback copies each trigger from the new list into the
 * element's System.Windows.Interactivity trigger collection, which attaches them to the element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interactivity;
using Caliburn.Micro;
using TriggerBase = System.Windows.Interactivity.TriggerBase;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    /// <summary>
    /// Class Triggers
    /// </summary>
    public class Triggers : List<TriggerBase> { }

    /// <summary>
    /// Class application behaviour
    /// </summary>
    public static class CaliburnInteraction
    {
        public static Triggers GetTriggers(DependencyObject obj)
        {
            return (Triggers)obj.GetValue(TriggersProperty);
        }

        public static void SetTriggers(DependencyObject obj, Triggers value)
        {
            obj.SetValue(TriggersProperty, value);
        }

        // Using a DependencyProperty as the backing store for Triggers.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached(nameof(Triggers), typeof(Triggers), typeof(CaliburnInteraction),
                new UIPropertyMetadata(null, OnPropertyTriggersChanged));

        /// <summary>
        /// Triggers from an earlier value are not removed, so each assignment adds to the ones
        /// already attached. Interaction.GetTriggers creates the collection if the element has
        /// none.
        /// </summary>
        private static void OnPropertyTriggersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var triggerCollection = Interaction.GetTriggers(d);

            foreach (var trigger in (e.NewValue as Triggers))
            {
                triggerCollection.Add(trigger);
            }
        }
    }
}
