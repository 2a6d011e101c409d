/*
 * Base type for everything GameState updates each tick and draws each frame.
 */
using System.Drawing;

namespace Space_Attack
{
	public abstract class GameObject
	{

		#region Public Methods

		public abstract void Update(double gameTime, double elapsedTime);

		public abstract void Draw(Graphics graphics);

		#endregion

	}

}
