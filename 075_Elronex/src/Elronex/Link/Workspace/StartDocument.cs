/*
 * Start page document with the fixed key START. It shows a rich text box filling the page: two
 * blank lines, then the localized start page text with a newline passed as its placeholder. The
 * font uses the parent's font family at the size from the start tab font size setting. Clicked
 * links are handed to Process.Start.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Elronex.Link.Configuration;
using Nevron.UI.WinForm.Controls;
using Elronex.Internationalization;

namespace Elronex.Link.Workspace
{
	internal sealed class StartDocument : NUIDocument
	{
		#region Public Constructors


		public StartDocument(Control parentForm)
		{
			Key = "START";
			Text = ResourceStrings.GetString("resStartPage");

			documentContent = new NRichTextBox();
			documentContent.LinkClicked += new LinkClickedEventHandler( StartLinkClicked );
            documentContent.Font = new Font(parentForm.Font.FontFamily, StartTabFontSizeSetting.GetStartTabFontSizeSetting());

			documentContent.AppendText(Environment.NewLine);
			documentContent.AppendText(Environment.NewLine);
			documentContent.AppendText(string.Format(
				ResourceStrings.GetString("START_PAGE_CONTENT"), Environment.NewLine));

			documentContent.Dock = DockStyle.Fill;

			Client = documentContent;
		}

		#endregion Public Constructors

		#region Private Methods

		static void StartLinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				// Any failure to open the link is swallowed, so a link that cannot be started
				// simply does nothing.
				Process.Start(e.LinkText);
			}
			catch
			{
				// do nothing...
			}
		}

		#endregion Private Methods

		#region Private Fields

		/// <summary>
		/// Assigned once in the constructor and used as the document's client.
		/// </summary>
		private readonly NRichTextBox documentContent;

		#endregion Private Fields
	}
}
