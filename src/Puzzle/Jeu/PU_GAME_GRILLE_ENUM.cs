/*
 * Grid constants: intro, in-game and overall state sets, a board of 12 rows by 9 columns, vertical
 * offsets, timers and score values.
 */
namespace Puzzle.Jeu
{
	internal enum PU_GAME_GRILLE_STATE_INTRO
	{
		INIT,
		WAIT
	}

	internal enum PU_GAME_GRILLE_STATE_GAME
	{
		NONE,
		SWITCH_BRIQUE,
		FALL_BRIQUE,
		DISP_BRIQUE
	}

	internal enum PU_GAME_GRILLE_STATE
	{
		INTRO,
		GAME,
		LOSE,
		WIN,
		QUIT
	}

	internal enum PU_GAME_GRILLE
	{
		/// <summary>
		/// 12 rows by 9 columns gives 108 cells.
		/// </summary>
		LIGNE_NB = 12,
		COLONNE_NB = 9,
		Y_START = 650,
		Y_DEC_LOSE = 590,
		Y_DEC_POINTILLES_ECLAIR = 480,
		Y_DEC_POINTILLES_MILIEU = 425,
		Y_DEC_POINTILLES_SIMPLE = 370,
		Y_DEC_MILIEU = 200,
		WIN_TIMER = 300,
		LOSE_TIMER = 330,
		ECLAIR_TIMER = 3600
	}

	/// <summary>
	/// BRIQUE_04 to BRIQUE_10 scores rise with the number in the name, from 10 up to 2000.
	/// </summary>
	internal enum PU_GAME_GRILLE_SCORE
	{
		BRIQUE_04 = 10,
		BRIQUE_05 = 20,
		BRIQUE_06 = 30,
		BRIQUE_07 = 50,
		BRIQUE_08 = 200,
		BRIQUE_09 = 500,
		BRIQUE_10 = 2000,
		BONUS_SILVER = 50,
		BONUS_GOLD = 100,
		BONUS_DIAMOND = 500,
		BONUS_TREASURE = 1000,
		CLEAR = 10000
	}
}
