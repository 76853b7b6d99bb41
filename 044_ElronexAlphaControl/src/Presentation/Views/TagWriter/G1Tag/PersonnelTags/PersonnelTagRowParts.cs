using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.PersonnelTags
{
    /// <summary>
    /// Cell of a tag row: shows the row's model (the tag) through its view, as Caliburn shows a model.
    /// </summary>
    public class PersonnelRowContentLoader : ContentControl
    {
        public PersonnelRowContentLoader()
        {
            DataContextChanged += (sender, e) => View.SetModel(this, e.NewValue);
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
