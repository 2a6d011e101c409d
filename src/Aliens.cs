using System;
using System.Collections.Generic;
using System.Drawing;

namespace Space_Attack
{
    public class Aliens : GameObject {
        private enum AlienMovement {
            Left,
            Right,
            Down
        };

        private const float _initialSpeed = 30.0f;
        private static PointF _initialDirection = new PointF(1.0f, 0);
        private const AlienMovement _initialMovement = AlienMovement.Right;
        private const float _maximumSpeed = 200.0f;
        private const int _numberAliensX = 11;
        private const int _numberAliensY = 5;
        private const int _maxAliens = _numberAliensX * _numberAliensY;
        private const int _startY = 55;

        private List<Sprite> _aliens = new List<Sprite>();
        private PointF _direction;
        private float _speed = _initialSpeed;
        private AlienMovement _movement = _initialMovement;
        private AlienMovement _nextMovement;
        private float _verticalResetPosition;
        private GameState _gameState;
        private Random _random = new Random();

        public Aliens(GameState gameState) {
            _gameState = gameState;
            CreateAliens();
        }

        /// <summary>
        /// Destroy the existing aliens and create new ones.
        /// </summary>
        public void CreateAliens() {
            _aliens.Clear();
            // Columns are outer and rows inner; row 0 is small, rows 1 and 2 medium, rows 3 and 4
            // large.
            for (int x = 0; x < _numberAliensX; x++) {
                for (int y = 0; y < _numberAliensY; y++) {
                    AlienSize size = AlienSize.Large;
                    switch (y) {
                        case 0:
                            size = AlienSize.Small;
                            break;
                        case 1:
                        case 2:
                            size = AlienSize.Medium;
                            break;
                    }
                    _aliens.Add(new Alien(_gameState, x * Alien.Width, _startY + y * Alien.Height, size));
                }
            }
            _direction = _initialDirection;
            _speed = _initialSpeed;
            _movement = _initialMovement;
        }

        /// <summary>
        /// Pick the invader that is closest to the bottom.
        /// </summary>
        public Sprite BombAlien {
            get {
                // Starts from a random invader, then walks down its column to the lowest one at
                // the same X, so bombs come from the front row. Throws if the fleet is empty.
                Sprite selectedAlien = _aliens[_random.Next(_aliens.Count)];
                foreach (Sprite alien in _aliens) {
                    if (selectedAlien != alien && selectedAlien.Location.X == alien.Location.X &&
                        selectedAlien.Location.Y < alien.Location.Y) {
                        selectedAlien = alien;
                    }
                }
                return selectedAlien;
            }
        }

        public override void Update(double gameTime, double elapsedTime) {
            // Start from opposite extremes so the first invader sets both corners; with an empty
            // fleet they stay at these values.
            PointF top = new PointF(float.MaxValue, float.MaxValue);
            PointF bottom = new PointF(float.MinValue, float.MinValue);

            // Speed grows linearly from 30 with all 55 invaders to 200 with none; e.g. 11 left
            // gives 30 + 170 * 44 / 55 = 166.
            _speed = calculateSpeed(_aliens.Count);
            
            // Calculate the extremities of all invaders.
            // Calculate the speed.
            // Determine the animation frame.
            foreach (Sprite alien in _aliens) {
                top = PointFMath.Min(alien.Location, top);
                bottom = PointFMath.Max(alien.Location, bottom);

                alien.Velocity = new PointF(_direction.X * _speed, _direction.Y * _speed);
                // The two-frame animation flips faster as speed rises; at speed 50 it changes once
                // per second.
                alien.CurrentFrame = (int)((gameTime * _speed / 50) % 2);
                alien.Update(gameTime, elapsedTime);
            }

            switch (_movement) {
                // When moving left or right, check if the fleet is at the edge.
                // If there are at the edge, start moving down.
                case AlienMovement.Left:
                case AlienMovement.Right:
					// Only the edge in the current direction triggers the drop, so the fleet never
					// reverses twice at one wall.
					if ((top.X < 0 && _movement == AlienMovement.Left) ||
						(bottom.X + Alien.Width > _gameState.GameArea.Width && _movement == AlienMovement.Right)) {
                        _nextMovement = _movement == AlienMovement.Left ? AlienMovement.Right : AlienMovement.Left;
                        _direction.X = 0;
                        _direction.Y = 1;
                        _movement = AlienMovement.Down;
                        // The fleet steps down 12 pixels before turning; the drop ends once the
                        // top row passes this mark.
                        _verticalResetPosition = top.Y + 12;
                    }
                    break;

                // When moving down check if some of them have reached the ground.
                // Check if they have hit the alien stopping point to stop moving down.
                case AlienMovement.Down:
					// Reaching 32 pixels above the bottom of the play area ends the game, checked
					// only while moving down.
					if (bottom.Y + Alien.Height > _gameState.GameArea.Height - 32) {
                        _gameState.State = States.GameOver;
                    }
                    if (top.Y > _verticalResetPosition) {
                        _direction.X = _nextMovement == AlienMovement.Left ? -1 : 1;
                        _direction.Y = 0;
                        _movement = _nextMovement;
                    }
                    break;
            }
        }

        /// <summary>
        /// Calculate the speed based on the number of invaders.
        /// </summary>
        /// <param name="numberOfAliens">Number of invaders left.</param>
        /// <returns>Speed of invaders</returns>
        private float calculateSpeed(int numberOfAliens) {
            return _initialSpeed - (_initialSpeed - _maximumSpeed) * (_maxAliens - numberOfAliens) / _maxAliens;
        }

        public override void Draw(Graphics graphics) {
            foreach (Sprite alien in _aliens) {
                alien.Draw(graphics);
            }
        }

        /// <summary>
        /// Remove a specific alien from the fleet.
        /// </summary>
        public void Remove(Sprite alien) {
            _aliens.Remove(alien);
        }

        /// <summary>
        /// Check if the a sprite has hit one of the invaders.
        /// </summary>
        public Sprite CheckCollisions(Sprite collider) {
            foreach (Sprite alien in _aliens) {
                if (Sprite.Collision(collider, alien)) {
                    return alien;
                }
            }
            return null;
        }

        /// <summary>
        /// Erode the base wherever the a invader has hit it.
        /// </summary>
        public void CheckCollisionsAndErode(Base collider) {
            foreach (Sprite alien in _aliens) {
                if (Sprite.Collision(collider, alien)) {
                    collider.ErodeRectangle(alien);
                }
            }
        }

        public int Count {
            get {
                return _aliens.Count;
            }
        }
    }
}
