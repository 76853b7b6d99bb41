using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    /// <summary>
    /// A trigger that fires its actions when the given key (with the given modifiers) goes down on
    /// its element.
    /// </summary>
    public class KeyTrigger : TriggerBase<UIElement>
    {
        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.Register("Key", typeof(Key), typeof(KeyTrigger), null);

        public static readonly DependencyProperty ModifiersProperty =
            DependencyProperty.Register("Modifiers", typeof(ModifierKeys), typeof(KeyTrigger), null);

        public Key Key
        {
            get { return (Key)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        public ModifierKeys Modifiers
        {
            get { return (ModifierKeys)GetValue(ModifiersProperty); }
            set { SetValue(ModifiersProperty, value); }
        }

        /// <summary>
        /// Called at start so that views can use key triggers; the trigger is found by its type in
        /// XAML, so nothing needs registering with the message parser.
        /// </summary>
        public static void Register()
        {
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.KeyDown += OnKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.KeyDown -= OnKeyDown;
            base.OnDetaching();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key && Keyboard.Modifiers == Modifiers)
            {
                InvokeActions(e);
            }
        }
    }
}
