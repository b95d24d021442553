/*
 * Timer constants and eight named states for the chat, from NORMAL (0) to LOSE (7).
 */
namespace Puzzle.Jeu
{
	internal enum PU_GAME_CHAT
	{
		HAPPY_TIMER = 60,
		FLIP_TIMER = 20,
		FLIP_TIMER_HAPPY = 0
	}

	internal enum PU_GAME_CHAT_STATE
	{
		NORMAL,
		PROUD,
		WORRIED,
		PANICKED,
		ANGRY,
		HAPPY,
		WIN,
		LOSE,
		NB
	}
}
