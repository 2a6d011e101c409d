using System.Windows.Forms;

namespace Space_Attack {
	/// <summary>
	/// Represents the keyboard
	/// </summary>
	public static class Keyboard {
		/// <summary>
		/// Shows if the left key is pressed or not
		/// </summary>
		public static bool Left = false;
		/// <summary>
		/// Shows if the right key is pressed or not
		/// </summary>
		public static bool Right = false;
		/// <summary>
		/// Shows if the fire button is pressed or not
		/// </summary>
		public static bool Fire = false;
		/// <summary>
		/// Checks if the left, right or fire keys are pressed when they are held down
		/// </summary>
		/// <param name="keys">Input keys from the user</param>
		public static void KeyDown(Keys keys) {
			if (keys == Keys.Left) {
				Left = true;
			}
			if (keys == Keys.Right) {
				Right = true;
			}
			if (keys == Keys.Space) {
				Fire = true;
			}
		}
		/// <summary>
		/// Checks if the left, right or fire keys are pressed when they are released
		/// </summary>
		/// <param name="keys">Input keys from the user</param>
		public static void KeyUp(Keys keys) {
			if (keys == Keys.Left) {
				Left = false;
			}
			if (keys == Keys.Right) {
				Right = false;
			}
			if (keys == Keys.Space) {
				Fire = false;
			}
		}
	}
}
