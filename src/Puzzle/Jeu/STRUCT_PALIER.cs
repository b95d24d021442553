/*
 * Settings for one palier: speed increase and score for the next one, per-type percentage and
 * new-item arrays, and a hint value.
 */
using Microsoft.Xna.Framework;

namespace Puzzle.Jeu
{
	internal struct STRUCT_PALIER
	{
		public float palVitesseIncNextPalier;

		public int palScoreNextPalier;

		public float[] palPourcentTypeBrique;

		public bool[] palnewItemOnTypeBrique;

		public short palShowHint;
	}
}
