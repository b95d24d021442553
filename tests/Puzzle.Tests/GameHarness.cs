using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using LowLevel;

// MonoGame and the game keep static state: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Puzzle.Tests
{
    /// <summary>
    /// One real GamePuzzle for the whole run (the bricks keep their textures in statics), driven
    /// frame by frame. Keys go into MonoGame's keyboard state, as the window's key events would
    /// put them, so input passes through CLASS_GAMEPAD as in play.
    /// </summary>
    static class GameHarness
    {
        static GamePuzzle s_game;
        static List<Keys> s_keys;
        public static string SaveFolder;

        public static GamePuzzle TheGame
        {
            get
            {
                if (s_game == null)
                {
                    SaveFolder = Path.Combine(Path.GetTempPath(), "PuzzleTests-" + Guid.NewGuid());
                    StorageDevice.m_rootPath = SaveFolder;
                    s_game = new GamePuzzle { IsFixedTimeStep = false, InactiveSleepTime = TimeSpan.Zero };
                    s_game.RunOneFrame();
                    s_keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                }
                return s_game;
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                TheGame.RunOneFrame();
            }
        }

        /// <summary>Key down for one frame, then up for one frame.</summary>
        public static void Press(Keys key, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Hold(key, 1);
                Frames(1);
            }
        }

        public static void Hold(Keys key, int frames)
        {
            s_keys.Add(key);
            Frames(frames);
            s_keys.Remove(key);
        }

        /// <summary>Runs frames until the game shows the given screen.</summary>
        public static void RunUntil(PU_STATE state, int max = 1500)
        {
            RunUntil(() => TheGame.m_state == state, max);
        }

        public static void RunUntil(Func<bool> done, int max = 1500)
        {
            for (int i = 0; i < max && !done(); i++)
            {
                TheGame.RunOneFrame();
            }
            Xunit.Assert.True(done(), "not reached; screen is " + TheGame.m_state);
        }

        /// <summary>
        /// Opens a screen through GamePuzzle as its flow would, the player chosen and the save
        /// loaded first by the start screen.
        /// </summary>
        public static T Open<T>(PU_STATE state, Func<GamePuzzle, T> screen) where T : CLASS_GAMECOMPONENT
        {
            if (!CLASS_SAVE.m_initOk || CLASS_SAVE.m_saveData == null)
            {
                TheGame.PU_NewScreen(PU_STATE.START, new Start.PU_Start(TheGame));
                Press(Keys.Space);
                RunUntil(PU_STATE.TITLE);
            }
            CLASS_PARTICULE.Ark_PartStopAll();
            Jeu.CPUGAHints.m_hintsOn = false;
            TheGame.PU_NewScreen(state, screen(TheGame));
            Frames(1);
            return (T)TheGame.m_screen;
        }

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).SetValue(o, value);
        }
    }
}

namespace Puzzle.Tests
{
    /// <summary>The game bought, for a test's own run: trial again once disposed.</summary>
    sealed class Paid : IDisposable
    {
        public Paid()
        {
            Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = false;
        }

        public void Dispose()
        {
            Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = true;
        }
    }
}
