/*
 * Static class with initialise, update and render entry points; each body is empty, so calling
 * them has no effect.
 */
namespace NorreNia
{
    public static class ParticleManager2D
    {
        public static void initialise()
        {

        }

        public static void update(Microsoft.Xna.Framework.GameTime time)
        {

        }

        public static void render()
        {

        }
    }
}
