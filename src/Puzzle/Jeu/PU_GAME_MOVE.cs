/*
 * Move directions: NONE (0), then LEFT, RIGHT, UP and DOWN.
 */
namespace Puzzle.Jeu
{
	internal enum PU_GAME_MOVE
	{
		NONE,
		LEFT,
		RIGHT,
		UP,
		DOWN
	}
}
