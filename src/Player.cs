using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorreNia;

namespace NorreNia
{
    /// <summary>
    /// Holds one orb's value, level, movement and its optional swarm of trailing orbs, which share
    /// the trail point list and fire alongside it.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// controlss the player and their level of orbs
        /// </summary>


        /// <summary>
        /// 
        /// </summary>
        /// <param name="bg">the array of textures for the progression of lvls</param>
        /// <param name="bullet">player bullet</param>
        public void initialise(Texture2D[] bg, Texture2D bullet)
        {
            tBackground = bg;
            tBullet = bullet;
            // Reads iCurrentLevel before it is reset below, so it must still be in range of bg
            // here; on a fresh object it is zero.
            sPlayerBG.initialise(bg[iCurrentLevel]);
            sPlayerBG.setAlignment(SpriteAlignment.Center);
            sTrail.initialise(bg[iCurrentLevel]);
            sTrail.setScale(0.2f, 0.2f);
            bulletTimer.setLength(0.25f);
            // Level thresholds must stay ascending: update walks them in order and stops at the
            // first one the value has not reached.
            iPlayerLevels = new int[5];
            iPlayerLevels[0] = 65;
            iPlayerLevels[1] = 120;
            iPlayerLevels[2] = 300;
            iPlayerLevels[3] = 500;
            iPlayerLevels[4] = 1000;
            iCurrentLevel = 0;
        }
        /// <summary>
        /// Takes the velocity a player will move in 
        /// </summary>
        /// <param name="velocity"></param>
        public void setVelocity(Vector2 velocity)
        {
            if (velocity != Vector2.Zero)
            {
                // The position terms cancel, so this is just the velocity's components; only its
                // direction is kept.
                float dirX =(vPosition.X + velocity.X - vPosition.X);
                float dirY =(vPosition.Y + velocity.Y - vPosition.Y);
                float rotation = (float)Math.Atan2(dirY, dirX);
                // Cos(-r) equals Cos(r), so X keeps its sign, while update negates Y on use; the
                // result is always unit length, so speed comes only from iPlayerSpeed.
                vVelocity = new Vector2((float)Math.Cos(-rotation), (float)Math.Sin(rotation));
            }
        }
        /// <summary>
        /// returns the list of orbs the player has split into
        /// </summary>
        /// <returns></returns>
        public List<Orb> getOrbs()
        {
            return sTailList;
        }
        /// <summary>
        /// If the velocity of shot is not 0, the gun is enabled and the fire timer has elapsed, then a bullet will spawn.
        /// </summary>
        /// <param name="direction"></param>
        public void shoot(Vector2 direction)
        {
            // All three must hold; a zero direction never consumes the timer.
            if (bEnableGun && direction != Vector2.Zero && bulletTimer.isElapsed())
            {
                bulletTimer.reset();
                // With no swarm only the main orb fires; otherwise every orb fires one bullet,
                // each carrying the full iValue.
                if (sTailList.Count == 0)
                {
                    Game1.shoot.Play();
                    BulletController.addPlayerBullet(tBullet, 0, iValue, vPosition, direction);
                    Input.addVibration(PlayerIndex.One, 0.1f, 0.25f);
                }
                else
                {
                    Game1.bigShot.Play();
                    BulletController.addPlayerBullet(tBullet, 0, iValue, vPosition, direction);
                    Input.addVibration(PlayerIndex.One, 0.1f, 0.25f);
                    for (int i = 0; i < sTailList.Count; i++)
                    {
                        BulletController.addPlayerBullet(tBullet, 0, iValue, sTailList[i].getPosition(), direction);
                        Input.addVibration(PlayerIndex.One, 0.1f, 0.25f);
                    }
                }
            }
        }
        /// <summary>
        /// changes the player value as per the int 
        /// </summary>
        /// <param name="value"></param>
        public void setValue(int value)
        {
            iValue = value;
            // Drops back to level zero whatever the new value; update raises it again on its next
            // pass through the thresholds.
            iCurrentLevel = 0;
            sPlayerBG.setScale(1.0f, 1.0f);
            sPlayerBG.setTexture(tBackground[iCurrentLevel]);
            sPlayerBG.setAlignment(SpriteAlignment.Center);
        }
        /// <summary>
        /// returns the sprite being used by the player
        /// </summary>
        /// <returns></returns>
        public Sprite getSprite()
        {
            return sPlayerBG;
        }
        /// <summary>
        /// returns the value of the player
        /// </summary>
        /// <returns></returns>
        public int getValue()
        {
            return iValue;
        }
        /// <summary>
        /// returns the level which the player is currently in
        /// </summary>
        /// <returns></returns>
        public int getLevel()
        {
            return iCurrentLevel;
        }
        /// <summary>
        /// returns the progress towards the next level
        /// </summary>
        /// <returns></returns>
        public float getLevelProgress()
        {
            // Level zero has no lower threshold, so progress is the value over 5: a value of 3
            // gives 0.6, and 5 or more clamps to 1.
            if (iCurrentLevel == 0)
            {
                return MathHelper.Clamp((float)iValue / 5, 0f, 1);
            }
            // Above level zero progress runs between the previous and current threshold: at level
            // 2 with value 210, (210 - 120) / (300 - 120) = 0.5.
            int iRange = (iPlayerLevels[iCurrentLevel] - iPlayerLevels[iCurrentLevel - 1]);
            return MathHelper.Clamp((float)(iValue - iPlayerLevels[iCurrentLevel - 1]) / (float)iRange, 0f, 1);
        }
        /// <summary>
        /// Controls the player when they "split up"
        /// Spawns the smaller bullets into a list and points at the player
        /// </summary>
        public void split()
        {
            // Seeds 40 identical trail points so orbs have targets before the player has moved;
            // update then keeps the count at 40 by removing one point for each added.
            if (lTrailPoints.Count == 0)
            {
                for (int i = 0; i < 40; i++)
                {
                    lTrailPoints.Add(vPosition - new Vector2(0, 10));
                }
            }
            // Only splits when no swarm exists, so calling again while split adds nothing.
            if (sTailList.Count == 0)
            {
                // The longer fire interval offsets the extra bullets fired per shot while split.
                bulletTimer.setLength(1.75f);
                for (int i = 0; i < 10; i++)
                {
                    sTailList.Add(new Orb());
                    // Each orb gets the shared lists by reference and its own index, so it sees
                    // later trail updates.
                    sTailList[sTailList.Count - 1].initialise(tBackground, ref lTrailPoints, ref sTailList, sTailList.Count - 1);
                    // Next's upper bound is exclusive, so each offset is from -50 to 49.
                    sTailList[sTailList.Count - 1].setPosition(vPosition - new Vector2(Rand.Next(-50, 50), Rand.Next(-50, 50)));
                }
            }
        }
        /// <summary>
        /// When the player is recombined into a larger size, the cloned bullets are destroyed
        /// </summary>
        public void merge()
        {
            if (sTailList.Count > 0)
            {
                // Restores the interval set in initialise.
                bulletTimer.setLength(0.25f);
                sTailList.Clear();
                if (sTailList.Count == 0)
                {
                    lTrailPoints.Clear();
                }
            }
        }
        public int getTotalValue()
        {
            return iValue;
        }
        /// <summary>
        /// Takes a Vector2 to position the player
        /// </summary>
        /// <param name="pos"></param>
        public void setPosition(Vector2 pos)
        {
            vPosition = pos;
        }
        /// <summary>
        /// returns the Vector2 of where the player is 
        /// </summary>
        /// <returns></returns>
        public Vector2 getPosition()
        {
            return vPosition;
        }
        /// <summary>
        /// if the value is 0 or less - end game (player has died)
        /// bullets out of bounds are destroyed, if they are not destroyed crash from emory will happen
        /// Timer checks to see if another bullet can be shot
        /// Progress of the players level are update 
        /// 
        /// Movement and position are also updated 
        /// </summary>
        /// <param name="time"></param>
        public void update(float time)
        {
            // Ends the game but does not return, so the rest of this update still runs.
            if (iValue <= 0)
            {
                Game1.bWin = false;
                Game1.currentState = GameState.GameOver;
            }

            bulletTimer.update(time);
            for (int i = 0; i < BulletController.getPlayerBulletCount(); i++)
            {
                // Decrementing i after removal makes the next pass check the bullet that shifted
                // into this slot.
                if (Vector2.Distance(vPosition, BulletController.getPlayerBulletPos(i)) >= 1000)
                {
                    BulletController.removePlayerBullet(i);
                    i--;
                }
            }
            float fProgress = getLevelProgress();
            // getSize is the texture's own size, so each frame the player is set to that plus
            // progress times 50; it does not add up from frame to frame.
            sPlayerBG.setSize(new Vector2(sPlayerBG.getSize().X + fProgress * 50, sPlayerBG.getSize().Y + fProgress * 50));
            if (sTailList.Count > 0)
            {
                // A split player moves at 40% speed: 400 gives 160.
                iPlayerSpeed = (int)(iMaxSpeed * 0.4f);
            }
            else
            {
                iPlayerSpeed = iMaxSpeed;
            }
            // Y is negated here, which pairs with the sign kept in setVelocity.
            Vector2 vNewPosition = vPosition + new Vector2(vVelocity.X * iPlayerSpeed * time, -(vVelocity.Y * iPlayerSpeed) * time);
            // A move that would leave the square from -2500 to 2500 on either axis is dropped
            // whole, not clamped.
            if (vNewPosition.X > -2500 && vNewPosition.X < 2500 && vNewPosition.Y > -2500 && vNewPosition.Y < 2500)
            {
                vPosition = vNewPosition;
            }
            for (int i = 0; i < sTailList.Count; i++)
            {
                sTailList[i].update(time, vPosition, sPlayerBG.getWidth());
            }
            if (vVelocity != Vector2.Zero && sTailList.Count != 0)
            {
                // Only adds trail points while moving and split, every 0.1 seconds.
                fTrailPointTimer -= time;
                if (fTrailPointTimer <= 0)
                {
                    lTrailPoints.RemoveAt(0);
                    lTrailPoints.Add(vPosition);
                    fTrailPointTimer = 0.1f;
                    for (int i = 0; i < sTailList.Count; i++)
                    {
                        // The trail shifted down by one, so each orb's target index is decreased
                        // to keep pointing at the same spot, floored at zero.
                        int iTarget = sTailList[i].getTargetTrail() - 1;
                        if (iTarget < 0)
                        {
                            iTarget = 0;
                        }
                        sTailList[i].setTargetTrail(iTarget);
                    }
                }
            }
            sPlayerBG.setPosition(vPosition);
            for (int i = 0; i < 5; i++)
            {
                if (iValue < iPlayerLevels[i])
                {
                    break;
                }
                else if (i > iCurrentLevel - 1)
                {
                    iCurrentLevel = i + 1;
                    // Five thresholds could give level 5, but the highest level is capped at 4.
                    if (iCurrentLevel >= 5)
                    {
                        iCurrentLevel = 4;
                    }
                    sPlayerBG.setScale(1.0f, 1.0f);
                    sPlayerBG.setTexture(tBackground[iCurrentLevel]);
                    sPlayerBG.setAlignment(SpriteAlignment.Center);
                }
            }

        }
        /// <summary>
        /// Player rendered and drawn
        /// all player trails are rendered and drawn
        /// </summary>
        /// <param name="batch"></param>
        /// <param name="cam"></param>
        public void render(SpriteBatch batch, Camera2D cam)
        {
            sPlayerBG.render(batch, cam);
            for (int i = 0; i < sTailList.Count; i++)
            {
                sTailList[i].render(batch, cam);
            }

        }
        /// <summary>
        /// The basic variables for the player
        /// sprite - the background
        /// trails - the players cloned ones
        /// texture - the texture of the bullets etc
        /// velocity - both move and shooting direction
        /// lists - the list of the different forms of trails so that the destruction of the lists and the bullets is possible
        /// some bools
        /// and timers
        /// 
        /// </summary>
        private Sprite sPlayerBG = new Sprite();
        private Sprite sTrail = new Sprite();
        private Texture2D tBullet;
        /// <summary>
        /// Textures are indexed by level, so the array passed to initialise needs at least five
        /// entries.
        /// </summary>
        private Texture2D[] tBackground = new Texture2D[9];

        private Vector2 vPosition = Vector2.Zero;
        private Vector2 vVelocity = Vector2.Zero;
        /// <summary>
        /// Starts at 1 so the first update does not end the game.
        /// </summary>
        private int iValue = 1;
        private int iPlayerSpeed = 100;
        private bool bEnableGun = true;
        private Timer bulletTimer = new Timer();

        private List<Vector2> lTrailPoints = new List<Vector2>();
        private List<Orb> sTailList = new List<Orb>();
        private int[] iPlayerLevels;
        private int iCurrentLevel;
        private float fTrailPointTimer;
        private int iMaxSpeed = 400;
    }
}
