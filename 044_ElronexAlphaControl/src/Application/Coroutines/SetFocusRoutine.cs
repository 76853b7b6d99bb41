namespace Elronex.AlphaControl.Application.Coroutines
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Controls;

    using Elronex.AlphaControl.Foundation.Extensions;

    using Caliburn.Micro;

    /// <summary>
    /// Coroutine routine to set focus within the given ActionExecutionContext.
    /// </summary>
    public class SetFocusRoutine : RoutineBase
    {
        /// <summary>
        /// The name of the control to focus.
        /// </summary>
        private readonly string _controlToFocus;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetFocusRoutine"/> class.
        /// </summary>
        /// <param name="controlToFocus"></param>
        protected SetFocusRoutine(string controlToFocus)
        {
            this._controlToFocus = controlToFocus;
        }

        /// <summary>
        /// Creates a <see cref="SetFocusRoutine"/> that will find the control by a given property expression.
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="property"></param>
        /// <returns></returns>
        public static SetFocusRoutine ByProperty<TProperty>(Expression<Func<TProperty>> property)
        {
            // Only a plain member access such as () => this.UserName works here; any other
            // expression body fails the cast, and only the member name is kept to match the
            // control's x:Name.
            return ByName(((MemberExpression)property.Body).Member.Name);
        }
        
        /// <summary>
        /// Creates a <see cref="SetFocusRoutine"/> that will find the control by a given controlName expression.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static SetFocusRoutine ByName(string name)
        {
            return new SetFocusRoutine(name);
        }

        /// <summary>
        /// Executes the routine.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Execute(ActionExecutionContext context)
        {
            // Search the UserControl .Xaml to see if it contains the control we should focus on
            // Required controls: CheckBoxes, TextBoxes, PasswordBox, Buttons, ComboBoxes
            Action findControl = () =>
            {
                // The match is by Name among checkboxes, text boxes, password boxes, buttons and
                // combo boxes. SingleOrDefault throws if two such controls share the name, and a
                // view that is not a UserControl reaches the extension as null.
                Control control =
                    (context.View as UserControl)
                        .GetChildrenByType<Control>(
                            c => c is CheckBox || c is TextBox || c is PasswordBox || c is Button || c is ComboBox, true)
                        .SingleOrDefault(c => c.Name == this._controlToFocus);

                if (control != null)
                {
                    control.AsyncFocus();

                    // If it's a ComboBox, let's find the TextBox inside to focus on
                    if (control is ComboBox)
                    {
                        // An editable ComboBox keeps a visible TextBox in its template; that box
                        // takes the place of the combo so its text can be selected. A non-editable
                        // combo yields null and nothing is selected.
                        control = control.GetChildrenByType<TextBox>(box => box.Visibility == System.Windows.Visibility.Visible, true).FirstOrDefault();
                    }

                    // If it's a TextBox, we'll highlight all the contents
                    var textBox = control as TextBox;
                    if (textBox != null)
                    {
                        textBox.SelectAll();
                    }
                }
            };

            // The search and focus run on the UI thread, and the completed event is raised
            // straight after without waiting for the focus to land.
            Caliburn.Micro.Execute.OnUIThread(findControl);
            this.RaiseCompletedEvent();
        }
    }
}
