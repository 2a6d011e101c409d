using System.Drawing;

namespace Space_Attack {
	/// <summary>
	/// A game object drawn from one bitmap per animation frame, moving by its velocity.
	/// </summary>
	public class Sprite : GameObject {
		#region Fields

		public PointF Location;
		public PointF Velocity;
		public int CurrentFrame = 0;
		protected GameState _gameState;
		protected Bitmap[] _frames;

		#endregion

		#region Constructor

		public Sprite(GameState gameState, float x, float y, params string[] bitmaps) {
			_gameState = gameState;
			Location = new PointF(x, y);
			_frames = new Bitmap[bitmaps.Length];
			for (int i = 0; i < bitmaps.Length; i++) {
				_frames[i] = new Bitmap(bitmaps[i]);
			}
		}

		#endregion

		#region Public Methods

		public SizeF Size {
			get {
				return _frames[CurrentFrame].Size;
			}
		}

		/// <summary>
		/// Move by the velocity, in pixels per second, over the elapsed seconds.
		/// </summary>
		public override void Update(double gameTime, double elapsedTime) {
			Location.X += Velocity.X * (float)elapsedTime;
			Location.Y += Velocity.Y * (float)elapsedTime;
		}

		public override void Draw(Graphics graphics) {
			graphics.DrawImage(_frames[CurrentFrame], Location.X, Location.Y, Size.Width, Size.Height);
		}

		/// <summary>
		/// Check if the rectangles of two sprites overlap.
		/// </summary>
		public static bool Collision(Sprite sprite1, Sprite sprite2) {
			return new RectangleF(sprite1.Location, sprite1.Size).IntersectsWith(new RectangleF(sprite2.Location, sprite2.Size));
		}

		#endregion
	}
}
