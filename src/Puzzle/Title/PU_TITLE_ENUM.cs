/*
 * Title screen menu entries numbered 0 to 4 with NB after them, and six title screen states.
 */
namespace Puzzle.Title
{
	internal enum PUTI_MENU
	{
		CASTLE,
		ARCADE,
		CHALLENGES,
		CREDITS,
		PURCHASE,
		NB
	}

	internal enum PUTI_STATE
	{
		START,
		LOADSAVE,
		SELECTION,
		SIGN_IN,
		PURCHASE,
		FADE
	}
}
