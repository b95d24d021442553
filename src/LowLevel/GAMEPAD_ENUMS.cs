/*
 * Names the gamepad inputs, with NB as their count, and button states where PUSH combines the
 * PRESSED and DOWN bits into 3.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace LowLevel
{
	enum GAMEPAD_BUTTON
	{
		LLEFT = 0,
		LRIGHT,
		LUP,
		LDOWN,

		RLEFT,
		RRIGHT,
		RUP,
		RDOWN,

		A,
		B,
		X,
		Y,

		TRIGGER,

		LB,
		RB,

		START,
		BACK,
		BUMP,

		NB
	}

	public enum GAMEPAD_STATE
	{
		UP = 0,
		PRESSED,
		DOWN,
		PUSH = PRESSED | DOWN
	}
}
