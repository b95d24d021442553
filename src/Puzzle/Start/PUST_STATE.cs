/*
 * The start screen has three states: SELECTION, LOADSAVE and FADE.
 */
namespace Puzzle.Start
{
	internal enum PUST_STATE
	{
		SELECTION,
		LOADSAVE,
		FADE
	}
}
