/*
 * Code-behind for the AlphaLink view, whose button handler opens a button's context menu on a
 * normal click.
 */
using Elronex.AlphaControl.Presentation.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaLink
{
	public partial class AlphaLinkView : UserControl
	{
		#region Public Constructors

		public AlphaLinkView()
		{
			InitializeComponent();
		}
		#endregion Public Constructors

		#region Button event handler

		/// <summary>
		/// Casts sender to Button, so it may only be wired to buttons that have a ContextMenu set.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			((Button)sender).ContextMenu.IsOpen = true;
		}

		#endregion Button event handler
	}
}
