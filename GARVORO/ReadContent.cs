/*
 * Wraps the content manager passed in at construction and loads assets by asset name into
 * variables the caller passes by reference.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace GARVORO
{
    public class ReadContent
    {
        private SpriteBatch spriteBatch;
        private Microsoft.Xna.Framework.Content.ContentManager Content;
        private GraphicsDeviceManager graphics;

        public ReadContent(SpriteBatch spriteBatch, Microsoft.Xna.Framework.Content.ContentManager Content, GraphicsDeviceManager graphics)
        {
            this.spriteBatch = spriteBatch;
            this.Content = Content;
            this.graphics = graphics;
        }

        /// <summary>
        /// Overwrites the caller's reference with what Content.Load returns for stFile; the content
        /// manager caches assets by name, so loading the same name again returns the same instance.
        /// </summary>
        public void Texture2D(ref Texture2D textureImage, string stFile)
        {
            textureImage = Content.Load<Texture2D>(stFile);
        }

        //******************************************************
        public void Model(ref Model model, string stFile)
        {
            // Same pattern as Texture2D, typed for 3D models.
            model = Content.Load<Model>(stFile);
        }
        //******************************************************

    }

}
