using System.Drawing;

namespace Space_Attack {
	/// <summary>
	/// Represents the players ship to be used in the game space attack.
	/// </summary>
	public class BaseShip : Sprite {
		#region Private Constants
		public const string _baseShipBitmap = "graphics/Shooter40x32.bmp";
		private const double _speed = 150;
		#endregion

		#region Constructor

		public BaseShip(GameState gameState, float x, float y)
			: base(gameState, x, y, _baseShipBitmap) {
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Update the position of the player's ship to be able to move left and right using cursors.
		/// </summary>
		public override void Update(double gameTime, double elapsedTime) {
			// Determine movement direction.
			double direction = 0;
			if (Keyboard.Left) {
				direction += -_speed;
			}			
			if (Keyboard.Right) {
				direction += _speed;
			}
			// Holding both keys gives zero, so the ship stays still.
			Velocity.X = (float) direction;

			// Position is clamped after moving so the ship never leaves the play area.
			base.Update(gameTime, elapsedTime);

			// Clip to screen.
			if (Location.X < 0) {
				Location.X = 0;
			}
			// Uses the ship's width so its right edge stops exactly at the border.
			if (Location.X > _gameState.GameArea.Width - Size.Width) {
				Location.X = _gameState.GameArea.Width - Size.Width;
			}
		}

		#endregion

	}

}
