/*
 * Runs the title screen as a small state machine. Update reads the keyboard and the player-one
 * gamepad, then runs the one handler that TitleState selects. It then saves those readings as the
 * previous frame's input, so the next frame can tell a fresh press from a held one. Last, it
 * starts or pauses the looping title song. Draw switches on the same TitleState to paint the
 * matching background or overlay. The home, difficulty and options menus each keep an integer
 * cursor, move it on D-pad or thumbstick edges, and show the selection by changing the Y of sprite
 * source rectangles; they end by raising ScreenEvent or by writing DifficultySetting and the music
 * and sound flags.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ChipmunkChristmas
{
    class Title : ScreenType
    {
        //Variables
        public static string DifficultySetting = "Medium";

        //KeyBoard
        KeyboardState KeyboardState;
        /// <summary>
        /// Copied from KeyboardState at the end of every Update, after the state handler has run,
        /// so IsNewKeyPress compares this frame against the last one.
        /// </summary>
        KeyboardState PrevKeyboardState;
        //Gamepad
        GamePadState GamePadState;
        /// <summary>
        /// Same role for the gamepad. Every "Pressed now and Released before" test below uses it,
        /// so a held button acts only once.
        /// </summary>
        GamePadState PrevGamePadState;

        //Fonts
        SpriteFont HighScoreFont, ScoreinTrialFont;
        //Screen
        Texture2D TitleBackground, ChipMunkHand, TrialTxt;
        /// <summary>
        /// Button sprite sheets. The matching View rectangles below pick which frame of each sheet
        /// is drawn.
        /// </summary>
        Texture2D OptionButton, DifficultyButton, HighScoreButton, StartButton, ExitGameButton, BuyFullGameButton;
        Texture2D EasyButton, MedButton, HardButton;
        Texture2D MusicOnOff, MusicVolume, SoundFXOnOff, SoundFXVolume, ButtonOverlay;
        /// <summary>
        /// Full-screen images drawn at the origin in place of the title background, one per
        /// sub-state.
        /// </summary>
        Texture2D DiffOverlay, OptionOverlay, HighScoresOverlay, BuyGameOverlay, ExitGameOverlay;
        //Music
        Song TitleMusic;
        SoundEffect MenuEffect;
        /// <summary>
        /// One reusable instance of the menu click. Each cursor move sets its Volume to
        /// SoundEffectVolume and plays it, and only does so when SoundEffectsOn is true.
        /// </summary>
        SoundEffectInstance Menu;

        //States
        private enum TitleOptions { TitleHome, Difficulty, Options, HighScores, BuyFullGame, ExitGame };
        /// <summary>
        /// Picks which Update and Draw handler runs. Every sub-state returns to TitleHome, except
        /// that UpdateExitGame can end the game instead.
        /// </summary>
        TitleOptions TitleState;

        //Main Menu
        private int CurrentMenuPosition = 1;
        Vector2 StartButtonPos = new Vector2(860, 385);
        /// <summary>
        /// Each View is a source rectangle on its button's sheet. UpdateTitleHome sets Y to 50 for
        /// the highlighted button and 0 for the rest, so the two frames are stacked 50 pixels
        /// apart.
        /// </summary>
        Rectangle StartView = new Rectangle(0, 0, 175, 50);
        Vector2 DiffButtonPos = new Vector2(868, 425);
        Rectangle DiffView = new Rectangle(0, 0, 175, 50);
        Vector2 OptionButtonPos = new Vector2(872, 463);
        Rectangle OptionView = new Rectangle(0, 0, 175, 50);
        Vector2 HighScoreButtonPos = new Vector2(875, 495);
        Rectangle HighScoreView = new Rectangle(0, 0, 175, 50);

        //Exit Game Button
        Vector2 ExitButtonPos = new Vector2(277, 625);
        Rectangle ExitButtonView = new Rectangle(0, 0, 82, 32);

        //Buy Game Button
        Vector2 BuyFullGamePos = new Vector2(553, 591);
        /// <summary>
        /// Drawn only in trial mode, next to TrialTxt; in that mode the X button opens the
        /// BuyFullGame state.
        /// </summary>
        Rectangle BuyFullGameView = new Rectangle(0, 0, 198, 36);

        //Trial
        Vector2 TrialTxtPos = new Vector2(766, 258);
        Rectangle TrialTxtView = new Rectangle(0, 0, 56, 30);

        //Diff Menu
        private int CurrentDiffPosition = 2;
        Vector2 EasyButtonPos = new Vector2(295, 349);
        Rectangle EasyView = new Rectangle(0, 0, 254, 64);
        Vector2 MedButtonPos = new Vector2(550, 349);
        Rectangle MedView = new Rectangle(0, 0, 254, 64);
        Vector2 HardButtonPos = new Vector2(810, 349);
        Rectangle HardView = new Rectangle(0, 0, 254, 64);
        /// <summary>
        /// The pointer's position and frame change with CurrentMenuPosition. Its frames sit 60
        /// pixels apart, so entry 4 shows the frame at Y 180.
        /// </summary>
        Vector2 ChipMunkHandPos = new Vector2(740, 428);
        Rectangle ChipMunkHandView = new Rectangle(0, 0, 80, 60);

        //Options
        private int MainOptionMenuPosition = 1;
        /// <summary>
        /// The on/off toggles use 1 for on and 2 for off; the volumes use 1, 2 and 3 for 0.4, 0.7
        /// and 1.0. While Options is open, UpdateOptions rewrites the sound flags from these fields
        /// every frame.
        /// </summary>
        private int MusicOnOffPosition = 1;
        private int MusicVolumePosition = 2;
        private int SoundFXOnOffPosition = 1;
        private int SoundFXVolumePosition = 2;
        Vector2 MusicOnOffPos = new Vector2(825, 295);
        Rectangle MusicOnOffView = new Rectangle(0, 0, 150, 36);
        Vector2 MusicVolumePos = new Vector2(757, 357);
        Rectangle MusicVolumeView = new Rectangle(0, 0, 284, 33);
        Vector2 SoundFXOnOffPos = new Vector2(825, 414);
        Rectangle SoundFXOnOffView = new Rectangle(0, 0, 150, 36);
        Vector2 SoundFXVolumePos = new Vector2(757, 478);
        Rectangle SoundFXVolumeView = new Rectangle(0, 0, 284, 33);
        Vector2 ButtonOverlayPos = new Vector2(756, 298);
        /// <summary>
        /// ButtonOverlay is the row highlight. Only its Y changes, to line up with the selected
        /// row.
        /// </summary>
        Rectangle ButtonOverlayView = new Rectangle(0, 0, 286, 38);

        //High Scores
        public HighScoreData ScoresData;
        /// <summary>
        /// Parallel lists filled from ScoresData by UpdateHighScores, one entry per score.
        /// DrawHighScoreText draws each list as its own column.
        /// </summary>
        public List<string> nameValue = new List<string>();
        public List<int> scoreValue = new List<int>();
        public List<int> levelValue = new List<int>();
        /// <summary>
        /// Set once the lists are filled, so loading happens once per visit. It is cleared again
        /// when B leaves the High Scores state.
        /// </summary>
        public bool Scoresloaded = false;

        //Constructor
        public Title(ContentManager theContent, EventHandler theScreenView  )
            : base(theScreenView)
        {
            // Loads every texture, song and sound before any Update or Draw on this instance can
            // use them.
            LoadContent(theContent);
            TitleState = TitleOptions.TitleHome;
        }

        //Methods

        public void LoadContent(ContentManager Content)
        {
            //Fonts
            HighScoreFont = Content.Load<SpriteFont>("Fonts/HighScore");
            ScoreinTrialFont = Content.Load<SpriteFont>("Fonts/ScoreinTrial");
            
            //Overall
            TitleBackground = Content.Load<Texture2D>(@"Backgrounds\Title");
            ChipMunkHand = Content.Load<Texture2D>(@"Graphics\ChipMunkHand");
            OptionButton = Content.Load<Texture2D>(@"Graphics\optionsbutton");
            DifficultyButton = Content.Load<Texture2D>(@"Graphics\difficultybutton");
            StartButton = Content.Load<Texture2D>(@"Graphics\startgamebutton");
            HighScoreButton = Content.Load<Texture2D>(@"Graphics\HighScoreButton");
            EasyButton = Content.Load<Texture2D>(@"Graphics\easy");
            MedButton = Content.Load<Texture2D>(@"Graphics\medium");
            HardButton = Content.Load<Texture2D>(@"Graphics\hard");
            MusicOnOff = Content.Load<Texture2D>(@"Graphics\OnOffButton");
            MusicVolume = Content.Load<Texture2D>(@"Graphics\LowMedHighButton");
            SoundFXOnOff = Content.Load<Texture2D>(@"Graphics\OnOffButton");
            SoundFXVolume = Content.Load<Texture2D>(@"Graphics\LowMedHighButton");
            ButtonOverlay = Content.Load<Texture2D>(@"Graphics\OptionButtonOverlay");
            BuyFullGameButton = Content.Load<Texture2D>(@"Graphics\BuyFullGameTxt");
            ExitGameButton = Content.Load<Texture2D>(@"Graphics\ExitTxt");
            TrialTxt = Content.Load<Texture2D>(@"Graphics\TrialTxt");

            //Overlays
            DiffOverlay = Content.Load<Texture2D>(@"Overlays\DiffOverlay");
            OptionOverlay = Content.Load<Texture2D>(@"Overlays\OptionsOverlay");
            HighScoresOverlay = Content.Load<Texture2D>(@"Overlays\HighScoreOverlay");
            BuyGameOverlay = Content.Load<Texture2D>(@"Overlays\BuyFullGameOverlay");
            ExitGameOverlay = Content.Load<Texture2D>(@"Overlays\QuitOverlay");

            //Music
            TitleMusic = Content.Load<Song>(@"Music\TitleScreen");

            //Sound Effects
            MenuEffect = Content.Load<SoundEffect>(@"SoundEffects\Menu");
            // Created once here and reused by every menu move, so its Volume can be set just
            // before each Play.
            Menu = MenuEffect.CreateInstance();
        }

        public override void Update(GameTime gameTime)
        {
            //Detect Keyboard State
            KeyboardState = Keyboard.GetState();
            //Detect Controller State
            GamePadState = GamePad.GetState(PlayerOne);

            //Exit game
            if (GamePadState.Buttons.Back == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.Delete))
            {
                // This is a level check, not an edge check. Holding Back or Delete in any
                // sub-state sets the quit flag every frame, and the state handler below still runs
                // afterward.
                ChipmunkGame.QuitGame = true;
            }
           
            // Exactly one handler runs per frame. A handler that changes TitleState takes effect
            // on the next frame, when the press that caused the switch is no longer fresh, so the
            // new state cannot act on it too.
            switch (TitleState)
            {
                case TitleOptions.TitleHome:
                    UpdateTitleHome(gameTime);
                    break;
                case TitleOptions.Difficulty:
                    UpdateDifficulty(gameTime);
                    break;
                case TitleOptions.Options:
                    UpdateOptions(gameTime);
                    break;
                case TitleOptions.HighScores:
                    UpdateHighScores(gameTime);
                    break;
                case TitleOptions.BuyFullGame:
                    UpdateBuyFullGame(gameTime);
                    break;
                case TitleOptions.ExitGame:
                    UpdateExitGame(gameTime);
                    break;
            }

            // Must come after the handler. If it ran first, Prev would equal the current state and
            // no edge test could fire.
            PrevKeyboardState = KeyboardState;
            PrevGamePadState = GamePadState;

            // Setting MusicState to "TitleScreen" here makes both music tests below depend only on
            // TitleMusicLoaded and GameMusicOn. GameMusicLoaded is cleared on every frame this
            // screen updates.
            MusicState = "TitleScreen";
            GameMusicLoaded = false;

            // Starts the looping song once; TitleMusicLoaded then stays true, so Play is not
            // called again each frame. Turning music off in Options clears it, so turning music
            // back on restarts the song from the beginning.
            if (!TitleMusicLoaded && MusicState == "TitleScreen" && GameMusicOn )
            {
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Volume = GameMusicVolume;
                MediaPlayer.Play(TitleMusic);
                TitleMusicLoaded = true;
            }

            if (MusicState == "TitleScreen" && GameMusicOn )
            { 
            }
            else
            {
                // Reached only when GameMusicOn is false, since MusicState was just set. The song
                // is paused on every frame while music is off.
                MediaPlayer.Pause();
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Each Draw handler paints its background or overlay at the origin first, then its own
        /// parts, then calls base.Draw.
        /// </summary>
        public override void Draw(SpriteBatch theBatch)
        {
            switch (TitleState)
            {
                case TitleOptions.TitleHome:
                    DrawTitleHome(theBatch);
                    break;
                case TitleOptions.Difficulty:
                    DrawDifficulty(theBatch);
                    break;
                case TitleOptions.Options:
                    DrawOptions(theBatch);
                    break;
                case TitleOptions.HighScores:
                    DrawHighScores(theBatch);
                    break;
                case TitleOptions.BuyFullGame:
                    DrawBuyFullGame(theBatch);
                    break;
                case TitleOptions.ExitGame:
                    DrawExitGame(theBatch);
                    break;
            }
        }

        /// <summary>
        /// Draw order sets the layering: background first, then the buttons, then the pointer on
        /// top.
        /// </summary>
        public void DrawTitleHome(SpriteBatch theBatch)
        {
            theBatch.Draw(TitleBackground, Vector2.Zero, Color.White);
            theBatch.Draw(StartButton, StartButtonPos, StartView, Color.White);
            theBatch.Draw(DifficultyButton, DiffButtonPos, DiffView, Color.White);
            theBatch.Draw(OptionButton, OptionButtonPos, OptionView, Color.White);
            theBatch.Draw(HighScoreButton, HighScoreButtonPos, HighScoreView, Color.White);
            theBatch.Draw(ChipMunkHand, ChipMunkHandPos, ChipMunkHandView, Color.White);
            theBatch.Draw(ExitGameButton, ExitButtonPos, ExitButtonView, Color.White);
            // Trial mode adds the buy prompt and the trial tag. UpdateTitleHome applies the same
            // check to the X button.
            if (Guide.IsTrialMode)
            {
                theBatch.Draw(BuyFullGameButton, BuyFullGamePos, BuyFullGameView, Color.White);
                theBatch.Draw(TrialTxt, TrialTxtPos, TrialTxtView, Color.White);
            }
            base.Draw(theBatch);
        }

        /// <summary>
        /// The highlighted choice uses the frame at Y 59 that UpdateDifficulty selects.
        /// </summary>
        public void DrawDifficulty(SpriteBatch theBatch)
        {
            theBatch.Draw(DiffOverlay, Vector2.Zero, Color.White);
            theBatch.Draw(EasyButton, EasyButtonPos, EasyView, Color.White);
            theBatch.Draw(MedButton, MedButtonPos, MedView, Color.White);
            theBatch.Draw(HardButton, HardButtonPos, HardView, Color.White);
            base.Draw(theBatch);
        }

        public void DrawOptions(SpriteBatch theBatch)
        {
            theBatch.Draw(OptionOverlay, Vector2.Zero, Color.White);
            // The row highlight is drawn before the four buttons, so they sit on top of it.
            theBatch.Draw(ButtonOverlay, ButtonOverlayPos, ButtonOverlayView, Color.White);
            theBatch.Draw(SoundFXVolume, SoundFXVolumePos, SoundFXVolumeView, Color.White);
            theBatch.Draw(SoundFXOnOff, SoundFXOnOffPos, SoundFXOnOffView, Color.White);
            theBatch.Draw(MusicVolume, MusicVolumePos, MusicVolumeView, Color.White);
            theBatch.Draw(MusicOnOff, MusicOnOffPos, MusicOnOffView, Color.White);
            base.Draw(theBatch);
        }

        public void DrawHighScores(SpriteBatch theBatch)
        {
            theBatch.Draw(HighScoresOverlay, Vector2.Zero, Color.White);
            DrawHighScoreText(theBatch);
            base.Draw(theBatch);
        }

        private void DrawHighScoreText(SpriteBatch theBatch)
        {
           
            // Full game: three columns at x 440, 820 and 1100, starting at y 262 and stepping 35
            // pixels per entry. For example, the third entry's name lands at (440, 332).
            if (!Guide.IsTrialMode)
            {
                const int NameXpos = 440;
                const int ScoreXpos = 820;
                const int LevelXpos = 1100;

                Vector2 NameValues = new Vector2(NameXpos, 262);
                Vector2 ScoreValues = new Vector2(ScoreXpos, 262);
                Vector2 LevelValues = new Vector2(LevelXpos, 262);

                // Each column loops over its own list, so columns of different lengths end on
                // different rows, and an empty list draws nothing.
                for (int i = 0; i < nameValue.Count; i++)
                {
                    DrawString(theBatch, HighScoreFont, nameValue[i], NameValues, Color.DarkBlue);
                    NameValues.Y += 35;
                }

                for (int i = 0; i < scoreValue.Count; i++)
                {
                    DrawString(theBatch, HighScoreFont, scoreValue[i].ToString(), ScoreValues, Color.DarkBlue);
                    ScoreValues.Y += 35;
                }

                for (int i = 0; i < levelValue.Count; i++)
                {
                    DrawString(theBatch, HighScoreFont, levelValue[i].ToString(), LevelValues, Color.DarkBlue);
                    LevelValues.Y += 35;
                }
            }
            else
            {
                if (Guide.IsTrialMode)
                {
                    // In trial mode only this message is shown; the score lists are not drawn even
                    // if they were loaded.
                    Vector2 Position = new Vector2(495, 350);
                    DrawString(theBatch, ScoreinTrialFont, "High Scores are Unlocked in the Full Game", Position, Color.DarkBlue);
                }
            }
        }

        /// <summary>
        /// Draws a black copy one pixel down and right, then the text in the given colour over it.
        /// Swapping the two calls would put the shadow on top.
        /// </summary>
        private void DrawString(SpriteBatch theBatch, SpriteFont font, string value, Vector2 position, Color color)
        {
            theBatch.DrawString(font, value, position + new Vector2(1, 1), Color.Black);
            theBatch.DrawString(font, value, position, color);

        }

        public void DrawBuyFullGame(SpriteBatch theBatch)
        {
            // A static page; UpdateBuyFullGame handles its buttons and its automatic return home.
            theBatch.Draw(BuyGameOverlay, Vector2.Zero, Color.White);
            base.Draw(theBatch);
        }

        public void DrawExitGame(SpriteBatch theBatch)
        {
            theBatch.Draw(ExitGameOverlay, Vector2.Zero, Color.White);
            base.Draw(theBatch);
        }


        public void UpdateTitleHome(GameTime gameTime)
        {

            // Runs on every frame the home menu is active, before any of its buttons are read.
            ControllerDetect.CheckPlayerName();


            // X opens the purchase page only in trial mode. This and the B check below can both
            // fire in one frame; B is tested later, so ExitGame wins.
            if (GamePadState.Buttons.X == ButtonState.Pressed && PrevGamePadState.Buttons.X == ButtonState.Released && Guide.IsTrialMode)
            {
                TitleState = TitleOptions.BuyFullGame;
            }

            if (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released)
            {
                TitleState = TitleOptions.ExitGame;
            }

            #region Navigational Code
            // The cursor moves on a D-pad press edge or when the stick's Y crosses zero. For
            // example, -0.4 after 0.0 moves down once, and holding -0.4 does nothing more until Y
            // returns to 0 or above. Negative Y means down.
            if (GamePadState.DPad.Down == ButtonState.Pressed && PrevGamePadState.DPad.Down == ButtonState.Released
                 || GamePadState.ThumbSticks.Left.Y < 0 && PrevGamePadState.ThumbSticks.Left.Y >= 0)
            {
                // Stops at 4 without wrapping. The click only plays when the cursor actually
                // moves.
                if (CurrentMenuPosition < 4)
                {
                    CurrentMenuPosition += 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            if (GamePadState.DPad.Up == ButtonState.Pressed && PrevGamePadState.DPad.Up == ButtonState.Released
                 || GamePadState.ThumbSticks.Left.Y > 0 && PrevGamePadState.ThumbSticks.Left.Y <= 0)
            {
                if (CurrentMenuPosition > 1)
                {
                    CurrentMenuPosition -= 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            // The four A checks run in order from 1 to 4. Entries 2 to 4 reset the cursor to 1,
            // but the check for 1 has already run, so that reset cannot also start the game in the
            // same frame.
            if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                && CurrentMenuPosition == 1)
            {
                // Raises the screen's event. CurrentMenuPosition and TitleState are left as they
                // are.
                ScreenEvent.Invoke(this, new EventArgs());
            }

            if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                && CurrentMenuPosition == 2)
            {
                CurrentMenuPosition = 1;
                // The sub-menu's handler first runs next frame, when A is no longer a fresh press,
                // so it cannot confirm an entry straight away.
                TitleState = TitleOptions.Difficulty;

            }

            if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                && CurrentMenuPosition == 3)
            {
                CurrentMenuPosition = 1;
                TitleState = TitleOptions.Options;

            }

            if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                && CurrentMenuPosition == 4)
            {
                CurrentMenuPosition = 1;
                TitleState = TitleOptions.HighScores;

            }
            #endregion

            #region ButtonStates

            // Runs on every frame after navigation, so the highlight and pointer always match the
            // cursor, including the reset to 1 made above.
            switch (CurrentMenuPosition)
            {
                case 1:
                    StartView.Y = 50;
                    OptionView.Y = 0;
                    DiffView.Y = 0;
                    HighScoreView.Y = 0;
                    // Pointer position and frame row for each entry: 1 uses frame Y 0, 2 uses 60,
                    // 3 uses 120 and 4 uses 180.
                    ChipMunkHandPos = new Vector2(740, 428);
                    ChipMunkHandView.Y = 0;
                    break;
                case 2:
                    StartView.Y = 0;
                    OptionView.Y = 0;
                    DiffView.Y = 50;
                    HighScoreView.Y = 0;
                    ChipMunkHandPos = new Vector2(743, 432);
                    ChipMunkHandView.Y = 60;
                    break;
                case 3:
                    StartView.Y = 0;
                    OptionView.Y = 50;
                    DiffView.Y = 0;
                    HighScoreView.Y = 0;
                    ChipMunkHandPos = new Vector2(744, 436);
                    ChipMunkHandView.Y = 120;
                    break;
                case 4:
                    StartView.Y = 0;
                    OptionView.Y = 0;
                    DiffView.Y = 0;
                    HighScoreView.Y = 50;
                    ChipMunkHandPos = new Vector2(743, 441);
                    ChipMunkHandView.Y = 180;
                    break;
            }
            #endregion
        }

        public void UpdateDifficulty(GameTime gameTime)
        {
            // B is tested by level, not by edge. It drops any unconfirmed move by returning the
            // cursor to Medium and leaves DifficultySetting unchanged. B is edge-tested on the
            // home screen, so holding it here does not also open the exit prompt.
            if (GamePadState.Buttons.B == ButtonState.Pressed )
            {
                CurrentDiffPosition = 2;
                TitleState = TitleOptions.TitleHome;
            }

            // Right moves toward Hard. The press-edge and zero-crossing rules are the same as on
            // the home menu, applied to the stick's X axis.
            if (GamePadState.DPad.Right == ButtonState.Pressed && PrevGamePadState.DPad.Right == ButtonState.Released
                 || GamePadState.ThumbSticks.Left.X > 0 && PrevGamePadState.ThumbSticks.Left.X <= 0)
            {
                if (CurrentDiffPosition < 3)
                {
                    CurrentDiffPosition += 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            if (GamePadState.DPad.Left == ButtonState.Pressed && PrevGamePadState.DPad.Left == ButtonState.Released
                 || GamePadState.ThumbSticks.Left.X < 0 && PrevGamePadState.ThumbSticks.Left.X >= 0)
            {
                if (CurrentDiffPosition > 1)
                {
                    CurrentDiffPosition -= 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            // Confirming stores the name and returns home. CurrentDiffPosition stays on the
            // choice, so the menu reopens on it.
            if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                && CurrentDiffPosition == 1)
            {
                DifficultySetting = "Easy";
                TitleState = TitleOptions.TitleHome;

            }

            if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                && CurrentDiffPosition == 2)
            {
                DifficultySetting = "Medium";
                TitleState = TitleOptions.TitleHome;
            }

            if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                && CurrentDiffPosition == 3)
            {
                DifficultySetting = "Hard";
                TitleState = TitleOptions.TitleHome;
            }

            // The selected button shows the frame at Y 59 of its sheet; the others show Y 0.
            switch (CurrentDiffPosition)
            {
                case 1:
                    EasyView.Y = 59;
                    MedView.Y = 0;
                    HardView.Y = 0;
                    break;
                case 2:
                    EasyView.Y = 0;
                    MedView.Y = 59;
                    HardView.Y = 0;
                    break;
                case 3:
                    EasyView.Y = 0;
                    MedView.Y = 0;
                    HardView.Y = 59;
                    break;
            }
        }

        public void UpdateOptions(GameTime gameTime)
        {
            // Level test on the gamepad B button or the keyboard B key. Settings made below stay
            // in effect after leaving.
            if (GamePadState.Buttons.B == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.B))
            {
                TitleState = TitleOptions.TitleHome;
            }

            #region Navigation Method

            if (GamePadState.DPad.Down == ButtonState.Pressed && PrevGamePadState.DPad.Down == ButtonState.Released
                 || GamePadState.ThumbSticks.Left.Y < 0 && PrevGamePadState.ThumbSticks.Left.Y >= 0)
            {
                // Rows stop at 1 and 4 without wrapping.
                if (MainOptionMenuPosition < 4)
                {
                    MainOptionMenuPosition += 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            if (GamePadState.DPad.Up == ButtonState.Pressed && PrevGamePadState.DPad.Up == ButtonState.Released
                 || GamePadState.ThumbSticks.Left.Y > 0 && PrevGamePadState.ThumbSticks.Left.Y <= 0)
            {
                if (MainOptionMenuPosition > 1)
                {
                    MainOptionMenuPosition -= 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            // These Y values line the highlight up with each row's button; for example, row 3 uses
            // 414, the same Y as SoundFXOnOffPos.
            switch (MainOptionMenuPosition)
            {
                case 1:
                    ButtonOverlayPos.Y = 298;
                    break;
                case 2:
                    ButtonOverlayPos.Y = 353;
                    break;
                case 3:
                    ButtonOverlayPos.Y = 414;
                    break;
                case 4:
                    ButtonOverlayPos.Y = 475;
                    break;
            }

            // Left and right act only on the row under the cursor. Each row repeats this pair of
            // checks with its own position field and upper limit.
            if (GamePadState.DPad.Right == ButtonState.Pressed && PrevGamePadState.DPad.Right == ButtonState.Released && MainOptionMenuPosition == 1
                 || GamePadState.ThumbSticks.Left.X > 0 && PrevGamePadState.ThumbSticks.Left.X <= 0 && MainOptionMenuPosition == 1 )
            {
                if (MusicOnOffPosition < 2)
                {
                    MusicOnOffPosition += 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            if (GamePadState.DPad.Left == ButtonState.Pressed && PrevGamePadState.DPad.Left == ButtonState.Released && MainOptionMenuPosition == 1
                 || GamePadState.ThumbSticks.Left.X < 0 && PrevGamePadState.ThumbSticks.Left.X >= 0 && MainOptionMenuPosition == 1 )
            {
                if (MusicOnOffPosition > 1)
                {
                    MusicOnOffPosition -= 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            // Applied on every frame while Options is open, so GameMusicOn follows the toggle at
            // once. Off also clears TitleMusicLoaded: Update then pauses the song, and when the
            // toggle goes back to on, Update calls Play again.
            switch (MusicOnOffPosition)
            {
                case 1:
                    MusicOnOffView.Y = 0;
                    GameMusicOn = true;
                    break;
                case 2:
                    MusicOnOffView.Y = 36;
                    GameMusicOn = false;
                    TitleMusicLoaded = false;
                    break;

            }

            if (GamePadState.DPad.Right == ButtonState.Pressed && PrevGamePadState.DPad.Right == ButtonState.Released && MainOptionMenuPosition == 2
                 || GamePadState.ThumbSticks.Left.X > 0 && PrevGamePadState.ThumbSticks.Left.X <= 0 && MainOptionMenuPosition == 2 )
            {
                if (MusicVolumePosition < 3)
                {
                    MusicVolumePosition += 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            if (GamePadState.DPad.Left == ButtonState.Pressed && PrevGamePadState.DPad.Left == ButtonState.Released && MainOptionMenuPosition == 2
                 || GamePadState.ThumbSticks.Left.X < 0 && PrevGamePadState.ThumbSticks.Left.X >= 0 && MainOptionMenuPosition == 2 )
            {
                if (MusicVolumePosition > 1)
                {
                    MusicVolumePosition -= 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            // Position maps to volume: 1 gives 0.4, 2 gives 0.7 and 3 gives 1.0. The value is
            // pushed to MediaPlayer at once, so the change can be heard while the menu is open.
            switch (MusicVolumePosition)
            {
                case 1:
                    MusicVolumeView.Y = 0;
                    GameMusicVolume = 0.4f;
                    MediaPlayer.Volume = GameMusicVolume;
                    break;
                case 2:
                    MusicVolumeView.Y = 33;
                    GameMusicVolume = 0.7f;
                    MediaPlayer.Volume = GameMusicVolume;
                    break;
                case 3:
                    MusicVolumeView.Y = 66;
                    GameMusicVolume = 1.0f;
                    MediaPlayer.Volume = GameMusicVolume;
                    break;

            }

            if (GamePadState.DPad.Right == ButtonState.Pressed && PrevGamePadState.DPad.Right == ButtonState.Released && MainOptionMenuPosition == 3
                 || GamePadState.ThumbSticks.Left.X > 0 && PrevGamePadState.ThumbSticks.Left.X <= 0 && MainOptionMenuPosition == 3 )
            {
                if (SoundFXOnOffPosition < 2)
                {
                    SoundFXOnOffPosition += 1;
                    // The click is tested before the switch below updates SoundEffectsOn. Turning
                    // effects off therefore still plays one click, and turning them on plays none.
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            if (GamePadState.DPad.Left == ButtonState.Pressed && PrevGamePadState.DPad.Left == ButtonState.Released && MainOptionMenuPosition == 3
                 || GamePadState.ThumbSticks.Left.X < 0 && PrevGamePadState.ThumbSticks.Left.X >= 0 && MainOptionMenuPosition == 3)
            {
                if (SoundFXOnOffPosition > 1)
                {
                    SoundFXOnOffPosition -= 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            // Rewrites SoundEffectsOn from the toggle on every frame while Options is open.
            switch (SoundFXOnOffPosition)
            {
                case 1:
                    SoundFXOnOffView.Y = 0;
                    SoundEffectsOn = true;
                    break;
                case 2:
                    SoundFXOnOffView.Y = 36;
                    SoundEffectsOn = false;
                    break;

            }

            if (GamePadState.DPad.Right == ButtonState.Pressed && PrevGamePadState.DPad.Right == ButtonState.Released && MainOptionMenuPosition == 4
                 || GamePadState.ThumbSticks.Left.X > 0 && PrevGamePadState.ThumbSticks.Left.X <= 0 && MainOptionMenuPosition == 4 )
            {
                if (SoundFXVolumePosition < 3)
                {
                    SoundFXVolumePosition += 1;
                    if (SoundEffectsOn)
                    {
                        // Menu.Volume is set before the switch below updates SoundEffectVolume, so
                        // the click for a volume change plays at the previous level.
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            if (GamePadState.DPad.Left == ButtonState.Pressed && PrevGamePadState.DPad.Left == ButtonState.Released && MainOptionMenuPosition == 4
                 || GamePadState.ThumbSticks.Left.X < 0 && PrevGamePadState.ThumbSticks.Left.X >= 0 && MainOptionMenuPosition == 4 )
            {
                if (SoundFXVolumePosition > 1)
                {
                    SoundFXVolumePosition -= 1;
                    if (SoundEffectsOn)
                    {
                        Menu.Volume = SoundEffectVolume;
                        Menu.Play();
                    }
                }
            }

            // Sets the sound-effect level in the same 0.4, 0.7 and 1.0 steps. Each case also
            // reapplies GameMusicVolume to MediaPlayer, which leaves the music level as chosen on
            // row 2.
            switch (SoundFXVolumePosition)
            {
                case 1:
                    SoundFXVolumeView.Y = 0;
                    SoundEffectVolume = 0.4f;
                    MediaPlayer.Volume = GameMusicVolume;
                    break;

                case 2:
                    SoundFXVolumeView.Y = 33;
                    SoundEffectVolume = 0.7f;
                    MediaPlayer.Volume = GameMusicVolume;
                    break;

                case 3:
                    SoundFXVolumeView.Y = 66;
                    SoundEffectVolume = 1.0f;
                    MediaPlayer.Volume = GameMusicVolume;
                    break;
            }
            #endregion
  
        }

        public void UpdateHighScores(GameTime gameTime)
        {

            // Loads once per visit. ChipmunkGame.LoadHighScores fills ChipmunkGame.data, and its
            // first Count entries of PlayerName, Score and Level are copied into the three lists.
            if (!Scoresloaded)
            {
                ChipmunkGame.LoadHighScores();

                ScoresData = ChipmunkGame.data;

                for (int i = 0; i < ScoresData.Count; i++)
                {
                    // Index i of each array belongs to the same record, so the three lists stay
                    // aligned row by row.
                    nameValue.Add(ScoresData.PlayerName[i]);
                    scoreValue.Add(ScoresData.Score[i]);
                    levelValue.Add(ScoresData.Level[i]);
                    
                }
                Scoresloaded = true;
            }
            // Level test. New empty lists and a cleared flag make the next visit reload from
            // ChipmunkGame instead of appending to the old rows.
            if (GamePadState.Buttons.B == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.B))
            {
                Scoresloaded = false;
                nameValue = new List<string>();
                scoreValue = new List<int>();
                levelValue = new List<int>();
                TitleState = TitleOptions.TitleHome;
            }
            

        }

        public void UpdateBuyFullGame(GameTime gameTime)
        {
            // Edge tests on both gamepad and keyboard, so a held B acts only once.
            if (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released
                || KeyboardState.IsKeyDown(Keys.B) && IsNewKeyPress(Keys.B))
            {
                TitleState = TitleOptions.TitleHome;
            }

            if (GamePadState.Buttons.X == ButtonState.Pressed && PrevGamePadState.Buttons.X == ButtonState.Released
                || KeyboardState.IsKeyDown(Keys.X) && IsNewKeyPress(Keys.X))
            {

                // Opens the Marketplace for player one when ControllerDetect allows a purchase.
                // Otherwise it shows a one-pane sign-in limited to online profiles.
                if (ControllerDetect.PlayerCanBuyGame())
                {
                    Guide.ShowMarketplace(PlayerOne);
                }
                else if (!ControllerDetect.PlayerCanBuyGame())
                {
                    Guide.ShowSignIn(1, true);
                }


            }
            
            // Checked on every frame: once the game is no longer in trial mode, for example after
            // a purchase, this screen returns home on its own.
            if (!Guide.IsTrialMode)
            {
                TitleState = TitleOptions.TitleHome;
            }
        }

        public void UpdateExitGame(GameTime gameTime)
        {
            // On this prompt B confirms quitting and A goes back home; the else makes a frame with
            // both pressed count as B. Reaching the prompt took a fresh B on the home screen, and
            // the edge test here means B must be released and pressed again to quit.
            if (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released
                || KeyboardState.IsKeyDown(Keys.B) && IsNewKeyPress(Keys.B))
            {
                ChipmunkGame.QuitGame = true;
            }
            else if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released
                || KeyboardState.IsKeyDown(Keys.A) && IsNewKeyPress(Keys.A))
            {
                TitleState = TitleOptions.TitleHome;
            }
        }

        /// <summary>
        /// True only on the frame a key goes down. It relies on PrevKeyboardState, which Update
        /// saves after the state handler, so inside a handler it still holds the last frame's keys.
        /// </summary>
        private bool IsNewKeyPress(Keys key)
        {
            return (KeyboardState.IsKeyDown(key) &&
            PrevKeyboardState.IsKeyUp(key));

        }
    }
}
