/*
 * Extension helpers that copy a point or vector into a TranslateTransform's X and Y, or into a
 * ScaleTransform's ScaleX and ScaleY. They also read the translation part of any Transform's
 * matrix back as a Vector or a Point.
 */
using System.Windows;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public static class TransformExtensions
    {
        public static void SetToVector(this TranslateTransform translateTransform, Vector vector)
        {
            translateTransform.X = vector.X;
            translateTransform.Y = vector.Y;
        }

        public static void SetToPoint(this TranslateTransform translateTransform, Point point)
        {
            translateTransform.X = point.X;
            translateTransform.Y = point.Y;
        }

        public static void SetToPoint(this ScaleTransform scaleTransform, Point point)
        {
            scaleTransform.ScaleX = point.X;
            scaleTransform.ScaleY = point.Y;
        }

        /// <summary>
        /// Reads only the OffsetX and OffsetY of the composed Value matrix. For a transform that
        /// also scales or rotates, these are just its translation terms.
        /// </summary>
        public static Vector ToVector(this Transform transform)
        {
            return new Vector(transform.Value.OffsetX, transform.Value.OffsetY);
        }

        public static Point ToPoint(this Transform transform)
        {
            return new Point(transform.Value.OffsetX, transform.Value.OffsetY);
        }
    }
}
