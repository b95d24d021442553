/*
 * The game screen has two states, GAME (0) and FADE (1).
 */
namespace Puzzle.Jeu
{
	internal enum PUGA_STATE
	{
		GAME,
		FADE
	}
}
