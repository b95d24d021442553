/*
 * The how-to demo has three states: SCREEN1, SCREEN2 and FADE, numbered 0 to 2.
 */
namespace Puzzle.HowToDemo
{
	internal enum PUHTD_STATE
	{
		SCREEN1,
		SCREEN2,
		FADE
	}
}
