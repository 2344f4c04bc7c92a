using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

// MonoGame takes the first thread that uses it as its UI thread, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChipmunkChristmas.Tests
{
    /// <summary>
    /// Runs the real game a frame at a time, with SDL's virtual pad and SDL key events as the
    /// player's hands.
    /// </summary>
    sealed class GameDriver : IDisposable
    {
        public enum Button { A = 0, B = 1, X = 2, Y = 3, Back = 4, Start = 6, DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14 }
        public const int Enter = 13, Delete = 127, Space = 32;

        public readonly ChipmunkGame Game;
        readonly IntPtr Pad;
        readonly object Platform;
        readonly MethodInfo RunLoop;
        static readonly FieldInfo Elapsed = typeof(Game).GetField("_accumulatedElapsedTime", BindingFlags.NonPublic | BindingFlags.Instance);

        [DllImport("SDL2")] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport("SDL2")] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport("SDL2")] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport("SDL2")] static extern int SDL_PushEvent(byte[] sdlEvent);

        static GameDriver()
        {
            // The high score table lives under a temporary folder, never the user's own.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("chipmunk-tests").FullName);
            // A second game in one process needs these to stay loaded.
            NativeLibrary.Load("libEGL.so.1");
            NativeLibrary.Load("libGL.so.1");
            // Bind the SDL calls to the very library MonoGame loaded, or the pad lands in another SDL.
            NativeLibrary.SetDllImportResolver(typeof(GameDriver).Assembly, (name, assembly, path) =>
                (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null));
        }

        public GameDriver()
        {
            ChipmunkGame.QuitGame = false;
            Title.DifficultySetting = "Medium";
            Guide.SimulateTrialMode = true;
            ClearHighScores();

            Game = new ChipmunkGame();
            Game.IsFixedTimeStep = false;
            Pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            Platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            RunLoop = Platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            Step();
        }

        public GamePlay Play
        {
            get { return Game.GamePlayScreen; }
        }

        public static void ClearHighScores()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.FileExists(ChipmunkGame.HighScoresFilename))
                    storage.DeleteFile(ChipmunkGame.HighScoresFilename);
            }
        }

        /// <summary>
        /// From the controller-detect screen through the title's Start Game into play.
        /// </summary>
        public void StartPlaying()
        {
            Press(Button.Start);
            Press(Button.A);
            Step();
        }

        /// <summary>
        /// Runs frames of a tenth of a second until the condition holds.
        /// </summary>
        public void StepUntil(Func<bool> condition, double seconds = 0.1)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < 5000, "the game never got there");
                Step(1, seconds);
            }
        }

        public enum Round { Miss, Hit, HitBoth, Wrong }

        /// <summary>
        /// Waits for the next chipmunk (or pair) to come up, answers it, and lets the round run
        /// out.
        /// </summary>
        public void PlayRound(Round round)
        {
            StepUntil(() => Play.StartedRound || Play.CurrentState != GamePlay.GameState.Playing);
            if (round == Round.Hit || round == Round.HitBoth)
                Press(Enum.Parse<Button>(Play.KeyAssignment));
            if (round == Round.HitBoth)
                Press(Enum.Parse<Button>(Play.KeyAssignment2));
            if (round == Round.Wrong)
                Press(Array.Find(new[] { Button.A, Button.B, Button.X, Button.Y },
                    button => button.ToString() != Play.KeyAssignment && button.ToString() != Play.KeyAssignment2));
            StepUntil(() => !Play.StartedRound || Play.CurrentState != GamePlay.GameState.Playing);
        }

        public Level Level
        {
            get { return ((System.Collections.Generic.List<Level>)Private(Play, "Levels"))[0]; }
        }

        /// <summary>
        /// True when anything but the given background colour was drawn inside the area.
        /// </summary>
        public bool Drawn(Rectangle area, Color background)
        {
            Color[] pixels = new Color[area.Width * area.Height];
            Game.GraphicsDevice.GetBackBufferData(area, pixels, 0, pixels.Length);
            return Array.Exists(pixels, pixel => pixel != background);
        }

        /// <summary>
        /// Runs frames, each one the given game time long (MonoGame caps a frame at half a second).
        /// </summary>
        public void Step(int frames = 1, double seconds = 0.02)
        {
            for (int i = 0; i < frames; i++)
            {
                RunLoop.Invoke(Platform, null);
                Elapsed.SetValue(Game, TimeSpan.FromSeconds(seconds));
                Game.RunOneFrame();
            }
        }

        public void Hold(Button button, bool down)
        {
            SDL_JoystickSetVirtualButton(Pad, (int)button, (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// Holds the button for one frame and lets it go on the next.
        /// </summary>
        public void Press(Button button)
        {
            Hold(button, true);
            Step();
            Hold(button, false);
            Step();
        }

        /// <summary>
        /// Presses a key by its SDL keycode, down in one frame and up in the next.
        /// </summary>
        public void Key(int sym)
        {
            foreach (uint type in new uint[] { 0x300, 0x301 })
            {
                byte[] sdlEvent = new byte[56];
                BitConverter.GetBytes(type).CopyTo(sdlEvent, 0);
                sdlEvent[12] = (byte)(type == 0x300 ? 1 : 0);
                BitConverter.GetBytes(sym).CopyTo(sdlEvent, 20);
                SDL_PushEvent(sdlEvent);
                Step();
            }
        }

        /// <summary>
        /// Reads a private field of a screen, e.g. the title's TitleState.
        /// </summary>
        public static object Private(object screen, string name)
        {
            return screen.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
