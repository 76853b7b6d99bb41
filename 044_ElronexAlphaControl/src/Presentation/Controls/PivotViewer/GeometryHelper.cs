using System.Windows;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public static class GeometryHelper
    {
        /// <summary>
        /// One step of a damped spring from current towards target: the velocity gains the distance
        /// times the attraction, loses the dampening share and is capped at the terminal velocity.
        /// Returns false (and lands on the target at rest) once both the distance and the velocity
        /// are within their deltas.
        /// </summary>
        public static bool Animate(Point currentValue, Vector currentVelocity, Point targetValue,
            double attractionFactor, double dampening, double terminalVelocity,
            double minValueDelta, double minVelocityDelta, out Point newValue, out Vector newVelocity)
        {
            Vector diff = targetValue - currentValue;
            newVelocity = (currentVelocity + diff * attractionFactor) * (1 - dampening);
            if (newVelocity.Length > terminalVelocity)
            {
                newVelocity *= terminalVelocity / newVelocity.Length;
            }

            newValue = currentValue + newVelocity;
            if ((targetValue - newValue).Length > minValueDelta || newVelocity.Length > minVelocityDelta)
            {
                return true;
            }

            newValue = targetValue;
            newVelocity = new Vector();
            return false;
        }
    }
}
