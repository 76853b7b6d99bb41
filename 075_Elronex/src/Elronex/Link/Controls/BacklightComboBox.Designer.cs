using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.Link.UI;
using Elronex.Stellar.Data;

namespace Elronex.Link.Controls
{
    public class BacklightComboBox : ComboBox
    {
        #region Fields

        private IContainer components = null;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="BacklightComboBox"/> class.
        /// </summary>
        public BacklightComboBox()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods


        /// <summary>
        /// Translates a timespan into an appropriate value to be sent to an instrument.
        /// </summary>
        /// <param name="span"></param>
        /// <returns></returns>
        public static int ClipTimeout(BacklightOptions span)
        {
            if (span.Activity == Stellar.Primitives.OptionState.Inactive)
                return 0;
            if (span.Timeout >= TimeSpan.FromSeconds(0) && span.Timeout <= TimeSpan.FromSeconds(15))
                return 110;
            if (span.Timeout >= TimeSpan.FromSeconds(16) && span.Timeout <= TimeSpan.FromSeconds(30))
                return 130;
            if (span.Timeout >= TimeSpan.FromSeconds(31) && span.Timeout <= TimeSpan.FromSeconds(120))
                return 1;
            if (span.Timeout >= TimeSpan.FromSeconds(121) && span.Timeout <= TimeSpan.FromSeconds(240))
                return 3;
            if (span.Timeout >= TimeSpan.FromSeconds(241) && span.Timeout <= TimeSpan.FromSeconds(480))
                return 5;
            if (span.Timeout >= TimeSpan.FromSeconds(481) && span.Timeout <= TimeSpan.FromSeconds(600))
                return 10;

            return 249;
        } 


        /// <summary>
        /// Gets the specified backlight combo index.
        /// </summary>
        /// <param name="options">The backlight Options.</param>
        /// <returns>The combo index of whatever matches the timeout (or rather timeout enabled for that matter).</returns>
		public ComboItem GetBacklightComboIndex(BacklightOptions options)
        {
            int val = ClipTimeout(options);
            foreach (ComboItem ci in Items)
            {
                if (ci.Value == val)
                    return ci;
            }
            return (ComboItem)Items[0];
        }

        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	    protected override void Dispose(bool disposing)
	    {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
		    base.Dispose(disposing);
	    }

        #endregion IDisposable implementation

        #region Windows Designer generated / Members

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
	    private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BacklightControl
            // 
            this.Name = "BacklightControl";
            this.Size = new System.Drawing.Size(644, 21);
            this.ResumeLayout(false);
        }


	#endregion
    }
}
