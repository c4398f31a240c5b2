/*
 * Static access point that keeps the graphics manager, content manager and sprite batch passed to
 * initialise, and exposes them and the preferred back-buffer size to the rest of the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    public class GameHelper
    {
        private static GraphicsDeviceManager graphics;
        private static ContentManager contentManager;
        private static SpriteBatch spriteBatch;

        /// <summary>
        /// Until initialise runs, graphics is null, so this getter and the width and height getters
        /// throw NullReferenceException; ContentManager and SpriteBatch return null instead.
        /// </summary>
        public static Vector2 ScreenSize
        {
            get
            {
                return new Vector2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            }
        }

        public static ContentManager ContentManager
        {
            get { return GameHelper.contentManager; }
        }

        public static SpriteBatch SpriteBatch
        {
            get { return GameHelper.spriteBatch; }
        }

        public static float ScreenWidth
        {
            get
            {
                return graphics.PreferredBackBufferWidth;
            }
        }

        public static float ScreenHeight
        {
            get
            {
                return graphics.PreferredBackBufferHeight;
            }
        }
        
        /// <summary>
        /// Each call overwrites all three references.
        /// </summary>
        public static void initialise(GraphicsDeviceManager g, ContentManager cm, SpriteBatch sb)
        {
            graphics = g;
            contentManager = cm;
            spriteBatch = sb;
        }
    }
}
