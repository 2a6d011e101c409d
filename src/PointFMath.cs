using System;
using System.Drawing;

namespace Space_Attack {
	/// <summary>
	/// Helper class for PointF
	/// </summary>
	internal static class PointFMath {
        /// <summary>
        /// Returns the minimum bewteen two PointF.
        /// </summary>
        /// <param name="val1">The first PointF to compare.</param>
        /// <param name="val2">The second PointF to compare.</param>
        /// <returns>The minimum of the two PointF.</returns>
		public static PointF Min(PointF val1, PointF val2) {
			// Takes each axis separately, so the result can mix coordinates from both points.
			return new PointF(Math.Min(val1.X, val2.X), Math.Min(val1.Y, val2.Y));
		}

        /// <summary>
        /// Returns the maximum bewteen two PointF.
        /// </summary>
        /// <param name="val1">The first PointF to compare.</param>
        /// <param name="val2">The second PointF to compare.</param>
        /// <returns>The maximum of the two PointF.</returns>
		public static PointF Max(PointF val1, PointF val2) {
			// Used to find the fleet's far corner; X and Y can come from different invaders.
			return new PointF(Math.Max(val1.X, val2.X), Math.Max(val1.Y, val2.Y));
		}
	}
}
