/*
 * Brick states whose nonzero members take distinct single bits (1, 16, 32, 256), so they can be
 * combined as flags.
 */
namespace Puzzle.Jeu
{
	internal enum PU_GAME_BRIQUE_STATE
	{
		NONE,
		ACTIVE = 1,
		MOVE = 16,
		DISAPPEAR = 32,
		SCORE_COMPTE = 256
	}
}
