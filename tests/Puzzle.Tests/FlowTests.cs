/*
 * Checks the screen flow from end to end with the GameHarness helpers. Each test opens a screen,
 * sends key presses and runs frames until the game's PU_STATE is the one expected. It then reads
 * the save back from storage and private fields of the screen now shown. Tests written for the
 * full version run inside a using of Paid; the others run in trial. A level is ended by forcing
 * its grid into QUIT with a chosen result, not by playing it.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;
using LowLevel;
using Puzzle.Arcade;
using Puzzle.Castle;
using Puzzle.Challenges;
using Puzzle.Jeu;
using static Puzzle.Tests.GameHarness;

namespace Puzzle.Tests
{
    public class FlowTests
    {
        static CPUGAGrille Grille()
        {
            // The grid is fetched from the game screen by the field name m_grille, so renaming
            // that field breaks these tests.
            return Get<CPUGAGrille>(TheGame.m_screen, "m_grille");
        }

        /// <summary>Ends the running level as its grid would.</summary>
        static void EndGame(PU_RETOUR retour)
        {
            Grille().m_retour = retour;
            // QUIT with m_retour set lets the game screen end as after a real level, and that
            // result then drives PU_EndGame.
            Grille().m_state = PU_GAME_GRILLE_STATE.QUIT;
        }

        [Fact]
        public void LogoGoesToStart()
        {
            Open(PU_STATE.LOGO, g => new Logo.PU_Logo(g));
            RunUntil(PU_STATE.START, 400);
        }

        [Fact]
        public void StartPressedCreatesTheSaveAndOpensTheTitle()
        {
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            Press(Keys.B);
            RunUntil(PU_STATE.START);
            // The save folder is removed once START is reached, so the file checked below has to
            // be created by this start press.
            Directory.Delete(SaveFolder, true);

            Press(Keys.Space);
            RunUntil(PU_STATE.TITLE);

            // The save is named after the profile, and with nobody signed in that name is
            // Not_Signed_In.
            Assert.True(File.Exists(Path.Combine(SaveFolder, "Fendevia Series - 02 SWAP!", "Not_Signed_In.sav")));
        }

        [Fact]
        public void WonStoryLevelIsSavedAndUnlocksTheNext()
        {
            using (new Paid())
            {
                Open(PU_STATE.CASTLE, g => new PUCA_Menu(g, 1));
                // A fresh all-false array, so only the level won below can come out true.
                CLASS_SAVE.m_saveData.m_savCastle = new bool[5];
                Press(Keys.A);
                RunUntil(PU_STATE.STORY);
                Frames(120);
                Press(Keys.A);
                RunUntil(PU_STATE.GAME);

                EndGame(PU_RETOUR.WIN);
                RunUntil(PU_STATE.CASTLE);

                // A new StorageDevice reads the file back, showing that the win was written to
                // disk; entry 0 is level 1.
                Assert.True(CLASS_SAVE.DoLoadGame(new StorageDevice(), PlayerIndex.One).m_savCastle[0]);
                Assert.False(Get<bool[]>(TheGame.m_screen, "m_menuLocked")[1]);
                // Level 2 is unlocked and the reopened menu points at it.
                Assert.Equal(2, ((PUCA_Menu)TheGame.m_screen).m_niveau);
            }
        }

        [Fact]
        public void NewArcadeBestIsSaved()
        {
            using (new Paid())
            {
                Open(PU_STATE.ARCADE, g => new PUAR_Menu(g, 1));
                CLASS_SAVE.m_saveData.m_savHighscore = 100;
                Press(Keys.A);
                RunUntil(PU_STATE.GAME);

                Grille().m_score = 4321;
                Frames(1);
                // A LOSE still records the score, since the arcade branch of PU_EndGame saves any
                // beaten best whatever the result.
                EndGame(PU_RETOUR.LOSE);
                RunUntil(PU_STATE.ARCADE);

                Assert.Equal(4321, CLASS_SAVE.DoLoadGame(new StorageDevice(), PlayerIndex.One).m_savHighscore);
                // Level 11 - 10 reopens the menu on slot 1.
                Assert.Equal(1, ((PUAR_Menu)TheGame.m_screen).m_niveau);
            }
        }

        [Fact]
        public void WonChallengeIsSavedAndMarkedDone()
        {
            Open(PU_STATE.CHALLENGES, g => new PUCH_Menu(g, 2));
            CLASS_SAVE.m_saveData.m_savCastle[4] = true;
            CLASS_SAVE.m_saveData.m_savChallenges = new bool[CPUCHChallenges.m_challengesNb];
            // Reopened after the save is changed, so that the menu is built from the new castle
            // and challenge values.
            Open(PU_STATE.CHALLENGES, g => new PUCH_Menu(g, 2));
            Press(Keys.A);
            RunUntil(PU_STATE.GAME);
            Assert.Equal(2, CPUCHChallenges.m_challengeNum);

            EndGame(PU_RETOUR.WIN);
            RunUntil(PU_STATE.CHALLENGES);

            // PU_EndGame sets it back to -1 before saving the win.
            Assert.Equal(-1, CPUCHChallenges.m_challengeNum);
            Assert.True(CLASS_SAVE.DoLoadGame(new StorageDevice(), PlayerIndex.One).m_savChallenges[2]);
            Assert.True(Get<bool[]>(TheGame.m_screen, "m_menuDone")[2]);
        }

        [Fact]
        public void EveryScreenOpens()
        {
            using (new Paid())
            {
                Open(PU_STATE.LOGO, g => new Logo.PU_Logo(g));
                Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
                Open(PU_STATE.CASTLE, g => new PUCA_Menu(g, -1));
                Open(PU_STATE.ARCADE, g => new PUAR_Menu(g, -1));
                Open(PU_STATE.CHALLENGES, g => new PUCH_Menu(g, -1));
                Open(PU_STATE.CREDITS, g => new Credits.PU_Credits(g));
                Open(PU_STATE.HOWTO, g => new HowTo.PU_HowTo(g));
                Open(PU_STATE.HOWTODEMO, g => new HowToDemo.PU_HowToDemo(g));
                // Story screens 1 to 6, as PU_NextScreen builds them, level 6 being the ending.
                for (short i = 1; i <= 6; i++)
                {
                    Open(PU_STATE.STORY, g => new Story.PU_Story(g, i));
                }
                for (short i = 1; i <= 2; i++)
                {
                    Open(PU_STATE.CONGRATZ, g => new Congratz.PU_Congratz(g, i));
                }
                foreach (short niveau in new short[] { 1, 2, 3, 4, 5, 11, 12, 13 })
                {
                    Open(PU_STATE.GAME, g => new PU_Game(g, niveau, -1));
                }
                // Set before opening, as PU_NextScreen does before building a challenge game, and
                // reset after so later steps are not taken for a challenge.
                CPUCHChallenges.m_challengeNum = 0;
                Open(PU_STATE.GAME, g => new PU_Game(g, 11, 0));
                Frames(2);
                CPUCHChallenges.m_challengeNum = -1;
            }
            // In trial: the castle's demo lock
            Open(PU_STATE.CASTLE, g => new PUCA_Menu(g, -1));
            Frames(2);
        }
    }
}
