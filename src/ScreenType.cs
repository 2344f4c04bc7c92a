using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace ChipmunkChristmas
{
    /// <summary>
    /// Base of every screen. The statics are shared by all screens, so a value one screen writes
    /// is the value the next one reads.
    /// </summary>
    class ScreenType
    {
        public static PlayerIndex PlayerOne = PlayerIndex.One;
        public static SignedInGamer PlayerSignedIn;
        public static string PlayerSignedInName = "Guest";

        // Start as the options screen first shows them: music and effects on, volume position 2.
        public static bool SoundEffectsOn = true;
        public static float SoundEffectVolume = 0.7f;
        public static bool GameMusicOn = true;
        public static float GameMusicVolume = 0.7f;
        public static bool TitleMusicLoaded = false;
        public static bool GameMusicLoaded = false;
        public static string MusicState = "";

        /// <summary>
        /// Raised by the screen to hand control back to its owner.
        /// </summary>
        protected EventHandler ScreenEvent;

        public ScreenType(EventHandler theScreenEvent)
        {
            ScreenEvent = theScreenEvent;
        }

        public virtual void Update(GameTime theTime)
        {
        }

        public virtual void Draw(SpriteBatch theBatch)
        {
        }
    }
}
