/*
 * Runs a real GameForm on screen and pumps its messages, so the window's timer drives the game as
 * it does when the program runs. Reaching the protected key handlers needs a subclass.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Space_Attack.Tests {
	/// <summary>
	/// The window as Program runs it; needs a display (Xvfb on a machine without one).
	/// </summary>
	public class WindowTests {
		/// <summary>
		/// Press and Release call the protected overrides directly, so no real keyboard input is
		/// needed.
		/// </summary>
		private class KeyedForm : GameForm {
			public void Press(Keys keys) {
				OnKeyDown(new KeyEventArgs(keys));
			}

			public void Release(Keys keys) {
				OnKeyUp(new KeyEventArgs(keys));
			}
		}

		private static void runLoop(double seconds) {
			Stopwatch stopwatch = Stopwatch.StartNew();
			while (stopwatch.Elapsed.TotalSeconds < seconds) {
				// DoEvents delivers the Tick messages of the form's timer while the loop spins for
				// the given time.
				Application.DoEvents();
			}
		}

		[Fact]
		public void TheWindowOpensOnTheStartScreenAndAnyKeyPlaysAndAfterGameOverStartsAFreshGame() {
			using (KeyedForm form = new KeyedForm()) {
				form.Show();
				GameState game = form.GameState;
				Assert.Equal(new SizeF(800, 600), game.GameArea);
				Assert.Equal(55, game.GameObjects.OfType<Aliens>().Single().Count);
				Assert.Equal(4, game.GameObjects.OfType<Base>().Count());
				BaseShip ship = game.GameObjects.OfType<BaseShip>().Single();
				Assert.Equal(3, game.Lives);
				runLoop(0.3);
				Assert.Equal(States.Starting, game.State);
				// Ticks on the start screen do not move the ship, which stays at x 380.
				Assert.Equal(380, ship.Location.X);
				using (Bitmap bitmap = new Bitmap(800, 600)) {
					form.DrawToBitmap(bitmap, new Rectangle(0, 0, 800, 600));
					Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(700, 200).ToArgb());
					Assert.NotEqual(Color.Black.ToArgb(), bitmap.GetPixel(400, 570).ToArgb());
				}

				form.Press(Keys.Right);
				Assert.Equal(States.Playing, game.State);
				runLoop(0.3);
				form.Release(Keys.Right);
				Assert.True(ship.Location.X > 380);

				game.GameObjects.OfType<Aliens>().Single().Remove(game.GameObjects.OfType<Aliens>().Single().BombAlien);
				game.Score = 120;
				game.State = States.GameOver;
				// Any key after a game over calls Initialize, so score, lives and fleet are back
				// to their starting values.
				form.Press(Keys.A);
				form.Release(Keys.A);
				Assert.Equal(States.Playing, game.State);
				Assert.Equal(0, game.Score);
				Assert.Equal(3, game.Lives);
				Assert.Equal(55, game.GameObjects.OfType<Aliens>().Single().Count);
			}
		}
	}
}
