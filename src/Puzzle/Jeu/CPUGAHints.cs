using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using LowLevel;

namespace Puzzle.Jeu
{
	/// <summary>
	/// The hint pages shown over the grid: one hint, or every page from the first when the number
	/// is not a hint's. A turns the page; the last one closes them.
	/// </summary>
	static class CPUGAHints
	{
		public static bool m_hintsOn;        // Vrai tant qu'un indice est affiche

		static CLASS_SPR[] m_sprHints;       // Une image par indice
		static int m_hintCur;                // Indice affiche
		static bool m_hintsAll;              // Toutes les pages a la suite

		/// <summary>
		/// Chargement des images des indices.
		/// </summary>
		public static void CPUGAHints_Load(ContentManager _content, SpriteBatch _spriteBatch)
		{
			m_sprHints = new CLASS_SPR[(int)PU_GAME_HINTS.NB];

			for (int i = 0; i < (int)PU_GAME_HINTS.NB; i++)
			{
				m_sprHints[i] = new CLASS_SPR(string.Format("PU_Game/PUGA_hint_{0:00}", i), _content, _spriteBatch);
				m_sprHints[i].Ark_SprRecalcAnim(m_sprHints[i].m_texWidth, m_sprHints[i].m_texHeight);
				// Centre de la grille, devant elle et derriere la pause (Z 2)
				m_sprHints[i].m_sprX = 672;
				m_sprHints[i].m_sprY = 360;
				m_sprHints[i].m_sprZ = 3;
			}

			m_hintsOn = false;
		}

		/// <summary>
		/// Affiche l'indice _hint, ou toutes les pages si ce n'est pas un numero d'indice.
		/// </summary>
		public static void CPUGAHints_StartHint(int _hint)
		{
			m_hintsAll = (_hint < 0 || _hint >= (int)PU_GAME_HINTS.NB);
			m_hintCur = m_hintsAll ? 0 : _hint;
			m_hintsOn = true;

			CLASS_SOUND.Ark_SndPlaySound("SFX_GA_pause_hint");
		}

		/// <summary>
		/// A : page suivante, ou fermeture apres la derniere.
		/// </summary>
		public static void CPUGAHints_Process()
		{
			if (m_hintsOn && (CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0)
			{
				if (m_hintsAll && m_hintCur < (int)PU_GAME_HINTS.NB - 1)
				{
					m_hintCur++;
				}
				else
				{
					m_hintsOn = false;
				}
			}
		}

		public static void CPUGAHints_Display()
		{
			if (m_hintsOn)
			{
				m_sprHints[m_hintCur].Ark_SprDisplayToZSort();
			}
		}
	}
}
