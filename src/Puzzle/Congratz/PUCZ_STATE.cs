/*
 * The congratulations screen has two states, SELECTION (0) and FADE (1).
 */
namespace Puzzle.Congratz
{
	internal enum PUCZ_STATE
	{
		SELECTION,
		FADE
	}
}
