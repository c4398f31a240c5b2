using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    public class Camera2D
    {
        //private member variables
        private Vector2 vPosition;
        /// <summary>
        /// A zoom of 1 means no scaling. Game1 sets zoom to 1 minus 0.1 per player level plus the
        /// D-pad's adjustment, and nothing here limits the range.
        /// </summary>
        private float fZoom = 1.0f;

        //initialiser
        public void initialise(Vector2 position, float zoom)
        {
            fZoom = zoom;
            vPosition = position;
        }

        //setters/getters
        public void setPosition(float x, float y) { vPosition = new Vector2(x, y); }
        public void setPosition(Vector2 position) { vPosition = position; }
        public Vector2 getPosition() { return vPosition; }
        /// <summary>
        /// Any float is accepted here, including zero and negative values.
        /// </summary>
        public void setZoom(float zoom) { fZoom = zoom; }
        public float getZoom() { return fZoom; }
    }
}
