using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace NorreNia
{
    /// <summary>
    /// Holds the texture and every draw setting (position, scale, rotation, pivot, colour) so the
    /// render methods need only a SpriteBatch. Texture-based members need initialise or setTexture
    /// to have run first.
    /// </summary>
    public class Sprite
    {
        /// <summary>
        /// World position of the pivot point. The texture is drawn so the pivot lands here.
        /// </summary>
        private Vector2 vPosition = new Vector2(0.0f,0.0f);
        /// <summary>
        /// The default scale of 1,1 draws the texture at its source pixel size.
        /// </summary>
        private Vector2 vScale    = new Vector2(1.0f,1.0f);
        /// <summary>
        /// The pivot is in unscaled texture pixels. SpriteBatch scales and rotates around it, so
        /// (0,0) rotates about the top-left corner.
        /// </summary>
        private Vector2 vPivot    = new Vector2(0.0f,0.0f);
        private Texture2D texture;
        private float fRotation;
        /// <summary>
        /// Opaque white is the tint that leaves the texture's own colours unchanged.
        /// </summary>
        private Color colour = new Color(1.0f,1.0f,1.0f,1.0f);
        //Alpha pixel data for static alligned sprites
        public float[] alphaData;

        /// <summary>
        /// This value is stored and returned by setEffect/getEffect, but every Draw call here
        /// passes SpriteEffects.None.
        /// </summary>
        protected SpriteEffects effect = new SpriteEffects();

        /// <summary>
        /// Initialises sprite with texture provided
        /// </summary>
        /// <param name="tex">The texture to set the sprite as</param>
        public void initialise(Texture2D tex)
        {
            //Called the other initialise function with the extra parameter with false to signify not to create alpha data
            initialise(tex, false);
        }

        /// <summary>
        /// Initialises sprite with texture provided and potentially gets the alpha pixel data
        /// </summary>
        /// <param name="tex">The texture to initialise the sprite with</param>
        /// <param name="alphaMap">Whether to get the sprite's alpha data or not</param>
        public void initialise(Texture2D tex, bool alphaMap)
        {
            //Set the sprite's texture to tex
            texture = tex;

            //If we are to get the alpha data
            if (alphaMap == true)
            {
                //Create an array to hold the sprite's colour data
                Color[] checkArray = new Color[texture.Width * texture.Height];
                //Get the texture's colour data
                texture.GetData<Color>(checkArray);

                //Create an array to store the alpha data
                alphaData = new float[texture.Width * texture.Height];
                //For every pixel in the texture
                for (int i = 0; i < checkArray.Length; i++)
                {
                    //The alpha pixel is the same as the alpha value from the colour data
                    alphaData[i] = checkArray[i].A;
                }
            }
        }

        /// <summary>
        /// Draws into a batch the caller has already begun and will end. Many sprites can then
        /// share one Begin/End pair, unlike render, which opens its own.
        /// </summary>
        public void subRender(SpriteBatch batch)
        {
            //Call the batch to render the sprite's texture to the screen at the set position, with the set scale, colour and pivot.
            batch.Draw(texture, vPosition, null, colour, fRotation, vPivot, vScale, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Wraps one Draw in its own Begin/End. It must not be called while the same batch is
        /// already begun, or SpriteBatch throws.
        /// </summary>
        public void render(SpriteBatch batch)
        {
            //Begin the batch for rendering
            batch.Begin();

            //Call the batch to render the sprite's texture to the screen at the set position, with the set scale, colour and pivot.
            batch.Draw(texture, vPosition, null, colour, fRotation, vPivot, vScale, SpriteEffects.None, 0f);

            //End the batch for rendering
            batch.End();
        }

        /// <summary>
        /// Converts world position to screen position. It subtracts the camera position, multiplies
        /// by zoom, then adds half the screen size so the camera point lands at screen centre.
        /// Example: position (500,300), camera (400,300), zoom 2, screen 800x600 gives
        /// (100,0)*2+(400,300) = (600,300).
        /// </summary>
        public void render(SpriteBatch batch, Camera2D cam)
        {
            batch.Begin();
            // Scale is multiplied by the same zoom as the offset so size and spacing grow
            // together. The pivot stays in texture pixels because SpriteBatch applies scale to it.
            batch.Draw(texture, (vPosition - cam.getPosition()) * cam.getZoom() + GameHelper.ScreenSize * 0.5f, null, colour, fRotation, vPivot, vScale * cam.getZoom(), SpriteEffects.None, 0f);
            batch.End();
        }

        public void setEffect(SpriteEffects value)
        {
            this.effect = value;
        }

        public SpriteEffects getEffect()
        {
            return this.effect;
        }

        /// <summary>
        /// Returns the width of the sprite (Source width * x scale factor)
        /// </summary>
        /// <returns>Returns the width of the sprite (Source width * x scale factor)</returns>
        public float getWidth()
        {
            // This is the drawn width before rotation. A negative X scale gives a negative width.
            return texture.Width * vScale.X;
        }

        /// <summary>
        /// Returns the height of the sprite (Source height * y scale factor)
        /// </summary>
        /// <returns>Returns the height of the spirte (Source height * y scale factor)</returns>
        public float getHeight()
        {
            // This is the drawn height before rotation, like getWidth.
            return texture.Height * vScale.Y;
        }
        /// <summary>
        /// Sets the sprite position
        /// </summary>
        /// <param name="position">The Vector2 for the new position of the sprite</param>
        public void setPosition(Vector2 position)
        {
            vPosition = position;
        }

        /// <summary>
        /// Returns the position of the sprite
        /// </summary>
        /// <returns>Returns the position of the sprite</returns>
        public Vector2 getPosition()
        {
            return vPosition;
        }

        /// <summary>
        /// Sets the scale of the sprite
        /// </summary>
        /// <param name="x">The X scale factor</param>
        /// <param name="y">The Y scale factor</param>
        public void setScale(float x, float y)
        {
            vScale = new Vector2(x, y);
        }

        /// <summary>
        /// Sets the scale of the sprite
        /// </summary>
        /// <param name="scale">The X and Y scale factor</param>
        public void setScale(Vector2 scale)
        {
            vScale = scale;
        }

        /// <summary>
        /// Returns the scale of the sprite in a Vector2 objects where X is the x scale factor and y is the y scale factor
        /// </summary>
        /// <returns>Returns the scale factor for the sprite</returns>
        public Vector2 getScale()
        {
            return vScale;
        }

        /// <summary>
        /// Sets the texture of the sprite
        /// </summary>
        /// <param name="bg">texture2D object of the new texture</param>
        public void setTexture(Texture2D bg)
        {
            texture = bg;
        }

        /// <summary>
        /// Sets the rotation of a sprite
        /// </summary>
        /// <param name="rot">The rotation the sprite is to be set to</param>
        public void setRotation(float rot)
        {
            fRotation = rot;
        }

        /// <summary>
        /// Returns the rotation of the sprite
        /// </summary>
        /// <returns>Returns the rotation of the sprite</returns>
        public float getRotation()
        {
            return fRotation;
        }

        /// <summary>
        /// Sets the colour of the sprite
        /// </summary>
        /// <param name="col">Colour object containing the RGBA value</param>
        public void setColour(Color col)
        {
            colour = col;
        }

        /// <summary>
        /// Sets the alignment of the sprite (pivot) based off the Sprite alignment enum
        /// </summary>
        /// <param name="alignment"></param>
        public void setAlignment(SpriteAlignment alignment)
        {
            // Every pivot is in unscaled texture pixels, taken from the texture current at call
            // time. Set the texture before the alignment, and call this again after setTexture
            // with a different size. An enum value not listed leaves the pivot unchanged.
            switch (alignment)
            {
                case SpriteAlignment.TopLeft:
                    {
                        vPivot = new Vector2(0, 0);
                        break;
                    }

                case SpriteAlignment.TopCenter:
                    {
                        // The division uses 2f so odd widths keep the half pixel. A width of 33
                        // gives 16.5, not 16.
                        vPivot = new Vector2(texture.Width / 2f, 0);
                        break;
                    }

                case SpriteAlignment.TopRight:
                    {
                        vPivot = new Vector2(texture.Width, 0);
                        break;
                    }

                case SpriteAlignment.CenterLeft:
                    {
                        vPivot = new Vector2(0, texture.Height / 2f);
                        break;
                    }

                case SpriteAlignment.Center:
                    {
                        vPivot = new Vector2(texture.Width / 2f, texture.Height / 2f);
                        break;
                    }

                case SpriteAlignment.CenterRight:
                    {
                        vPivot = new Vector2(texture.Width, texture.Height / 2f);
                        break;
                    }

                case SpriteAlignment.BottomLeft:
                    {
                        vPivot = new Vector2(0, texture.Height);
                        break;
                    }

                case SpriteAlignment.BottomCenter:
                    {
                        vPivot = new Vector2(texture.Width / 2f, texture.Height);
                        break;
                    }

                case SpriteAlignment.BottomRight:
                    {
                        vPivot = new Vector2(texture.Width, texture.Height);
                        break;
                    }
            }
        }

        public Vector2 getPivot()
        {
            return vPivot;
        }

        public void setPivot(Vector2 pivot)
        {
            vPivot = pivot;
        }

        /// <summary>
        /// Returns a rectangle which bounds the sprite texture (not very accurate)
        /// </summary>
        /// <returns>Returns a rectangle which bounds the sprite texture</returns>
        public Rectangle getBoundingBox()
        {
            // The box ignores rotation. It subtracts the unscaled pivot from a scaled size, so it
            // only lines up exactly at scale 1. All values are truncated toward zero by the int
            // casts.
            return new Rectangle((int)(vPosition.X - vPivot.X), (int)(vPosition.Y - vPivot.Y), (int)getWidth(), (int)getHeight());
        }

        /// <summary>
        /// Returns the alpha data for the sprite to be used in alpha checking
        /// </summary>
        /// <returns>Returns a float array containing the alpha data for the sprite</returns>
        public float[] getAlphaData()
        {
            return alphaData;
        }

        /// <summary>
        /// Returns a reference to the source data for the sprite
        /// </summary>
        /// <returns>Returns a reference to the source data for the sprite</returns>
        public Texture2D getSource()
        {
            return texture;
        }

        /// <summary>
        /// The size is cut to whole pixels before dividing. Example: a 64x32 texture with size
        /// (128.9, 16) gives scale (2, 0.5). A zero size gives a zero scale.
        /// </summary>
        public void setSize(Vector2 size)
        {
            int width = (int)size.X;
            int height = (int)size.Y;

            float newScaleX = (float)width / (float)texture.Width;
            float newScaleY = (float)height / (float)texture.Height;

            vScale.X = newScaleX;
            vScale.Y = newScaleY;

        }

        /// <summary>
        /// Returns the source texture size, not the scaled size set by setSize.
        /// </summary>
        public Vector2 getSize()
        {
            return new Vector2(texture.Width, texture.Height);
        }

        public void setPosition(int x, int y)
        {
            // The ints are converted to floats, so this matches setPosition(Vector2) for
            // whole-pixel positions.
            vPosition = new Vector2(x, y);
        }
    }
}
