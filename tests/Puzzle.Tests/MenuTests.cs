/*
 * Tests the castle, arcade and challenge menus: which entries are locked by the save and by trial
 * mode, where each menu starts, how the challenge list scrolls and wraps, and the wait before the
 * story and congratulations screens take A. A test opens a menu once so that a save is loaded,
 * edits the save data, then opens the menu again so that the new screen is built from the edited
 * save. Entries that are refused are checked by the same screen still showing 40 frames after A.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;
using LowLevel;
using Puzzle.Arcade;
using Puzzle.Castle;
using Puzzle.Challenges;
using static Puzzle.Tests.GameHarness;

namespace Puzzle.Tests
{
    public class MenuTests
    {
        [Fact]
        public void CastleLocksFollowTheSaveAndTrialLocksEverything()
        {
            PUCA_Menu menu;
            using (new Paid())
            {
                // This first Open only makes sure a save is loaded before it is edited.
                menu = Open(PU_STATE.CASTLE, g => new PUCA_Menu(g, 1));
                CLASS_SAVE.m_saveData.m_savCastle = new bool[] { true, false, false, false, false };
                menu = Open(PU_STATE.CASTLE, g => new PUCA_Menu(g, -1));
                // With -1 and only the first castle entry set, the menu starts on 2, and Right
                // stays there.
                Assert.Equal(2, menu.m_niveau);
                Press(Keys.Right);
                Assert.Equal(2, menu.m_niveau);
                Press(Keys.Left);
                Assert.Equal(1, menu.m_niveau);
            }

            // In trial, Right stays on 1 and A does not leave the menu.
            menu = Open(PU_STATE.CASTLE, g => new PUCA_Menu(g, 1));
            Press(Keys.Right);
            Press(Keys.A);
            Frames(40);
            Assert.Equal(1, menu.m_niveau);
            Assert.Same(menu, TheGame.m_screen);
        }

        [Fact]
        public void ArcadeInTrialStartsSlotTwoOnlyAndShowsTheBestScore()
        {
            PUAR_Menu menu = Open(PU_STATE.ARCADE, g => new PUAR_Menu(g, 1));
            CLASS_SAVE.m_saveData.m_savHighscore = 1234567;
            menu = Open(PU_STATE.ARCADE, g => new PUAR_Menu(g, -1));
            // The high score is shown with groups of three digits split by spaces.
            Assert.Equal("1 234 567", Get<CLASS_FNT>(menu, "m_fntHighScore").m_fntText.Trim());
            // With -1, the menu starts on slot 2.
            Assert.Equal(2, menu.m_niveau);

            // In trial, slot 3 is refused: A leaves the same screen showing.
            Press(Keys.Right);
            Press(Keys.A);
            Frames(40);
            Assert.Same(menu, TheGame.m_screen);

            Press(Keys.Left);
            Press(Keys.A);
            RunUntil(PU_STATE.HOWTODEMO, 60);

            // Slot 0 goes to the how-to screen instead of the demo.
            Open(PU_STATE.ARCADE, g => new PUAR_Menu(g, 0));
            Press(Keys.A);
            RunUntil(PU_STATE.HOWTO, 60);
        }

        [Fact]
        public void ChallengeListScrollsAndWrapsAndIsLockedUntilTheCastleIsWon()
        {
            PUCH_Menu menu = Open(PU_STATE.CHALLENGES, g => new PUCH_Menu(g, 0));
            // Marking the last castle entry not won locks the challenges; the menu is opened again
            // so that it reads the change.
            CLASS_SAVE.m_saveData.m_savCastle[4] = false;
            menu = Open(PU_STATE.CHALLENGES, g => new PUCH_Menu(g, 0));

            Press(Keys.Up);
            Assert.Equal(15, menu.m_selection);
            // Worked: Up from 0 wraps to 15, and the list scrolls 66 per entry beyond entry 6: (15
            // - 6) × 66 = 594.
            Assert.Equal((15 - 6) * 66f, Get<float>(menu, "m_yRef"));
            Press(Keys.Down);
            Assert.Equal(0, menu.m_selection);
            Assert.Equal(0f, Get<float>(menu, "m_yRef"));
            Press(Keys.Down, 7);
            // Down from 15 wraps to 0; seven more presses reach 7, one past 6, so the list scrolls
            // by 66.
            Assert.Equal(66f, Get<float>(menu, "m_yRef"));

            Press(Keys.A);
            Frames(40);
            // The challenge is locked, so the menu stays.
            Assert.Same(menu, TheGame.m_screen);
        }

        /// <summary>A is refused until the picture's 120-frame wait is over, then goes on.</summary>
        static void TakesAOnlyAfterTheWait(PU_STATE shown, PU_STATE next)
        {
            // The press and 40 frames fall within the wait, so the screen is unchanged.
            Press(Keys.A);
            Frames(40);
            Assert.Equal(shown, TheGame.m_state);
            // The 80 more frames take the total past 120, and A is then taken.
            Frames(80);
            Press(Keys.A);
            RunUntil(next, 60);
        }

        [Fact]
        public void StoryAndCongratulationsTakeAOnlyAfterTheirWait()
        {
            using (new Paid())
            {
                // The story goes on to the game screen, so the game's level is set to match the
                // story's level first.
                Set(TheGame, "m_niveau", (short)1);
                Open(PU_STATE.STORY, g => new Story.PU_Story(g, 1));
                TakesAOnlyAfterTheWait(PU_STATE.STORY, PU_STATE.GAME);

                Open(PU_STATE.CONGRATZ, g => new Congratz.PU_Congratz(g, 1));
                TakesAOnlyAfterTheWait(PU_STATE.CONGRATZ, PU_STATE.TITLE);
            }
        }
    }
}
