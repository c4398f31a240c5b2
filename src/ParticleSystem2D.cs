/*
 * Runs a pool of 2D particles behind an abstract base. A subclass fills its ranges and texture
 * name in InitializeConstants. Initialize then sizes a fixed pool and queues every particle as
 * free. AddParticles takes free particles and gives each random motion, lifetime and scale. Update
 * moves the live ones and queues expired ones again, and Draw fades and scales them over their
 * life. setTexture must be called before Draw, since it loads the texture and sets its origin.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace NorreNia
{
    // This is a class to manage multiple Particle2D systems all running at once.
    public abstract class ParticleSystem2D
    {
        Color tintColour = Color.White;

        protected int minNumParticles;
        protected int maxNumParticles;

        protected string textureFilename;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;

        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;
        protected float minRotation;
        /// <summary>
        /// Rotation defaults to a full turn, so particles start at any angle unless a subclass
        /// narrows it.
        /// </summary>
        protected float maxRotation = MathHelper.TwoPi;
        protected float minScaleSpeed;
        protected float maxScaleSpeed;

        protected Vector2 ExternalForce;


        // what blend mode we will use
        protected BlendState spriteBlendMode;

        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;

        Texture2D texture;
        Vector2 origin;

        Particle2D[] particles;
        Queue<Particle2D> freeParticles;

        public int FreeParticleCount { get { return freeParticles.Count; } }


        int howManyEffects;


        protected ParticleSystem2D(int howManyEffects)
        {
            this.howManyEffects = howManyEffects;
        }


        /// Initializes the particle system.
        public void Initialize()
        {
            InitializeConstants();

            // maxNumParticles must already be set by InitializeConstants, since it sizes the pool.
            // Three effects of up to 20 particles give 60 slots, and no more are ever created.
            particles = new Particle2D[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle2D>(howManyEffects * maxNumParticles);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle2D();
                freeParticles.Enqueue(particles[i]);
            }
        }


        protected abstract void InitializeConstants();


        /// Load the texture for this effect.
        protected void LoadContent()
        {
            if (string.IsNullOrEmpty(textureFilename))
            {
                string message = "textureFilename wasn't set properly, so the particle system doesn't " +
                                 "know what texture to load. Make sure your particle system's " +
                                 "InitializeConstants function properly sets textureFilename.";
                // Fails at once rather than asking the content manager for an empty asset name.
                throw new InvalidOperationException(message);
            }

            texture = GameHelper.ContentManager.Load<Texture2D>(textureFilename);
            // Integer division centres the origin, so a 33-pixel-wide texture gets an origin of
            // 16.
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        public void setTexture(string texture)
        {
          textureFilename = texture;
          LoadContent();
        }

        /// Adds a new particle to the system.
        public void AddParticles(Vector2 where)
        {
            // the number of particles to add
            int numParticles = Rand.Next(minNumParticles, maxNumParticles);

            // Stops when the pool runs dry, so a request larger than the free count adds only what
            // is left.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle2D p = freeParticles.Dequeue();
                InitializeParticle(p, where);
            }
        }


        /// Sets the particle's constant information
        protected virtual void InitializeParticle(Particle2D p, Vector2 where)
        {
            Vector2 direction = PickRandomDirection();

            // pick some random values for our particle
            float velocity =
                Rand.NextFloat(minInitialSpeed, maxInitialSpeed);

            float acceleration =
                Rand.NextFloat(minAcceleration, maxAcceleration);

            float lifetime =
                Rand.NextFloat(minLifetime, maxLifetime);

            float scale =
                Rand.NextFloat(minScale, maxScale);

            float rotationSpeed =
                Rand.NextFloat(minRotationSpeed, maxRotationSpeed);

            float scaleSpeed =
                Rand.NextFloat(minScaleSpeed, maxScaleSpeed);

            float rotation =
                Rand.NextFloat(minRotation, maxRotation);

            // then initialize it
            p.Initialize(where, velocity * direction, acceleration * direction, lifetime, scale, scaleSpeed,
            rotation, rotationSpeed, ExternalForce);
        }


        protected virtual Vector2 PickRandomDirection()
        {
            float angle = Rand.NextFloat(0, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle),
                               (float)Math.Sin(angle));
        }

        public void setColour(Color tint)
        {
          tintColour = tint;
        }


        /// Updates the object's state.
        public void Update(GameTime gameTime)
        {

            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (Particle2D p in particles)
            {
                if (p.Active)
                {
                    p.Update(elapsedTime);
                    // Only a particle that was active and has just expired is queued again, so
                    // none enters the free queue twice.
                    if (!p.Active)
                    {
                        freeParticles.Enqueue(p);
                    }
                }
            }
        }


        /// Draws all of the active particles.
        public void Draw()
        {
            // tell sprite batch to begin, using the spriteBlendMode specified in
            // initializeConstants
            GameHelper.SpriteBatch.Begin(SpriteSortMode.Deferred, spriteBlendMode);

            foreach (Particle2D p in particles)
            {
                if (!p.Active)
                    continue;

                // Age runs from 0 at birth to 1 at the end of the lifetime.
                float relativeAge = p.TimeSinceStart / p.Lifetime;

                // The fade 4t(1 − t) is 0 at birth, peaks at 1 at half life and falls back to 0.
                // At t = 0.25 it gives 0.75.
                float normalizedLifetime = 4.0f * relativeAge * (1 - relativeAge);


                // The tint is premultiplied by the fade, as AlphaBlend expects.
                Color color = tintColour * normalizedLifetime;

                //scale
                float tScale = p.Scale * (0.75f + 0.25f * relativeAge);


                GameHelper.SpriteBatch.Draw(texture, p.Position, null, color,
                    p.Rotation, origin, tScale, SpriteEffects.None, 0.0f);
            }
            // Each system draws in its own Begin/End pair, using the blend state its subclass
            // chose.
            GameHelper.SpriteBatch.End();
        }
    }
}
