/*
 * Enum constants for the arcade screen: PUAR_MENU holds NB as 4, and PUAR_STATE has SELECTION and
 * FADE.
 */
namespace Puzzle.Arcade
{
	internal enum PUAR_MENU
	{
		NB = 4
	}

	internal enum PUAR_STATE
	{
		SELECTION,
		FADE
	}
}
