using System.Linq;
using Presentation.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Custom <see cref="PieControl"/> to handle the plan acknowledge button in Altair.
    /// <see cref="TileDetailsAltairView"/>
    /// </summary>
    public class AltairPieControl : PieControl
    {
        /// <summary>
        /// Sets the brush for a slice at specific index. If the <see cref="Pie"/> contains 4 values, indices from 3 on are shifted down by one.
        /// </summary>
        /// <param name="brush">The brush to set.</param>
        /// <param name="index">The index at which to set the brush.</param>
        protected override void SetBrushForSliceAtIndex(System.Windows.Media.Brush brush, int index)
        {
            // With four values, the base indices 3 and up map one lower. Index 3 goes to 2 and
            // index 4 goes to 3, so slices 2 and 3 both end up in slot 2, with the later brush
            // winning.
            if (Pie.Count == 4 && index >= 3)
            {
                index--;
            }
            base.SetBrushForSliceAtIndex(brush, index);
        }
    }
}
