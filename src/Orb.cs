/*
 * Moves an orb along a shared trail of points as part of a chain behind the player, growing with
 * its value and swapping texture as that value crosses fixed thresholds. initialise keeps
 * references to the shared trail and orb lists. Each update resizes the sprite, then advances and
 * steers toward a trail point. It steps forward only when that keeps clear of what is ahead, then
 * places the sprite.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorreNia
{
    public class Orb
    {
        private Sprite sOrbBG = new Sprite();
        private Vector2 vPosition = Vector2.Zero;
        private Vector2 vVelocity = Vector2.Zero;
        /// <summary>
        /// update moves at 60% of this, 240 units per second, so an orb steps 4 units in a 1/60 s
        /// frame.
        /// </summary>
        private int iSpeed = 400;
        private Texture2D[] tBackground = new Texture2D[9];

        private int iValue = 0;

        List<Orb> lOrbs;
        /// <summary>
        /// Index of this orb in lOrbs. The orb at index 0 keeps clear of the player and every other
        /// orb keeps clear of lOrbs[iCurrentOrb - 1], so this index must match the orb's place in
        /// that list.
        /// </summary>
        int iCurrentOrb;

        int iTargetPoint;
        List<Vector2> lTrailPoints;

        private int[] iPlayerLevels = null;
        int iCurrentLevel = 0;

        public void initialise(Texture2D[] bg, ref List<Vector2> trails, ref List<Orb> orbs, int currentOrb)
        {
            tBackground = bg;
            sOrbBG.initialise(bg[0]);
            sOrbBG.setAlignment(SpriteAlignment.Center);

            lTrailPoints = trails;

            lOrbs = orbs;
            iCurrentOrb = currentOrb;

            // Starts at the last trail point and drops to the lowest target among orbs already
            // listed, so a new orb never aims ahead of them. update indexes the trail, so it must
            // not be empty by then.
            iTargetPoint = lTrailPoints.Count - 1;
            for (int i = 0; i < lOrbs.Count; ++i)
            {
                if (lOrbs[i].getTargetTrail() < iTargetPoint)
                {
                    iTargetPoint = lOrbs[i].getTargetTrail();
                }
            }

            // These are nine ascending thresholds. The level index can reach 8, so tBackground
            // needs nine textures.
            iPlayerLevels = new int[9];
            iPlayerLevels[0] = 5;
            iPlayerLevels[1] = 10;
            iPlayerLevels[2] = 20;
            iPlayerLevels[3] = 40;
            iPlayerLevels[4] = 70;
            iPlayerLevels[5] = 110;
            iPlayerLevels[6] = 170;
            iPlayerLevels[7] = 250;
            iPlayerLevels[8] = 500;

            iCurrentLevel = 0; // This is the next level the player needs to reach
        }

        public void setPosition(Vector2 pos)
        {
            vPosition = pos;
        }

        public Vector2 getPosition()
        {
            return vPosition;
        }

        public void setScale(Vector2 scale)
        {
            sOrbBG.setScale(scale);
        }

        public void setValue(int value)
        {
            iValue = value;
        }

        public float getLevelProgress()
        {
            // Returns the fraction of the way between the last threshold passed and the next. At
            // iCurrentLevel 3 the span is 20 to 40, so value 30 gives 0.5. Level 0 measures
            // against 5, and once the level is capped at 8 the result can pass 1.
            if (iCurrentLevel == 0)
            {
                return ((float)iValue / (float)5.0f);
            }
            else
            {
                float levelsize = iPlayerLevels[iCurrentLevel] - iPlayerLevels[iCurrentLevel - 1];
                return (float)((float)(iValue - iPlayerLevels[iCurrentLevel - 1]) / levelsize);
            }
        }

        public int getValue()
        {
            return iValue;
        }

        public void update(float time, Vector2 vPlayerPosition, float fPlayerSize)
        {
            float orb_progress = getLevelProgress();

            // getSize is the texture's own size, so each frame the orb is set to that plus
            // progress times 50; it does not add up from frame to frame.
            sOrbBG.setSize(new Vector2(sOrbBG.getSize().X + (orb_progress * 50.0f),
                                        sOrbBG.getSize().Y + (orb_progress * 50.0f)));

            // Close to the target point the index advances: always for the first orb, but for a
            // follower only if the orb ahead targets more than one point further on. Followers
            // therefore never catch up to the point the orb ahead is heading for. The index stays
            // clamped to the last point.
            if (Vector2.Distance(lTrailPoints[iTargetPoint], vPosition) <= 10.0f)
            {
                if (iCurrentOrb != 0)
                {
                    if (lOrbs[iCurrentOrb - 1].getTargetTrail() > iTargetPoint + 1)
                    {
                        iTargetPoint++;
                        if (iTargetPoint > lTrailPoints.Count - 1)
                        {
                            iTargetPoint = lTrailPoints.Count - 1;
                        }
                    }
                }
                else
                {
                    iTargetPoint++;
                    if (iTargetPoint > lTrailPoints.Count - 1)
                    {
                        iTargetPoint = lTrailPoints.Count - 1;
                    }
                }
            }

            // The heading is taken from the current velocity, turned by Util.turnToFace with 150 *
            // time as its last argument, and turned back into a unit velocity.
            float fAngle = (float)Math.Atan2(vVelocity.Y, vVelocity.X);

            fAngle = Util.turnToFace(vPosition, lTrailPoints[iTargetPoint], fAngle, 150.0f * time);

            vVelocity = new Vector2((float)Math.Cos(fAngle), (float)Math.Sin(fAngle));

            Vector2 nextpostion = vPosition + vVelocity * ((float)iSpeed * 0.6f) * (float)time;

            // A step is taken only while the orb is farther than 10 units from the target point,
            // and only if it keeps more than half the summed widths from what is ahead. Two
            // 40-wide orbs stay over 40 units apart; otherwise the orb holds still this frame.
            if (Vector2.Distance(lTrailPoints[iTargetPoint], vPosition) > 10.0f)
            {
                if (iCurrentOrb != 0)
                {
                    float distance = Vector2.Distance(nextpostion, lOrbs[iCurrentOrb - 1].getPosition());
                    float distanceClose = (lOrbs[iCurrentOrb - 1].getWidth() + sOrbBG.getWidth()) / 2.0f;

                    if (distance > distanceClose)
                    {
                        vPosition = nextpostion;
                    }
                }
                else
                {
                    float distance = Vector2.Distance(nextpostion, vPlayerPosition);
                    float distanceClose = (fPlayerSize + sOrbBG.getWidth()) / 2.0f;

                    if (distance > distanceClose)
                    {
                        vPosition = nextpostion;
                    }
                }
            }

            // Change the background texture and origin
            for (int i = 0; i < 9; ++i)
            {
                // The loop stops at the first threshold not reached. Value 25 passes 5, 10 and 20,
                // so iCurrentLevel becomes 3 and tBackground[3] is shown. Value 500 passes all
                // nine and is capped at 8.
                if (iValue < iPlayerLevels[i])
                {
                    break;
                }

                if (i > (iCurrentLevel - 1))
                {
                    iCurrentLevel = i + 1;

                    if (iCurrentLevel >= 9)
                    {
                        iCurrentLevel = 8;
                    }

                    sOrbBG.setScale(1.0f, 1.0f);
                    sOrbBG.setTexture(tBackground[iCurrentLevel]);
                    sOrbBG.setAlignment(SpriteAlignment.Center);
                }
            }

            sOrbBG.setPosition(vPosition);
        }

        public float getWidth()
        {
            return sOrbBG.getWidth();
        }

        public float getHeight()
        {
            return sOrbBG.getHeight();
        }

        public void render(SpriteBatch batch)
        {
            sOrbBG.render(batch);
        }

        public void render(SpriteBatch batch, Camera2D cam)
        {
            sOrbBG.render(batch, cam);
        }

        public void setVelocity(Vector2 velocity)
        {
            vVelocity = velocity;
        }

        public Vector2 getVelocity()
        {
            return vVelocity;
        }

        public int getTargetTrail()
        {
            return iTargetPoint;
        }

        public void setTargetTrail(int value)
        {
            iTargetPoint = value;
        }

        public int getID()
        {
            return iCurrentOrb;
        }

        public void setID(int value)
        {
            iCurrentOrb = value;
        }
    }
}
