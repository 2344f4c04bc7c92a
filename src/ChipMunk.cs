/*
 * Wraps one chipmunk sprite. LoadContent loads the texture and fixes a 146×134 source region, and
 * must run before Draw, which renders the sprite at Position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ChipmunkChristmas
{
    class ChipMunk
    {
        /// <summary>
        /// Static, so one value is shared by every instance; this class never reads it.
        /// </summary>
        public static int PointValue = 10;

        public float rotation = 0.0f;
        public Vector2 center = Vector2.Zero;
        public Rectangle imageview;
        public Vector2 Position = new Vector2(0, 0);
        public Texture2D SpriteTexture;

        public void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            SpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
            imageview = new Rectangle(0, 0, 146, 134);
        }

        public void Draw(SpriteBatch theSpriteBatch)
        {
            // Because center is zero, rotation pivots about the sprite's top-left corner.
            theSpriteBatch.Draw(SpriteTexture, Position, imageview, Color.White, rotation, center, 1.0f, SpriteEffects.None, 0);
        }
    }
}
