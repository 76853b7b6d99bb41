/*
 * Holds per-item animation state: target and current scale and location, their velocities, a fixed
 * random seed, and the transform group the animation drives.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public class ItemData
    {
        public bool IsNew;
        public Point TargetScale, CurrentScale;
        public Vector ScaleVelocity;
        public Point TargetLocation, CurrentLocation;
        public Vector LocationVelocity;
        /// <summary>
        /// Set once for each item from a shared static Random; it gives each item its own, lasting
        /// speed variation.
        /// </summary>
        public readonly double RandomSeed = Rnd.NextDouble();
        public readonly TransformGroup Transform = new TransformGroup();
        private static Random Rnd = new Random();
    }
}
