using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.PersonnelTags
{
    /// <summary>
    /// Actions cell of a tag row: show, edit and delete the row's record, each calling the list's view model with it.
    /// </summary>
    public class PersonnelRowContentLoader : ContentControl
    {
        public PersonnelRowContentLoader()
        {
            var actions = new StackPanel { Orientation = Orientation.Horizontal };
            actions.Children.Add(RowAction("ShowDetails", Properties.Resources.ToolTipView));
            actions.Children.Add(RowAction("EditDetails", Properties.Resources.ToolTipEdit));
            actions.Children.Add(RowAction("DeletePersonnel", Properties.Resources.ToolTipDelete));
            Content = actions;
        }

        private static Button RowAction(string method, string text)
        {
            var button = new Button { Content = text };
            Message.SetAttach(button, "[Event Click] = [Action " + method + "($dataContext)]");
            return button;
        }
    }

    /// <summary>
    /// Loaded action of the tag list: runs the view model's EnableControl command with the list's view.
    /// </summary>
    public class PersonnelTagEvents : TriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty EnableControlCommandProperty = DependencyProperty.Register(
            "EnableControlCommand", typeof(ICommand), typeof(PersonnelTagEvents));

        public ICommand EnableControlCommand
        {
            get { return (ICommand)GetValue(EnableControlCommandProperty); }
            set { SetValue(EnableControlCommandProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            if (EnableControlCommand != null && EnableControlCommand.CanExecute(AssociatedObject))
            {
                EnableControlCommand.Execute(AssociatedObject);
            }
        }
    }
}
