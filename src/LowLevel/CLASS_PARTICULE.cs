using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace LowLevel
{
	/// <summary>
	/// Particle manager. The reference generators (m_partGenerator, indexed by the ids of
	/// PU_GENERATOR) own the particle slots and are read from a data file; the generators that run
	/// are clones of them, taken from a fixed pool.
	/// </summary>
	static class CLASS_PARTICULE
	{
		#region PARTICULE

		public static CLASS_GEN[] m_partGenerator;
		public static int m_partGeneratorNb;

		static int m_partRunningSize = 128;
		static CLASS_GEN[] m_partRunning;

		/* Lecture des generateurs de reference. Une ligne par generateur :
		 * id | graphisme (sprite, ou "font:" puis une police) | champ=valeur | ...
		 * Les champs sont ceux de CLASS_GEN, les flags separes par des virgules.
		 * */
		public static void Ark_PartInit(string _fichier, ContentManager _content, SpriteBatch _spriteBatch)
		{
			m_partGeneratorNb = 40;
			m_partGenerator = new CLASS_GEN[m_partGeneratorNb];
			CLASS_GPH[] graph = new CLASS_GPH[m_partGeneratorNb];

			StreamReader reader = new StreamReader(TitleContainer.OpenStream(Path.Combine(_content.RootDirectory, _fichier)));
			string line;

			while ((line = reader.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				{
					continue;
				}

				string[] items = line.Split('|');
				int id = int.Parse(items[0]);
				string gph = items[1].Trim();

				if (gph.StartsWith("font:"))
				{
					graph[id] = new CLASS_FNT(gph.Substring(5), _content, _spriteBatch);
				}
				else
				{
					graph[id] = new CLASS_SPR(gph, _content, _spriteBatch);
				}

				// Without a particle array for now: its size is one of the fields read below.
				CLASS_GEN gen = new CLASS_GEN(graph[id], -1);
				// -1 : pas de recursion (0 enchainerait chaque particule sur le generateur 0)
				gen.m_genRecStartIdx = -1;
				gen.m_genRecEndIdx = -1;
				gen.m_genRecInterIdx = -1;

				for (int i = 2; i < items.Length; i++)
				{
					int sep = items[i].IndexOf('=');
					FieldInfo field = typeof(CLASS_GEN).GetField(items[i].Substring(0, sep).Trim());
					string value = items[i].Substring(sep + 1).Trim();

					if (field.FieldType.IsEnum)
					{
						field.SetValue(gen, Enum.Parse(field.FieldType, value));
					}
					else
					{
						field.SetValue(gen, Convert.ChangeType(value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
					}
				}

				m_partGenerator[id] = gen;
			}
			reader.Close();

			for (int i = 0; i < m_partGeneratorNb; i++)
			{
				if (m_partGenerator[i] != null)
				{
					m_partGenerator[i].Ark_GenInitBoul(graph[i]);
				}
			}
			for (int i = 0; i < m_partGeneratorNb; i++)
			{
				if (m_partGenerator[i] != null)
				{
					m_partGenerator[i].Ark_GenInitRecursif(m_partGenerator);
				}
			}

			m_partRunning = new CLASS_GEN[m_partRunningSize];
			for (int i = 0; i < m_partRunningSize; i++)
			{
				m_partRunning[i] = new CLASS_GEN(null, -1);
				m_partRunning[i].m_genFlg = 0;
			}
		}

		/* Lance une copie du generateur de reference _id, rendue pour que l'appelant la place */
		public static CLASS_GEN Ark_PartStartGenerator(int _id)
		{
			for (int i = 0; i < m_partRunningSize; i++)
			{
				CLASS_GEN gen = m_partRunning[i];

				if ((gen.m_genFlg & FLG_GEN.ACTIVE) == 0)
				{
					gen.Ark_GenClone(m_partGenerator[_id]);
					gen.m_genBoulCount = 0;
					gen.m_genFlg |= FLG_GEN.ACTIVE;
					gen.m_genFlg &= ~FLG_GEN.TOKILL;

					// Temps actif : la premiere emission le lance (voir Ark_GenProcessGenerator)
					if (gen.m_genTimeActif != -1)
					{
						gen.m_genFlg |= FLG_GEN.SEQSENS;
						gen.m_genTimeCur = -1;
					}
					return gen;
				}
			}

			// Every slot busy: the first one is taken over, its particles living on.
			m_partRunning[0].m_genFlg = 0;
			return Ark_PartStartGenerator(_id);
		}

		/* Lance un generateur depuis une particule, avec les valeurs que le masque transmet */
		public static CLASS_GEN Ark_PartStartRecursif(CLASS_GEN _parent, CLASS_GEN _generator, CLASS_BOUL _particule, ushort _mask, float _angle)
		{
			if (_generator == null)
			{
				return null;
			}

			CLASS_GEN gen = Ark_PartStartGenerator(Array.IndexOf(m_partGenerator, _generator));
			CLASS_GPH gph = _particule.m_boulGph;

			gen.Ark_GenSetCoordXY(gph.m_gphX, gph.m_gphY);

			if ((_mask & (ushort)MSK_RECURS.ANGLE) != 0)
			{
				gen.m_genAngStart = _angle;
				gen.m_genAngCur = _angle;
			}
			if ((_mask & (ushort)MSK_RECURS.SCALE) != 0)
			{
				gen.m_genScaleXMin = gph.m_gphScaleX;
				gen.m_genScaleYMin = gph.m_gphScaleY;
			}
			if ((_mask & (ushort)MSK_RECURS.ALPHA) != 0)
			{
				gen.m_genAlphaMin = (short)(gph.m_gphRGBAHexa & 0xff);
			}
			if ((_mask & (ushort)MSK_RECURS.FLAG) != 0)
			{
				gen.m_genFlg |= _parent.m_genFlg & ~(FLG_GEN.ACTIVE | FLG_GEN.TOKILL | FLG_GEN.SEQSENS);
			}
			if ((_mask & (ushort)MSK_RECURS.SPEED) != 0)
			{
				gen.m_genSpeedMin = gph.m_gphSpeed;
			}
			if ((_mask & (ushort)MSK_RECURS.FRAME) != 0)
			{
				gen.m_genFrmCur = (short)gph.m_gphFrmCur;
			}
			if ((_mask & (ushort)MSK_RECURS.GEN) != 0)
			{
				gen.m_genGphTarget = _parent.m_genGphTarget;
				gen.m_genText = _parent.m_genText;
			}
			return gen;
		}

		/* A chaque frame : les particules, puis les generateurs qui tournent */
		public static void Ark_PartProcess()
		{
			for (int i = 0; i < m_partRunningSize; i++)
			{
				m_partRunning[i].m_genBoulCount = 0;
			}
			// Chaque particule se compte sur la copie qui l'a emise
			for (int i = 0; i < m_partGeneratorNb; i++)
			{
				if (m_partGenerator[i] != null)
				{
					m_partGenerator[i].Ark_GenProcessBoulette();
				}
			}
			for (int i = 0; i < m_partRunningSize; i++)
			{
				m_partRunning[i].Ark_GenProcessGenerator();
			}
		}

		public static void Ark_PartDisplay()
		{
			for (int i = 0; i < m_partGeneratorNb; i++)
			{
				if (m_partGenerator[i] != null)
				{
					m_partGenerator[i].Ark_GenDisplay();
				}
			}
		}

		/* Arret de tous les generateurs et de leurs particules (changement d'ecran) */
		public static void Ark_PartStopAll()
		{
			for (int i = 0; i < m_partRunningSize; i++)
			{
				m_partRunning[i].m_genFlg = 0;
			}
			for (int i = 0; i < m_partGeneratorNb; i++)
			{
				if (m_partGenerator[i] != null)
				{
					m_partGenerator[i].Ark_GenKillBoulette();
				}
			}
		}

		#endregion
	}
}
