/*
 * Constants for the challenges screen: list layout values, eight challenge kinds numbered 0 to 7,
 * and its selection and fade states.
 */
namespace Puzzle.Challenges
{
	internal enum PUCH_LISTE
	{
		POSY = 192,
		DECY = 66,
		NB_PAR_PAGE = 7
	}

	internal enum PU_CHALLENGE_TYPE
	{
		EXPLOSE_BRIQUE,
		COLLECTE_BONUS,
		COMBO,
		POINTS,
		POINTS_DEV,
		CLEAR_BONUS,
		DEAD_0,
		NIVEAU_COMBO
	}

	internal enum PUCH_STATE
	{
		SELECTION,
		FADE
	}
}
