/*
 * Drives the whole game. Initialize builds the shared services once, then one screen at a time
 * lives in m_screen, with its PU_STATE in m_state. Each frame, Update runs the screen and then the
 * particles. When the screen sets m_retour to anything but AUCUN, every particle is stopped and
 * PU_NextScreen picks the next screen from the finished state and that value. PU_EndGame handles
 * the end of a level: it saves wins and beaten best scores through CLASS_SAVE, then goes back to
 * the menu of the mode that was played.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using LowLevel;
using Puzzle.Arcade;
using Puzzle.Castle;
using Puzzle.Challenges;
using Puzzle.Congratz;
using Puzzle.Credits;
using Puzzle.HowTo;
using Puzzle.HowToDemo;
using Puzzle.Jeu;
using Puzzle.Logo;
using Puzzle.Start;
using Puzzle.Story;
using Puzzle.Title;

namespace Puzzle
{
	/* Le jeu : les composants de base et un ecran a la fois, selon PU_STATE */
	public class GamePuzzle : Game
	{
		GraphicsDeviceManager m_graphics;
		public SpriteBatch m_spriteBatch;

		internal PU_STATE m_state;                 // Ecran en cours
		internal CLASS_GAMECOMPONENT m_screen;
		/// <summary>
		/// Story levels run 1 to 5, and 6 is the ending story; arcade levels are 10 + the menu
		/// slot. PU_EndGame tells them apart with m_niveau &lt;= 5. A challenge passes its own
		/// start level and leaves this field as it was.
		/// </summary>
		short m_niveau;                           // Niveau de l'histoire ou de l'arcade (10 + slot)

		public GamePuzzle()
		{
			m_graphics = new GraphicsDeviceManager(this);
			m_graphics.PreferredBackBufferWidth = 1280;
			m_graphics.PreferredBackBufferHeight = 720;

			Content.RootDirectory = "Content";
		}

		#region BASE

		protected override void Initialize()
		{
			m_spriteBatch = new SpriteBatch(GraphicsDevice);

			CLASS_TOOLS.Ark_ToolsRandomInit();
			CLASS_ZSORT.Ark_ZSortInit();
			// Avant toute sauvegarde : CLASS_SAVEDATA compte les challenges
			CPUCHChallenges.CPUCH_Initialisation();
			// -1 means no challenge is being played; PU_EndGame reads this to decide whether a
			// finished game was a challenge.
			CPUCHChallenges.m_challengeNum = -1;

			CLASS_GAMEPAD.Ark_GpadInit(this);
			Components.Add(CLASS_GAMEPAD.m_gpad);
			CLASS_SOUND.Ark_SndInit(this);
			Components.Add(CLASS_SOUND.m_sound);
			CLASS_MOD_FADE.Mod_FadeInit(this, Content, m_spriteBatch);
			Components.Add(CLASS_MOD_FADE.m_fade);

			// Must follow the SpriteBatch creation, since the generators build their sprites and
			// fonts with it while the file is read.
			CLASS_PARTICULE.Ark_PartInit("PU_Particules.txt", Content, m_spriteBatch);
			CPUGAHints.CPUGAHints_Load(Content, m_spriteBatch);

			base.Initialize();

			// The first screen comes last because PU_NewScreen starts a fade in, which needs
			// Mod_FadeInit to have run.
			PU_NewScreen(PU_STATE.LOGO, new PU_Logo(this));
		}

		/* Lance un ecran : initialisation puis fade in */
		internal void PU_NewScreen(PU_STATE _state, CLASS_GAMECOMPONENT _screen)
		{
			m_state = _state;
			m_screen = _screen;
			// Screens are never added to Components, so their Initialize, Update and Display are
			// called only from this class.
			m_screen.Initialize();
			CLASS_MOD_FADE.Mod_FadeStartFadeIn(30);
		}

		protected override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// The screen updates before the particles, so generators it starts this frame are
			// processed in the same frame.
			m_screen.Update(gameTime);
			CLASS_PARTICULE.Ark_PartProcess();

			if (m_screen.m_retour != PU_RETOUR.AUCUN)
			{
				// Every generator and particle is stopped before the next screen is built, so none
				// from the old screen carries over.
				CLASS_PARTICULE.Ark_PartStopAll();
				PU_NextScreen(m_screen.m_retour);
			}
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);

			m_screen.Display();
			CLASS_PARTICULE.Ark_PartDisplay();
			CLASS_MOD_FADE.m_fade.Display();
			// Runs after the screen, particle and fade displays, so whatever they sent to the Z
			// sort is drawn together at the end.
			CLASS_ZSORT.Ark_ZSortDisplay();

			base.Draw(gameTime);
		}

		#endregion

		/* Ecran suivant selon l'ecran fini et son retour */
		void PU_NextScreen(PU_RETOUR _retour)
		{
			switch (m_state)
			{
				case PU_STATE.LOGO:
					PU_NewScreen(PU_STATE.START, new PU_Start(this));
					break;

				case PU_STATE.START:
					PU_NewScreen(PU_STATE.TITLE, new PU_Title(this));
					break;

				case PU_STATE.TITLE:
					switch (_retour)
					{
						case PU_RETOUR.TI_CASTLE: PU_NewScreen(PU_STATE.CASTLE, new PUCA_Menu(this, -1)); break;
						case PU_RETOUR.TI_ARCADE: PU_NewScreen(PU_STATE.ARCADE, new PUAR_Menu(this, -1)); break;
						case PU_RETOUR.TI_CHALLENGE: PU_NewScreen(PU_STATE.CHALLENGES, new PUCH_Menu(this, -1)); break;
						case PU_RETOUR.TI_CREDITS: PU_NewScreen(PU_STATE.CREDITS, new PU_Credits(this)); break;
						default:
							// Retour au start : le joueur et sa sauvegarde sont choisis a nouveau
							CLASS_GAMEPAD.m_gpad.Initialize();
							CLASS_SAVE.m_saveData = null;
							PU_NewScreen(PU_STATE.START, new PU_Start(this));
							break;
					}
					break;

				case PU_STATE.CASTLE:
					if (_retour == PU_RETOUR.CA_GAME)
					{
						// The chosen level is read from the castle menu before PU_NewScreen
						// replaces m_screen.
						m_niveau = ((PUCA_Menu)m_screen).m_niveau;
						PU_NewScreen(PU_STATE.STORY, new PU_Story(this, m_niveau));
					}
					else
					{
						PU_NewScreen(PU_STATE.TITLE, new PU_Title(this));
					}
					break;

				case PU_STATE.STORY:
					// CA_GAME plays m_niveau; any other return from a story goes to
					// congratulations screen 1.
					if (_retour == PU_RETOUR.CA_GAME)
					{
						PU_NewScreen(PU_STATE.GAME, new PU_Game(this, m_niveau, -1));
					}
					else
					{
						PU_NewScreen(PU_STATE.CONGRATZ, new PU_Congratz(this, 1));
					}
					break;

				case PU_STATE.GAME:
					PU_EndGame(_retour);
					break;

				case PU_STATE.ARCADE:
					switch (_retour)
					{
						case PU_RETOUR.HOWTO:
							PU_NewScreen(PU_STATE.HOWTO, new PU_HowTo(this));
							break;

						case PU_RETOUR.AR_GAME:
							// Slot 1 gives level 11; PU_EndGame subtracts 10 again to reopen the
							// arcade menu on that slot.
							m_niveau = (short)(10 + ((PUAR_Menu)m_screen).m_niveau);
							// En mode essai, les pages d'aide avant le jeu
							if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
							{
								PU_NewScreen(PU_STATE.HOWTODEMO, new PU_HowToDemo(this));
							}
							else
							{
								PU_NewScreen(PU_STATE.GAME, new PU_Game(this, m_niveau, -1));
							}
							break;

						default:
							PU_NewScreen(PU_STATE.TITLE, new PU_Title(this));
							break;
					}
					break;

				case PU_STATE.HOWTO:
					PU_NewScreen(PU_STATE.ARCADE, new PUAR_Menu(this, 0));
					break;

				case PU_STATE.HOWTODEMO:
					PU_NewScreen(PU_STATE.GAME, new PU_Game(this, m_niveau, -1));
					break;

				case PU_STATE.CHALLENGES:
					if (_retour == PU_RETOUR.CH_GAME)
					{
						CPUCHChallenges.m_challengeNum = ((PUCH_Menu)m_screen).m_selection;
						// A challenge passes its own start level and its number to PU_Game, and
						// m_niveau is not set.
						PU_NewScreen(PU_STATE.GAME, new PU_Game(this, CPUCHChallenges.m_challenge.m_niveauStart, CPUCHChallenges.m_challengeNum));
					}
					else
					{
						PU_NewScreen(PU_STATE.TITLE, new PU_Title(this));
					}
					break;

				default:
					// CREDITS, CONGRATZ
					PU_NewScreen(PU_STATE.TITLE, new PU_Title(this));
					break;
			}
		}

		/* Fin d'un jeu : resultat sauve, puis retour au menu du mode */
		void PU_EndGame(PU_RETOUR _retour)
		{
			// There are three cases. A challenge is played while m_challengeNum is not -1, a story
			// level while m_niveau is 1 to 5, and any other game is arcade.
			int challengeNum = CPUCHChallenges.m_challengeNum;

			if (challengeNum != -1)
			{
				// Reset first, on a win or a loss, so the next game is not taken for a challenge.
				CPUCHChallenges.m_challengeNum = -1;

				if (_retour == PU_RETOUR.WIN)
				{
					CLASS_SAVE.m_saveData.m_savChallenges[challengeNum] = true;
					CLASS_SAVE.Ark_SavSave();

					// IndexOf returns -1 only when no entry is false, so this win completed every
					// challenge; congratulations 2 then replaces the challenge menu.
					if (System.Array.IndexOf(CLASS_SAVE.m_saveData.m_savChallenges, false) == -1)
					{
						PU_NewScreen(PU_STATE.CONGRATZ, new PU_Congratz(this, 2));
						return;
					}
				}
				PU_NewScreen(PU_STATE.CHALLENGES, new PUCH_Menu(this, challengeNum));
			}
			else if (m_niveau <= 5)
			{
				if (_retour == PU_RETOUR.WIN)
				{
					// The array starts at 0, so level 1 is entry 0.
					CLASS_SAVE.m_saveData.m_savCastle[m_niveau - 1] = true;
					CLASS_SAVE.Ark_SavSave();

					// A win on level 5 moves on to story 6, not the castle menu. A loss reopens
					// the castle menu on the level just played.
					if (m_niveau == 5)
					{
						m_niveau = 6;
						PU_NewScreen(PU_STATE.STORY, new PU_Story(this, m_niveau));
					}
					else
					{
						PU_NewScreen(PU_STATE.CASTLE, new PUCA_Menu(this, -1));
					}
				}
				else
				{
					PU_NewScreen(PU_STATE.CASTLE, new PUCA_Menu(this, m_niveau));
				}
			}
			else
			{
				PU_Game game = (PU_Game)m_screen;

				// Saved only when beaten and allowed, whatever the result: with a best of 100, a
				// score of 4321 is written.
				if (!game.m_noHighscore && game.m_highScore > CLASS_SAVE.m_saveData.m_savHighscore)
				{
					CLASS_SAVE.m_saveData.m_savHighscore = game.m_highScore;
					CLASS_SAVE.Ark_SavSave();
				}
				// 11 - 10 reopens the arcade menu on slot 1.
				PU_NewScreen(PU_STATE.ARCADE, new PUAR_Menu(this, (short)(m_niveau - 10)));
			}
		}
	}
}
