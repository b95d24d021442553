/*
 * Turns keyboard keys, thumbsticks and pad buttons into per-frame logical button states (UP, PUSH,
 * DOWN) with hold counters, for one chosen controller. Ark_GpadInit builds the only instance and
 * stores it in m_gpad, and Initialize resets every slot and clears any selection. Until a player
 * is selected, Update only records Start and Back on each of the four pad slots, with Space and
 * Escape counting as slot One's. SelectPlayer and PressBack read those records, and SelectPlayer
 * sets m_gpadPlayerIndex. After that, Update fills m_gpadButtons and m_gpadButtonsPressedTimer
 * from that one pad and the keyboard every frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace LowLevel
{
	/// <summary>
	/// Instances come only through Ark_GpadInit because the constructor is private. Other code
	/// reads input through the static m_gpad.
	/// </summary>
	public class CLASS_GAMEPAD : GameComponent
	{
		/// <summary>
		/// The constructor assigns it, so it refers to the instance built last. It stays null until
		/// Ark_GpadInit runs.
		/// </summary>
		public static CLASS_GAMEPAD m_gpad;
		
		/// <summary>
		/// Indexed by (int)GAMEPAD_BUTTON, one slot per button up to NB.
		/// </summary>
		public GAMEPAD_STATE[] m_gpadButtons;
		/// <summary>
		/// Frames held for each button: -1 while released, 0 on the PUSH frame, then one more for
		/// each further frame held. Holding for three frames gives 0, 1, 2.
		/// </summary>
		public int[] m_gpadButtonsPressedTimer;
		/// <summary>
		/// Stays false until a player is selected and one Update has run. After that it follows the
		/// rule in Update.
		/// </summary>
		public bool m_gpadConnected;
		/// <summary>
		/// Once the selected pad has reported connected, this stays true. Only Initialize clears
		/// it.
		/// </summary>
		private bool m_gpadPadSeen;
		/// <summary>
		/// Once set by SelectPlayer, it stays true until Initialize runs, so Update no longer scans
		/// other pads for Start.
		/// </summary>
		private bool m_gpadPlayerIndexSelected;
		/// <summary>
		/// Starts as PlayerIndex.One. Update reads this pad's state before selection too, but uses
		/// it only once a player is selected.
		/// </summary>
		public PlayerIndex m_gpadPlayerIndex;
		/// <summary>
		/// One flag per pad slot 0 to 3, meaning Start was down on the last Update before
		/// selection. After selection Update stops writing these, so they keep their last values.
		/// </summary>
		private bool[] m_gpadBoutonStart;
		/// <summary>
		/// Same layout and lifetime as the Start flags, but for Back, with Escape counting for slot
		/// One.
		/// </summary>
		private bool[] m_gpadBoutonBack;
		
		/// <summary>
		/// The arrays are sized by the NB count. Their contents are set in Initialize, not here.
		/// </summary>
		private CLASS_GAMEPAD(Game game) : base(game)
		{
			m_gpad = this;
			
			m_gpadButtons = new GAMEPAD_STATE[(int)GAMEPAD_BUTTON.NB];
			m_gpadButtonsPressedTimer = new int[(int)GAMEPAD_BUTTON.NB];
			
			m_gpadBoutonStart = new bool[4];
			m_gpadBoutonBack = new bool[4];
		}
		
		/// <summary>
		/// Each call builds a new instance, and the constructor makes m_gpad point to it.
		/// </summary>
		public static void Ark_GpadInit(Game _game)
		{
			m_gpad = new CLASS_GAMEPAD(_game);
		}
		
		public override void Initialize()
		{
			// Every button starts UP with timer -1, the same values the release branch in Update
			// writes.
			for(short _i = 0 ; _i < (int)GAMEPAD_BUTTON.NB ; _i++)
			{
				m_gpadButtons[_i] = GAMEPAD_STATE.UP;
				m_gpadButtonsPressedTimer[_i] = -1;
			}
			
			// Clearing the selection sends Update back to scanning all four pads for Start and
			// Back.
			m_gpadPlayerIndexSelected = false;
			m_gpadPadSeen = false;
			
			for(int _i = 0 ; _i < 4 ; _i++)
			{
				m_gpadBoutonStart[_i] = false;
				m_gpadBoutonBack[_i] = false;
			}
			
			base.Initialize();
		}
		
		/// <summary>
		/// Works on flags from the last Update. The loop does not stop at the first match, so if
		/// pads 1 and 3 both hold Start, slot 3 wins. Once a player is selected it returns true
		/// with no further Start press.
		/// </summary>
		public bool SelectPlayer()
		{
			for(int _i = 0 ; _i < 4 ; _i++)
			{
				if(m_gpadBoutonStart[_i])
				{
					m_gpadPlayerIndexSelected = true;
					m_gpadPlayerIndex = (PlayerIndex)_i;
				}
			}
			return(m_gpadPlayerIndexSelected);
		}
		
		/// <summary>
		/// True if any slot's Back flag is set. These flags stop changing once a player is
		/// selected, so after that this returns what the last Update before selection saw.
		/// </summary>
		public bool PressBack()
		{
			bool _pressed=false;
			
			for(int _i = 0 ; _i < 4 ; _i++)
			{
				if(m_gpadBoutonBack[_i]) _pressed = true;
			}
			
			return(_pressed);
		}
		
		public override void Update(GameTime gameTime)
		{
			KeyboardState _keyboardState = Keyboard.GetState();
			// Read before the branch. In the unselected branch _pad is overwritten with each
			// slot's state in turn.
			GamePadState _pad = GamePad.GetState(m_gpadPlayerIndex);
			
			if(m_gpadPlayerIndexSelected)
			{
				/******************
				* Touche de gauche
				******************/
				if(_keyboardState.IsKeyDown(Keys.Left) ||
				(_pad.ThumbSticks.Left.X < -0.5f) ||
				(_pad.IsButtonDown(Buttons.DPadLeft)))
				{
					// Rule shared by every block below: on the first frame the input is held, the
					// state goes from UP to PUSH, and on later held frames it is DOWN. On release
					// it is UP with timer -1, so PUSH lasts exactly one Update.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.LLEFT] == GAMEPAD_STATE.UP)
						m_gpadButtons[(int)GAMEPAD_BUTTON.LLEFT] = GAMEPAD_STATE.PUSH;
					else
						m_gpadButtons[(int)GAMEPAD_BUTTON.LLEFT] = GAMEPAD_STATE.DOWN;
					
					// Counting from -1, the PUSH frame brings the timer to 0.
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LLEFT]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.LLEFT] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LLEFT] = -1;
				}
				
				/*******************
				* Touche de droite
				*******************/
				if(_keyboardState.IsKeyDown(Keys.Right) ||
				(_pad.ThumbSticks.Left.X > 0.5f) ||
				(_pad.IsButtonDown(Buttons.DPadRight)))
				{
					// Stick directions use a 0.5 threshold on each axis separately, so a diagonal
					// past 0.5 on both axes sets two directions in the same frame.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.LRIGHT] == GAMEPAD_STATE.UP)
						m_gpadButtons[(int)GAMEPAD_BUTTON.LRIGHT] = GAMEPAD_STATE.PUSH;
					else
						m_gpadButtons[(int)GAMEPAD_BUTTON.LRIGHT] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LRIGHT]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.LRIGHT] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LRIGHT] = -1;
				}
				
				/*****************
				* Touche du haut
				*****************/
				if(_keyboardState.IsKeyDown(Keys.Up) ||
				(_pad.ThumbSticks.Left.Y > 0.5f) ||
				(_pad.IsButtonDown(Buttons.DPadUp)))
				{
					// On XNA thumbsticks a positive Y value means pushed up, so up tests Y > 0.5
					// and down tests Y < -0.5.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.LUP] == GAMEPAD_STATE.UP)
						m_gpadButtons[(int)GAMEPAD_BUTTON.LUP] = GAMEPAD_STATE.PUSH;
					else
						m_gpadButtons[(int)GAMEPAD_BUTTON.LUP] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LUP]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.LUP] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LUP] = -1;
				}
				
				/********************
				* Touche du bas
				********************/
				if(_keyboardState.IsKeyDown(Keys.Down) ||
				(_pad.ThumbSticks.Left.Y < -0.5f) ||
				(_pad.IsButtonDown(Buttons.DPadDown)))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.LDOWN] == GAMEPAD_STATE.UP)
						m_gpadButtons[(int)GAMEPAD_BUTTON.LDOWN] = GAMEPAD_STATE.PUSH;
					else
						m_gpadButtons[(int)GAMEPAD_BUTTON.LDOWN] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LDOWN]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.LDOWN] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LDOWN] = -1;
				}
				
				/*********************
				* Stick droit vers
				* la gauche
				*********************/
				if(_keyboardState.IsKeyDown(Keys.NumPad4) ||
				_keyboardState.IsKeyDown(Keys.S) ||
				(_pad.ThumbSticks.Right.X < -0.5f))
				{
					// The right-stick directions also map to NumPad 4/6/8/2 and the S/F/E/D keys,
					// and they have no D-pad input.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.RLEFT] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RLEFT] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RLEFT] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RLEFT]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.RLEFT] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RLEFT] = -1;
				}
				
				/*********************
				* Stick droit vers
				* la droite
				*********************/
				if(_keyboardState.IsKeyDown(Keys.NumPad6) ||
				_keyboardState.IsKeyDown(Keys.F) ||
				(_pad.ThumbSticks.Right.X > 0.5f))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.RRIGHT] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RRIGHT] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RRIGHT] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RRIGHT]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.RRIGHT] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RRIGHT] = -1;
				}
				
				/******************
				* Stick droit vers
				* le haut
				******************/
				if(_keyboardState.IsKeyDown(Keys.NumPad8) ||
				_keyboardState.IsKeyDown(Keys.E) ||
				(_pad.ThumbSticks.Right.Y > 0.5f))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.RUP] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RUP] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RUP] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RUP]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.RUP] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RUP] = -1;
				}
				
				/******************
				* Stick droit vers
				* le bas
				******************/
				if(_keyboardState.IsKeyDown(Keys.NumPad2) ||
				_keyboardState.IsKeyDown(Keys.D) ||
				(_pad.ThumbSticks.Right.Y < -0.5f))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.RDOWN] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RDOWN] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RDOWN] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RDOWN]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.RDOWN] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RDOWN] = -1;
				}
				
				/***********************
				* Touche A
				***********************/
				if(_keyboardState.IsKeyDown(Keys.A) ||
				_pad.IsButtonDown(Buttons.A))
				{
					// A, B, X and Y each also answer to the key with the same letter.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.A] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.A] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.A] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.A]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.A] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.A] = -1;
				}
				
				/*****************************
				* Touche B
				*****************************/
				if(_keyboardState.IsKeyDown(Keys.B) ||
				_pad.IsButtonDown(Buttons.B))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.B] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.B] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.B] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.B]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.B] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.B] = -1;
				}
				
				/*******************
				* Touche X
				*******************/
				if(_keyboardState.IsKeyDown(Keys.X) ||
				_pad.IsButtonDown(Buttons.X))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.X] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.X] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.X] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.X]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.X] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.X] = -1;
				}
				
				/*******************
				* Touche Y
				*******************/
				if(_keyboardState.IsKeyDown(Keys.Y) ||
				_pad.IsButtonDown(Buttons.Y))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.Y] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.Y] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.Y] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.Y]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.Y] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.Y] = -1;
				}
				
				/*******************
				* Gâchettes et
				* boutons de tranche
				*******************/
				if(_keyboardState.IsKeyDown(Keys.PageDown) ||
				_keyboardState.IsKeyDown(Keys.PageUp) ||
				_pad.IsButtonDown(Buttons.LeftShoulder) ||
				_pad.IsButtonDown(Buttons.RightShoulder) ||
				_pad.IsButtonDown(Buttons.LeftTrigger) ||
				_pad.IsButtonDown(Buttons.RightTrigger))
				{
					// TRIGGER combines several inputs: PageUp, PageDown and either shoulder or
					// trigger button. Pressing LB sets both TRIGGER and LB on the same frame, each
					// with its own timer.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.TRIGGER] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.TRIGGER] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.TRIGGER] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.TRIGGER]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.TRIGGER] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.TRIGGER] = -1;
				}
				
				/*******************
				* Bouton de tranche
				* gauche
				*******************/
				if(_keyboardState.IsKeyDown(Keys.PageUp) ||
				_pad.IsButtonDown(Buttons.LeftShoulder))
				{
					// PageUp also counts as LB and PageDown as RB, which ties them to TRIGGER as
					// well.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.LB] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.LB] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.LB] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LB]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.LB] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LB] = -1;
				}
				
				/*******************
				* Bouton de tranche
				* droit
				*******************/
				if(_keyboardState.IsKeyDown(Keys.PageDown) ||
				_pad.IsButtonDown(Buttons.RightShoulder))
				{
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.RB] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RB] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.RB] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RB]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.RB] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.RB] = -1;
				}
				
				/******************
				* Touche de start
				******************/
				if(_keyboardState.IsKeyDown(Keys.Space) ||
				_pad.IsButtonDown(Buttons.Start))
				{
					// Space drives START here, and before selection it sets slot One's Start flag.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.START] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.START] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.START] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.START]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.START] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.START] = -1;
				}
				
				/*****************
				* Touche de pause
				*****************/
				if(_keyboardState.IsKeyDown(Keys.Escape) ||
				_pad.IsButtonDown(Buttons.Back))
				{
					// Escape and the pad's Back button both drive BACK here. Before selection the
					// same inputs fill the Back flags read by PressBack.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.BACK] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.BACK] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.BACK] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.BACK]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.BACK] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.BACK] = -1;
				}
				
				/*********************************
				* Big Button
				*********************************/
				if(_pad.IsButtonDown(Buttons.BigButton))
				{
					// BUMP reads only the pad's BigButton and has no keyboard key.
					if(m_gpadButtons[(int)GAMEPAD_BUTTON.BUMP] == GAMEPAD_STATE.UP)
					   m_gpadButtons[(int)GAMEPAD_BUTTON.BUMP] = GAMEPAD_STATE.PUSH;
					else
					   m_gpadButtons[(int)GAMEPAD_BUTTON.BUMP] = GAMEPAD_STATE.DOWN;
					
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.BUMP]++;
				}
				else
				{
					m_gpadButtons[(int)GAMEPAD_BUTTON.BUMP] = GAMEPAD_STATE.UP;
					m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.BUMP] = -1;
				}
				
				// Refreshed only after selection; before that it keeps its last value. A keyboard
				// player never had a pad, so only a pad that was seen and is unplugged counts.
				m_gpadPadSeen |= _pad.IsConnected;
				m_gpadConnected = _pad.IsConnected || !m_gpadPadSeen;
			}
			else
			{
				// No player yet: only Start and Back are recorded, for every pad slot.
				GamePadCapabilities _gamePadCapabilities;
				
				for(int _i = 0 ; _i < 4 ; _i++)
				{
					_gamePadCapabilities = GamePad.GetCapabilities((PlayerIndex)_i);
					
					// Guitar-type controllers always get both flags cleared, so they cannot be
					// chosen by SelectPlayer or trigger PressBack.
					if((_gamePadCapabilities.GamePadType == GamePadType.Guitar) ||
					(_gamePadCapabilities.GamePadType == GamePadType.AlternateGuitar))
					{
						m_gpadBoutonStart[_i] = false;
						m_gpadBoutonBack[_i] = false;
					}
					else
					{
						// Each slot's own state is read here, not the state for m_gpadPlayerIndex.
						_pad = GamePad.GetState((PlayerIndex)_i);
						
						if(_pad.IsButtonDown(Buttons.Start))
							m_gpadBoutonStart[_i] = true;
						else
							m_gpadBoutonStart[_i] = false;
						
						if(_pad.IsButtonDown(Buttons.Back))
							m_gpadBoutonBack[_i] = true;
						else
							m_gpadBoutonBack[_i] = false;
					}
				}
				
				// Applied after the pad loop so that a key press overrides slot One's pad reading.
				// With Space alone SelectPlayer picks One, but a higher slot holding Start still
				// wins.
				if(_keyboardState.IsKeyDown(Keys.Space))
					m_gpadBoutonStart[(int)PlayerIndex.One] = true;
				
				if(_keyboardState.IsKeyDown(Keys.Escape))
					m_gpadBoutonBack[(int)PlayerIndex.One] = true;
			}
			
			// Runs in both branches, after the state arrays for this frame are written.
			base.Update(gameTime);
		}
	}
}
