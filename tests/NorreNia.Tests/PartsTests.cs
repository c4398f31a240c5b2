/*
 * Checks the game's smaller parts: the firework particle pool, the box, point and alpha-map
 * collision helpers, vibration stacking and the turning helper. Parts that need the graphics
 * device or loaded game objects run on the game's thread through run. The pure helpers are called
 * directly on the test thread.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static NorreNia.Tests.TestGame;

namespace NorreNia.Tests
{
    public class PartsTests
    {
        /// <summary>
        /// The elapsed time is the given number of seconds, and the total time is zero.
        /// </summary>
        static GameTime step(float seconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void fireworkSparksComeFromThePoolExpireBackToItAndDraw()
        {
            run(() =>
            {
                FireworkParticleSystem firework = new FireworkParticleSystem(2);
                firework.Initialize();
                // After Initialize the pool holds 40 free sparks.
                Assert.Equal(40, firework.FreeParticleCount);
                firework.AddParticles(new Vector2(100, 100));
                int taken = 40 - firework.FreeParticleCount;
                // A single burst takes between 15 and 19 sparks.
                Assert.InRange(taken, 15, 19);
                firework.Update(step(0.5f));
                // After 0.5 s no spark has expired.
                Assert.Equal(40 - taken, firework.FreeParticleCount);
                firework.Draw();
                firework.Update(step(0.6f));
                // By 1.1 s every spark is back, so a spark lives longer than 0.5 s and at most 1.1
                // s.
                Assert.Equal(40, firework.FreeParticleCount);
                // Draw also runs when no spark is live.
                firework.Draw();
            });
        }

        [Fact]
        public void collisionByBoxPointAndAlphaMap()
        {
            // An overlap of a single pixel at (9, 9) counts.
            Assert.True(Collision2D.BoundingBoxCollision(new Rectangle(0, 0, 10, 10), new Rectangle(9, 9, 5, 5)));
            // Merely touching at x = 10 does not, so a box's right edge is exclusive.
            Assert.False(Collision2D.BoundingBoxCollision(new Rectangle(0, 0, 10, 10), new Rectangle(10, 0, 5, 5)));
            Assert.True(Collision2D.PointInBox(new Vector2(9.5f, 0), new Rectangle(0, 0, 10, 10)));
            // For points too, x = 10 is outside a box that starts at 0 and is 10 wide.
            Assert.False(Collision2D.PointInBox(new Vector2(10, 0), new Rectangle(0, 0, 10, 10)));

            run(() =>
            {
                // 4x4, left half opaque, right half clear.
                Texture2D half = new Texture2D(TheGame.GraphicsDevice, 4, 4);
                Color[] pixels = new Color[16];
                // i % 4 is the column, so columns 0 and 1 are opaque.
                for (int i = 0; i < 16; i++) pixels[i] = i % 4 < 2 ? Color.White : Color.Transparent;
                half.SetData(pixels);
                Sprite a = new Sprite(), b = new Sprite();
                a.initialise(half, true);
                b.initialise(half, true);
                b.setPosition(new Vector2(2, 0));
                // At (2, 0) the boxes overlap in a's columns 2 and 3, which are clear, so the box
                // test hits and the per-pixel test misses.
                Assert.True(Collision2D.SpriteCollision(a, b));
                Assert.False(Collision2D.PerPixelSprite(a, b));
                b.setPosition(new Vector2(1, 1));
                // At (1, 1) a's opaque column 1 lies over b's opaque column 0.
                Assert.True(Collision2D.PerPixelSprite(a, b));

                // With a threshold only alpha above it counts, so a clear sprite touches nothing.
                Texture2D none = new Texture2D(TheGame.GraphicsDevice, 4, 4);
                // A default Color has alpha 0, so every pixel is clear.
                none.SetData(new Color[16]);
                Sprite clear = new Sprite();
                clear.initialise(none, true);
                // White's alpha of 255 is above 128, so the opaque overlap still counts.
                Assert.True(Collision2D.PerPixelSprite(a, b, 128));
                Assert.False(Collision2D.PerPixelSprite(a, clear, 128));

                // A point reads the pixel it falls in, also in a centred sprite.
                Assert.True(Collision2D.PerPixelPoint(new Vector2(1.5f, 0.5f), a));
                Assert.True(Collision2D.PerPixelPoint(new Vector2(1.5f, 0.5f), a, 128));
                a.setAlignment(SpriteAlignment.Center);
                a.setPosition(new Vector2(2, 2));
                // Centred on (2, 2), the 4x4 sprite still spans 0 to 4. So (1.5, 0.5) falls in
                // opaque column 1, and (2.5, 0.5) falls in clear column 2.
                Assert.True(Collision2D.PerPixelPoint(new Vector2(1.5f, 0.5f), a));
                Assert.False(Collision2D.PerPixelPoint(new Vector2(2.5f, 0.5f), a, 128));
            });
        }

        [Fact]
        public void vibrationsStackCapAtOneAndExpire()
        {
            run(() =>
            {
                // Adds 0.7 to both motors for 1 s, then 0.6 and 0.2 for 0.5 s.
                Input.addVibration(0, 0.7f, 1f);
                Input.addVibration(0, 0.6f, 0.2f, 0.5f);
                // The sums are 1.3, capped to 1, and 0.9.
                Assert.Equal(new Vector2(1f, 0.9f), Input.getVibration(0));
                Input.update(0.6f);
                // After 0.6 s only the 1 s vibration is left.
                Assert.Equal(new Vector2(0.7f, 0.7f), Input.getVibration(0));
                Input.update(0.5f);
                // After 1.1 s in total both have expired.
                Assert.Equal(Vector2.Zero, Input.getVibration(0));
            });
        }

        [Fact]
        public void turnToFaceTurnsTheShortWayRoundWithinItsSpeed()
        {
            // The target at (-1, -0.1) lies at about -3.04 rad, just past -π. From 3.0 the short
            // way round goes up through π, about 0.24 rad.
            float behind = (float)Math.Atan2(-0.1, -1);
            // With a speed of 1 the whole turn fits in one call.
            Assert.Equal(behind, Util.turnToFace(Vector2.Zero, new Vector2(-1, -0.1f), 3.0f, 1f), 4);
            // A speed of 0.1 moves from 3.0 to 3.1, turning toward π rather than back through
            // zero.
            Assert.Equal(3.1f, Util.turnToFace(Vector2.Zero, new Vector2(-1, -0.1f), 3.0f, 0.1f), 4);
            // (1, -1) lies at -π/4, so from 0 a speed of 0.1 reaches -0.1.
            Assert.Equal(-0.1f, Util.turnToFace(Vector2.Zero, new Vector2(1, -1), 0f, 0.1f), 4);
        }
    }
}
