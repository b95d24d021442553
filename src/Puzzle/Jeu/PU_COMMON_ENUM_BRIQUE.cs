/*
 * Brick constants: a 64 by 64 pixel size and type values, where normal types run 0 to 4, bonus 5
 * to 8 and power 9 to 10.
 */
namespace Puzzle.Jeu
{
	internal enum PU_GAME_BRIQUE
	{
		TYPE_NB = 11,
		PX_LARGEUR = 64,
		PX_HAUTEUR = 64
	}

	internal enum PU_GAME_BRIQUE_TYPE
	{
		/// <summary>
		/// AUCUNE sits at 255, outside every range bounded by the MIN and MAX members, which share
		/// values with their range's first or last type.
		/// </summary>
		AUCUNE = 255,
		N_BLEUE = 0,
		N_JAUNE = 1,
		N_ROSE = 2,
		N_VERTE = 3,
		N_VIOLETTE = 4,
		NORMAL_MAX = 4,
		BONUS_MIN = 5,
		B_SILVER = 5,
		B_GOLD = 6,
		B_DIAMOND = 7,
		B_TREASURE = 8,
		BONUS_MAX = 8,
		POWER_MIN = 9,
		P_ECLAIR = 9,
		P_TIMER = 10,
		POWER_MAX = 10
	}
}
