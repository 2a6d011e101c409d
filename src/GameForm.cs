using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Space_Attack {
	/// <summary>
	/// The game window: runs the game loop, draws the game and hands the keys on.
	/// </summary>
	public class GameForm : Form {
		#region Fields

		public GameState GameState;
		private Timer _timer = new Timer();
		private Stopwatch _stopwatch = Stopwatch.StartNew();
		private double _lastTime = 0;

		#endregion

		#region Constructor

		public GameForm() {
			Text = "Space Attack";
			ClientSize = new Size(800, 600);
			BackColor = Color.Black;
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;

			GameState = new GameState(ClientSize);
			GameState.Initialize();

			// About 60 frames a second.
			_timer.Interval = 16;
			_timer.Tick += timerTick;
			_timer.Start();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Advance the game by the time since the previous tick, both in seconds, then repaint.
		/// </summary>
		private void timerTick(object sender, EventArgs e) {
			double gameTime = _stopwatch.Elapsed.TotalSeconds;
			GameState.Update(gameTime, gameTime - _lastTime);
			_lastTime = gameTime;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			GameState.Draw(e.Graphics);
		}

		/// <summary>
		/// Any key starts play; after a game over it starts a fresh game first.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			if (GameState.State != States.Playing) {
				if (GameState.State == States.GameOver) {
					GameState.Initialize();
				}
				GameState.State = States.Playing;
			}
			Keyboard.KeyDown(e.KeyCode);
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
			Keyboard.KeyUp(e.KeyCode);
		}

		#endregion
	}
}
