/*
 * The story screen has two states, SELECTION (0) and FADE (1).
 */
namespace Puzzle.Story
{
	internal enum PUSR_STATE
	{
		SELECTION,
		FADE
	}
}
