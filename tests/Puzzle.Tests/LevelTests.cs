/*
 * Tests a level's rules on layouts built by each test: clearing and rising rows, cursor limits,
 * swaps, line scores, chains, bonus and power bricks, speed steps, the cat and progress marker,
 * pause, and win or loss. Play starts a level through PlayLevel, then Layout fills every row with
 * a pattern in which nothing matches, and Row, Cross and Chain place the bricks under test. Settle
 * runs frames until the grid's processing ends and returns the score gained, so a test can compare
 * one move's points with the score constants. The challenge test edits the static challenge list
 * and puts it back before it asserts.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using LowLevel;
using Puzzle.Challenges;
using Puzzle.Jeu;
using static Puzzle.Tests.GameHarness;

namespace Puzzle.Tests
{
    /// <summary>A level's rules, on a grid laid out by the test.</summary>
    public class LevelTests
    {
        /// <summary>
        /// The grid under test, its brick array read by reflection, and its active row count as
        /// taken at the last Layout.
        /// </summary>
        CPUGAGrille m_grille;
        CPUGABrique[,] m_briques;
        int m_lignes;

        /// <summary>
        /// A test can call this again to start over on a fresh grid and layout.
        /// </summary>
        void Play(short niveau, int challenge = -1)
        {
            m_grille = InputAndSaveTests.PlayLevel(niveau, challenge);
            Layout();
        }

        void Layout()
        {
            // Called again after each new grid, since the array and row count belong to that grid.
            m_briques = Get<CPUGABrique[,]>(m_grille, "m_grille");
            m_lignes = Get<short>(m_grille, "m_lignesActivesNb");
            // Yellow to violet in cycles of three: no line of four, no blue, no yellow;
            // the row waiting below the active ones too, so no line comes up with it
            for (int i = 0; i < Get<short>(m_grille, "m_lignesNb"); i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Worked: row 0 reads 2, 3, 4, 2, 3...; each cell differs from its neighbours
                    // in the row and in the column, so no line can form.
                    m_briques[i, j].m_type = (PU_GAME_BRIQUE_TYPE)(2 + (i + j) % 3);
                }
            }
        }

        /// <summary>Bricks of one type on the given row (counted from the bottom) and columns.</summary>
        void Row(int fromBottom, int first, int last, PU_GAME_BRIQUE_TYPE type)
        {
            for (int j = first; j <= last; j++)
            {
                // Row 0 from the bottom is the last active row, m_lignes - 1; first and last are
                // both included.
                m_briques[m_lignes - 1 - fromBottom, j].m_type = type;
            }
        }

        /// <summary>A cross of two lines of four: one fill of 7 bricks.</summary>
        void Cross()
        {
            // The bottom row's columns 0 to 3 and column 3's three cells above share the corner at
            // column 3, so 4 + 3 = 7 bricks.
            Row(0, 0, 3, PU_GAME_BRIQUE_TYPE.N_BLEUE);
            for (int i = 1; i <= 3; i++)
            {
                Row(i, 3, 3, PU_GAME_BRIQUE_TYPE.N_BLEUE);
            }
        }

        /// <summary>The blue line goes, the yellow three fall beside the yellow brick: a second line.</summary>
        void Chain()
        {
            // When the blue cells 0 to 3 clear, the yellow cells above columns 1 to 3 fall to the
            // bottom beside column 4's yellow, making columns 1 to 4 yellow.
            Row(0, 0, 3, PU_GAME_BRIQUE_TYPE.N_BLEUE);
            Row(0, 4, 4, PU_GAME_BRIQUE_TYPE.N_JAUNE);
            Row(1, 1, 3, PU_GAME_BRIQUE_TYPE.N_JAUNE);
        }

        long Settle()
        {
            long score = m_grille.m_score;
            // One frame first, so that the grid starts processing before the wait checks for NONE.
            Frames(1);
            // Up to 300 frames until the grid is back to idle.
            RunUntil(() => Get<PU_GAME_GRILLE_STATE_GAME>(m_grille, "m_stateGame") == PU_GAME_GRILLE_STATE_GAME.NONE, 300);
            // One more frame before the score is read.
            Frames(1);
            return m_grille.m_score - score;
        }

        [Fact]
        public void TopRowThatEmptiesMovesTheRowsUpAndKeepsTheBricks()
        {
            Play(11);
            for (int j = 0; j < 9; j++)
            {
                // Clears the flags and type of every brick in the top row.
                m_briques[0, j].m_stateFlg = 0;
                m_briques[0, j].m_type = PU_GAME_BRIQUE_TYPE.AUCUNE;
            }
            PU_GAME_BRIQUE_TYPE bas = m_briques[m_lignes - 1, 4].m_type;
            float yRef = m_grille.m_yRef;

            Frames(1);

            // One frame later there is one active row less, and the bottom brick has moved up one
            // index while keeping its type and its ACTIVE flag.
            Assert.Equal(m_lignes - 1, Get<short>(m_grille, "m_lignesActivesNb"));
            Assert.Equal(bas, m_briques[m_lignes - 2, 4].m_type);
            Assert.NotEqual(0, m_briques[m_lignes - 2, 4].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_ACTIVE);
            Assert.True(m_grille.m_yRef > yRef);
            // Removing the row adds no points.
            Assert.Equal(0, m_grille.m_score);
        }

        [Fact]
        public void IntroCountThenTheGridRisesAtItsSpeedAndFastWithAHeld()
        {
            // Opened directly, not through PlayLevel, so the intro count is not skipped.
            PU_Game game = Open(PU_STATE.GAME, g => new PU_Game(g, 11, -1));
            m_grille = Get<CPUGAGrille>(game, "m_grille");
            float yRef = m_grille.m_yRef;
            // After 100 frames the intro is still running and the grid has not moved.
            Frames(100);
            Assert.Equal(PU_GAME_GRILLE_STATE.INTRO, m_grille.m_state);
            Assert.Equal(yRef, m_grille.m_yRef);
            RunUntil(() => m_grille.m_state == PU_GAME_GRILLE_STATE.GAME, 200);
            Layout();
            // The layout and one settle remove any line the level started with, before the rise is
            // measured.
            Settle();

            float vitesse = Get<float>(m_grille, "m_vitesse");
            yRef = m_grille.m_yRef;
            Frames(10);
            // The grid rises m_vitesse per frame, compared to 3 decimal places.
            Assert.Equal(yRef - 10 * vitesse, m_grille.m_yRef, 3);
            yRef = m_grille.m_yRef;
            Hold(Keys.A, 10);
            // With A held it rises 3 per frame: 30 over 10 frames.
            Assert.Equal(yRef - 10 * 3, m_grille.m_yRef, 3);
        }

        [Fact]
        public void CursorStaysInsideTheActiveRows()
        {
            Play(11);
            Press(Keys.Up);
            Press(Keys.Left);
            // The cursor is a Vector2 of (column, row); presses past an edge leave it at the edge.
            Assert.Equal(Vector2.Zero, Get<Vector2>(m_grille, "m_curseurPos"));
            Press(Keys.Down, m_lignes + 2);
            // More presses than there are rows and columns stop at column 8 of the last active
            // row.
            Press(Keys.Right, 12);
            Assert.Equal(new Vector2(8, m_lignes - 1), Get<Vector2>(m_grille, "m_curseurPos"));
        }

        [Fact]
        public void SwapMovesTwoBricks()
        {
            Play(11);
            Set(m_grille, "m_curseurPos", new Vector2(3, m_lignes - 1));
            PU_GAME_BRIQUE_TYPE gauche = m_briques[m_lignes - 1, 3].m_type, droite = m_briques[m_lignes - 1, 4].m_type;
            // F swaps the bricks at the cursor's column and the next; the cursor then moves to the
            // right one.
            Press(Keys.F);
            Settle();
            Assert.Equal(droite, m_briques[m_lignes - 1, 3].m_type);
            Assert.Equal(gauche, m_briques[m_lignes - 1, 4].m_type);
            Assert.Equal(new Vector2(4, m_lignes - 1), Get<Vector2>(m_grille, "m_curseurPos"));

            // Sent along the other axis mid-slide, a brick still reaches its cell
            CPUGABrique brique = new CPUGABrique();
            // A free-standing brick, stepped by hand outside any grid.
            brique.CPUGABrique_CreateBrique(2, 3, PU_GAME_BRIQUE_TYPE.N_BLEUE);
            brique.CPUGABrique_MoveTo(4, 2, 0.2f);
            brique.CPUGABrique_Process();
            // After one step, the second MoveTo changes only the other coordinate; within 20 steps
            // the MOVING_GRILLE flag must clear.
            brique.CPUGABrique_MoveTo(4, 3, 0.2f);
            for (int i = 0; i < 20; i++)
            {
                brique.CPUGABrique_Process();
            }
            Assert.Equal(0, brique.m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_MOVING_GRILLE);
        }

        [Fact]
        public void LineOfFourScoresItsSizeFloodFillsTouchingLinesAndCollectsBonuses()
        {
            Play(11);
            Cross();
            // The two touching lines count as one fill of 7, not as two lines of 4.
            Assert.Equal((long)PU_GAME_GRILLE_SCORE.BRIQUE_07, Settle());

            // A line of four touching a silver bonus brick
            Play(11);
            Row(0, 2, 5, PU_GAME_BRIQUE_TYPE.N_BLEUE);
            Row(0, 6, 6, PU_GAME_BRIQUE_TYPE.B_SILVER);
            // The silver brick next to the line adds its bonus to BRIQUE_04 and leaves its cell.
            Assert.Equal((long)(PU_GAME_GRILLE_SCORE.BRIQUE_04 + (int)PU_GAME_GRILLE_SCORE.BONUS_SILVER), Settle());
            Assert.NotEqual(PU_GAME_BRIQUE_TYPE.B_SILVER, m_briques[m_lignes - 1, 6].m_type);
        }

        [Fact]
        public void SimultaneousLinesScoreDouble()
        {
            Play(11);
            Row(0, 0, 3, PU_GAME_BRIQUE_TYPE.N_BLEUE);
            Row(0, 5, 8, PU_GAME_BRIQUE_TYPE.N_JAUNE);
            // Worked: the two lines, at columns 0 to 3 and 5 to 8 with column 4 left between them,
            // score 2 × BRIQUE_04, and clearing them together doubles that, giving 4 × BRIQUE_04.
            Assert.Equal(4 * (long)PU_GAME_GRILLE_SCORE.BRIQUE_04, Settle());
        }

        [Fact]
        public void SecondStepOfAChainAddsAHundredAndDoubles()
        {
            Play(11);
            Chain();
            // Worked as the test writes it: the points of the two lines, 10 + 10, plus 100 for the
            // chain's second step, doubled: 240.
            Assert.Equal((10 + 10 + 100) * 2, Settle());
        }

        [Fact]
        public void LightningClearsItsSquareAndTimeStopStopsTheRise()
        {
            Play(11);
            Row(0, 0, 3, PU_GAME_BRIQUE_TYPE.P_ECLAIR);
            Frames(1);
            // Two rows up and two columns right of the last lightning: in its square
            Assert.NotEqual(0, m_briques[m_lignes - 3, 5].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT);
            Assert.Equal(0, m_briques[m_lignes - 3, 6].m_stateFlg & CPUGABrique.PU_GAME_BRIQUE_FLAG_TRAITEMENT);
            Settle();

            Play(11);
            Row(0, 2, 5, PU_GAME_BRIQUE_TYPE.P_TIMER);
            Settle();
            // Four timer bricks start the time-stop timer, and the grid's height holds for 20
            // frames.
            Assert.True(Get<int>(m_grille, "m_timeStopTimer") > 0);
            float yRef = m_grille.m_yRef;
            Frames(20);
            Assert.Equal(yRef, m_grille.m_yRef);
        }

        [Fact]
        public void EmptyGridGivesTheClearBonus()
        {
            Play(11);
            for (int i = 0; i < m_lignes; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Deletes every active brick.
                    m_briques[i, j].CPUGABrique_Delete();
                }
            }
            Frames(1);
            // The score was 0, so it must now equal CLEAR exactly.
            Assert.Equal((long)PU_GAME_GRILLE_SCORE.CLEAR, m_grille.m_score);
        }

        [Fact]
        public void SpeedStepSpeedsUpAndAnnouncesItsNewItem()
        {
            using (new Paid())
            {
                Play(1);
                float vitesse = Get<float>(m_grille, "m_vitesse");
                // The score is set to the first step's threshold, so the next frame moves to step
                // 1.
                m_grille.m_score = m_grille.m_paliers.m_palier.palScoreNextPalier;
                Frames(1);
                Assert.Equal(1, m_grille.m_paliers.m_palierCur);
                // Step 1 adds 0.02 to the rise speed, compared to 4 decimal places.
                Assert.Equal(vitesse + 0.02f, Get<float>(m_grille, "m_vitesse"), 4);
                Assert.Contains(CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_SPEED_UP].m_genBoul, b => !b.Ark_BoulIsFree());

                // This step's new item, the silver brick, is announced when it first comes up
                Press(Keys.A);
                for (int type = 0; type <= (int)PU_GAME_BRIQUE_TYPE.NORMAL_MAX; type++)
                {
                    // With every normal type set to 0 percent for step 1 and the steps
                    // reinitialised, the rows that come up hold only other bricks.
                    m_grille.m_paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, (PU_GAME_BRIQUE_TYPE)type, 0);
                }
                m_grille.m_paliers.CPUGAPaliers_Init();
                // Holding A raises rows fast so that new ones come up; the new-item announcement
                // must appear within 300 more frames.
                Hold(Keys.A, 50);
                RunUntil(() => System.Array.Exists(CLASS_PARTICULE.m_partGenerator[(int)PU_GENERATOR.COMMENT_NEW_ITEM].m_genBoul, b => !b.Ark_BoulIsFree()), 300);
            }
        }

        [Fact]
        public void CatMoodFollowsTheDangerLineAndTheMarkerFollowsProgress()
        {
            Play(11);
            PU_Game game = (PU_Game)TheGame.m_screen;
            CPUGAChat chat = Get<CPUGAChat>(game, "m_chat");
            CLASS_SPR marqueur = Get<CLASS_SPR>(Get<CPUGAChemin>(game, "m_chemin"), "m_sprCheminMarqueur");
            Settle();
            // The settle and 100 frames leave the marker's height steady before it is read.
            Frames(100);
            float y = marqueur.m_sprY;

            // Moves the grid's reference to 200, high enough for the cat to turn WORRIED and the
            // danger line to show state 2.
            m_grille.m_yRef = 200;
            // A line that the rising rows happened to make may show HAPPY first, for 60 frames
            RunUntil(() => Get<PU_GAME_CHAT_STATE>(chat, "m_state") == PU_GAME_CHAT_STATE.WORRIED, 120);
            Assert.Equal(2, m_grille.m_pointillesState);

            // Half of the step's score must move the marker up the screen, to a smaller y.
            m_grille.m_score = m_grille.m_paliers.m_palier.palScoreNextPalier / 2;
            Frames(1);
            Assert.True(marqueur.m_sprY < y);
        }

        [Fact]
        public void ReachingTheTopLosesTheLevel()
        {
            Play(11);
            // At 61, two frames with A held push the rows past the top.
            m_grille.m_yRef = 61;
            Hold(Keys.A, 2);
            Assert.Equal(PU_GAME_GRILLE_STATE.LOSE, m_grille.m_state);
            // After a loss the game goes back to the arcade menu within 500 frames.
            RunUntil(PU_STATE.ARCADE, 500);
        }

        [Fact]
        public void StoryLevelIsWonAfterItsLastSpeedStep()
        {
            using (new Paid())
            {
                Play(1);
                // Sets the last speed step and its threshold score, so the next frame passes it
                // and wins.
                m_grille.m_paliers.m_palierCur = m_grille.m_paliers.m_paliersNb - 1;
                m_grille.m_score = m_grille.m_paliers.m_palier.palScoreNextPalier;
                Frames(1);
                Assert.Equal(PU_GAME_GRILLE_STATE.WIN, m_grille.m_state);
                // The grid goes from WIN to QUIT, returning WIN.
                RunUntil(() => m_grille.m_state == PU_GAME_GRILLE_STATE.QUIT, 400);
                Assert.Equal(PU_RETOUR.WIN, m_grille.m_retour);
            }
        }

        [Fact]
        public void StartPausesAndBackWhilePausedLeaves()
        {
            Play(11);
            PU_Game game = (PU_Game)TheGame.m_screen;
            // Space pauses the game.
            Press(Keys.Space);
            Assert.True(Get<bool>(game, "m_pause"));
            Microsoft.Xna.Framework.Audio.AudioCategory musique = Get<Microsoft.Xna.Framework.Audio.AudioEngine>(CLASS_SOUND.m_sound, "m_audioEngine").GetCategory("Music");
            // Pausing sets the Music category's volume to 0.5, read from the audio engine's
            // private fields.
            Assert.Equal(0.5f, Get<float[]>(musique, "_volume")[0]);
            float yRef = m_grille.m_yRef;
            // The grid does not move while paused.
            Frames(20);
            Assert.Equal(yRef, m_grille.m_yRef);
            // Escape while paused leaves the level for the arcade menu.
            Press(Keys.Escape);
            RunUntil(PU_STATE.ARCADE, 60);
        }

        [Theory]
        [InlineData(0, 0, true)]    // blast 7 blocks at once
        [InlineData(2, 1, true)]    // 3 bonuses at once
        [InlineData(1, 2, true)]    // a chain of the length asked (set to 1 below)
        [InlineData(3, 3, true)]    // 10000 points
        [InlineData(15, 3, true)]   // beat the developers
        [InlineData(9, 4, true)]    // clear bonus
        [InlineData(4, 5, true)]    // die with 0 points
        [InlineData(4, 0, false)]   // ... any point loses
        [InlineData(14, 6, false)]  // a chapter with one chain: a chain that ends short of the step loses
        public void ChallengeGoalEndsTheGame(int challenge, int setup, bool won)
        {
            // Kept so that the list entry can be put back once the game ends.
            CPUCHChallenge demande = CPUCHChallenges.m_challenges[challenge];
            if (setup == 2)
            {
                // The entry is replaced by one with the same type and start level and a parameter
                // of 1, so that Chain's single chain meets the goal.
                CPUCHChallenges.m_challenges[challenge] = new CPUCHChallenge(demande.m_type, demande.m_niveauStart, 1);
            }
            using (new Paid())
            {
                // Paid covers only the level's start; trial mode is back on during the setup and
                // the run.
                Play(demande.m_niveauStart, challenge);
            }
            switch (setup)
            {
                case 0:
                    Cross();
                    break;
                case 1:
                    Row(0, 1, 4, PU_GAME_BRIQUE_TYPE.N_BLEUE);
                    // Gold at column 0, diamond at column 5 and treasure above column 2 all touch
                    // the blue line at columns 1 to 4, giving three bonuses at once.
                    Row(0, 0, 0, PU_GAME_BRIQUE_TYPE.B_GOLD);
                    Row(0, 5, 5, PU_GAME_BRIQUE_TYPE.B_DIAMOND);
                    Row(1, 2, 2, PU_GAME_BRIQUE_TYPE.B_TREASURE);
                    break;
                case 2:
                    Chain();
                    break;
                case 3:
                    // The score is set straight to the challenge's parameter.
                    m_grille.m_score = CPUCHChallenges.m_challenges[challenge].m_param;
                    break;
                case 4:
                    for (int i = 0; i < m_lignes; i++)
                    {
                        for (int j = 0; j < 9; j++)
                        {
                            m_briques[i, j].CPUGABrique_Delete();
                        }
                    }
                    break;
                case 5:
                    // The grid sits near the top and rises 2 per frame, so it loses without any
                    // input.
                    m_grille.m_yRef = 61;
                    Set(m_grille, "m_vitesse", 2f);
                    break;
                case 6:
                    Row(0, 0, 3, PU_GAME_BRIQUE_TYPE.N_BLEUE);
                    break;
            }
            // Up to 300 frames until the level is won or lost.
            RunUntil(() => m_grille.m_state == PU_GAME_GRILLE_STATE.WIN || m_grille.m_state == PU_GAME_GRILLE_STATE.LOSE, 300);
            // Put back before the assertion, so that a failed check still leaves the shared list
            // and challenge number as the other tests expect.
            CPUCHChallenges.m_challenges[challenge] = demande;
            CPUCHChallenges.m_challengeNum = -1;
            Assert.Equal(won ? PU_GAME_GRILLE_STATE.WIN : PU_GAME_GRILLE_STATE.LOSE, m_grille.m_state);
        }
    }
}
