/*
 * Angle helpers in radians: turnToFace turns at most turnSpeed toward a point, and WrapAngle folds
 * any angle into the range -π to π.
 */
using Microsoft.Xna.Framework;
using System;

namespace NorreNia {
    public static class Util {
        public static float turnToFace(Vector2 position, Vector2 faceThis, float currentAngle, float turnSpeed) {
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;

            float desiredAngle = (float)Math.Atan2(y, x);
            // Wrapping picks the shorter way round: current 3.0 and desired -3.0 give -6.0,
            // wrapped to about +0.283; with turnSpeed 0.1 the clamp below makes it 0.1.
            float difference = WrapAngle(desiredAngle - currentAngle);

            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            return WrapAngle(currentAngle + difference);
        }

        public static float WrapAngle(float radians){
            while (radians < -MathHelper.Pi){
                radians += MathHelper.TwoPi;
            }

            while (radians > MathHelper.Pi){
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }
    }
}
