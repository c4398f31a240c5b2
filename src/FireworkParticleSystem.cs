using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    public class FireworkParticleSystem : ParticleSystem2D
    {
        public FireworkParticleSystem(int particleLimit)
            : base(particleLimit)
        {
            
        }

        /// <summary>
        /// Called by the base constructor to fill in the tuning values; LoadContent must come after
        /// textureFilename is set.
        /// </summary>
        protected override void InitializeConstants()
        {
            textureFilename = "particle-firework1"; // The image to display

            minAcceleration = 1.5f;     // Minimum acceleration applied to each particle
            maxAcceleration = 2.25f;    // Maximum acceleration applied to each particle

            minInitialSpeed = -150.0f;  // Minimum (initial) speed applied to each particle
            maxInitialSpeed = 150.0f;   // Maximum (initial) speed applied to each particle

            // Min and max lifetime are equal, so every particle lives exactly one second.
            minLifetime = 1.0f;         // Minimum lifetime (in seconds) for each particle
            maxLifetime = 1.0f;         // Maximum lifetime (in seconds) for each particle

            minNumParticles = 15;       // Minimum number of particles released per ‘explosion’
            maxNumParticles = 20;       // Maximum number of particles released per ‘explosion’

            minRotationSpeed = 0.15f;   // Minimum rotation speed (in radians per second) for each
            // rocket
            maxRotationSpeed = 0.45f;   // Maximum rotation speed (in radians per second) for each
            // rocket

            minScale = 0.1f;            // The minimum scale applied to each particle
            maxScale = 0.6f;            // The maximum scale applied to each particle

            // Constant downward pull, since screen Y grows downward, so sparks arc and fall.
            ExternalForce = new Vector2(0.0f, 20.0f);
            spriteBlendMode = BlendState.AlphaBlend;
            LoadContent();
        }

        /// <summary>
        /// Any full-circle angle; Y is negated so angles count counter-clockwise on screen, where Y
        /// points down.
        /// </summary>
        protected override Vector2 PickRandomDirection()
        {
            float angle = Rand.NextFloat(MathHelper.ToRadians(0),
              MathHelper.ToRadians(360));
            Vector2 velocity = Vector2.Zero;
            velocity.X = (float)Math.Cos(angle);
            velocity.Y = -(float)Math.Sin(angle);

            return velocity;
        }
    }
}
