using System.Drawing;

namespace Space_Attack {
	/// <summary>
	/// Manages the base sprite to be used in the game space attack with various different functionality.
	/// Such as bitmap manipulation.
	/// </summary>
	public class Base : Sprite {
		#region Private Constants

		private const float _erosionWidth = 10;
		private const float _erosionHeight = 20;
		public const string _baseBitmap = "graphics/Base.bmp";

		#endregion

		#region Constructor

		public Base(GameState gameState, float x, float y)
			: base(gameState, x, y, _baseBitmap) {
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Quick overload for the isPixelOpaque function to consider 2 pixels at once.
		/// Check the pixel to the bottom of the sprite near the middle.
		/// </summary>
		public bool CheckPixel(PointF point) {
			// Tests a pixel and the one 6 pixels to its right, the width of the projectile bitmap,
			// so a projectile over a partly eroded edge still hits.
			return isPixelOpaque((int)(point.X - Location.X), (int)(point.Y - Location.Y)) ||
					isPixelOpaque((int)(point.X - Location.X + 6), (int)(point.Y - Location.Y));
		}

		/// <summary>
		/// Check a pixel's opaqueness at a certain point on the base graphic
		/// </summary>
		private bool isPixelOpaque(int x, int y) {
			// Points outside the bitmap count as clear, so a hit there never erodes.
			if (x < 0 || x > _frames[0].Width - 1 || y < 0 || y > _frames[0].Height - 1) {
				return false;
			}
			// Pure black counts as empty, which is the colour erosion paints with.
			return _frames[0].GetPixel(x, y) != Color.FromArgb(0, 0, 0);
		}

		/// <summary>
		/// Erode the base sprite where the point where an object has collided with it.
		/// </summary>
		public void Erode(PointF point) {
			using (Graphics graphics = Graphics.FromImage(_frames[0])) {
				// Cuts a 10 by 20 ellipse whose top sits 10 pixels above the impact point and
				// centred on the projectile.
				graphics.FillEllipse(Brushes.Black, point.X - Location.X - _erosionWidth / 2 + 3, point.Y - Location.Y - _erosionWidth, _erosionWidth, _erosionHeight);
			}
		}

		/// <summary>
		/// Erode the base to match the shape of the colliding sprite.
		/// </summary>
		public void ErodeRectangle(Sprite sprite) {
			using (Graphics graphics = Graphics.FromImage(_frames[0])) {
				graphics.FillRectangle(Brushes.Black, sprite.Location.X - Location.X, sprite.Location.Y - Location.Y, sprite.Size.Width, sprite.Size.Height);
			}
		}

		/// <summary>
		/// Reset the base back to its original state without any erosion bitmaps.
		/// </summary>
		public void Reset() {
			// Reloads from file because erosion draws straight into the frame bitmap.
			_frames[0].Dispose();
			_frames[0] = new Bitmap(_baseBitmap);
		}

		#endregion
	}
}
