/*
 * Wraps a chipmunk sprite that starts at a fixed point. LoadContent loads its texture and a
 * 155×125 source region, then Draw renders it, flipped according to SuperEffects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace ChipmunkChristmas
{
    class SuperChipMunk
    {
        /// <summary>
        /// These statics are shared by every instance, and this class never reads them.
        /// </summary>
        public static int SuperChipmunkValue = 100;
        public static float ChipmunkSpeed = 4f;
        public static double TimeChipMunkShown = 5d;

        public float rotation = 0.0f;
        public Vector2 center = Vector2.Zero;
        public Rectangle imageview;
        public Vector2 Position = new Vector2(684, 425);
        public Texture2D SpriteTexture;
        public SpriteEffects SuperEffects = SpriteEffects.None;
        public void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            SpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
            imageview = new Rectangle(0, 0, 155, 125);
        }

        public void Draw(SpriteBatch theSpriteBatch)
        {
            // Flipping through SuperEffects mirrors the image within the same area, so Position
            // does not change.
            theSpriteBatch.Draw(SpriteTexture, Position, imageview, Color.White, rotation, center, 1.0f, SuperEffects, 1f);
        }
    }
}
