/*
 * Tests the hint pages shown in play and from the how-to screen, the title menu's choice of mode
 * and its purchase entry in trial and bought modes. Each test drives the single shared game
 * through GameHarness frame by frame, opens its screen with Open, then reads the screen's fields
 * directly or through reflection. Levels are started with InputAndSaveTests.PlayLevel, which also
 * closes any hint open at the start.
 */
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using LowLevel;
using Puzzle.Jeu;
using Puzzle.Title;
using static Puzzle.Tests.GameHarness;

namespace Puzzle.Tests
{
    public class HintAndTitleTests
    {
        /// <summary>
        /// Reads the private static index of the hint page on screen; pages run from 0 to
        /// PU_GAME_HINTS.NB - 1.
        /// </summary>
        static int HintShown()
        {
            return (int)typeof(CPUGAHints).GetField("m_hintCur", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void YInPlayShowsEveryPageAndFreezesTheGridUntilAClosesThem()
        {
            CPUGAGrille grille = InputAndSaveTests.PlayLevel(11);
            Press(Keys.Y);
            Assert.True(CPUGAHints.m_hintsOn);
            // If the grid's reference height does not change over 30 frames while the hints are
            // on, the grid is frozen.
            float yRef = grille.m_yRef;
            Frames(30);
            Assert.Equal(yRef, grille.m_yRef);

            // From page 0, NB - 1 presses of A reach the last page; the hints must still be on
            // there.
            Press(Keys.A, (int)PU_GAME_HINTS.NB - 1);
            Assert.True(CPUGAHints.m_hintsOn);
            Assert.Equal((int)PU_GAME_HINTS.NB - 1, HintShown());
            // One more A on the last page closes the hints, and the grid then rises again, so its
            // reference height goes down.
            Press(Keys.A);
            Assert.False(CPUGAHints.m_hintsOn);
            Frames(30);
            Assert.True(grille.m_yRef < yRef);
        }

        [Fact]
        public void HowToReturnsToTheArcadeMenuAfterTheLastPage()
        {
            Open(PU_STATE.HOWTO, g => new HowTo.PU_HowTo(g));
            // This reaches the last page; the 40 frames show that the screen does not leave by
            // itself.
            Press(Keys.A, (int)PU_GAME_HINTS.NB - 1);
            Frames(40);
            Assert.Equal(PU_STATE.HOWTO, TheGame.m_state);
            Press(Keys.A);
            RunUntil(PU_STATE.ARCADE, 60);
        }

        [Fact]
        public void SpeedStepWithAHintOpensThatHint()
        {
            // Paid turns trial mode off for this block and back on when it is disposed.
            using (new Paid())
            {
                CPUGAGrille grille = InputAndSaveTests.PlayLevel(1);
                Assert.False(CPUGAHints.m_hintsOn);
                // Level 1's first step shows hint 1
                grille.m_score = grille.m_paliers.m_palier.palScoreNextPalier;
                // The score now equals the step's threshold, so this frame crosses the first speed
                // step.
                Frames(1);
                Assert.True(CPUGAHints.m_hintsOn);
                Assert.Equal(1, HintShown());
            }
        }

        [Theory]
        [InlineData(0, (int)PU_STATE.CASTLE)]
        [InlineData(1, (int)PU_STATE.ARCADE)]
        [InlineData(2, (int)PU_STATE.CHALLENGES)]
        [InlineData(3, (int)PU_STATE.CREDITS)]
        public void DownThenAOpensEachMode(int downs, int state)
        {
            // Each row gives how many Down presses from the first entry reach the mode; B then
            // returns to the title.
            Open(PU_STATE.TITLE, g => new PU_Title(g));
            Press(Keys.Down, downs);
            Press(Keys.A);
            RunUntil((PU_STATE)state, 60);
            Press(Keys.B);
            RunUntil(PU_STATE.TITLE, 60);
        }

        [Fact]
        public void PurchaseInTrialComesBackToTheMenuStillInTrial()
        {
            PU_Title title = Open(PU_STATE.TITLE, g => new PU_Title(g));
            // In trial, six Down presses land on the purchase entry.
            Press(Keys.Down, 6);
            Assert.Equal(PUTI_MENU.PURCHASE, Get<PUTI_MENU>(title, "m_selection"));
            Press(Keys.A);
            // The purchase runs for 40 frames and leaves trial mode on; the same title screen
            // stays, back in its selection state.
            Frames(40);

            Assert.True(Guide.IsTrialMode);
            Assert.Same(title, TheGame.m_screen);
            Assert.Equal(PUTI_STATE.SELECTION, Get<PUTI_STATE>(title, "m_menuState"));
        }

        [Fact]
        public void BoughtGameHasNoPurchaseEntry()
        {
            using (new Paid())
            {
                PU_Title title = Open(PU_STATE.TITLE, g => new PU_Title(g));
                // With the game bought, the same six presses land on CREDITS, the entry after the
                // purchase entry.
                Press(Keys.Down, 6);
                Assert.Equal(PUTI_MENU.CREDITS, Get<PUTI_MENU>(title, "m_selection"));
            }
        }
    }
}
