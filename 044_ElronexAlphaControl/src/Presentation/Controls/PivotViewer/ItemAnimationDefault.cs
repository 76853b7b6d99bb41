/*
 * Moves each pivot item's scale and position toward its targets, one frame at a time, as a damped
 * spring. Setup must run first for each item: it builds the two transforms that Animate later
 * updates by index. Animate takes a per-item pull strength, steps location and scale through
 * GeometryHelper.Animate, and stores the new values and velocities back on the ItemData. It
 * reports whether either part is still moving. BeginFrame and EndFrame do nothing here.
 */
using System.Windows;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public class ItemAnimationDefault : IItemAnimation
    {
        public ItemAnimationDefault()
        {
            Dampening = 0.2;
            Attraction = 2;
            Variation = 1;
        }

        /// <summary>
        /// Both the location step and the scale step use Diff as their two stop thresholds and
        /// TerminalVelocity as their speed cap.
        /// </summary>
        private const double Diff = 0.1, TerminalVelocity = 10000;

        #region IItemAnimation Members
        /// <summary>
        /// Order matters: the scale transform goes at index 0 and the translate transform at index
        /// 1, because Animate casts Children[0] and Children[1] to those types.
        /// </summary>
        public void Setup(ItemData itemData)
        {
            itemData.Transform.Children.Add(new ScaleTransform(1, 1));
            itemData.Transform.Children.Add(new TranslateTransform(itemData.CurrentLocation.X, itemData.CurrentLocation.Y));
        }
        public void BeginFrame()
        {
        }
        public bool Animate(ItemData itemData)
        {
            // RandomSeed lies in [0,1), so with Variation 1 the multiplier ranges from 0.5 to 1.5.
            // With the defaults (Attraction 2) and seed 0.5, the factor is 0.02*1 = 0.02. The
            // business preset (Attraction 5) gives 0.025 to 0.075.
            double attractionFactor = Attraction * 0.01 * (1 + (Variation * itemData.RandomSeed - 0.5));

            bool alive = AnimateLocation(itemData, attractionFactor);
            // AnimateScale is placed before the || so that it always runs, even when the location
            // step already returned true.
            alive = AnimateScale(itemData, attractionFactor) || alive;
            // The transforms are updated only while something is still moving, so items that have
            // settled cost no transform writes.
            if (alive)
            {
                ((ScaleTransform)itemData.Transform.Children[0]).SetToPoint(itemData.CurrentScale);
                ((TranslateTransform)itemData.Transform.Children[1]).SetToPoint(itemData.CurrentLocation);
            }
            return alive;
        }
        public void EndFrame()
        {
        }
        #endregion

        public double Dampening { get; set; }
        public double Attraction { get; set; }
        public double Variation { get; set; }

        /// <summary>
        /// Writes the stepped position and its velocity back onto the item, so the next frame
        /// continues from this state.
        /// </summary>
        private bool AnimateLocation(ItemData itemData, double attractionFactor)
        {
            Point newValue;
            Vector velocity;
            bool alive = GeometryHelper.Animate(
                itemData.CurrentLocation, itemData.LocationVelocity, itemData.TargetLocation,
                attractionFactor, Dampening, TerminalVelocity, Diff, Diff,
                out newValue, out velocity);
            itemData.CurrentLocation = newValue;
            itemData.LocationVelocity = velocity;
            return alive;
        }

        /// <summary>
        /// Same step as AnimateLocation, but it treats the X and Y scale factors as a point.
        /// </summary>
        private bool AnimateScale(ItemData itemData, double attractionFactor)
        {
            Point newValue;
            Vector velocity;
            bool alive = GeometryHelper.Animate(
                itemData.CurrentScale, itemData.ScaleVelocity, itemData.TargetScale,
                attractionFactor, Dampening, TerminalVelocity, Diff, Diff,
                out newValue, out velocity);
            itemData.CurrentScale = newValue;
            itemData.ScaleVelocity = velocity;
            return alive;
        }
    }
}
