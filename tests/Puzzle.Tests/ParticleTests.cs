/*
 * Exercises the particle system through its static generator table. Each test opens the title
 * state, starts a generator by index and advances the system with repeated per-frame process
 * calls. It then inspects the generator's flags and its particles' graphic state. Particles are
 * found by scanning a generator's pool for a slot in use, so the assertions depend on frame counts
 * matching particle lifetimes.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using LowLevel;
using static Puzzle.Tests.GameHarness;

namespace Puzzle.Tests
{
    public class ParticleTests
    {
        /// <summary>
        /// Returns the first slot in the generator's pool that is in use. First throws if every
        /// slot is free, so callers must process at least one frame after starting a generator.
        /// </summary>
        static CLASS_BOUL Live(int id)
        {
            return CLASS_PARTICULE.m_partGenerator[id].m_genBoul.First(b => !b.Ark_BoulIsFree());
        }

        /// <summary>
        /// Advances the particle system one process call per frame; the frame counts in the tests
        /// are chosen against particle lifetimes.
        /// </summary>
        static void Process(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                CLASS_PARTICULE.Ark_PartProcess();
            }
        }

        [Fact]
        public void EveryGeneratorTheCodeStartsIsLoaded()
        {
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            // Every enum value must map to a filled table slot whose start sub-generator index is
            // -1 and whose reference is null.
            foreach (PU_GENERATOR id in Enum.GetValues(typeof(PU_GENERATOR)))
            {
                CLASS_GEN gen = CLASS_PARTICULE.m_partGenerator[(int)id];
                Assert.NotNull(gen);
                Assert.Equal(-1, gen.m_genRecStartIdx);
                Assert.Null(gen.m_genRecEnd);
            }
        }

        [Fact]
        public void StartedGeneratorEmitsParticlesThatMoveFadeAndEndThenFreesItsSlot()
        {
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            CLASS_GEN gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_GREAT);
            gen.Ark_GenSetCoordXY(672, 360);
            // One frame is enough for the first particle to exist. Its Y lies within five pixels
            // of the start point, so it has barely moved.
            Process(1);
            CLASS_BOUL boul = Live((int)PU_GENERATOR.COMMENT_GREAT);
            Assert.InRange(boul.m_boulGph.m_gphY, 355, 360);

            // After 61 frames the particle has risen more than 60 pixels, yet the low byte of its
            // packed colour, which the later check uses to detect the fade, is still 255.
            Process(60);
            Assert.True(boul.m_boulGph.m_gphY < 300);
            Assert.Equal(255u, boul.m_boulGph.m_gphRGBAHexa & 0xff);
            // By frame 116 that byte has dropped while the generator is still ACTIVE.
            Process(55);
            Assert.True((boul.m_boulGph.m_gphRGBAHexa & 0xff) < 255);
            Assert.NotEqual((FLG_GEN)0, gen.m_genFlg & FLG_GEN.ACTIVE);

            // Ten more frames (126 in total) free the particle's slot. The generator clears ACTIVE
            // only one frame later.
            Process(10);
            Assert.True(boul.Ark_BoulIsFree());
            Process(1);
            Assert.Equal((FLG_GEN)0, gen.m_genFlg & FLG_GEN.ACTIVE);
        }

        [Fact]
        public void KilledDecorFreesItsSlotOnceItsParticlesAreGone()
        {
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            CLASS_GEN gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE1);
            gen.Ark_GenSetCoordXY(640, 750);
            // A hundred frames let the decor generator put particles into its pool before the
            // kill.
            Process(100);
            gen.Ark_GenKill();
            // Killing does not clear ACTIVE at once: ten frames later it is still set.
            Process(10);
            Assert.NotEqual((FLG_GEN)0, gen.m_genFlg & FLG_GEN.ACTIVE);

            // After 1000 frames the flag is clear and every slot in the pool is free.
            Process(1000);
            Assert.Equal((FLG_GEN)0, gen.m_genFlg & FLG_GEN.ACTIVE);
            Assert.True(CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.DECO_ARENE1].m_genBoul.All(b => b.Ark_BoulIsFree()));
        }

        [Fact]
        public void HomingParticleArrivesAtItsTargetAsItDies()
        {
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            // A font built with no asset name, which the test uses only for its coordinates.
            CLASS_FNT cible = new CLASS_FNT(null, TheGame.Content, TheGame.m_spriteBatch) { m_fntX = 200, m_fntY = 107 };
            CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.TXT_SCORE].m_genGphTarget = cible;

            CLASS_GEN gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.TXT_SCORE);
            gen.Ark_GenSetCoordXY(700, 500);
            gen.m_genText = "+10";
            // Speed is distance over lifetime. From (700,500) to (200,107) is about 636 pixels, so
            // a particle covering that in one life reaches the target as it dies.
            gen.m_genSpeedMin = Vector2.Distance(new Vector2(700, 500), new Vector2(200, 107)) / gen.m_genBoulLife;
            Process(1);
            CLASS_BOUL boul = Live((int)PU_GENERATOR.TXT_SCORE);
            // The total is 1 + (life - 2) = life - 1 frames, so the particle is still live and
            // should be within about ten pixels of (200,107).
            Process(gen.m_genBoulLife - 2);

            Assert.InRange(boul.m_boulGph.m_gphX, 190, 220);
            Assert.InRange(boul.m_boulGph.m_gphY, 97, 127);
            // A text particle's graphic is a font object carrying the generator's text.
            Assert.Equal("+10", ((CLASS_FNT)boul.m_boulGph).m_fntText);
        }

        [Fact]
        public void RecursiveGeneratorStartsAtItsParticleWithTheMaskedValues()
        {
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            CLASS_GEN parent = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.BRIQUE_N_DISP);
            parent.Ark_GenSetCoordXY(300, 200);
            Process(5);
            CLASS_BOUL boul = Live((int)PU_GENERATOR.BRIQUE_N_DISP);
            // A scale distinct from the default makes the SCALE bit's effect visible on the new
            // generator.
            boul.m_boulGph.m_gphScaleX = 0.25f;

            // A null reference generator yields null rather than a started generator.
            Assert.Null(CLASS_PARTICULE.Ark_PartStartRecursif(parent, null, boul, 0xff, 0));
            // The mask takes the coordinates and scale from the particle, and the angle from the
            // given value, 45.
            CLASS_GEN gen = CLASS_PARTICULE.Ark_PartStartRecursif(parent, CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_LUCKY], boul,
                (ushort)(MSK_RECURS.COORD | MSK_RECURS.ANGLE | MSK_RECURS.SCALE), 45);

            Assert.Equal(boul.m_boulGph.m_gphX, gen.m_genCoordX);
            Assert.Equal(boul.m_boulGph.m_gphY, gen.m_genCoordY);
            Assert.Equal(45, gen.m_genAngCur);
            Assert.Equal(0.25f, gen.m_genScaleXMin);
            // Not in the mask: the reference's own
            Assert.Equal(CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_LUCKY].m_genSpeedMin, gen.m_genSpeedMin);
            Assert.NotEqual((FLG_GEN)0, gen.m_genFlg & FLG_GEN.ACTIVE);

            // Along the way, generator 0 is a sub-generator like any other
            CLASS_PARTICULE.Ark_PartStopAll();
            // The shared table would otherwise keep this link for later tests, hence the reset to
            // -1, null and 0 in finally.
            CLASS_GEN reference = CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_GREAT];
            reference.m_genRecInterIdx = 0;
            reference.m_genRecInter = CLASS_PARTICULE.m_partGenerator[0];
            reference.m_genRecInterNb = 1;
            try
            {
                CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_GREAT).Ark_GenSetCoordXY(640, 360);
                Process(3);
                Assert.Contains(CLASS_PARTICULE.m_partGenerator[0].m_genBoul, b => !b.Ark_BoulIsFree());
            }
            finally
            {
                reference.m_genRecInterIdx = -1;
                reference.m_genRecInter = null;
                reference.m_genRecInterNb = 0;
            }
        }

        /// <summary>
        /// Converts a particle's velocity to a heading in degrees, counterclockwise from +X. Y is
        /// negated because screen Y grows downward, so (0,-1) gives 90.
        /// </summary>
        static double Heading(CLASS_BOUL boul)
        {
            return MathHelper.ToDegrees((float)Math.Atan2(-boul.m_boulGph.m_gphVectY, boul.m_boulGph.m_gphVectX));
        }

        [Fact]
        public void HomingParticlesSpreadAroundTheirTargetAndStartTheirChildAlongIt()
        {
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            CLASS_GEN gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.TXT_SCORE);
            // The target straight above: 90 degrees, and a spread of 90 around it
            gen.Ark_GenSetCoordXY(640, 500);
            gen.m_genGphTarget = new CLASS_FNT(null, TheGame.Content, TheGame.m_spriteBatch) { m_fntX = 640, m_fntY = 100 };
            gen.m_genText = "+10";
            // Speed 1 keeps the particles near their start after two frames.
            gen.m_genSpeedMin = 1;
            gen.m_genRndAngle = 90;
            // Eight particles per emission, all expected to be live after two frames.
            gen.m_genBoulItNb = 8;
            // Chains COMMENT_GREAT as the start sub-generator with only ANGLE in the mask, so the
            // child's heading comes from its parent.
            gen.m_genRecStartIdx = (short)PU_GENERATOR.COMMENT_GREAT;
            gen.m_genRecStart = CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_GREAT];
            gen.m_genRecStartMask = (ushort)MSK_RECURS.ANGLE;
            Process(2);

            double[] caps = CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.TXT_SCORE].m_genBoul.Where(b => !b.Ark_BoulIsFree()).Select(Heading).ToArray();
            Assert.Equal(8, caps.Length);
            // A spread of 90 around 90 degrees gives 45 to 135. The bounds allow one degree of
            // rounding.
            Assert.All(caps, cap => Assert.InRange(cap, 44, 136));
            // Headings must differ, so the spread is applied rather than every particle flying
            // straight at the target.
            Assert.True(caps.Max() - caps.Min() > 1);
            Assert.InRange(Heading(Live((int)PU_GENERATOR.COMMENT_GREAT)), 44, 136);
        }
    }
}
