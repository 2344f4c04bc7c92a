/*
 * Holds a ball texture and draws one 93-pixel square of it at Position. LoadContent must run
 * before Draw, because it loads the texture and sets imageview to the unlit frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ChipmunkChristmas
{
    class XmasBall
    {
        public Rectangle imageview;
        public Vector2 Position = new Vector2(0, 0);
        public Texture2D SpriteTexture;

        public void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            SpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
            // One 93-pixel-wide frame: X 0 is the unlit ball and X 93 the lit one.
            imageview = new Rectangle(0, 0, 93, 93);
        }

        public void Draw(SpriteBatch theSpriteBatch)
        {
            theSpriteBatch.Draw(SpriteTexture, Position, imageview, Color.White);
        }
    }
}
