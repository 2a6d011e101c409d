/*
 * Checks the game rules through GameState alone, with no window. Each test builds a game in play,
 * presses keys through the static Keyboard flags, advances time by hand with step, and then checks
 * positions, score, lives and state. Steps of zero length run one frame's checks and random spawns
 * without moving anything, so tests can place objects exactly and wait for spawns. The asserted
 * numbers fix the rules: the ship moves 150 px a second, and bombs and the saucer move 80.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Keyboard's flags are static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Space_Attack.Tests {
	/// <summary>
	/// A game in play, driven through GameState as the window drives it.
	/// </summary>
	public class GameTests {
		private GameState _game = new GameState(new SizeF(800, 600));
		/// <summary>
		/// This is the running total handed to Update as gameTime, so it always equals the sum of
		/// the elapsed times passed so far, as timerTick keeps it in the window.
		/// </summary>
		private double _time = 0;

		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with cleared key flags
		/// and a fresh game put straight into Playing, past the start screen.
		/// </summary>
		public GameTests() {
			Keyboard.Left = Keyboard.Right = Keyboard.Fire = false;
			_game.Initialize();
			_game.State = States.Playing;
		}

		private void step(double elapsedTime) {
			_time += elapsedTime;
			_game.Update(_time, elapsedTime);
		}

		private T find<T>() where T : GameObject {
			return _game.GameObjects.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Run frames with the clock stopped until a random spawn appears.
		/// </summary>
		private T waitFor<T>() where T : GameObject {
			// The cap of 100000 frames ends the wait if the spawn never comes; find then returns
			// null and the test fails where the result is used.
			for (int i = 0; i < 100000 && find<T>() == null; i++) {
				step(0);
			}
			return find<T>();
		}

		private Aliens aliens {
			get { return find<Aliens>(); }
		}

		[Fact]
		public void ArrowKeysMoveTheShipWhileHeldAndStopAtBothEdges() {
			BaseShip ship = find<BaseShip>();
			Keyboard.KeyDown(Keys.Right);
			step(1);
			// The ship starts at x 380, so one second held right gives 530. With both arrows held
			// it stays put, and six seconds left would reach -370 but is held at 0.
			Assert.Equal(380 + 150, ship.Location.X);
			Keyboard.KeyDown(Keys.Left);
			step(1);
			Assert.Equal(380 + 150, ship.Location.X);
			Keyboard.KeyUp(Keys.Right);
			step(6);
			Assert.Equal(0, ship.Location.X);
			Keyboard.KeyUp(Keys.Left);
			Keyboard.KeyDown(Keys.Right);
			step(6);
			Assert.Equal(800 - 40, ship.Location.X);
		}

		[Fact]
		public void SpaceFiresOneMissileAtATimeAndAnotherOnceItLeavesTheTop() {
			Keyboard.KeyDown(Keys.Space);
			step(0);
			Missile missile = find<Missile>();
			Assert.Equal(new PointF(400, 534), missile.Location);
			step(0);
			Assert.Single(_game.GameObjects.OfType<Missile>());
			// Two seconds carry the missile past the top. The following zero step lets the game
			// drop it, and with Space still held the next frame fires a new one.
			step(2);
			step(0);
			Assert.Null(find<Missile>());
			step(0);
			Assert.NotSame(missile, find<Missile>());
		}

		[Fact]
		public void AMissileThatHitsAnInvaderRemovesItAndScoresTen() {
			Keyboard.KeyDown(Keys.Space);
			// This loop gives up after 200 frames of 0.01 s, which is two seconds of flight.
			for (int i = 0; i < 200 && _game.Score == 0; i++) {
				step(0.01);
			}
			Assert.Equal(10, _game.Score);
			Assert.Equal(54, aliens.Count);
			Assert.Null(find<Missile>());
		}

		[Fact]
		public void ShootingTheLastInvaderBringsANewFleetAndWholeBasesWithScoreAndLivesCarriedOn() {
			Base b = find<Base>();
			PointF inside = new PointF(b.Location.X + 30, b.Location.Y + 30);
			// This erodes a pixel that the new wave must restore, and keeps one invader so that a
			// single hit ends the fleet.
			b.Erode(inside);
			while (aliens.Count > 1) {
				aliens.Remove(aliens.BombAlien);
			}
			Sprite last = aliens.BombAlien;
			_game.Score = 500;
			_game.Lives = 1;
			Keyboard.KeyDown(Keys.Space);
			step(0);
			find<Missile>().Location = last.Location;
			step(0);
			Assert.Equal(510, _game.Score);
			Assert.Equal(1, _game.Lives);
			Assert.Equal(55, aliens.Count);
			Assert.True(b.CheckPixel(inside));
		}

		[Fact]
		public void ASaucerCrossesFromTheRightAnimatedLeavesOffTheLeftAndScores100WhenHit() {
			Saucer saucer = waitFor<Saucer>();
			Assert.Equal(new PointF(800, 34), saucer.Location);
			step(1);
			Assert.Equal(800 - 80, saucer.Location.X);
			int frame = saucer.CurrentFrame;
			step(0.5);
			Assert.NotEqual(frame, saucer.CurrentFrame);

			Keyboard.KeyDown(Keys.Space);
			step(0);
			Keyboard.KeyUp(Keys.Space);
			find<Missile>().Location = saucer.Location;
			step(0);
			Assert.Equal(100, _game.Score);
			Assert.DoesNotContain(saucer, _game.GameObjects);

			saucer = waitFor<Saucer>();
			// At 80 px a second, eleven seconds carry the saucer from 800 to -80, fully off the
			// left edge.
			step(11);
			step(0);
			Assert.DoesNotContain(saucer, _game.GameObjects);
		}

		[Fact]
		public void MissilesAndBombsBiteIntoOpaqueBaseAndPassThroughHolesThatInvadersWipeOut() {
			Base b = find<Base>();
			Sprite alien = aliens.BombAlien;
			alien.Location = new PointF(b.Location.X + 20, b.Location.Y + 30);
			step(0);
			// The invader laid over the base wipes the base pixels it covers on a frame with no
			// movement.
			Assert.False(b.CheckPixel(new PointF(b.Location.X + 40, b.Location.Y + 40)));
			aliens.Remove(alien);

			// Under the hole: the missile passes the wiped part and stops in the opaque part above.
			find<BaseShip>().Location.X = b.Location.X + 20;
			Keyboard.KeyDown(Keys.Space);
			step(0);
			Keyboard.KeyUp(Keys.Space);
			Missile missile = find<Missile>();
			for (int i = 0; i < 100 && _game.GameObjects.Contains(missile); i++) {
				step(0.01);
			}
			Assert.DoesNotContain(missile, _game.GameObjects);
			// The missile crosses the wiped hole and stops 20 to 30 px into the base, and the
			// pixel 2 px above where it stopped has been eroded.
			Assert.InRange(missile.Location.Y, b.Location.Y + 20, b.Location.Y + 30);
			Assert.False(b.CheckPixel(new PointF(missile.Location.X, missile.Location.Y - 2)));

			Bomb bomb = waitFor<Bomb>();
			bomb.Location = new PointF(b.Location.X + 60, b.Location.Y - 30);
			for (int i = 0; i < 100 && _game.GameObjects.Contains(bomb); i++) {
				step(0.01);
			}
			Assert.DoesNotContain(bomb, _game.GameObjects);
			// The bomb stops with its bottom edge, at Location.Y + 20, within 2 px of the top of
			// the base.
			Assert.InRange(bomb.Location.Y + 20, b.Location.Y, b.Location.Y + 2);
			Assert.False(b.CheckPixel(new PointF(bomb.Location.X, b.Location.Y + 2)));
		}

		[Fact]
		public void BasePixelsOutsideTheBitmapOrErodedAreClearAndTheProjectileWidthCounts() {
			Base b = new Base(_game, 100, 100);
			Assert.True(b.CheckPixel(new PointF(110, 110)));
			Assert.False(b.CheckPixel(new PointF(90, 110)));
			// A point 3 px left of the bitmap still counts as a hit, because the projectile's
			// width is allowed for.
			Assert.True(b.CheckPixel(new PointF(97, 110)));
			Assert.False(b.CheckPixel(new PointF(110, 170)));
			b.Erode(new PointF(140, 130));
			Assert.False(b.CheckPixel(new PointF(140, 130)));
			Assert.True(b.CheckPixel(new PointF(140, 145)));
			b.Reset();
			Assert.True(b.CheckPixel(new PointF(140, 130)));
		}

		[Fact]
		public void TheFleetMarchesStepsDownTwelveAtTheEdgeAndTurnsBack() {
			Sprite alien = aliens.BombAlien;
			PointF start = alien.Location;
			step(1);
			Assert.Equal(start.X + 30, alien.Location.X, 3);
			Assert.Equal(0, alien.CurrentFrame);
			step(1);
			Assert.Equal(1, alien.CurrentFrame);
			for (int i = 0; i < 200 && alien.Location.Y == start.Y; i++) {
				step(0.1);
			}
			// The right column (x 480 at the start) is 48 px from the border of 800.
			Assert.InRange(alien.Location.X - start.X, 272, 272 + 6);
			float x = alien.Location.X;
			for (int i = 0; i < 200 && alien.Location.X >= x; i++) {
				step(0.1);
			}
			Assert.InRange(alien.Location.Y - start.Y, 12, 12 + 6);
			Assert.True(alien.Location.X < x);
		}

		[Fact]
		public void TheFleetSpeedsUpAndFlipsFramesFasterAsInvadersFall() {
			while (aliens.Count > 44) {
				aliens.Remove(aliens.BombAlien);
			}
			Sprite alien = aliens.BombAlien;
			float x = alien.Location.X;
			step(1);
			// With 11 of 55 invaders gone, the speed is 30 + 170 * 11 / 55 = 64 px a second, and
			// the frame flips within the first second.
			Assert.Equal(x + 30 + 170 * 11 / 55, alien.Location.X, 3);
			Assert.Equal(1, alien.CurrentFrame);
		}

		[Fact]
		public void TheLowestInvaderDropsOneBombAtATimeThatFallsAndIsGoneOffTheBottom() {
			Bomb bomb = waitFor<Bomb>();
			// 55 + 4 * 48 + 32 = 279, measured with the clock stopped, so the fleet has not moved.
			Assert.Equal(55 + 4 * 48 + 32, bomb.Location.Y);
			for (int i = 0; i < 1000; i++) {
				step(0);
			}
			Assert.Single(_game.GameObjects.OfType<Bomb>());
			step(1);
			Assert.Equal(55 + 4 * 48 + 32 + 80, bomb.Location.Y);
			// Five seconds at 80 px a second move the bomb 400 px, from 359 to 759, past the 600
			// px bottom.
			step(5);
			step(0);
			Assert.DoesNotContain(bomb, _game.GameObjects);
		}

		[Fact]
		public void ABombOnTheShipExplodesItForTwoSecondsTakesALifeAndEndsTheGameWithNoSpare() {
			BaseShip ship = find<BaseShip>();
			Bomb bomb = waitFor<Bomb>();
			bomb.Location = new PointF(ship.Location.X + 10, ship.Location.Y - 10);
			step(0);
			Assert.Equal(2, _game.Lives);
			Assert.DoesNotContain(bomb, _game.GameObjects);
			step(0.1);
			Assert.DoesNotContain(ship, _game.GameObjects);
			// After 0.1 s the ship is swapped for a plain Sprite at the same place, which is the
			// explosion.
			Assert.Contains(_game.GameObjects, o => o.GetType() == typeof(Sprite) && (o as Sprite).Location == ship.Location);
			Keyboard.KeyDown(Keys.Space);
			step(1);
			Assert.Null(find<Missile>());
			// A total of 2.01 s passes the two seconds the explosion lasts. Firing is blocked
			// until the ship returns.
			step(1.01);
			Assert.Contains(ship, _game.GameObjects);
			step(0);
			Assert.NotNull(find<Missile>());
			Keyboard.KeyUp(Keys.Space);

			_game.Lives = 0;
			bomb = waitFor<Bomb>();
			bomb.Location = new PointF(ship.Location.X + 10, ship.Location.Y - 10);
			step(0);
			Assert.Equal(States.GameOver, _game.State);
		}

		[Fact]
		public void AFleetThatComesDownTo32PixelsAboveTheBottomEndsTheGame() {
			Sprite alien = aliens.BombAlien;
			alien.Location = new PointF(760, 600 - 32 - Alien.Height);
			// The invader's bottom sits exactly 32 px above the bottom, which does not end the
			// game; one pixel lower does.
			step(0);
			step(0);
			Assert.Equal(States.Playing, _game.State);
			alien.Location.Y += 1;
			step(0);
			Assert.Equal(States.GameOver, _game.State);
		}
	}
}
