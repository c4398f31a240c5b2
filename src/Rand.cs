/*
 * Keeps one shared Random so every helper and caller draws from the same sequence.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorreNia;

namespace NorreNia
{
    public static class Rand
    {
        private static Random rand = new Random();

        /// <summary>
        /// Maps NextDouble's range of 0 up to but not including 1 onto minValue to maxValue; a draw
        /// of 0.5 with 2 and 6 gives 2 + 0.5 * 4 = 4.
        /// </summary>
        public static float NextFloat(float minValue, float maxValue)
        {
            return minValue + (float)rand.NextDouble() * (maxValue - minValue);
        }

        public static float NextFloat(float maxValue)
        {
            return (float)rand.NextDouble() * maxValue;
        }

        public static float NextFloat()
        {
            return (float)rand.NextDouble();
        }

        public static int Next(int minValue, int maxValue)
        {
            return rand.Next(minValue, maxValue);
        }

        public static int Next(int maxValue)
        {
            return rand.Next(maxValue);
        }

        public static int Next()
        {
            return rand.Next();
        }

        /// <summary>
        /// Draws X and Y separately, so each falls anywhere in the range on its own.
        /// </summary>
        public static Vector2 NextVector2(int minValue, int maxValue)
        {
            return new Vector2(NextFloat(minValue, maxValue), NextFloat(minValue, maxValue));
        }
    }
}
