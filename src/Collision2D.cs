using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    public static class Collision2D
    {
        /// <summary>
        /// Compares to rectangular bounding boxes to see if they have intersected
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public static bool BoundingBoxCollision(Rectangle source, Rectangle destination)
        {
            if (source.Intersects(destination))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks to see if a point has collided with a bounding box
        /// </summary>
        /// <param name="point"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public static bool PointInBox(Vector2 point, Rectangle destination)
        {
            if (destination.Contains((int)point.X, (int)point.Y))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Compares to see if one sprite has collided with another sprite
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <returns>whether a collision has happened</returns>
        public static bool SpriteCollision(Sprite source, Sprite destination)
        {
            Rectangle rBox1 = source.getBoundingBox();
            Rectangle rBox2 = destination.getBoundingBox();
            if (rBox1.Intersects(rBox2))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// checks to see if the channels with enough alpha are colliding with enough alpha
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public static bool PerPixelSprite(Sprite source, Sprite destination)
        {
            // Cheap rectangle test first; pixels are only scanned where the boxes overlap.
            if (!SpriteCollision(source, destination))
            {
                return false;
            }
            return IntersectPixels(source.getBoundingBox(), source.getAlphaData(), source.getEffect(), destination.getBoundingBox(),
                                   destination.getAlphaData(), destination.getEffect());
        }
        /// <summary>
        /// Controlss the alpha channels of sprites and checks to see if they have collided
        /// </summary>
        /// <param name="rectangleA"></param>
        /// <param name="dataA"></param>
        /// <param name="effectA"></param>
        /// <param name="rectangleB"></param>
        /// <param name="dataB"></param>
        /// <param name="effectB"></param>
        /// <returns></returns>
        static bool IntersectPixels(Rectangle rectangleA, float[] dataA, SpriteEffects effectA,
                            Rectangle rectangleB, float[] dataB, SpriteEffects effectB)
        {
            // Overlap of the two boxes; when they do not overlap the loops run zero times.
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Any pixel where both alpha values are non-zero counts as a hit.
                    if (dataA[GetPerPixelIndex(x, y, rectangleA.Top, rectangleA.Left, rectangleA.Width, rectangleA.Height, effectA)] != 0 &&
                        dataB[GetPerPixelIndex(x, y, rectangleB.Top, rectangleB.Left, rectangleB.Width, rectangleB.Height, effectB)] != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Takes spritesheet and gets an index of the sprite for collision 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="effect"></param>
        /// <returns></returns>
        private static int GetPerPixelIndex(int x, int y,
                                   int top, int left, int width, int height,
                                   SpriteEffects effect)
        {
            // Maps a world pixel to an index in row-major alpha data, mirroring column or row for
            // a flip; both flags together fall to the default case.
            switch (effect)
            {
                case SpriteEffects.FlipHorizontally:
                    // With width 10, left 0 and x 2, a horizontal flip reads column 7.
                    return (width - 1) - (x - left) + (y - top) * width;
                case SpriteEffects.FlipVertically:
                    return (x - left) + ((height - 1) - (y - top)) * width;
                default:
                    return (x - left) + (y - top) * width;
            }
        }
        /// <summary>
        /// Accepts a threshold for percentage of alpha
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static bool PerPixelSprite(Sprite source, Sprite destination, int alpha)
        {
            if (!SpriteCollision(source, destination))
            {
                return false;
            }
            Rectangle rectangleA = source.getBoundingBox();
            Rectangle rectangleB = destination.getBoundingBox();
            float[] dataA = source.getAlphaData();
            float[] dataB = destination.getAlphaData();

            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Flips are not taken into account here.
                    float A = dataA[(x - rectangleA.Left) + (y - rectangleA.Top) * rectangleA.Width];
                    float B = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];
                    // Hits where both alphas are above the threshold.
                    if (A > alpha && B > alpha)
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Checks to see if a point has collided with a bounding box
        /// Then checks to see if they have collided with a certian lvl of alpha
        /// </summary>
        /// <param name="point"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public static bool PerPixelPoint(Vector2 point, Sprite destination)
        {
            if (!PointInBox(point, destination.getBoundingBox()))
            {
                return false;
            }
            float[] alpha = destination.getAlphaData();
            // Converts the point to unscaled texture space, from the corner the pivot is measured
            // from, before indexing its alpha data.
            Vector2 v2 = point - destination.getPosition() + destination.getPivot();
            v2 /= destination.getScale();
            // The column and row are each cut to whole pixels before they are combined.
            int index = (int)v2.X + (int)v2.Y * destination.getSource().Width;
            if (alpha[index] > 0.0f)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// same as above but accepts an alpha threshold
        /// </summary>
        /// <param name="point"></param>
        /// <param name="destination"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static bool PerPixelPoint(Vector2 point, Sprite destination, int alpha)
        {
            if (!PointInBox(point, destination.getBoundingBox()))
            {
                return false;
            }

            float[] dest = destination.getAlphaData();
            Vector2 v2 = point - destination.getPosition() + destination.getPivot();
            v2 /= destination.getScale();
            int index = (int)v2.X + (int)v2.Y * destination.getSource().Width;
            // Strictly greater than the threshold, as in the sprite overload.
            if (dest[index] > alpha)
            {
                return true;
            }
            return false;
        }
    }
}
