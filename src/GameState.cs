/*
 * Holds score, lives, play state and the list of live game objects, and drives one game tick.
 * Initialize builds the ship, four bases, the alien fleet and a lives icon, and it has to run
 * before Update in the Playing state because the handlers dereference _aliens, _baseShip and
 * _bases. Update spawns and removes the saucer, bomb and missile, runs the explosion timer, moves
 * every object, and then resolves collisions. Draw renders the objects and then the text overlay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace Space_Attack
{
	public enum States
	{
		Starting, Playing, GameOver
	}

	public class GameState
	{
		#region Fields

		public int Score = 0;
		/// <summary>
		/// A hit at 0 lives ends the game, so from 3 it takes four hits: 3 to 2, 2 to 1, 1 to 0,
		/// then GameOver.
		/// </summary>
		public int Lives;
		public States State = States.Starting;
		public SizeF GameArea;
		private const int _initialLives = 3;
		/// <summary>
		/// Each of these flags records whether the matching object is currently in GameObjects,
		/// which limits the game to one saucer, one bomb and one missile at a time.
		/// </summary>
		private bool _isSaucerVisible = false;
		private Saucer _saucer;
		private bool _isBombDropping = false;
		private Bomb _bomb;
		private Aliens _aliens;
		private bool _isMissileVisible = false;
		private Missile _missile;
		private Base[] _bases = new Base[4];
		private BaseShip _baseShip;
		private Sprite _explosion;
		private bool _isExploding = false;
		/// <summary>
		/// A value of -1 means an explosion was requested but has not started; Update then records
		/// the gameTime at which it starts.
		/// </summary>
		private double _explosionStart;
		/// <summary>
		/// Update and draw run in list order, and Bomb and Missile scan this list to find what they
		/// hit.
		/// </summary>
		public List<GameObject> GameObjects = new List<GameObject>();
		private static Random _random = new Random();

        private SoundPlayer _shoot = new SoundPlayer("sounds/shoot.wav");
        private SoundPlayer _explode = new SoundPlayer("sounds/explode.wav");
        private SoundPlayer _dead = new SoundPlayer("sounds/dead.wav");

        private Font _font = new Font("Arial", 24);
        private Brush _brush = new SolidBrush(Color.White);

		#endregion

		#region Constructor & Destructor

		/// <summary>
		/// Loads the sounds up front so that playing them later does not have to load them first.
		/// </summary>
		public GameState(SizeF gameArea) {
			GameArea = gameArea;
            _shoot.Load();
            _dead.Load();
            _explode.Load();
		}

		#endregion

		#region Public Methods

		public void Draw(Graphics graphics) {
			foreach (GameObject gameObject in GameObjects) {
				gameObject.Draw(graphics);
			}

			// Shown in both Starting and GameOver.
			if (State != States.Playing) {
                graphics.DrawString("Press any key to play", _font, _brush, 240.0f, 300.0f);
			}

            if (State == States.GameOver) {
                graphics.DrawString("GAME OVER", _font, _brush, 300f, 260f);
            }

            // Right-aligns the score by subtracting its measured text width from the area width.
            graphics.DrawString(Score.ToString(), _font, _brush, GameArea.Width - graphics.MeasureString(Score.ToString(), _font).Width, 0f);
            graphics.DrawString("x " + Lives.ToString(), _font, _brush, 40f, 0f);
        }

		/// <summary>
		/// Spawning and removal run before objects move, and collisions are checked afterwards, so
		/// the tests use the new positions.
		/// </summary>
		public void Update(double gameTime, double elapsedTime) {
			if (State == States.Playing) {
				handleSaucer();
				handleBomb();
				handleMissile();

				if (_isExploding) {
					// On the first exploding tick the ship leaves GameObjects, so bombs cannot hit
					// it; handleMissile also refuses to fire while exploding.
					if (_explosionStart < 0) {
						GameObjects.Remove(_baseShip);
						GameObjects.Add(_explosion);
						_explosionStart = gameTime;
					}
					_explosion.Location = _baseShip.Location;
					// Alternates frames every 0.1 time units; for example, 1.25 gives 12.5 % 2 =
					// 0.5, which is frame 0, and 1.35 gives frame 1.
					_explosion.CurrentFrame = (int)((gameTime * 10) % 2);
					// After more than 2 time units the ship returns at the end of the list.
					if (gameTime - _explosionStart > 2) {
						_isExploding = false;
						GameObjects.Add(_baseShip);
						GameObjects.Remove(_explosion);
					}
				}

				// List changes happen outside this loop, because changing a List while enumerating
				// it throws.
				foreach (GameObject gameObject in GameObjects) {
					gameObject.Update(gameTime, elapsedTime);
				}

				checkBombCollisions();
				checkMissileCollisions();
				checkAlienCollisions();
			}
		}

		/// <summary>
		/// Check for collisions between aliens and the bases.
		/// </summary>
		private void checkAlienCollisions() {
			foreach (Base b in _bases) {
				_aliens.CheckCollisionsAndErode(b);
			}
		}

		/// <summary>
		/// Check collisions between missiles launched by the player and sprites.
		/// </summary>
		private void checkMissileCollisions() {
			if (_isMissileVisible) {
                // Returns the first hit in list order, and bases come before aliens, so a base in
                // the path is checked first.
                Sprite collisionObject = _missile.CheckCollisions();
                if (collisionObject is Alien) {
                    _aliens.Remove(collisionObject);
					GameObjects.Remove(_missile);
					_isMissileVisible = false;
					Score += 10;
                    _explode.Play();
                    // Clearing the fleet starts a new wave at initial speed and restores the
                    // bases, while score and lives carry over.
                    if (_aliens.Count == 0) {
                        _aliens.CreateAliens();
                        foreach (Base b in _bases) {
                            b.Reset();
                        }
                    }
                } else  if (collisionObject is Saucer) {
                    GameObjects.Remove(collisionObject);
					GameObjects.Remove(_missile);
                    _explode.Play();
                    _isMissileVisible = false;
					_isSaucerVisible = false;
					Score += 100;
				} else if (collisionObject is Base) {
					// The missile is used up only if an opaque pixel lies at its top-left point or
					// 6 pixels to the right; otherwise it passes through the eroded gap.
					if ((collisionObject as Base).CheckPixel(_missile.Location)) {
						(collisionObject as Base).Erode(_missile.Location);
						GameObjects.Remove(_missile);
						_isMissileVisible = false;
					}
				}
			}
		}

		/// <summary>
		/// Check if the player has been hit by a bomb or if there was a colision with the base.
		/// </summary>
		private void checkBombCollisions() {
			if (_isBombDropping) {
				Sprite collisionObject = _bomb.CheckCollisions();
                if (collisionObject is BaseShip) {
					GameObjects.Remove(_bomb);
					_isBombDropping = false;
                    _dead.Play();
					// Lives goes down before GameOver is set.
					if (Lives == 0) {
						State = States.GameOver;
					} else {
						Lives--;
					}
					_isExploding = true;
					_explosionStart = -1;
				} else if (collisionObject is Base) {
					// The bomb's bottom edge is the contact point.
					if ((collisionObject as Base).CheckPixel(new PointF(_bomb.Location.X, _bomb.Location.Y + _bomb.Size.Height))) {
						(collisionObject as Base).Erode(new PointF(_bomb.Location.X, _bomb.Location.Y + _bomb.Size.Height));
						GameObjects.Remove(_bomb);
						_isBombDropping = false;
					}
				}
			}
		}

		/// <summary>
		/// Launch missiles and remove them when they are off the top of the screen.
		/// </summary>
		void handleMissile() {
			if (!_isMissileVisible && !_isExploding && Keyboard.Fire) {
                _shoot.Play();
				_isMissileVisible = true;
				// The missile's left edge starts at the ship's centre, 20 pixels above the ship.
				_missile = new Missile(this, _baseShip.Location.X + _baseShip.Size.Width / 2, _baseShip.Location.Y - 20);
				GameObjects.Add(_missile);
			}
			// The missile is removed once its top edge passes above 0.
			if (_isMissileVisible && _missile.Location.Y < 0) {
				GameObjects.Remove(_missile);
				_isMissileVisible = false;
			}
		}

		/// <summary>
		/// Launch bombs and remove them when they are off the bottom of the screen.
		/// </summary>
		void handleBomb() {
			// Has a 1-in-100 chance per tick, and BombAlien picks the lowest alien in a random
			// column.
			if (!_isBombDropping && _random.Next(100) == 0) {
				Sprite alien = _aliens.BombAlien;
				_isBombDropping = true;
				_bomb = new Bomb(this, alien.Location.X + alien.Size.Width / 2, alien.Location.Y + alien.Size.Height);
				GameObjects.Add(_bomb);
			}
			// The bomb is removed once its top edge is below the area.
			if (_isBombDropping && _bomb.Location.Y > GameArea.Height) {
				GameObjects.Remove(_bomb);
				_isBombDropping = false;
			}
		}

		/// <summary>
		/// Add the saucer and remove them when they are off the edge of the screen.
		/// </summary>
		void handleSaucer() {
			// Has a 1-in-1000 chance per tick; the saucer enters at the right edge moving left.
			if (!_isSaucerVisible && _random.Next(1000) == 0) {
				_saucer = new Saucer(this);
				GameObjects.Add(_saucer);
				_isSaucerVisible = true;
			}

			// Saucer
			if (_isSaucerVisible && _saucer.Location.X + _saucer.Size.Width < 0) {
				GameObjects.Remove(_saucer);
				_isSaucerVisible = false;
			}
		}

		/// <summary>
		/// Reset all the game state variables.
		/// </summary>
		public void Initialize() {
			// Addition order (ship, bases, aliens, icon) sets the draw order and the collision
			// scan order.
			GameObjects.Clear();

			// The ship's left edge starts 20 pixels left of centre.
			_baseShip = new BaseShip(this, GameArea.Width / 2 - 20, GameArea.Height - 46);
			GameObjects.Add(_baseShip);

			// With a width of 800, the bases sit at x = 80, 260, 460 and 640.
			_bases[0] = new Base(this, GameArea.Width * 0.15f - 40, GameArea.Height - 140);
			_bases[1] = new Base(this, GameArea.Width * 0.375f - 40, GameArea.Height - 140);
			_bases[2] = new Base(this, GameArea.Width * 0.625f - 40, GameArea.Height - 140);
			_bases[3] = new Base(this, GameArea.Width * 0.85f - 40, GameArea.Height - 140);

			foreach (Base b in _bases) {
				GameObjects.Add(b);
			}

			_aliens = new Aliens(this);
			GameObjects.Add(_aliens);

			// A static ship image at the top-left, beside the "x N" lives text.
			GameObjects.Add(new Sprite(this, 0, 0, BaseShip._baseShipBitmap));
			// The explosion sprite is not added here; Update adds it only while exploding.
			_explosion = new Sprite(this, 0, 0, "graphics/shooterexplosion40x32_1.bmp", "graphics/shooterexplosion40x32_2.bmp");
			_isExploding = false;

			Score = 0;
			Lives = _initialLives;
			_isBombDropping = false;
			_isSaucerVisible = false;
			_isMissileVisible = false;
		}

		#endregion
	}
}
