using System.ComponentModel;
using System.Linq;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Presentation.Controls.PivotViewer;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application
{
    public class CustomPivotCollectionViewSource : PivotCollectionViewSource
    {
        /// <summary>
        /// Invalidates only the items in the collection that are affected by the given property.
        /// </summary>
        /// <param name="icm">The <see cref="IIcm"/> where the property changed.</param>
        /// <param name="args">Identifies the property that was changed.</param>
        public void Invalidate(IIcm icm, PropertyChangedEventArgs args)
        {
            // Null args mean "unknown change", so the whole view is refreshed without asking the
            // groups. Otherwise only a property that some group depends on triggers the costly
            // refresh.
            if (args == null || GroupDescriptions.OfType<IPropertyGroupDescription>().Any(group => group.IsInvalid(icm, args)))
            {
                View.Refresh();
            }
        }
    }
}
