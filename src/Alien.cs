/*
 * Defines the three invader sizes and an invader sprite that takes two animation frames from a
 * bitmap table row chosen by size.
 */
namespace Space_Attack
{
	public enum AlienSize
	{
		Small, Medium, Large
	};

	public class Alien : Sprite
	{

		#region Constants

		public const int Width = 48;
		public const int Height = 48;
		/// <summary>
		/// Rows follow AlienSize order (Small, Medium, Large), and the two columns are the two
		/// frames, so reordering the enum changes each size's bitmaps.
		/// </summary>
		private static string[,] _alienBitmaps = new string[,] {
			{"graphics/invader32x32_1.bmp", "graphics/invader32x32_2.bmp"}, 
			{"graphics/invader36x32_1.bmp", "graphics/invader36x32_2.bmp"}, 
			{"graphics/invader40x32_1.bmp", "graphics/invader40x32_2.bmp"}};
		#endregion

		#region Constructor

		public Alien(GameState gameState, float x, float y, AlienSize size) :
			base(gameState, x, y, _alienBitmaps[(int)size, 0], _alienBitmaps[(int)size, 1]) { }

		#endregion
	}
}
