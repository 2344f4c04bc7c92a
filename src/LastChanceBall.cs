/*
 * Positions one ball sprite at construction. LoadContent supplies its texture and source region,
 * then Draw renders it with its own rotation, origin and zoom.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace ChipmunkChristmas
{
    class LastChanceBall
    {
        public Rectangle imageview;
        public Vector2 Position;
        public float Rotation = 0.0f;
        public float Zoom = 1.0f;
        public Vector2 Center = Vector2.Zero;

        public Texture2D SpriteTexture;

        public LastChanceBall(Vector2 thisPosition)
        {
            Position = thisPosition;
        }

        public void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            SpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
            // The source region starts 258 pixels left of the texture's left edge and is 258×326.
            imageview = new Rectangle(-258, 0, 258, 326);


        }

        public void Draw(SpriteBatch theSpriteBatch)
        {
            // Layer depth 1 affects drawing order only when the batch sorts by depth.
            theSpriteBatch.Draw(SpriteTexture, Position, imageview, Color.White, Rotation, Center, Zoom, SpriteEffects.None, 1f);
        }
    }

}
