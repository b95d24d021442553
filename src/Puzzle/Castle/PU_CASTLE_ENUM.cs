/*
 * Enum constants for the castle screen: PUCA_MENU holds NB as 5, and PUCA_STATE has SELECTION and
 * FADE.
 */
namespace Puzzle.Castle
{
	internal enum PUCA_MENU
	{
		NB = 5
	}

	internal enum PUCA_STATE
	{
		SELECTION,
		FADE
	}
}
