/*
 * Tests keyboard input on a menu and on the grid, the pause rule for a keyboard player, the save
 * written and read back through the storage device, and brick matching and clearing. PlayLevel is
 * the helper that the other test classes use to start a level: it sets the static challenge number
 * and the game's level before it opens the game screen, waits for the grid to play, and closes the
 * opening hint. The save test reads files under the temporary folder that GameHarness gives the
 * storage device.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;
using LowLevel;
using Puzzle.Challenges;
using Puzzle.Jeu;
using static Puzzle.Tests.GameHarness;

namespace Puzzle.Tests
{
    public class InputAndSaveTests
    {
        /// <summary>Opens a level and runs its count until the grid plays.</summary>
        internal static CPUGAGrille PlayLevel(short niveau, int challenge = -1)
        {
            // -1 means no challenge; the challenge test puts this value back when it ends.
            CPUCHChallenges.m_challengeNum = challenge;
            Set(TheGame, "m_niveau", niveau);
            PU_Game game = Open(PU_STATE.GAME, g => new PU_Game(g, niveau, challenge));
            CPUGAGrille grille = Get<CPUGAGrille>(game, "m_grille");
            // Waits up to 400 frames for the intro count to end.
            RunUntil(() => grille.m_state == PU_GAME_GRILLE_STATE.GAME, 400);
            if (CPUGAHints.m_hintsOn)
            {
                // A level can open a hint page at its start; one A closes it, so that the returned
                // grid is playing.
                Press(Keys.A);
            }
            return grille;
        }

        [Fact]
        public void FirstFramePressMovesHeldRepeatListAndGridCursor()
        {
            PUCH_Menu menu = Open(PU_STATE.CHALLENGES, g => new PUCH_Menu(g, 0));
            Press(Keys.Down);
            Assert.Equal(1, menu.m_selection);
            // Held: again every 15 frames
            Hold(Keys.Down, 16);
            Assert.Equal(3, menu.m_selection);

            CPUGAGrille grille = PlayLevel(11);
            Vector2 curseur = Get<Vector2>(grille, "m_curseurPos");
            Press(Keys.Right);
            // A single press moves the grid cursor by exactly one column.
            Assert.Equal(curseur.X + 1, Get<Vector2>(grille, "m_curseurPos").X);
        }

        [Fact]
        public void KeyboardPlayerIsNotAutoPaused()
        {
            PlayLevel(11);
            Frames(10);
            // After 10 frames the screen's pause flag is still off.
            Assert.False(Get<bool>(TheGame.m_screen, "m_pause"));
        }

        [Fact]
        public void SaveIsWrittenAndReadBackThroughTheStorageDevice()
        {
            // Opening the title screen makes sure a save is loaded before its data is edited.
            Open(PU_STATE.TITLE, g => new Title.PU_Title(g));
            CLASS_SAVE.m_saveData.m_savHighscore = 777;
            CLASS_SAVE.m_saveData.m_savChallenges[5] = true;
            CLASS_SAVE.Ark_SavSave();

            // A new StorageDevice reads the file written above from the harness's root folder.
            CLASS_SAVE.CLASS_SAVEDATA lu = CLASS_SAVE.DoLoadGame(new StorageDevice(), PlayerIndex.One);
            Assert.Equal(777, lu.m_savHighscore);
            Assert.True(lu.m_savChallenges[5]);
            // The loaded challenge array has one entry per challenge.
            Assert.Equal(CPUCHChallenges.m_challengesNb, lu.m_savChallenges.Length);

            // An unreadable save reads as none, and the next save writes over it
            File.WriteAllText(Path.Combine(SaveFolder, "Fendevia Series - 02 SWAP!", "Not_Signed_In.sav"), "<");
            // The file now holds "<" only.
            Assert.Null(CLASS_SAVE.DoLoadGame(new StorageDevice(), PlayerIndex.One));
            CLASS_SAVE.Ark_SavSave();
            // The save still in memory is written over the bad file, so 777 reads back.
            Assert.Equal(777, CLASS_SAVE.DoLoadGame(new StorageDevice(), PlayerIndex.One).m_savHighscore);
        }

        [Fact]
        public void BrickFlagsDriveMatchingAndClearing()
        {
            CPUGAGrille grille = PlayLevel(11);
            CPUGABrique[,] briques = Get<CPUGABrique[,]>(grille, "m_grille");
            // Only the active rows are filled; the row count is read once here.
            int lignes = Get<short>(grille, "m_lignesActivesNb");
            // No blue and no line of four anywhere, but four blue bricks on the bottom row
            for (int i = 0; i < lignes; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Worked: along a row the value changes by 2 mod 4, so cells alternate between
                    // two types (row 0: 1, 3, 1, 3...); down a column it changes by 1, so four
                    // cells in a column all differ.
                    briques[i, j].m_type = (PU_GAME_BRIQUE_TYPE)(1 + (i + 2 * j) % 4);
                }
            }
            for (int j = 2; j < 6; j++)
            {
                briques[lignes - 1, j].m_type = PU_GAME_BRIQUE_TYPE.N_BLEUE;
            }
            long score = grille.m_score;

            // After one frame the four blue bricks must be flagged for clearing, and their
            // neighbour in column 1 must not be.
            Frames(1);
            for (int j = 2; j < 6; j++)
            {
                Assert.NotEqual(0, briques[lignes - 1, j].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT);
            }
            Assert.Equal(0, briques[lignes - 1, 1].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT);

            RunUntil(() => grille.m_score > score, 200);
            // The four cleared bricks score exactly BRIQUE_04.
            Assert.Equal(score + (long)PU_GAME_GRILLE_SCORE.BRIQUE_04, grille.m_score);
            // The bricks above fell into the holes
            Assert.Equal((PU_GAME_BRIQUE_TYPE)(1 + (lignes - 2 + 4) % 4), briques[lignes - 1, 2].m_type);
        }
    }
}
