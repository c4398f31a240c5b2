/*
 * Holds the position, spin, size and age of one 2D particle; Initialize sets every value and
 * zeroes the age so an instance can be reused, and Update advances it by one time step. Active
 * stays true only while the age is below Lifetime, so a particle created with a Lifetime of zero
 * or less is inactive at once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace NorreNia
{
    public class Particle2D
    {
        #region Fields

        public Vector2 Position;

        public Vector2 Velocity;

        public Vector2 Acceleration;

        /// <summary>
        /// Added to the velocity exactly like Acceleration, scaled only by the step length.
        /// </summary>
        public Vector2 ExternalForce;

        private float lifetime;

        private float timeSinceStart;

        private float scale;

        private float rotation;

        private float rotationSpeed;

        #endregion

        #region Properties

        public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }
        ///<summary>
        ///Rate at which the size of the particle changes
        ///</summary>

        public float ScaleAmount;


        public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }


        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        ///<summary>
        ///Controls if the particle is currently being updated/drawn
        ///</summary>
        public bool Active
        {
            get { return TimeSinceStart < Lifetime; }
        }

        #endregion


        #region Methods

        ///<summary>
        ///Initialize or reset the particle to new values
        ///</summary>
        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float scale, float scaleSpeed, float rotation, float rotationSpeed, Vector2 force)
        {
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;
            ExternalForce = force;
            ScaleAmount = scaleSpeed;
            TimeSinceStart = 0;
            Rotation = rotation;
        }

        ///<summary>
        ///Changes the particle's position and lifetime
        ///</summary>
        public void Update(float dt)
        {
            // Velocity changes before position, so each step moves by the new velocity: from rest
            // with Acceleration (0,10) and dt 0.5, Velocity becomes (0,5) and Position moves by
            // (0,2.5).
            Velocity += Acceleration * dt;
            Velocity += ExternalForce * dt;
            Position += Velocity * dt;

            Rotation += RotationSpeed * dt;

            // Scale grows by ScaleAmount per second with no bound, so a negative ScaleAmount keeps
            // shrinking it below zero.
            scale += ScaleAmount * dt;

            // Age grows only here, so Active turns false only through repeated Update calls.
            TimeSinceStart += dt;
        }

        #endregion
    }
}
