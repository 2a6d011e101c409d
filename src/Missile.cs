using System.Drawing;

namespace Space_Attack {
	/// <summary>
	/// Represents a missile that has been shot by the player.
	/// </summary>
	public class Missile : Sprite {
		private static PointF _initialVelocity = new PointF(0, -300);

		/// <summary>
		/// Create a new instance of a missile.
		/// </summary>
		public Missile(GameState gameState, float x, float y)
			: base(gameState, x, y, "graphics/bomb6x20.bmp") {
			Velocity = _initialVelocity;
		}

		/// <summary>
		/// Check if the missile has collided with an invader or the saucer.
		/// Check if the missile has collided with any bases.
		/// </summary>
		public Sprite CheckCollisions() {
			foreach (GameObject gameObject in _gameState.GameObjects) {
				if (gameObject is Base || gameObject is Saucer) {
					if (Collision(this, gameObject as Sprite)) {
						return gameObject as Sprite;
					}
					// Skips the fleet test for objects already handled.
					continue;
				}
				if (gameObject is Aliens) {
					Sprite collisionObject = (gameObject as Aliens).CheckCollisions(this);
					if (collisionObject != null) {
						return collisionObject;
					}
				}
			}
			return null;
		}
	}
}
