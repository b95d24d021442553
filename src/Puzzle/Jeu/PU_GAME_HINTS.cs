/*
 * PU_GAME_HINTS holds NB as 11.
 */
namespace Puzzle.Jeu
{
	internal enum PU_GAME_HINTS
	{
		NB = 11
	}
}
