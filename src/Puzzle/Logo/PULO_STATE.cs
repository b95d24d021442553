/*
 * The logo screen has two states, ATTENTE (0) and FADE (1).
 */
namespace Puzzle.Logo
{
	internal enum PULO_STATE
	{
		ATTENTE,
		FADE
	}
}
