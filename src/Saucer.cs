using System.Drawing;

namespace Space_Attack
{
    /// <summary>
    /// Represents the flaoting UFO sprite
    /// </summary>
    public class Saucer : Sprite {
        /// <summary>
        /// Contains the initial velocity of the UFO sprite
        /// </summary>
        private static PointF _initialVelocity = new PointF(-80, 0);
        /// <summary>
        /// Flies just above the invaders, which start at y 55.
        /// </summary>
        private const float _saucerY = 34.0f;

        /// <summary>
        /// Instance of the UFO saucer
        /// </summary>
        /// <param name="gameState">reference to the game state class</param>
        public Saucer(GameState gameState)
            : base(gameState, gameState.GameArea.Width, _saucerY, "graphics/saucer64x32_1.bmp", "graphics/saucer64x32_2.bmp") {
            Velocity = _initialVelocity;
        }

        /// <summary>
        /// Updates the UFO saucer sprite's current frame
        /// </summary>
        /// <param name="gameTime">Updates the current frame for the saucer sprite</param>
        /// <param name="elapsedTime">Time elapsed since the last call of update</param> 
        public override void Update(double gameTime, double elapsedTime) {
            // Switches animation frame every half second of game time.
            CurrentFrame = (int)((gameTime * 2) % 2);
            base.Update(gameTime, elapsedTime);
        }
    }
}
