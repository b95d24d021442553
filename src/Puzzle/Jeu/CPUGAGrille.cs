using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using LowLevel;
using Puzzle.Challenges;

namespace Puzzle.Jeu
{
	/// <summary>
	/// Classe du controleur de la grille principale.
	/// </summary>
	class CPUGAGrille
	{
		/// <summary>
		/// Row capacity of m_grille. CPUGAGrille_LigneCreate and CPUGAGrille_LigneActivate refuse
		/// any index at or above it, so the grid never grows past 12 rows.
		/// </summary>
		private const int PU_GAME_GRILLE_LINE_MAX = 12;
		/// <summary>
		/// Column size of the array, while the play loops use PU_GAME_GRILLE_COLUMN_NB. Both are 9
		/// and should stay equal, because the loops index the array with the second one.
		/// </summary>
		private const int PU_GAME_GRILLE_COLUMN_MAX = 9;
		private const int PU_GAME_GRILLE_COLUMN_NB = 9;
		/// <summary>
		/// Rows created at start: 5 for most levels and 6 for level 2. In both cases the last
		/// created row is left inactive as the next row to arrive.
		/// </summary>
		private const short PU_GAME_GRILLE_LINE_NB_1 = 5;
		private const short PU_GAME_GRILLE_LINE_NB_2 = 6;
		/// <summary>
		/// Height of one row in m_yRef units. Scrolling by this much lets one new row in, and
		/// removing an empty top row moves m_yRef back by the same amount.
		/// </summary>
		private const float PU_GAME_BRIQUE_DIM = 64.0f;
		private const float PU_GAME_GRILLE_COORD_X = 416.0f;
		/// <summary>
		/// Minimum run length for a match. It sets the scan range (9 - 3 = 6 starting columns), but
		/// the four neighbour checks are written out by hand, so changing this constant alone does
		/// not change the match length. The same holds for the vertical constant.
		/// </summary>
		private const int PU_GAME_HORIZ_COMBO_NB = 4;
		private const int PU_GAME_VERT_COMBO_NB = 4;
		/// <summary>
		/// Range for CLASS_TOOLS.m_random.Next when picking one cell of a 2x2 corner block. The
		/// value / 2 gives the row offset and the value % 2 the column offset, so 3 maps to offset
		/// (1, 1).
		/// </summary>
		private const int PU_GAME_BRIQUE_TYPE_MOITIE_NB = 4;
		/// <summary>
		/// Bits per counter in the long returned by the flood fill. Slot 0 counts colour bricks,
		/// slots 1 to 4 count bonus bricks, slot 5 counts lightning and slot 6 counts timer bricks,
		/// and each is read back with an 8-bit mask and a shift.
		/// </summary>
		private const int PU_GAME_GRILLE_COMBINE_BIT_NB = 8;

		/// <summary>
		/// Outer game state. Many rules set it to WIN or LOSE during play, and the win and lose
		/// timers end it with QUIT.
		/// </summary>
		public PU_GAME_GRILLE_STATE m_state;
		private PU_GAME_GRILLE_STATE_INTRO m_stateIntro;
		/// <summary>
		/// Animation sub-state during play. A new player swap is only taken while it is NONE.
		/// </summary>
		private PU_GAME_GRILLE_STATE_GAME m_stateGame;
		/// <summary>
		/// Result handed back to the caller, set only in the frame m_state becomes QUIT.
		/// </summary>
		public PU_RETOUR m_retour;

		/// <summary>
		/// Frame countdown for the intro steps, set by CPUGAGrille_Initialisation and
		/// CPUGAGrille_ProcessIntro.
		/// </summary>
		private int m_introTimer;
		/// <summary>
		/// Indexed [row, column], with new rows added at the next index below. Cells are swapped by
		/// reference and their contents recreated, but the objects themselves are allocated once in
		/// the constructor.
		/// </summary>
		private CPUGABrique[,] m_grille;
		/// <summary>
		/// Vertical reference passed to every brick's screen position. Scrolling lowers it, play is
		/// lost when it reaches 60, and m_pointillesState is derived from it each frame.
		/// </summary>
		public float m_yRef;
		/// <summary>
		/// Rows created so far. Until the array is full it stays one more than m_lignesActivesNb,
		/// the extra row being the inactive one waiting to arrive; at capacity both can reach 12.
		/// </summary>
		private short m_lignesNb;
		/// <summary>
		/// Rows whose bricks are active. Cursor limits, match scans, falls and the flood fill all
		/// stop at this count.
		/// </summary>
		private short m_lignesActivesNb;
		private CLASS_SPR m_sprCurseur;
		/// <summary>
		/// Cursor in grid cells: X is the column (0 to 8), Y is the row (0 to m_lignesActivesNb -
		/// 1).
		/// </summary>
		private Vector2 m_curseurPos;
		private CLASS_SPR m_sprPointillesSimple;
		private CLASS_SPR m_sprPointillesEclair;
		/// <summary>
		/// Set each play frame from m_yRef, from 0 to 4. CPUGAGrille_Display draws the simple
		/// dotted sprite for 2 and 3 and the lightning one for 4.
		/// </summary>
		public int m_pointillesState;
		/// <summary>
		/// Each timer brick beyond three in a matched group adds 300 frames, so four add 300 and
		/// five add 600.
		/// </summary>
		private int m_timeStopTimer; // Timer d'arret du defilement vertical (power-up) en frames

		/// <summary>
		/// Changes only by banking m_scoreCombo in the NONE sub-state and by the empty-grid bonus.
		/// </summary>
		public long m_score;
		/// <summary>
		/// Banked into m_score and reset to 0 whenever the NONE sub-state runs. Chain multipliers
		/// apply to the whole pending amount.
		/// </summary>
		private long m_scoreCombo;	// Score en cours permettant de regrouper les bonus de ligne combo, les éclairs, ...
		/// <summary>
		/// Chain step counter, raised once per scoring pass and reset to 0 by the NONE sub-state.
		/// </summary>
		private int m_comboNb;		// Nombre de combo enchainés

		public CPUGAPaliers m_paliers;	// Classe des paliers
		/// <summary>
		/// Advanced by exactly palScoreNextPalier per tier, so surplus points count toward the next
		/// tier.
		/// </summary>
		private int m_palierLastScore;	// score du dernier palier passé
		private float m_vitesse;		// vitesse de la grille
		private float m_vitesseMin;		// vitesse min de la grille

		/// <summary>
		/// Set for levels up to 5. It is read only when the tiers run out, to declare a win.
		/// </summary>
		private bool m_winMode;			// Vrai si le joueur peut gagner en mode Quest
		private int m_numChallenge;		// Numero du challenge si > -1

		/// <summary>
		/// When true, hint 0 starts as play begins.
		/// </summary>
		private bool m_hintStart;

		/// <summary>
		/// Cleared at the end of the first play frame that finishes in the NONE sub-state. It
		/// therefore covers only matches already on the board when play starts and the cascade they
		/// set off, and while it is true most comments are replaced by the lucky one.
		/// </summary>
		private bool m_luckyStart;		// Activation du mode LUCKY pour le niveau en cours
		/// <summary>
		/// Set when a row is activated and cleared together with m_luckyStart. A single-row match
		/// on the bottom active row counts as a lucky horizontal combo only while it is true.
		/// </summary>
		private bool m_lucky;			// Permet d'activer le bonus LUCKY la premiere fois rien qu'en rajoutant une ligne

		private CPUGAChat m_chat;

		/// <summary>
		/// Countdown in the WIN and LOSE states before m_state becomes QUIT.
		/// </summary>
		private int m_timer;

		/// <summary>
		/// Cooldown of 60 frames, so the speed-up particle starts at most once per 60 play frames.
		/// </summary>
		private int m_timerSpeedUp;
		/// <summary>
		/// Frames until a lightning brick is forced into the next created row. The value -1
		/// disables lightning, and at 0 the next row gets one at a random column.
		/// </summary>
		private int m_timerEclair;
		/// <summary>
		/// Each announcement sets the other one's delay to 60, and its own pending delay is copied
		/// into the generator's m_genFreqCur.
		/// </summary>
		private int m_delayNewItem;		// Delai avant le prochain new item (en 60eme de sec. pour l'instant)
		private int m_delaySpeedUp;		// Delai avant le prochain speed up (en 60eme de sec. pour l'instant)

		/// <summary>
		/// Cues are kept so the time stop sound can be stopped when m_timeStopTimer runs out.
		/// </summary>
		private Cue m_sndExplosion;		// Son d'explosion actif
		private Cue m_sndTimeStop;		// Son de time stop actif

		/// <summary>
		/// Pourcentage d'avancement dans les paliers.
		/// </summary>
		public float m_scoreAvancement
		{
			get
			{
				// Progress is the base percentage of the current tier plus its share of the step,
				// scaled by how much of the tier's score has been earned. The step is a fraction
				// (0.1 for 10 tiers), so with base 20 and 500 of 1000 points: 20 + 0.1 * 0.5 * 100
				// = 25.
				return m_paliers.m_pourcentAvancement + m_paliers.m_pourcentStep * (m_score - m_palierLastScore) / m_paliers.m_palier.palScoreNextPalier * 100.0f;
			}
		}

		/// <summary>
		/// Constructeur.
		/// </summary>
		public CPUGAGrille()
		{
			// Every cell of the full array gets its own brick once, so no cell is null when the
			// other methods swap or index them.
			m_grille = new CPUGABrique[PU_GAME_GRILLE_LINE_MAX,PU_GAME_GRILLE_COLUMN_MAX];
			for(int i=0;i<PU_GAME_GRILLE_LINE_MAX;++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_MAX;++j)
				{
					m_grille[i,j] = new CPUGABrique();
				}
			}
			m_state = PU_GAME_GRILLE_STATE.INTRO;
			m_stateIntro = PU_GAME_GRILLE_STATE_INTRO.INIT;
			m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
			// Overwritten by CPUGAGrille_Initialisation. That call must come before any
			// processing, since m_paliers stays null until then.
			m_yRef = (int)PU_GAME_GRILLE.Y_START;
			m_lignesNb = 0;
			m_lignesActivesNb = 0;
			m_curseurPos.X = 0.0f;
			m_curseurPos.Y = 0.0f;
			m_pointillesState = 0;
			m_timeStopTimer = 0;

			m_score = 0;
			m_scoreCombo = 0;
			m_comboNb = 0;
			m_paliers = null;
			m_palierLastScore = 0;
			m_vitesse = 0.0f;
			m_vitesseMin = 0.0f;

			m_winMode = false;
			m_numChallenge = -1;

