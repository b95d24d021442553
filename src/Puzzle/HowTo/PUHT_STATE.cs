/*
 * The how-to screen has two states, SELECTION (0) and FADE (1).
 */
namespace Puzzle.HowTo
{
	internal enum PUHT_STATE
	{
		SELECTION,
		FADE
	}
}
