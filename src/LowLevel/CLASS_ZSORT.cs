/*
 * Draws queued graphics back to front by integer Z, keeping one linked list per Z value in flat
 * arrays. Ark_ZSortInit must run before any add. Each add pushes onto the head of its Z list;
 * Ark_ZSortDisplay walks Z from 8191 down to 0, draws each list and empties the queue for the next
 * frame.
 */
using Microsoft.Xna.Framework.Graphics;

namespace LowLevel
{
	static class CLASS_ZSORT
	{
		#region ZSORT

		/* Fichier contenant les procédures permettant d'afficher les gph dans le bon ordre par rapport à la position Z
		 * */
		static int m_zSortGphSize = 8192;
		static CLASS_GPH[] m_zSortGph;
		static short[] m_zSortGphIdx;
		static short m_zSortGphIdxCur;
		static short[] m_zSortZLast;

		public static void Ark_ZSortInit()
		{
			m_zSortGph = new CLASS_GPH[m_zSortGphSize];
			m_zSortGphIdx = new short[m_zSortGphSize];
			m_zSortZLast = new short[m_zSortGphSize];

			for (int i = 0; i < m_zSortGphSize; i++)
			{
				m_zSortZLast[i] = -1;
				m_zSortGph[i] = null;
				m_zSortGphIdx[i] = -1;
			}

			m_zSortGphIdxCur = 0;
		}

		public static void Ark_ZSortAdd(CLASS_GPH _gph)
		{
			if (_gph == null)
			{
				return;
			}

			// Z is truncated to its bucket, so 10.7 goes in bucket 10; it must lie in 0 to 8191.
			int zIdx = (int)_gph.m_gphZ;

			m_zSortGph[m_zSortGphIdxCur] = _gph;
			m_zSortGphIdx[m_zSortGphIdxCur] = m_zSortZLast[zIdx];
			m_zSortZLast[zIdx] = m_zSortGphIdxCur;

			m_zSortGphIdxCur++;
		}

		public static void Ark_ZSortDisplay()
		{
			int gphIdx;
			// Highest Z is drawn first and ends up underneath; within one Z the most recently
			// added graphic draws first.
			for (int zIdx = m_zSortGphSize - 1; zIdx >= 0; zIdx--)
			{
				gphIdx = m_zSortZLast[zIdx];

				while (gphIdx != -1)
				{
					if (m_zSortGph[gphIdx] != null)
					{
						m_zSortGph[gphIdx].Ark_GphDisplay();
					}

					gphIdx = m_zSortGphIdx[gphIdx];
				}

				m_zSortZLast[zIdx] = -1;
			}

			m_zSortGphIdxCur = 0;
		}

		#endregion
	}
}
