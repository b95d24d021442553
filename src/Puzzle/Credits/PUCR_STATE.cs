/*
 * The credits screen has two states, CREDITS (0) and FADE (1).
 */
namespace Puzzle.Credits
{
	internal enum PUCR_STATE
	{
		CREDITS,
		FADE
	}
}
