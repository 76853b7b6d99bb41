/*
 * Code-behind for the networking info view; its tooltip handler refreshes a control's ToolTip
 * binding just before the tooltip opens.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views
{
    public partial class NetworkingInfoView
    {
        public NetworkingInfoView()
        {
            InitializeComponent();
        }


        private void FrameworkElement_OnToolTipOpening(object sender, ToolTipEventArgs e)
        {
            DependencyObject theControl = sender as DependencyObject;
            if (theControl == null)
                return;

            // Pulling the current source value here means the tooltip shows fresh data instead of
            // the last value the binding pushed.
            BindingExpression bindingExpr = BindingOperations.GetBindingExpression(theControl, ToolTipProperty);
            if (bindingExpr != null) bindingExpr.UpdateTarget();
        }
    }
}
