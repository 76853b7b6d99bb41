using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elronex.AlphaControl.Presentation.Views.Settings
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView
    {
        #region Constructors (1) 

        public AboutView()
        {
            InitializeComponent();

            // The year is never below 2014, so a clock reading 2012 still yields "2014".
            var year = DateTime.Now.Year <= 2014 ? "2014" : DateTime.Now.ToString("yyyy");
            // The markup text acts as the format string, so its placeholder receives the year.
            textBlockCopyright.Text = string.Format(textBlockCopyright.Text, year);
        }

        #endregion Constructors 

        #region Event Handlers (2) 

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start(((TextBlock)sender).Tag.ToString());
        }

        private void SelectedCulture_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var parent = sender as Image;
                var context = parent.ContextMenu;
                context.PlacementTarget = parent;
                context.IsOpen = true;
            }
        }

        #endregion Event Handlers 
    }
}
