/*
 * Shows a background until Start is pressed on any of the four gamepads, or Enter is pressed, then
 * stores that pad as the shared PlayerOne index and raises the screen event. Each update also
 * refreshes the shared signed-in gamer and name for PlayerOne, and Back or Delete sets the game's
 * quit flag. The static helpers read whatever gamer CheckPlayerName last stored, so they are only
 * as current as its latest call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ChipmunkChristmas
{
    class ControllerDetect : ScreenType
    {
        private Texture2D ControllerDetectBackground;

        public ControllerDetect(ContentManager theContent, EventHandler theScreenView):base(theScreenView)
        {
            ControllerDetectBackground = theContent.Load<Texture2D>("Backgrounds\\ControllerDetect");
        }

        public override void Update(GameTime theTime)
        {
            for (int PadIndex = 0; PadIndex < 4; PadIndex++)
            {
                // The Enter test sits inside the loop, so it matches on the first pass and
                // PlayerOne becomes index 0 (PlayerIndex.One).
                if (GamePad.GetState((PlayerIndex)PadIndex).Buttons.Start == ButtonState.Pressed ||
                    Keyboard.GetState().IsKeyDown(Keys.Enter)
                   )
                {
                    PlayerOne = (PlayerIndex)PadIndex; //override the compile guesswork abot which index the person is using
                    ScreenEvent(this, new EventArgs());
                    return;
                }
            }

            CheckPlayerName();

            // Back is read only from the pad stored as PlayerOne, not from all four.
            if (GamePad.GetState(PlayerOne).Buttons.Back == ButtonState.Pressed ||
                 Keyboard.GetState().IsKeyDown(Keys.Delete))
            {
                ChipmunkGame.QuitGame = true;
            }
            base.Update(theTime);
        }

        public static void CheckPlayerName()
        {
            // SignedInGamers gives null when no profile is signed in on that index, which the
            // Guest branch covers.
            PlayerSignedIn = Gamer.SignedInGamers[PlayerOne];

            if (PlayerSignedIn != null)
            {
                PlayerSignedInName = PlayerSignedIn.Gamertag;
            }
            else if (PlayerSignedIn == null)
            {
                PlayerSignedInName = "Guest";
            }
        }

        public static bool PlayerCanBuyGame()
        {
            if (PlayerSignedIn == null)
                return false;

            // A signed-in profile that is not on Live cannot buy; otherwise the profile's purchase
            // privilege decides.
            if (!PlayerSignedIn.IsSignedInToLive)
                return false;

            else
                return PlayerSignedIn.Privileges.AllowPurchaseContent;
        }

        public static bool PlayerHasSignedIn()
        {
            if (PlayerSignedIn == null)
                return false;

            else if (PlayerSignedIn.IsGuest)
                return false;

            else
                return true;
        }

        public override void Draw(SpriteBatch theBatch)
        {
            theBatch.Draw(ControllerDetectBackground, Vector2.Zero, Color.White);
            base.Draw(theBatch);
        }
    }
}
