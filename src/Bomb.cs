using System.Drawing;

namespace Space_Attack
{
    /// <summary>
    /// Represents the bombs to be launched by randomly chosen invaders
    /// </summary>
	public class Bomb : Sprite {
        /// <summary>
        /// Represents the initial velocity of the bomb
        /// </summary>
		private static PointF _initialVelocity = new PointF(0, 80);

        /// <summary>
        /// Instance of the bomb used in space attack to be launched by the invaders
        /// </summary>
        /// <param name="gameState">refernce to the game state class</param>
        /// <param name="x">Initial x position of the bomb sprite</param>
        /// <param name="y">Initial y position of the bomb sprite</param>
		public Bomb(GameState gameState, float x, float y)
			: base(gameState, x, y, "graphics/bomb6x20.bmp") {
			Velocity = _initialVelocity;
		}

        /// <summary>
        /// Checks if the bomb colides with a game object or a base
        /// </summary>
		public Sprite CheckCollisions() {
			foreach (GameObject gameObject in _gameState.GameObjects) {
				// Only the ship and the bases can stop a bomb; invaders and the saucer are
				// ignored.
				if ((gameObject is BaseShip || gameObject is Base) && Sprite.Collision(this, gameObject as Sprite)) {
                    return gameObject as Sprite;
				}
			}
			return null;
		}
	}
}
