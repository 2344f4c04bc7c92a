#region Using Statements
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ChipmunkChristmas
{
    /// <summary>
    /// Owns the screens and shows one at a time: controller detect, then the title, then play,
    /// and back to the title when play ends.
    /// </summary>
    class ChipmunkGame : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Set by any screen to end the game on the next Update.
        /// </summary>
        public static bool QuitGame = false;

        //High Scores
        public static HighScoreData data;
        public static readonly string HighScoresFilename = "highscores.xml";

        //Screens
        public ControllerDetect ControllerDetectScreen;
        public Title TitleScreen;
        public GamePlay GamePlayScreen;
        public ScreenType CurrentScreen;

        public ChipmunkGame()
        {
            graphics = new GraphicsDeviceManager(this);
            // The screens and overlays are laid out for 1280x720.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Each screen is made once and reused; the screens reset themselves before raising
            // their event.
            ControllerDetectScreen = new ControllerDetect(Content, new EventHandler(ControllerDetectScreenEvent));
            TitleScreen = new Title(Content, new EventHandler(TitleScreenEvent));
            GamePlayScreen = new GamePlay(Content, new EventHandler(GamePlayScreenEvent));
            CurrentScreen = ControllerDetectScreen;
        }

        public void ControllerDetectScreenEvent(object obj, EventArgs e)
        {
            CurrentScreen = TitleScreen;
        }

        public void TitleScreenEvent(object obj, EventArgs e)
        {
            CurrentScreen = GamePlayScreen;
        }

        public void GamePlayScreenEvent(object obj, EventArgs e)
        {
            CurrentScreen = TitleScreen;
        }

        protected override void Update(GameTime gameTime)
        {
            if (QuitGame)
            {
                Exit();
            }
            else
            {
                CurrentScreen.Update(gameTime);
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            CurrentScreen.Draw(spriteBatch);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Reads the high score table into data. With no saved table yet, the starting table is
        /// made and saved.
        /// </summary>
        public static void LoadHighScores()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.FileExists(HighScoresFilename))
                {
                    using (IsolatedStorageFileStream stream = storage.OpenFile(HighScoresFilename, FileMode.Open))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                        data = (HighScoreData)serializer.Deserialize(stream);
                    }
                    return;
                }
            }

            data = new HighScoreData(5);
            for (int i = 0; i < data.Count; i++)
            {
                data.PlayerName[i] = "Chipmunk";
                data.Score[i] = 0;
                data.Level[i] = 0;
            }
            SaveHighScores();
        }

        /// <summary>
        /// Writes data over the saved high score table.
        /// </summary>
        public static void SaveHighScores()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream stream = storage.OpenFile(HighScoresFilename, FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                serializer.Serialize(stream, data);
            }
        }
    }
}