			m_luckyStart = true;
			m_lucky = false;
		}

		/// <summary>
		/// Initialisation "dynamique" du controleur de la grille.
		/// </summary>
		/// <param name="_paliers"></param>
		/// <param name="_vitesseMin"></param>
		/// <param name="_niveau"></param>
		/// <param name="_chat"></param>
		/// <param name="_numChallenge"></param>
		/// <param name="_hintStart"></param>
		public void CPUGAGrille_Initialisation(CPUGAPaliers _paliers,float _vitesseMin,int _niveau,CPUGAChat _chat,int _numChallenge,bool _hintStart)
		{
			// Resets both state machines for a new level; the intro then waits 50 frames before
			// the 3-2-1 countdown.
			m_state = PU_GAME_GRILLE_STATE.INTRO;
			m_stateIntro = PU_GAME_GRILLE_STATE_INTRO.INIT;
			m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
			m_introTimer = 50;

			m_paliers = _paliers;
			m_palierLastScore = 0;
			m_vitesse = _vitesseMin;
			m_vitesseMin = _vitesseMin;

			// Levels 1 to 5, and any lower value, can be won by running out of tiers; higher
			// levels play on after the last tier.
			if(_niveau <= 5) m_winMode = true; else m_winMode = false;
			m_numChallenge = _numChallenge;

			// Lightning is enabled only if the current tier gives it a nonzero chance.
			// CPUGAGrille_ProcessPaliers redoes this test at every tier change.
			if(m_paliers.m_palier.palPourcentTypeBrique[(int)PU_GAME_BRIQUE_TYPE.P_ECLAIR] > 0.0f)
				m_timerEclair = (int)PU_GAME_GRILLE.ECLAIR_TIMER;	// "Y'a les éclairs mon capitaine !" (1mn)
			else
				m_timerEclair = -1;		// Pas d'éclair possible

			m_chat = _chat;

			// Grille de 5 lignes (4 actives + 1 morte) ou de 6 lignes (5 actives + 1 morte)
			switch(_niveau)
			{
				case 2	: m_lignesNb = PU_GAME_GRILLE_LINE_NB_2;
					break;
				default : m_lignesNb = PU_GAME_GRILLE_LINE_NB_1;
					break;
			}

			// Activation des nouvelles briques possibles
			for(int j=(int)PU_GAME_BRIQUE_TYPE.N_BLEUE;j<(int)PU_GAME_BRIQUE.TYPE_NB;++j)
			{
				if(m_paliers.CPUGAPaliers_GetNewItemState((PU_GAME_BRIQUE_TYPE)j))
					m_paliers.CPUGAPaliers_SetNewItemState((PU_GAME_BRIQUE_TYPE)j,false);
			}

			// Creation des lignes
			for(int i=0;i<m_lignesNb;++i)
			{
				CPUGAGrille_LigneCreate(i);
			}
			// Power-up min au départ dans les coins
			if(_niveau == 2)
			{
				int iRandom = CLASS_TOOLS.m_random.Next(PU_GAME_BRIQUE_TYPE_MOITIE_NB);
				m_grille[iRandom / 2,iRandom % 2].m_type = PU_GAME_BRIQUE_TYPE.P_ECLAIR;
				iRandom = CLASS_TOOLS.m_random.Next(PU_GAME_BRIQUE_TYPE_MOITIE_NB);
				m_grille[iRandom / 2,(PU_GAME_GRILLE_COLUMN_NB - 2) + (iRandom % 2)].m_type = PU_GAME_BRIQUE_TYPE.P_ECLAIR;
				iRandom = CLASS_TOOLS.m_random.Next(PU_GAME_BRIQUE_TYPE_MOITIE_NB);
				m_grille[((int)m_lignesNb - 3) + (iRandom / 2),(iRandom % 2)].m_type = PU_GAME_BRIQUE_TYPE.P_ECLAIR;
				iRandom = CLASS_TOOLS.m_random.Next(PU_GAME_BRIQUE_TYPE_MOITIE_NB);
				m_grille[((int)m_lignesNb - 3) + (iRandom / 2),(PU_GAME_GRILLE_COLUMN_NB - 2) + (iRandom % 2)].m_type = PU_GAME_BRIQUE_TYPE.P_ECLAIR;
			}

			// Activation des lignes
			m_lignesActivesNb = (short)(m_lignesNb - 1);
			for(int i=0;i<m_lignesActivesNb;++i)
			{
				CPUGAGrille_LigneActivate(i);
			}
			// Positions the grid so a new row is due after just over one more brick height of
			// scroll. With 4 active rows, m_yRef = Y_START - 192, and Y_START - m_yRef must exceed
			// 4 * 64 = 256 before CPUGAGrille_ProcessGameGrilleMove brings in the next row.
			m_yRef = (int)PU_GAME_GRILLE.Y_START - (PU_GAME_BRIQUE_DIM * (m_lignesActivesNb - 1));

			m_curseurPos.X = 0.0f;
			m_curseurPos.Y = 0.0f;
			m_pointillesState = 0;
			m_timeStopTimer = 0;

			m_score = 0;
			m_scoreCombo = 0;
			m_comboNb = 0;

			m_luckyStart = true;
			m_lucky = false;

			m_hintStart = _hintStart;

			m_timerSpeedUp = 0;

			// The callbacks are stored on the shared CLASS_PARTICULE generators each time a level
			// starts, and those generators call them with a code that selects when the sound
			// plays.
			CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_NEW_ITEM].m_genCallback = CPUGAGrille_NewItemCb;
			CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_SPEED_UP].m_genCallback = CPUGAGrille_SpeedUpCb;
			CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.BRIQUE_B_SILVER_DISP].m_genCallback = CPUGAGrille_BonusSilverCb;
			CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.BRIQUE_B_GOLD_DISP].m_genCallback = CPUGAGrille_BonusGoldCb;
			CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.BRIQUE_B_DIAMOND_DISP].m_genCallback = CPUGAGrille_BonusDiamondCb;
			CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.BRIQUE_B_TREASURE_DISP].m_genCallback = CPUGAGrille_BonusTreasureCb;

			m_delayNewItem = 0;
			m_delaySpeedUp = 0;
		}

		/// <summary>
		/// Chargement du controleur de la grille.
		/// </summary>
		/// <param name="_content"></param>
		/// <param name="_spriteBatch"></param>
		public void CPUGAGrille_Load(ContentManager _content,SpriteBatch _spriteBatch)
		{
			// Loads the graphics of all 108 bricks, which the constructor has already allocated,
			// and the cursor and dotted-line sprites. It must run before CPUGAGrille_Display.
			for(int i=0;i<PU_GAME_GRILLE_LINE_MAX;++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_MAX;++j)
				{
					m_grille[i,j].CPUGABrique_Load(_content,_spriteBatch);
				}
			}

			m_sprCurseur = new CLASS_SPR("PU_Game/PUGA_curseur",_content,_spriteBatch);
			m_sprCurseur.m_sprZ = 100.0f;

			m_sprPointillesSimple = new CLASS_SPR("PU_Game/PUGA_pointilles_simple",_content,_spriteBatch);
			m_sprPointillesSimple.m_sprX = 672.0f;
			m_sprPointillesSimple.m_sprY = 50.0f;
			m_sprPointillesSimple.m_sprZ = 90.0f;
			// Modification de la couleur (grise)
			m_sprPointillesSimple.Ark_SprSetEffectAlpha(0,255,240);
			m_sprPointillesSimple.m_sprEftAlphaOn = true;

			m_sprPointillesEclair = new CLASS_SPR("PU_Game/PUGA_pointilles_eclair",_content,_spriteBatch);
			m_sprPointillesEclair.m_sprX = 671.0f;
			m_sprPointillesEclair.m_sprY = 50.0f;
			m_sprPointillesEclair.m_sprZ = 90.0f;
			m_sprPointillesEclair.m_sprAnmSpeed = 3.0f;
		}

		/// <summary>
		/// Test si une ligne de la grille est vide.
		/// </summary>
		/// <param name="_ligne"></param>
		/// <returns>True vide, false active.</returns>
		private bool CPUGAGrille_IsLigneVide(int _ligne)
		{
			// Starts true and ANDs in each of the 9 columns, so the result is true only when no
			// brick in the row has the active flag.
			bool lReturn = true;
			for(int i=0;i<PU_GAME_GRILLE_COLUMN_NB;++i)
			{
				lReturn &= (m_grille[_ligne,i].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) == 0;
			}
			return lReturn;
		}

		/// <summary>
		/// Création d'une ligne (inactive).
		/// </summary>
		/// <param name="_ligne"></param>
		/// <returns></returns>
		private bool CPUGAGrille_LigneCreate(int _ligne)
		{
			// Fills one row with new brick types but leaves it inactive. It returns false for an
			// index of 12 or more, and callers then leave their row counts unchanged.
			if(_ligne < PU_GAME_GRILLE_LINE_MAX)
			{
				// On verifie si il faut mettre un éclair sur cette ligne
				int lEclairColonne = -1;
				// A timer at 0 forces one lightning brick into this row and restarts the
				// countdown.
				if(m_timerEclair == 0)
				{
					lEclairColonne = CLASS_TOOLS.m_random.Next() % PU_GAME_GRILLE_COLUMN_NB;
					m_timerEclair = (int)PU_GAME_GRILLE.ECLAIR_TIMER; // 1mn
				}

				// Parcours de la ligne
				for(int i=0;i<PU_GAME_GRILLE_COLUMN_NB;++i)
				{
					// Création d'un eclair
					if(lEclairColonne == i)
					{
						m_grille[_ligne,i].CPUGABrique_CreateBrique(i,_ligne,PU_GAME_BRIQUE_TYPE.P_ECLAIR);
					}
					// Création d'une brique du type donné par les paliers 
					else
					{
						// Weighted pick. The value is drawn in [0, m_palierTotalPourcent), and
						// each type's percentage is subtracted in enum order until the value fits
						// within one. With 40, 40, 20 and a draw of 55, the first test fails, the
						// value becomes 15, and the second type is chosen.
						float iRandom = ((float)CLASS_TOOLS.m_random.NextDouble() * m_paliers.m_palierTotalPourcent);
						for(int j=(int)PU_GAME_BRIQUE_TYPE.N_BLEUE;j<(int)PU_GAME_BRIQUE.TYPE_NB;++j)
						{
							if(iRandom <= m_paliers.m_palier.palPourcentTypeBrique[j])
							{
								m_grille[_ligne,i].CPUGABrique_CreateBrique(i,_ligne,(PU_GAME_BRIQUE_TYPE)j);
								// Si c'est un eclair
								if((PU_GAME_BRIQUE_TYPE)j == PU_GAME_BRIQUE_TYPE.P_ECLAIR && m_timerEclair != -1)
								{
									// Reset du timer
									m_timerEclair = (int)PU_GAME_GRILLE.ECLAIR_TIMER;
									Console.Write("DERNIER ECLAIR : " + DateTime.Now.ToString() + "\n");
								}
								break;
							}
							else
								iRandom -= m_paliers.m_palier.palPourcentTypeBrique[j];
						}
					}
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Activation d'une ligne.
		/// </summary>
		/// <param name="_ligne"></param>
		/// <returns></returns>
		private bool CPUGAGrille_LigneActivate(int _ligne)
		{
			// Sets the active flag on all 9 bricks of the row and announces the first appearance
			// of a brick type. It returns false for an index of 12 or more.
			if(_ligne < PU_GAME_GRILLE_LINE_MAX)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					// On active les briques...
					m_grille[_ligne,j].m_stateFlg |= CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE;

					// New brick item detection
					if(m_paliers.CPUGAPaliers_GetNewItemState(m_grille[_ligne,j].m_type))
					{
						// Deactivation du flag new Item
						m_paliers.CPUGAPaliers_SetNewItemState(m_grille[_ligne,j].m_type,false);

						// Animation du New Item
						CLASS_GEN lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_NEW_ITEM);
						lGen.Ark_GenSetCoordXY(672,360);
						// Uses the delay left by a recent speed-up announcement, then holds off
						// the next speed-up announcement for 60 frames.
						lGen.m_genFreqCur = (short)m_delayNewItem;
						m_delaySpeedUp = 60;	// Delai avant le speed up (mais après le new item)
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decalage vers le haut de la grille.
		/// </summary>
		private void CPUGAGrille_LigneUp()
		{
			// Called only when row 0 is empty. Adjacent swaps carry row 0 down to index m_lignesNb
			// - 1 while the other rows move up one index, each with its grid position updated;
			// after the decrements, the empty row lies just past the created rows.
			for(int i=0;i<(m_lignesNb-1);++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					CPUGABrique lBrique = m_grille[i,j];
					m_grille[i,j] = m_grille[i + 1,j];
					m_grille[i + 1,j] = lBrique;
					m_grille[i,j].CPUGABrique_SetPos(j,i);
					m_grille[i + 1,j].CPUGABrique_SetPos(j,i + 1);
				}
			}
			// Décalage de la référence
			m_lignesNb--;
			m_lignesActivesNb--;
			// Adding one brick height to m_yRef compensates for every remaining row's index
			// dropping by one.
			m_yRef += PU_GAME_BRIQUE_DIM;
		}

		#region Gestion du jeu.

		/// <summary>
		/// Permutation de 2 briques.
		/// </summary>
		/// <param name="_ligneSrc"></param>
		/// <param name="_colonneSrc"></param>
		/// <param name="_ligneDst"></param>
		/// <param name="_colonneDst"></param>
		private void CPUGAGrille_InvertBriques(int _ligneSrc,int _colonneSrc,int _ligneDst,int _colonneDst,float _speed)
		{
			// Permutation des briques
			CPUGABrique lBrique = m_grille[_ligneSrc,_colonneSrc];
			m_grille[_ligneSrc,_colonneSrc] = m_grille[_ligneDst,_colonneDst];
			m_grille[_ligneDst,_colonneDst] = lBrique;
			// Chute des briques 
			m_grille[_ligneSrc,_colonneSrc].CPUGABrique_MoveTo(_ligneSrc,_colonneSrc,_speed);
			m_grille[_ligneDst,_colonneDst].CPUGABrique_MoveTo(_ligneDst,_colonneDst,_speed);
		}

		/// <summary>
		/// Disparition des briques.
		/// </summary>
		private void CPUGAGrille_CheckDisappearBriques()
		{
			// Disparition horizontale
			for(int i=0;i<m_lignesActivesNb;++i)
			{
				for(int j=0;j<(PU_GAME_GRILLE_COLUMN_NB - (PU_GAME_HORIZ_COMBO_NB-1));++j)
				{
					if((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0)
					{
						PU_GAME_BRIQUE_TYPE lTypeRef = m_grille[i,j].m_type;
						if(((m_grille[i,j + 1].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i,j + 1].m_type == lTypeRef) &&
						   ((m_grille[i,j + 2].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i,j + 2].m_type == lTypeRef) &&
						   ((m_grille[i,j + 3].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i,j + 3].m_type == lTypeRef))
						{
							m_grille[i,j].CPUGABrique_Disappear();
							m_grille[i,j + 1].CPUGABrique_Disappear();
							m_grille[i,j + 2].CPUGABrique_Disappear();
							m_grille[i,j + 3].CPUGABrique_Disappear();
						}
					}
				}
			}
			// Disparition verticale
			for(int i=0;i<(m_lignesActivesNb - (PU_GAME_VERT_COMBO_NB-1));++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					if((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0)
					{
						PU_GAME_BRIQUE_TYPE lTypeRef = m_grille[i,j].m_type;
						if(((m_grille[i + 1,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i + 1,j].m_type == lTypeRef) &&
						   ((m_grille[i + 2,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i + 2,j].m_type == lTypeRef) &&
						   ((m_grille[i + 3,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i + 3,j].m_type == lTypeRef))
						{
							m_grille[i,j].CPUGABrique_Disappear();
							m_grille[i + 1,j].CPUGABrique_Disappear();
							m_grille[i + 2,j].CPUGABrique_Disappear();
							m_grille[i + 3,j].CPUGABrique_Disappear();
						}
					}
				}
			}
		}

		/// <summary>
		/// Création d'une particule de points.
		/// </summary>
		/// <param name="_score"></param>
		/// <param name="_ligneMin"></param>
		/// <param name="_ligneMax"></param>
		/// <param name="_colonneMin"></param>
		/// <param name="_colonneMax"></param>
		/// <param name="_double"></param>
		private void CPUGAGrille_CreatePointsParticule(long _score,short _ligneMin,short _ligneMax,short _colonneMin,short _colonneMax,bool _double)
		{
			// Places a score text midway between the screen positions of two corner bricks of a
			// box, adding " x2" when the points were doubled.
			CLASS_GEN lGen;
			Vector2 lPosMin,lPosMax;
			Vector2 lPosSrc = Vector2.Zero,lPosDst = Vector2.Zero;

			lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.TXT_SCORE);
			lPosMin = m_grille[_ligneMin,_colonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
			lPosMax = m_grille[_ligneMax,_colonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
			lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);

			if(_double)
				lGen.m_genText = String.Format("+{0} x2",_score);
			else
				lGen.m_genText = String.Format("+{0}",_score);

			lPosSrc.X = lGen.m_genCoordX;
			lPosSrc.Y = lGen.m_genCoordY;
			lPosDst.X = lGen.m_genGphTarget.m_gphX;
			lPosDst.Y = lGen.m_genGphTarget.m_gphY;
			// The minimum speed is the distance to the generator's graphic target divided by
			// m_genBoulLife; a distance of 300 over a life of 60 gives 5.
			lGen.m_genSpeedMin = Vector2.Distance(lPosSrc,lPosDst) / lGen.m_genBoulLife;
		}

		/// <summary>
		/// Callback New Item.
		/// </summary>
		/// <param name="_type"></param>
		private void CPUGAGrille_NewItemCb(short _type)
		{
			// Debut jouer son
			if(_type == 0)
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_new_item");
		}

		/// <summary>
		/// Callback Speed Up.
		/// </summary>
		private void CPUGAGrille_SpeedUpCb(short _type)
		{
			// Debut jouer son
			if(_type == 0)
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_speed_up");
		}

		/// <summary>
		/// Callback BonusSilver
		/// </summary>
		private void CPUGAGrille_BonusSilverCb(short _type)
		{
			// Debut jouer son
			if(_type == 1)
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_collect_silver");
		}

		/// <summary>
		/// Callback BonusGold
		/// </summary>
		private void CPUGAGrille_BonusGoldCb(short _type)
		{
			// Debut jouer son
			if(_type == 1)
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_collect_gold");
		}

		/// <summary>
		/// Callback BonusDiamond
		/// </summary>
		private void CPUGAGrille_BonusDiamondCb(short _type)
		{
			// Debut jouer son
			if(_type == 1)
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_collect_diamond");
		}

		/// <summary>
		/// Callback BonusTreasure
		/// </summary>
		private void CPUGAGrille_BonusTreasureCb(short _type)
		{
			// Debut jouer son
			if(_type == 1)
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_collect_treasure");
		}

		/// <summary>
		/// Processus qui déplace le curseur à l'écran.
		/// </summary>
		/// <param name="_curseurMove"></param>
		private void CPUGAGrille_ProcessGameCurseur(PU_GAME_MOVE _curseurMove)
		{
			// The position is copied first so the cursor sound plays only when a move actually
			// changed the cell, not when the move hits an edge.
			Vector2 lCurseurForMvtSound = m_curseurPos;

			switch(_curseurMove)
			{
				case PU_GAME_MOVE.LEFT :
					if(m_curseurPos.X > 0)
					{
						m_curseurPos.X--;
					}
					break;
				case PU_GAME_MOVE.RIGHT : 
					if(m_curseurPos.X < (PU_GAME_GRILLE_COLUMN_NB - 1))
					{
						m_curseurPos.X++;
					}
					break;
				case PU_GAME_MOVE.UP : 
					if(m_curseurPos.Y > 0)
					{
						m_curseurPos.Y--;
					}
					break;
				case PU_GAME_MOVE.DOWN :
					// The bottom limit follows m_lignesActivesNb, so the cursor never reaches the
					// inactive row. When top rows are removed,
					// CPUGAGrille_ProcessGameSuppressionLignesVides moves the cursor up with them.
					if(m_curseurPos.Y < (m_lignesActivesNb - 1))
					{
						m_curseurPos.Y++;
					}
					break;
			}
			
			if(!m_curseurPos.Equals(lCurseurForMvtSound))
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_curseur");
		}

		/// <summary>
		/// Processus qui déplace la grille.
		/// </summary>
		/// <param name="_scrollSpeed"></param>
		private void CPUGAGrille_ProcessGameGrilleMove(bool _scrollSpeed)
		{
			// Déplacement de la grille selon la vitesse
			if(_scrollSpeed)
				m_yRef -= 3.0f;
			// Arret du défilement vetical (PowerUp)
			else if(m_timeStopTimer == 0)
				m_yRef -= m_vitesse;

			// La place est libre en bas, une ligne arrive
			if(((int)PU_GAME_GRILLE.Y_START - m_yRef) > (m_lignesActivesNb * PU_GAME_BRIQUE_DIM))
			{
				if(CPUGAGrille_LigneCreate(m_lignesNb))
				{
					m_lignesNb++;
				}
				if(CPUGAGrille_LigneActivate(m_lignesActivesNb))
				{
					m_lignesActivesNb++;
					m_lucky = true;
				}
			}
		}

		/// <summary>
		/// Processus qui gere l'execution des power up en attente.
		/// </summary>
		private void CPUGAGrille_ProcessGamePowerUp()
		{
			// Counts the time stop down once per play frame and stops its cue in the frame it
			// reaches 0.
			if(m_timeStopTimer > 0)
			{
				m_timeStopTimer--;
				// Arret du son que le time stop est terminé
				if(m_timeStopTimer == 0 && m_sndTimeStop != null && m_sndTimeStop.IsPlaying)
					m_sndTimeStop.Stop(AudioStopOptions.AsAuthored);
			}
		}

		/// <summary>
		/// Processus qui permute 2 briques resultat du deplacement de la brique.
		/// </summary>
		/// <param name="_briqueMove"></param>
		/// <returns></returns>
		private bool CPUGAGrille_ProcessGameBriquesSwitch(PU_GAME_MOVE _briqueMove)
		{
			// A swap happens only if the brick under the cursor is active. The neighbour may be
			// inactive, in which case the moved brick falls afterwards. It returns true and enters
			// SWITCH_BRIQUE on a swap.
			bool lReturn = false;

			// Si la brique est active
			if((m_grille[(int)m_curseurPos.Y,(int)m_curseurPos.X].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0)
			{
				switch(_briqueMove)
				{
					case PU_GAME_MOVE.LEFT :
						if(m_curseurPos.X > 0)
						{
							// Permutation de la brique avec celle de gauche
							CPUGABrique lBrique = m_grille[(int)m_curseurPos.Y,(int)m_curseurPos.X];
							// The cursor is read back from the moved brick's m_grillePos after
							// CPUGAGrille_InvertBriques has sent it to its new cell, so the cursor
							// follows the brick.
							CPUGAGrille_InvertBriques((int)m_curseurPos.Y,(int)m_curseurPos.X,(int)m_curseurPos.Y,(int)m_curseurPos.X - 1,0.1f);
							// Deplacement du curseur
							m_curseurPos.X = lBrique.m_grillePos.X;
							m_curseurPos.Y = lBrique.m_grillePos.Y;
							m_stateGame = PU_GAME_GRILLE_STATE_GAME.SWITCH_BRIQUE;
							lReturn = true;
						}
						break;
					case PU_GAME_MOVE.RIGHT : 
						if(m_curseurPos.X < (PU_GAME_GRILLE_COLUMN_NB - 1))
						{
							// Permutation de la brique avec celle de droite
							CPUGABrique lBrique = m_grille[(int)m_curseurPos.Y,(int)m_curseurPos.X];
							CPUGAGrille_InvertBriques((int)m_curseurPos.Y,(int)m_curseurPos.X,(int)m_curseurPos.Y,(int)m_curseurPos.X + 1,0.1f);
							// Deplacement du curseur
							m_curseurPos.X = lBrique.m_grillePos.X;
							m_curseurPos.Y = lBrique.m_grillePos.Y;
							m_stateGame = PU_GAME_GRILLE_STATE_GAME.SWITCH_BRIQUE;
							lReturn = true;
						}
						break;
					case PU_GAME_MOVE.UP : 
						if(m_curseurPos.Y > 0)
						{
							// Permutation de la brique avec celle du dessus
							CPUGABrique lBrique = m_grille[(int)m_curseurPos.Y,(int)m_curseurPos.X];
							CPUGAGrille_InvertBriques((int)m_curseurPos.Y,(int)m_curseurPos.X,(int)m_curseurPos.Y - 1,(int)m_curseurPos.X,0.1f);
							// Deplacement du curseur
							m_curseurPos.X = lBrique.m_grillePos.X;
							m_curseurPos.Y = lBrique.m_grillePos.Y;
							m_stateGame = PU_GAME_GRILLE_STATE_GAME.SWITCH_BRIQUE;
							lReturn = true;
						}
						break;
					case PU_GAME_MOVE.DOWN :
						if(m_curseurPos.Y < (m_lignesActivesNb - 1))
						{
							// Permutation de la brique avec celle du dessous
							CPUGABrique lBrique = m_grille[(int)m_curseurPos.Y,(int)m_curseurPos.X];
							CPUGAGrille_InvertBriques((int)m_curseurPos.Y,(int)m_curseurPos.X,(int)m_curseurPos.Y + 1,(int)m_curseurPos.X,0.1f);
							// Deplacement du curseur
							m_curseurPos.X = lBrique.m_grillePos.X;
							m_curseurPos.Y = lBrique.m_grillePos.Y;
							m_stateGame = PU_GAME_GRILLE_STATE_GAME.SWITCH_BRIQUE;
							lReturn = true;
						}
						break;
				}
			}
			// This method runs only from the NONE sub-state, so SWITCH_BRIQUE here means a swap
			// was just made.
			if(m_stateGame == PU_GAME_GRILLE_STATE_GAME.SWITCH_BRIQUE)
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_swap");

			return lReturn;
		}

		/// <summary>
		/// Processus qui fait chuter les briques actives sans brique en dessous.
		/// </summary>
		/// <returns></returns>
		private bool CPUGAGrille_ProcessGameChuteBriques()
		{
			// Each active brick with an inactive brick below moves down one row, and the active
			// stack above it follows. Because rows are scanned top to bottom, the same brick is
			// met again one row lower. A column with A and B on rows 0 and 1 above two gaps ends
			// with A on row 2 and B on row 3 after one call.
			bool lReturn = false;

			// Rows stop at m_lignesActivesNb - 1 because each row is compared with the one below;
			// the inactive row is never entered.
			for(int i=0;i<(m_lignesActivesNb - 1);++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					// Active and aucune brique en dessous
					if(((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && ((m_grille[i + 1,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) == 0))
					{
						// Permutation des briques
						CPUGAGrille_InvertBriques(i,j,i + 1,j,0.2f);
						// Mouvement des briques au-dessus si nécessaire
						for(int k=i-1;k>=0 && (m_grille[k,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0;k--)
						{
							CPUGAGrille_InvertBriques(k,j,k + 1,j,0.2f);
						}
						m_stateGame = PU_GAME_GRILLE_STATE_GAME.FALL_BRIQUE;
						lReturn = true;
					}
				}
			}
			return lReturn;
		}

		/// <summary>
		/// Processus qui gère la détection des disparitions de briques.
		/// </summary>
		/// <returns></returns>
		private bool CPUGAGrille_ProcessGameDisparition()
		{
			// Marks every horizontal and vertical run of four or more with CPUGABrique_Disappear.
			// A run of five is caught by two overlapping windows, and a cross shape by both scans.
			// Scoring runs once, after all marks are made.
			bool lReturn = false;

			// Disparition horizontale
			for(int i=0;i<m_lignesActivesNb;++i)
			{
				for(int j=0;j<(PU_GAME_GRILLE_COLUMN_NB - (PU_GAME_HORIZ_COMBO_NB-1));++j)
				{
					if((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0)
					{
						// Only colour bricks up to NORMAL_MAX and power bricks from POWER_MIN to
						// POWER_MAX can start a run; bonus bricks never match here and are
						// collected by adjacency instead.
						if((m_grille[i,j].m_type <= PU_GAME_BRIQUE_TYPE.NORMAL_MAX) || ((m_grille[i,j].m_type >= PU_GAME_BRIQUE_TYPE.POWER_MIN) && (m_grille[i,j].m_type <= PU_GAME_BRIQUE_TYPE.POWER_MAX)))
						{
							PU_GAME_BRIQUE_TYPE lTypeRef = m_grille[i,j].m_type;
							if(((m_grille[i,j + 1].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i,j + 1].m_type == lTypeRef) &&
							   ((m_grille[i,j + 2].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i,j + 2].m_type == lTypeRef) &&
							   ((m_grille[i,j + 3].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i,j + 3].m_type == lTypeRef))
							{
								m_grille[i,j].CPUGABrique_Disappear();
								m_grille[i,j + 1].CPUGABrique_Disappear();
								m_grille[i,j + 2].CPUGABrique_Disappear();
								m_grille[i,j + 3].CPUGABrique_Disappear();
								m_stateGame = PU_GAME_GRILLE_STATE_GAME.DISP_BRIQUE;
								lReturn = true;
							}
						}
					}
				}
			}
			// Disparition verticale
			for(int i=0;i<(m_lignesActivesNb - (PU_GAME_VERT_COMBO_NB-1));++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					if((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0)
					{
						if((m_grille[i,j].m_type <= PU_GAME_BRIQUE_TYPE.NORMAL_MAX) || ((m_grille[i,j].m_type >= PU_GAME_BRIQUE_TYPE.POWER_MIN) && (m_grille[i,j].m_type <= PU_GAME_BRIQUE_TYPE.POWER_MAX)))
						{
							PU_GAME_BRIQUE_TYPE lTypeRef = m_grille[i,j].m_type;
							if(((m_grille[i + 1,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i + 1,j].m_type == lTypeRef) &&
							   ((m_grille[i + 2,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i + 2,j].m_type == lTypeRef) &&
							   ((m_grille[i + 3,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE) != 0) && (m_grille[i + 3,j].m_type == lTypeRef))
							{
								m_grille[i,j].CPUGABrique_Disappear();
								m_grille[i + 1,j].CPUGABrique_Disappear();
								m_grille[i + 2,j].CPUGABrique_Disappear();
								m_grille[i + 3,j].CPUGABrique_Disappear();
								m_stateGame = PU_GAME_GRILLE_STATE_GAME.DISP_BRIQUE;
								lReturn = true;
							}
						}
					}
				}
			}

			// Traitement de la disparition (calcul du score, powerup, ...)
			if(lReturn)
				CPUGAGrille_ProcessGameTraitementDisparition();

			return lReturn;
		}

		/// <summary>
		/// Processus qui gère les bonus (power-up).
		/// </summary>
		/// <param name="_ligne"></param>
		/// <param name="_colonne"></param>
		private long CPUGAGrille_ProcessBonus(int _ligne,int _colonne)
		{
			// Collects a bonus brick next to a matched colour brick, if it was not part of a match
			// itself and is not yet collected. It returns a 1 in slot (type - B_SILVER + 1), so
			// B_SILVER gives 1L << 8 = 256, and it sets DISP_RECURS so the brick counts once.
			long lBonus = 0;
			if(((m_grille[_ligne,_colonne].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT) == 0) && ((m_grille[_ligne,_colonne].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS) == 0) &&
				(m_grille[_ligne,_colonne].m_type >= PU_GAME_BRIQUE_TYPE.B_SILVER && m_grille[_ligne,_colonne].m_type <= PU_GAME_BRIQUE_TYPE.B_TREASURE))
			{
				lBonus = 1L << (((int)m_grille[_ligne,_colonne].m_type - (int)PU_GAME_BRIQUE_TYPE.B_SILVER + 1) * PU_GAME_GRILLE_COMBINE_BIT_NB);
				m_grille[_ligne,_colonne].CPUGABrique_Disappear();
				m_grille[_ligne,_colonne].m_stateFlg |= CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS;
			}
			return lBonus;
		}

		/// <summary>
		/// Processus qui gère les eclairs.
		/// </summary>
		/// <param name="_ligne"></param>
		/// <param name="_colonne"></param>
		private int CPUGAGrille_ProcessTraitementPowerUpEclair(int _ligne,int _colonne)
		{
			// For a matched lightning brick not yet handled, it returns the 0x10000000 marker plus
			// the number of bricks claimed in the 5x5 square around it, clipped to the active rows
			// and the 9 columns. Empty cells, already claimed bricks and other matched lightning
			// bricks are skipped, the last so that they fire their own blast. An interior blast
			// with all neighbours free claims 24.
			int lReturn = 0;
			if(((m_grille[_ligne,_colonne].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT) != 0) && ((m_grille[_ligne,_colonne].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS) == 0) &&
				(m_grille[_ligne,_colonne].m_type == PU_GAME_BRIQUE_TYPE.P_ECLAIR))
			{
				// La brique est désormais prise en compte
				m_grille[_ligne,_colonne].m_stateFlg |= CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS;
				// On indique un eclair
				lReturn = 0x10000000;

				for(int i=_ligne-2;i<=_ligne+2;++i)
				{
					for(int j=_colonne-2;j<=_colonne+2;++j)
					{
						if((i >= 0) && (i < m_lignesActivesNb) && (j >= 0) && (j < PU_GAME_GRILLE_COLUMN_NB))
						{
							if(m_grille[i,j].m_type != PU_GAME_BRIQUE_TYPE.AUCUNE && ((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS) == 0))
							{
								if(m_grille[i,j].m_type != PU_GAME_BRIQUE_TYPE.P_ECLAIR || ((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT) == 0))
								{
									lReturn++;
									m_grille[i,j].m_stateFlg |= CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS;
								}
							}
						}
					}
				}
			}
			return lReturn;
		}

		/// <summary>
		/// Processus qui gère la disparition et le traitement des briques (score, powerup, ...) en récursif.
		/// </summary>
		/// <param name="_ligne"></param>
		/// <param name="_colonne"></param>
		/// <param name="_type"></param>
		/// <param name="_ligneMin"></param>
		/// <param name="_ligneMax"></param>
		/// <param name="_colonneMin"></param>
		/// <param name="_colonneMax"></param>
		/// <returns></returns>
		private long CPUGAGrille_ProcessTraitementDisparitionRecurs(int _ligne,int _colonne,PU_GAME_BRIQUE_TYPE _type,
																	ref short _ligneMin,ref short _ligneMax,ref short _colonneMin,ref short _colonneMax)
		{
			// Flood fill over 4-neighbours of the same type that are matched and unclaimed. Each
			// visited brick is claimed with DISP_RECURS, so revisits return 0 and the recursion
			// depth is at most 108. An L of 5 blue bricks touching one silver brick returns 5 +
			// 256 = 261, and the ref arguments grow into the group's bounding box.
			long lReturn = 0;
			if(((m_grille[_ligne,_colonne].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT) != 0) && ((m_grille[_ligne,_colonne].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS) == 0) &&
				(m_grille[_ligne,_colonne].m_type == _type))
			{
				// Only colour bricks up to NORMAL_MAX and the power range from POWER_MIN to POWER_MAX
				// spread. Any other type returns 0 and stops the fill.
				if((m_grille[_ligne,_colonne].m_type <= PU_GAME_BRIQUE_TYPE.NORMAL_MAX) || ((m_grille[_ligne,_colonne].m_type >= PU_GAME_BRIQUE_TYPE.POWER_MIN) && (m_grille[_ligne,_colonne].m_type <= PU_GAME_BRIQUE_TYPE.POWER_MAX)))
				{
					bool lDetectComboEmplacement;
					// A colour brick counts 1 in slot 0, widens the box, and may collect bonus
					// bricks beside it.
					if(m_grille[_ligne,_colonne].m_type <= PU_GAME_BRIQUE_TYPE.NORMAL_MAX)
					{
						// Brique de couleur : 1 dans le premier slot
						lReturn = 1;
						lDetectComboEmplacement = true;
						if(_ligne < _ligneMin)
							_ligneMin = (short)_ligne;
						if(_ligne > _ligneMax)
							_ligneMax = (short)_ligne;
						if(_colonne < _colonneMin)
							_colonneMin = (short)_colonne;
						if(_colonne > _colonneMax)
							_colonneMax = (short)_colonne;
					}
					else
					{
						lDetectComboEmplacement = false;
						switch(m_grille[_ligne,_colonne].m_type)
						{
							case PU_GAME_BRIQUE_TYPE.P_ECLAIR	: lReturn = 1L << (PU_GAME_GRILLE_COMBINE_BIT_NB * 5);
								break;
							case PU_GAME_BRIQUE_TYPE.P_TIMER	: lReturn = 1L << (PU_GAME_GRILLE_COMBINE_BIT_NB * 6);
								if(_ligne < _ligneMin)
									_ligneMin = (short)_ligne;
								if(_ligne > _ligneMax)
									_ligneMax = (short)_ligne;
								if(_colonne < _colonneMin)
									_colonneMin = (short)_colonne;
								if(_colonne > _colonneMax)
									_colonneMax = (short)_colonne;
								break;
						}
					}
					// La brique est désormais prise en compte
					m_grille[_ligne,_colonne].m_stateFlg |= CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS;
					// Traitement et dispersion
					long lBonus;
					if(_colonne > 0)
					{
						if(lDetectComboEmplacement)
							lBonus = CPUGAGrille_ProcessBonus(_ligne,_colonne - 1);
						else
							lBonus = 0;
						if(lBonus == 0)
							lReturn += CPUGAGrille_ProcessTraitementDisparitionRecurs(_ligne,_colonne - 1,_type,ref _ligneMin,ref _ligneMax,ref _colonneMin,ref _colonneMax);
						else
							lReturn += lBonus;
					}
					if(_colonne < (PU_GAME_GRILLE_COLUMN_NB - 1))
					{
						if(lDetectComboEmplacement)
							lBonus = CPUGAGrille_ProcessBonus(_ligne,_colonne + 1);
						else
							lBonus = 0;
						if(lBonus == 0)
							lReturn += CPUGAGrille_ProcessTraitementDisparitionRecurs(_ligne,_colonne + 1,_type,ref _ligneMin,ref _ligneMax,ref _colonneMin,ref _colonneMax);
						else
							lReturn += lBonus;
					}
					if(_ligne > 0)
					{
						if(lDetectComboEmplacement)
							lBonus = CPUGAGrille_ProcessBonus(_ligne - 1,_colonne);
						else
							lBonus = 0;
						if(lBonus == 0)
							lReturn += CPUGAGrille_ProcessTraitementDisparitionRecurs(_ligne - 1,_colonne,_type,ref _ligneMin,ref _ligneMax,ref _colonneMin,ref _colonneMax);
						else
							lReturn += lBonus;
					}
					// The lower bound is m_lignesActivesNb, so the fill never enters the inactive
					// row.
					if(_ligne < (m_lignesActivesNb - 1))
					{
						if(lDetectComboEmplacement)
							lBonus = CPUGAGrille_ProcessBonus(_ligne + 1,_colonne);
						else
							lBonus = 0;
						if(lBonus == 0)
							lReturn += CPUGAGrille_ProcessTraitementDisparitionRecurs(_ligne + 1,_colonne,_type,ref _ligneMin,ref _ligneMax,ref _colonneMin,ref _colonneMax);
						else
							lReturn += lBonus;
					}
				}
			}
			return lReturn;
		}

		/// <summary>
		/// Processus qui gère la disparition définitive des briques actives.
		/// </summary>
		private void CPUGAGrille_ProcessGameTraitementDisparition()
		{
			// Handles one scoring pass in order: lightning blasts, removal of claimed bricks, a
			// flood fill per group to score it, the chain multiplier, then comments, sounds and
			// time stop. lScoreDepart keeps m_scoreCombo from before the pass for the chain text.
			long lCombo;
			long lScore;
			long lBonus;
			long lScoreDepart = m_scoreCombo;
			long lPremierScore;
			int lBonusSilver,lBonusGold,lBonusDiamond,lBonusTreasure;
			int lTimeStopNb;
			int lTemp;
			int lComboMax = 0;
			int lComboTotal = 0;
			int lNbEclairs = 0;
			int lNbEclairsPoints = 0;
			float lEclairFx = 1.0f;
			CLASS_GEN lGen;
			Vector2 lPosMin,lPosMax;
			Vector2 lPosSrc = Vector2.Zero,lPosDst = Vector2.Zero;
			bool lComboH,lDetectTimeStop,lDetectDouble;
			int i,j;

			// Zone d'affichage des particules
			short lLigneMin = (short)(m_lignesActivesNb - 1);
			short lLigneMax = 0;
			short lColonneMin = (short)(PU_GAME_GRILLE_COLUMN_NB - 1);
			short lColonneMax = 0;
			// Zone du premier combo
			short lPremierLigneMin = (short)(m_lignesActivesNb - 1);
			short lPremierLigneMax = 0;
			short lPremierColonneMin = (short)(PU_GAME_GRILLE_COLUMN_NB - 1);
			short lPremierColonneMax = 0;
			// Zone des lignes combo
			short lComboHLigneMin = (short)(m_lignesActivesNb - 1);
			short lComboHLigneMax = 0;
			short lComboHColonneMin = (short)(PU_GAME_GRILLE_COLUMN_NB - 1);
			short lComboHColonneMax = 0;
			// Zone des time stop
			short lTimeStopLigneMin = (short)(m_lignesActivesNb - 1);
			short lTimeStopLigneMax = 0;
			short lTimeStopColonneMin = (short)(PU_GAME_GRILLE_COLUMN_NB - 1);
			short lTimeStopColonneMax = 0;

			// Detection des eclairs (power-up)
			for(i=0;i<m_lignesActivesNb;++i)
			{
				for(j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					lTemp = CPUGAGrille_ProcessTraitementPowerUpEclair(i,j);
					// The marker bit shows this cell fired a blast; the blast centres define the
					// display box for the lightning points.
					if((lTemp & 0xFF000000L) != 0)
					{
						lNbEclairs++;
						if(lLigneMin > i)
							lLigneMin = (short)i;
						if(lLigneMax < i)
							lLigneMax = (short)i;
						if(lColonneMin > j)
							lColonneMin = (short)j;
						if(lColonneMax < j)
							lColonneMax = (short)j;
					}
					// 150 points per claimed brick, so 24 claimed bricks give 3600.
					lNbEclairsPoints += 150 * (lTemp & 0x00FFFFFF);
					// lTemp keeps the 0x10000000 marker, so any blast makes lComboMax positive; it
					// then counts as a chain step and triggers the explosion sound.
					if(lComboMax < lTemp)
						lComboMax = lTemp;
				}
			}
			// More than 5 blasts raise the points by 20% per extra blast and round to tens. Seven
			// blasts with 6000 points give a factor of 1.4, 8400 / 10 = 840, then 8400.
			if(lNbEclairs > 5)
			{
				// Calcul fx
				lEclairFx += (lNbEclairs - 5) * 0.2f;
				float temp = (lNbEclairsPoints * lEclairFx) / 10.0f;
				// Arrondi sans virgule
				temp = (float)Math.Round(temp);
				lNbEclairsPoints = (int)(temp * 10);
			}
			// The points particle and sound need more than 3 blasts, and 4200 points or more add
			// the thunderstorm particle. The points are added below whatever the blast count.
			if(lNbEclairs > 3)
			{
				CLASS_SOUND.Ark_SndPlaySound("SFX_GA_eclairs");

				CPUGAGrille_CreatePointsParticule(lNbEclairsPoints,lLigneMin,lLigneMax,lColonneMin,lColonneMax,false);
				if(lNbEclairsPoints >= 4200)
				{
					// Création d'une explosion géante !
					lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_THUNDERSTORM);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
				}
			}
			m_scoreCombo += lNbEclairsPoints;
			if(lNbEclairsPoints > 0)
				Console.Write("Score éclair : " + m_scoreCombo + "\n");

			// Disparition definitive des briques
			for(i=0;i<m_lignesActivesNb;++i)
			{
				for(j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					if(((m_grille[i,j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_DISP_RECURS) != 0))
					{
						m_grille[i,j].CPUGABrique_Disappear();
					}
				}
			}

			lDetectTimeStop = false;
			lPremierScore = 0;
			lDetectDouble = false;
			// A flood fill starts from every cell. Most calls return 0 because the cell is
			// unmatched or already claimed, and each nonzero result is one group.
			for(i=0;i<m_lignesActivesNb;++i)
			{
				for(j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					// Recursif pour chaque disparition
					lComboH = false;
					short lHMin = m_lignesActivesNb,lHMax = 0,lVMin = (short)PU_GAME_GRILLE_COLUMN_NB,lVMax = 0;
					lCombo = CPUGAGrille_ProcessTraitementDisparitionRecurs(i,j,m_grille[i,j].m_type,ref lHMin,ref lHMax,ref lVMin,ref lVMax);

					// Detection ligne combo horizontal
					if(lHMin == lHMax && lHMin == m_lignesActivesNb - 1 && m_lucky && (lCombo & 0xFF) >= 4)
					{
						lComboH = true;
						if(lComboHLigneMin > lHMin)
							lComboHLigneMin = lHMin;
						if(lComboHLigneMax < lHMax)
							lComboHLigneMax = lHMax;
						if(lComboHColonneMin > lVMin)
							lComboHColonneMin = lVMin;
						if(lComboHColonneMax < lVMax)
							lComboHColonneMax = lVMax;
					}

					// Valeur du score à ajouter
					switch(lCombo & 0xFF)
					{
						case 0	: // Rien
						case 1	:
						case 2	:
						case 3	: lScore = 0;
							break;
						case 4	: lScore = (int)PU_GAME_GRILLE_SCORE.BRIQUE_04;
							break;
						case 5	: lScore = (int)PU_GAME_GRILLE_SCORE.BRIQUE_05;
							break;
						case 6	: lScore = (int)PU_GAME_GRILLE_SCORE.BRIQUE_06;
							break;
						case 7	: lScore = (int)PU_GAME_GRILLE_SCORE.BRIQUE_07;
							break;
						case 8	: lScore = (int)PU_GAME_GRILLE_SCORE.BRIQUE_08;
							break;
						case 9	: lScore = (int)PU_GAME_GRILLE_SCORE.BRIQUE_09;
							break;
						default	: lScore = (int)PU_GAME_GRILLE_SCORE.BRIQUE_10;
							break;
					}
					m_scoreCombo += lScore;

					// Mise à jour des coordonnees min/max d'affichage des particules
					if((lCombo & 0xFF) >= 4 && !lComboH)
					{
						if(lLigneMin > lHMin)
							lLigneMin = lHMin;
						if(lLigneMax < lHMax)
							lLigneMax = lHMax;
						if(lColonneMin > lVMin)
							lColonneMin = lVMin;
						if(lColonneMax < lVMax)
							lColonneMax = lVMax;
					}

					// Mode challenge, combinaison de la taille demandée
					if(m_numChallenge > -1 && CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.EXPLOSE_BRIQUE && (lCombo & 0xFF) == CPUCHChallenges.m_challenge.m_param)
						m_state = PU_GAME_GRILLE_STATE.WIN;

					// Bonus ramassés (silver, gold, diamond, treasure)
					lBonus = 0;
					// Unpacks slots 1 to 4; each collected bonus brick is worth its type's bonus
					// score.
					lBonusSilver = (int)((lCombo & 0xFF00L) >> 8);
					lBonusGold = (int)((lCombo & 0xFF0000L) >> 16);
					lBonusDiamond = (int)((lCombo & 0xFF000000L) >> 24);
					lBonusTreasure = (int)((lCombo & 0xFF00000000L) >> 32);
					lBonus += lBonusSilver * (int)PU_GAME_GRILLE_SCORE.BONUS_SILVER;
					lBonus += lBonusGold * (int)PU_GAME_GRILLE_SCORE.BONUS_GOLD;
					lBonus += lBonusDiamond * (int)PU_GAME_GRILLE_SCORE.BONUS_DIAMOND;
					lBonus += lBonusTreasure * (int)PU_GAME_GRILLE_SCORE.BONUS_TREASURE;
					m_scoreCombo += lBonus;

					// Doubling applies only in the first pass of a chain, while m_comboNb is still
					// 0. With groups worth 500 and 400, the normal additions give 900; finding the
					// second adds the first again and the second again, for 1800.
					if(lScore > 0 && m_comboNb == 0)
					{
						if(lPremierScore == 0)
						{
							// Premier combo trouvé
							lPremierScore = lScore + lBonus;
							lPremierLigneMin = lHMin;
							lPremierLigneMax = lHMax;
							lPremierColonneMin = lVMin;
							lPremierColonneMax = lVMax;
						}
						else
						{
							// Plusieurs combos simultanés : points doublés
							if(!lDetectDouble)
								m_scoreCombo += lPremierScore;
							lDetectDouble = true;
							m_scoreCombo += lScore + lBonus;
							CPUGAGrille_CreatePointsParticule(lScore + lBonus,lHMin,lHMax,lVMin,lVMax,true);
						}
					}

					// Mode challenge, collecte de bonus
					if(m_numChallenge > -1 && CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.COLLECTE_BONUS && lBonusSilver + lBonusGold + lBonusDiamond + lBonusTreasure >= CPUCHChallenges.m_challenge.m_param)
						m_state = PU_GAME_GRILLE_STATE.WIN;

					// Time stop
					int lPowerUp = (int)(lCombo >> (PU_GAME_GRILLE_COMBINE_BIT_NB * 5));
					lTimeStopNb = (lPowerUp & 0xFF00) >> 8;
					if(lTimeStopNb > 0)
					{
						lDetectTimeStop = true;
						if(m_timeStopTimer == 0)
						{
							m_sndTimeStop = CLASS_SOUND.Ark_SndGetSound("SFX_GA_timestop");
							m_sndTimeStop.Play();
						}
						m_timeStopTimer += (lTimeStopNb - 3) * 5 * 60;
						if(lTimeStopLigneMin > lHMin)
							lTimeStopLigneMin = lHMin;
						if(lTimeStopLigneMax < lHMax)
							lTimeStopLigneMax = lHMax;
						if(lTimeStopColonneMin > lVMin)
							lTimeStopColonneMin = lVMin;
						if(lTimeStopColonneMax < lVMax)
							lTimeStopColonneMax = lVMax;
					}

					// Merges the time-stop box into the display box. Without a time stop, the
					// inverted initial box leaves it unchanged.
					if(lLigneMin > lTimeStopLigneMin)
						lLigneMin = lTimeStopLigneMin;
					if(lLigneMax < lTimeStopLigneMax)
						lLigneMax = lTimeStopLigneMax;
					if(lColonneMin > lTimeStopColonneMin)
						lColonneMin = lTimeStopColonneMin;
					if(lColonneMax < lTimeStopColonneMax)
						lColonneMax = lTimeStopColonneMax;

					// lComboMax holds the largest colour count, or the blast marker, and decides
					// whether this pass counts as a chain step.
					if((lCombo & 0xFF) > lComboMax)
						lComboMax = (int)(lCombo & 0xFF);

					// The total colour bricks, lucky rows excluded, choose the comment shown
					// below.
					if(!lComboH)
						lComboTotal += (int)(lCombo & 0xFF);

					if(lComboH)	// DESINTEGRATOR
					{
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
						lPosMin = m_grille[(int)lHMin,(int)lVMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
						lPosMax = m_grille[(int)lHMax,(int)lVMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
						lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					}
				}
			}

			// The first group's particle is shown only after the loop, once it is known whether a
			// second group doubled it.
			if(lPremierScore > 0)
			{
				// Création d'une particule de points
				CPUGAGrille_CreatePointsParticule(lPremierScore,lPremierLigneMin,lPremierLigneMax,lPremierColonneMin,lPremierColonneMax,lDetectDouble);
			}

			// Each scoring pass is one chain step. Step 2 adds 100, steps 1 to 4 multiply the
			// whole pending m_scoreCombo (earlier passes included) by 1, 2, 4 and 8, and later
			// steps add flat amounts. Passes of 500 give 500, then 1000 + 100 = 1100 × 2 = 2200,
			// then 2700 × 4 = 10800.
			if(lComboMax > 0)
			{
				m_comboNb++;
				if(m_comboNb == 2)
					m_scoreCombo += 100;
				switch(m_comboNb)
				{
					case 0	:
					case 1	:
					case 2	:
					case 3	:
					case 4	:
						m_scoreCombo *= (int)Math.Pow(2,m_comboNb-1);
						break;
					case 5	: m_scoreCombo += 10000;
						break;
					case 6	: m_scoreCombo += 50000;
						break;
					case 7	: m_scoreCombo += 100000;
						break;
					default	: m_scoreCombo += 500000;
						break;
				}

				// Mode challenge, nombre de combos enchainés
				if(m_numChallenge > -1 && CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.COMBO && m_comboNb == CPUCHChallenges.m_challenge.m_param + 1)
					m_state = PU_GAME_GRILLE_STATE.WIN;
			}

			// Comment by total colour bricks: 4 to 6 show only the lucky comment, 7 shows combo, 8
			// and 9 show keep rocking, and 10 or more show awesome. While m_luckyStart holds, the
			// lucky comment replaces all of them, placed at the middle of the display box.
			switch(lComboTotal)
			{
				case 4		:
				case 5		:
				case 6		:
					if(m_luckyStart)
					{
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
						lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
						lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
						lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					}
					break;
				case 7		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_COMBO);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
				case 8		:
				case 9		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_KEEP_ROCKING);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
				case 0		:
				case 1		:
				case 2		:
				case 3		:
					break;
				default		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_AWESOME);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
			}

			// Lancement son explosion avec un pitch fonction du nombre de combos enchainés
			if(lComboMax > 3)
			{
				int pitch = Math.Min(m_comboNb-1,5);
				m_sndExplosion = CLASS_SOUND.Ark_SndGetSound("SFX_GA_explosion");
				m_sndExplosion.SetVariable("Pitch",(float)pitch);
				m_sndExplosion.Play();

				// Big bang number 5 (arcen)
				if(m_comboNb == 5)
					CLASS_SOUND.Ark_SndPlaySound("SFX_GA_rainbowlistic");
			}

			// Zone non trouvée : on prend celle des lignes combo
			if(lLigneMin > lLigneMax || lColonneMin > lColonneMax)
			{
				lLigneMin = lComboHLigneMin;
				lLigneMax = lComboHLigneMax;
				lColonneMin = lComboHColonneMin;
				lColonneMax = lComboHColonneMax;
			}

			// Chain comments for steps 2, 3, 4, 5 and above, placed on the display box; step 1
			// shows none.
			switch(m_comboNb)
			{
				case 2		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_NICE_MOVE);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
				case 3		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_GREAT);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
				case 4		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_TERRIFIC);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
				case 5		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_RAINBOWLISTIC);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
				case 0		:
				case 1		:
					break;
				default		:
					if(m_luckyStart)
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LUCKY);
					else
						lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_HOLYS___);
					lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
					lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
					break;
			}
			// From step 2 on, shows the increase of m_scoreCombo made by this pass, which includes
			// the multiplier applied to earlier passes.
			if(m_comboNb >= 2)
			{
				lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.TXT_SCORE);
				lPosMin = m_grille[(int)lLigneMin,(int)lColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
				lPosMax = m_grille[(int)lLigneMax,(int)lColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
				lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
				lGen.m_genText = String.Format("+{0}",(m_scoreCombo - lScoreDepart));

				lPosSrc.X = lGen.m_genCoordX;
				lPosSrc.Y = lGen.m_genCoordY;
				lPosDst.X = lGen.m_genGphTarget.m_gphX;
				lPosDst.Y = lGen.m_genGphTarget.m_gphY;
				lGen.m_genSpeedMin = Vector2.Distance(lPosSrc,lPosDst) / lGen.m_genBoulLife;
			}

			if(lDetectTimeStop)
			{
				// Création d'une particule sur la zone des time stop
				lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_TIMESTOP);
				lPosMin = m_grille[(int)lTimeStopLigneMin,(int)lTimeStopColonneMin].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
				lPosMax = m_grille[(int)lTimeStopLigneMax,(int)lTimeStopColonneMax].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
				lGen.Ark_GenSetCoordXY((lPosMin.X + lPosMax.X) / 2,(lPosMin.Y + lPosMax.Y) / 2);
			}

			// The chat character turns happy after 4 or more colour bricks, once the lucky start
			// is over.
			if(lComboTotal >= 4 && !m_luckyStart)
			{
				m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.HAPPY);
			}
		}

		/// <summary>
		/// Suppression des lignes vides.
		/// </summary>
		private void CPUGAGrille_ProcessGameSuppressionLignesVides()
		{
			// Removes empty top rows one at a time and moves the cursor up so it stays on the same
			// brick. Row 0 is tested before the count, and the count stops the loop once every
			// active row is gone.
			while(CPUGAGrille_IsLigneVide(0) && m_lignesActivesNb > 0)
			{
				// Suppression de la ligne en cours
				CPUGAGrille_LigneUp();
				if(m_curseurPos.Y > 0)
				{
					m_curseurPos.Y--;
				}
				// Ajout des Bonus de fin de niveau
				if(m_lignesActivesNb == 0)
				{
					// Bonus de grille vide
					m_score += (int)PU_GAME_GRILLE_SCORE.CLEAR;
					// Particule de texte "+Bonus !"
					CLASS_GEN lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_CLEAR_BONUS);
					lGen.Ark_GenSetCoordXY(672,360);
					CLASS_SOUND.Ark_SndPlaySound("SFX_GA_clear_bonus");
					if(m_numChallenge > -1 && CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.CLEAR_BONUS)
						m_state = PU_GAME_GRILLE_STATE.WIN;
				}
			}
		}

		/// <summary>
		/// Processus qui passe au palier suivant si il a atteind le score nécessaire.
		/// </summary>
		private void CPUGAGrille_ProcessPaliers()
		{
			// Advances at most one tier per call, so a score two thresholds ahead takes two
			// frames. The last tier score grows by the threshold, not to the score: with a
			// threshold of 1000 and a score of 1250, 250 carries toward the next tier.
			if((m_score - m_palierLastScore) >= m_paliers.m_palier.palScoreNextPalier)
			{
				m_palierLastScore += m_paliers.m_palier.palScoreNextPalier;
				m_vitesse += m_paliers.m_palier.palVitesseIncNextPalier;
				Console.Write("SPEED UP : " + m_vitesse + "\n");

				// Passage au palier suivant et verification de victoire
				if(!m_paliers.CPUGAPaliers_NextPalier() && m_winMode)
				{
					m_state = PU_GAME_GRILLE_STATE.WIN;
					return;
				}

				// Particule speed up
				if(m_timerSpeedUp == 0)
				{
					CLASS_GEN lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_SPEED_UP);
					lGen.Ark_GenSetCoordXY(672,720);
					lGen.m_genFreqCur = (short)m_delaySpeedUp;
					m_delayNewItem = 60;
					m_timerSpeedUp = 60;
				}
				
				// Recalcul des pourcentages des éclairs
				if(m_paliers.m_palier.palPourcentTypeBrique[(int)PU_GAME_BRIQUE_TYPE.P_ECLAIR] > 0.0f)
					m_timerEclair = (int)PU_GAME_GRILLE.ECLAIR_TIMER;	// 1mn
				else
					m_timerEclair = -1;		// Pas d'éclair possible

				// Si affichage d'un indice
				if(m_paliers.m_palier.palShowHint > -1)
				{
					CPUGAHints.CPUGAHints_StartHint(m_paliers.m_palier.palShowHint);
				}
			}
		}

		/// <summary>
		/// Processus de l'intro du premier displayer (animation et 3,2,1).
		/// </summary>
		private void CPUGAGrille_ProcessIntro()
		{
			// INIT waits 50 frames, then starts the 3-2-1 particle and sound; WAIT then runs 30 *
			// 3 + 90 = 180 frames before play begins.
			switch(m_stateIntro)
			{
				case PU_GAME_GRILLE_STATE_INTRO.INIT : 
					m_introTimer--;
					if(m_introTimer == 0)
					{
						CLASS_GEN lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.INTRO_3_2_1);
						lGen.Ark_GenSetCoordXY(672,360);
						CLASS_SOUND.Ark_SndPlaySound("SFX_GA_321");

						m_stateIntro = PU_GAME_GRILLE_STATE_INTRO.WAIT;
						m_introTimer = 30*3 + 90;	// fading particule + temps affichage texte
					}
					break;
				case PU_GAME_GRILLE_STATE_INTRO.WAIT : 
					m_introTimer--;
					if(m_introTimer == 0)
					{
						m_state = PU_GAME_GRILLE_STATE.GAME;

						// Indice au début du niveau
						if(m_hintStart)
						{
							CPUGAHints.CPUGAHints_StartHint(0);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Processus du jeu (déplacements, gestion diverse, ...).
		/// </summary>
		/// <param name="_curseurMove"></param>
		/// <param name="_briqueMove"></param>
		private void CPUGAGrille_ProcessGame(PU_GAME_MOVE _curseurMove,PU_GAME_MOVE _briqueMove,bool _scrollSpeed)
		{
			// Order within a frame: cursor, then scroll (paused while bricks disappear), time
			// stop, brick updates, sub-state, the danger height, tiers, challenge checks, end
			// effects and finally the countdowns.
			int lEtat = 0;
			CLASS_GEN lGen;

			// Déplacement du curseur
			CPUGAGrille_ProcessGameCurseur(_curseurMove);
			// Déplacement de la grille verticalement
			if(m_stateGame != PU_GAME_GRILLE_STATE_GAME.DISP_BRIQUE)
				CPUGAGrille_ProcessGameGrilleMove(_scrollSpeed);
			CPUGAGrille_ProcessGamePowerUp();

			// Sélecteur animation
			m_grille[0,0].CPUGABrique_ProcessAnim();
			// Process des briques
			for(int i=0;i<m_lignesActivesNb;++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					m_grille[i,j].CPUGABrique_Process();
					lEtat |= m_grille[i,j].m_stateFlg;
				}
			}

			switch(m_stateGame)
			{
				// Waits until no active brick is moving, then either starts a fall or checks for
				// matches.
				case PU_GAME_GRILLE_STATE_GAME.SWITCH_BRIQUE : 
					if((lEtat & CPUGABrique.PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) == 0)
					{
						// The current ellement is stop
						m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
						if(CPUGAGrille_ProcessGameChuteBriques())
						{
							Console.Write("SWITCH_BRIQUE -> FALL_BRIQUE\n");
						}
						else
						{
							CPUGAGrille_ProcessGameDisparition();
						}
					}
					break;
				// Once the fall settles, it checks for matches; empty top rows are removed on
				// every frame of the fall.
				case PU_GAME_GRILLE_STATE_GAME.FALL_BRIQUE :
					if((lEtat & CPUGABrique.PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) == 0)
					{
						m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
						CPUGAGrille_ProcessGameDisparition();
					}
					CPUGAGrille_ProcessGameSuppressionLignesVides();
					break;
				// Waits until no active brick still carries the processing flag, then lets bricks
				// fall into the gaps. Without a fall it stays NONE, and the next frame banks the
				// score.
				case PU_GAME_GRILLE_STATE_GAME.DISP_BRIQUE :
					if((lEtat & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT) == 0)
					{
						m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
						if(CPUGAGrille_ProcessGameChuteBriques())
							Console.Write("DISP_BRIQUE -> FALL_BRIQUE\n");
						else
							Console.Write("DISP_BRIQUE -> NONE\n");
					}
					break;
				// The chain is over: the count resets and the pending points are banked. Without a
				// swap this frame, it checks for matches, for example after a new row arrived, and
				// removes empty rows.
				case PU_GAME_GRILLE_STATE_GAME.NONE :
					m_comboNb = 0;

					m_score += m_scoreCombo;

					m_scoreCombo = 0;

					if(!CPUGAGrille_ProcessGameBriquesSwitch(_briqueMove))
					{
						CPUGAGrille_ProcessGameDisparition();
						CPUGAGrille_ProcessGameSuppressionLignesVides();
					}

					// Mode challenge, points à atteindre atteints
					if(m_numChallenge > -1)
					{
						if((CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.POINTS || CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.POINTS_DEV) && m_score >= CPUCHChallenges.m_challenge.m_param)
							m_state = PU_GAME_GRILLE_STATE.WIN;
					}
					break;
			}

			// Pointillés affichés
			if(m_yRef <= 110.0f)
				m_pointillesState = 4;
			else if(m_yRef <= 165.0f)
				m_pointillesState = 3;
			else if(m_yRef <= 220.0f)
				m_pointillesState = 2;
			else if(m_yRef <= 390.0f)
				m_pointillesState = 1;
			else
				m_pointillesState = 0;

			// In the zero-point challenge, any banked points lose at once.
			if(m_numChallenge > -1 && CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.DEAD_0 && m_score != 0)
				m_state = PU_GAME_GRILLE_STATE.LOSE;

			// Défaite !!!
			if(m_yRef <= 60.0f)
			{
				if(m_numChallenge > -1 && CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.DEAD_0)
				{
					if(m_score == 0)
						m_state = PU_GAME_GRILLE_STATE.WIN;
					else
						m_state = PU_GAME_GRILLE_STATE.LOSE;
				}
				else
					m_state = PU_GAME_GRILLE_STATE.LOSE;
			}

			CPUGAGrille_ProcessPaliers();

			// In the tier-combo challenge, once a chain has been banked and m_comboNb is back to
			// 0, a nonzero score that is below the next tier threshold and has not produced a win
			// loses.
			if(m_numChallenge > -1 && CPUCHChallenges.m_challenge.m_type == PU_CHALLENGE_TYPE.NIVEAU_COMBO && (m_score - m_palierLastScore) < m_paliers.m_palier.palScoreNextPalier &&
			   m_state != PU_GAME_GRILLE_STATE.WIN && m_score != 0 && m_comboNb == 0)
			{
				m_state = PU_GAME_GRILLE_STATE.LOSE;
			}

			// The lucky flags clear once the frame ends with no animation sequence under way.
			if(m_stateGame == PU_GAME_GRILLE_STATE_GAME.NONE)
			{
				m_luckyStart = false;
				m_lucky = false;
			}

			// Fin de partie visiblement
			switch(m_state)
			{
				case PU_GAME_GRILLE_STATE.WIN :
					m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.WIN);

					lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_WIN);
					lGen.Ark_GenSetCoordXY(672,360);

					CLASS_SOUND.Ark_SndPlaySound("SFX_GA_win");
					m_timer = (int)PU_GAME_GRILLE.WIN_TIMER;
					break;
				case PU_GAME_GRILLE_STATE.LOSE :
					m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.LOSE);

					lGen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_LOSE);
					lGen.Ark_GenSetCoordXY(672,360);

					CLASS_SOUND.Ark_SndPlaySound("SFX_GA_lose");
					m_timer = (int)PU_GAME_GRILLE.LOSE_TIMER;
					break;
			}

			// Decompteur speed up
			if(m_timerSpeedUp > 0)
			{
				m_timerSpeedUp--;
			}

			// Decompteur eclair
			if(m_timerEclair > 0)
			{
				m_timerEclair--;
			}

			if(m_delayNewItem > 0)
				m_delayNewItem--;
			if(m_delaySpeedUp > 0)
				m_delaySpeedUp--;
		}

		/// <summary>
		/// Processus de fin de partie lorsque l'on a gagné.
		/// </summary>
		private void CPUGAGrille_ProcessWin()
		{
			// Lets the current swap, fall and disappearance sequence finish and banks the pending
			// points, but takes no input, does not scroll and starts no new match check from NONE.
			// After m_timer frames it quits with a win.
			int lEtat = 0;
			
			// Sélecteur animation
			m_grille[0,0].CPUGABrique_ProcessAnim();
			// Process des briques
			for(int i=0;i<m_lignesActivesNb;++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_NB;++j)
				{
					m_grille[i,j].CPUGABrique_Process();
					lEtat |= m_grille[i,j].m_stateFlg;
				}
			}

			// Fin des animations de combo et de score
			switch(m_stateGame)
			{
				case PU_GAME_GRILLE_STATE_GAME.SWITCH_BRIQUE : 
					if((lEtat & CPUGABrique.PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) == 0)
					{
						// The current ellement is stop
						m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
						if(CPUGAGrille_ProcessGameChuteBriques())
						{
							Console.Write("SWITCH_BRIQUE -> FALL_BRIQUE\n");
						}
						else
						{
							CPUGAGrille_ProcessGameDisparition();
						}
					}
					break;
				case PU_GAME_GRILLE_STATE_GAME.FALL_BRIQUE :
					if((lEtat & CPUGABrique.PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) == 0)
					{
						m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
						CPUGAGrille_ProcessGameDisparition();
					}
					break;
				case PU_GAME_GRILLE_STATE_GAME.DISP_BRIQUE :
					if((lEtat & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT) == 0)
					{
						m_stateGame = PU_GAME_GRILLE_STATE_GAME.NONE;
						if(CPUGAGrille_ProcessGameChuteBriques())
							Console.Write("DISP_BRIQUE -> FALL_BRIQUE\n");
						else
							Console.Write("DISP_BRIQUE -> NONE\n");
					}
					break;
				case PU_GAME_GRILLE_STATE_GAME.NONE :
					m_comboNb = 0;

					m_score += m_scoreCombo;

					m_scoreCombo = 0;
					break;
			}

			// Decompteur si il y a un temps d'attente
			m_timer--;
			if(m_timer <= 0)
			{
				m_state = PU_GAME_GRILLE_STATE.QUIT;
				m_retour = PU_RETOUR.WIN;
			}
		}

		/// <summary>
		/// Processus de fin de partie si on a perdu.
		/// </summary>
		private void CPUGAGrille_ProcessLose()
		{
			// Décompteur si il y a un temps d'attente
			m_timer--;
			// Only counts down; bricks are no longer updated after a loss.
			if(m_timer <= 0)
			{
				m_state = PU_GAME_GRILLE_STATE.QUIT;
				m_retour = PU_RETOUR.LOSE;
			}
		}

		#endregion

		/// <summary>
		/// Processus principal.
		/// </summary>
		/// <param name="_curseurMove"></param>
		/// <param name="_briqueMove"></param>
		public void CPUGAGrille_Process(PU_GAME_MOVE _curseurMove,PU_GAME_MOVE _briqueMove,bool _scrollSpeed)
		{
			// Per-frame entry point. QUIT and any other state do nothing.
			switch(m_state)
			{
				case PU_GAME_GRILLE_STATE.INTRO : 
					CPUGAGrille_ProcessIntro();
					break;
				case PU_GAME_GRILLE_STATE.GAME :
					CPUGAGrille_ProcessGame(_curseurMove,_briqueMove,_scrollSpeed);
					break;
				case PU_GAME_GRILLE_STATE.WIN :
					CPUGAGrille_ProcessWin();
					break;
				case PU_GAME_GRILLE_STATE.LOSE :
					CPUGAGrille_ProcessLose();
					break;
			}
		}

		/// <summary>
		/// Affichage.
		/// </summary>
		public void CPUGAGrille_Display()
		{
			// Draws all 108 bricks with the current m_yRef, then the cursor on its cell. The
			// dotted line is drawn only during play, and CPUGAGrille_Load must have run first.
			for(int i=0;i<PU_GAME_GRILLE_LINE_MAX;++i)
			{
				for(int j=0;j<PU_GAME_GRILLE_COLUMN_MAX;++j)
				{
					m_grille[i,j].CPUGABrique_Display(PU_GAME_GRILLE_COORD_X,m_yRef);
				}
			}
			Vector2 lScreenPos = m_grille[(int)m_curseurPos.Y,(int)m_curseurPos.X].CPUGABrique_GetScreenPos(PU_GAME_GRILLE_COORD_X,m_yRef);
			m_sprCurseur.m_sprX = lScreenPos.X;
			m_sprCurseur.m_sprY = lScreenPos.Y;
			m_sprCurseur.Ark_SprDisplayToZSort();

			if(m_state == PU_GAME_GRILLE_STATE.GAME)
			{
				// States 2 and 3 draw the simple dotted line and 4 draws the lightning one; 0 and
				// 1 draw nothing.
				switch(m_pointillesState)
				{
					case  2 :
					case  3 :
						m_sprPointillesSimple.Ark_SprDisplayToZSort();
						break;
					case  4 :
						m_sprPointillesEclair.Ark_SprDisplayToZSort();
						break;
				}
			}
		}
	}
}
