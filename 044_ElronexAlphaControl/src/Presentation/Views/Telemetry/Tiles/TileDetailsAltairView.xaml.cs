/*
 * Makes the TextBlocks in this view re-read their bound Foreground whenever the ThemeManager
 * singleton raises PropertyChanged, for any property name. The subscription is tied to the view's
 * Loaded and Unloaded events.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.Library.Extensions;
using Elronex.Theme;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Interaction logic for TileDetailsAltairView.
    /// </summary>
    public partial class TileDetailsAltairView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TileDetailsAltairView"/> class.
        /// </summary>
        public TileDetailsAltairView()
        {
            InitializeComponent();
            Loaded += (s, e) =>
            {
                // Removing the handler before adding it keeps a single subscription when Loaded
                // fires more than once.
                ThemeManager.Instance.PropertyChanged -= Instance_PropertyChanged;
                ThemeManager.Instance.PropertyChanged += Instance_PropertyChanged;
            };
            // Unsubscribing stops the long-lived singleton from holding this view and refreshing
            // it while it is unloaded.
            Unloaded += (s, e) => ThemeManager.Instance.PropertyChanged -= Instance_PropertyChanged;
        }

        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A TextBlock whose Foreground has no binding returns null here and is skipped.
            this.GetChildrenByType<TextBlock>(x => true, true).ForEach(
                x => x.GetBindingExpression(TextBlock.ForegroundProperty)?.UpdateTarget());
        }
    }
}
