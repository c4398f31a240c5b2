using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    //a bullet isnt a player, so it uses a different, 'bullet' class
    public static class BulletController
    {
        /// <summary>
        /// Bullets owned by the player and by the AI are kept in separate lists, so the
        /// player-bullet accessors below only ever index the player list.
        /// </summary>
        static List<Bullet> playerBullets = new List<Bullet>();
        static List<Bullet> aiBullets = new List<Bullet>();

        public static void addPlayerBullet(Texture2D bg, int owner, int damage, Vector2 pos, Vector2 velocity)
        {
            //find angle from directional vectors
            float dX = pos.X+velocity.X - pos.X;
            // Adding pos and then subtracting it leaves just velocity, so the angle depends on
            // direction alone, e.g. velocity (0,1) gives an angle of about 1.571 radians.
            float dY = pos.Y+velocity.Y - pos.Y;
            float angle = (float)Math.Atan2(dY,dX);

            //create the bullet
            playerBullets.Add(new Bullet());
            // The new bullet is always the last element, so Count - 1 indexes the one that was
            // just added.
            playerBullets[playerBullets.Count - 1].initialise(bg, owner, damage, pos, angle);
        }

        public static void addAIBullet(Texture2D bg, int owner, int damage, Vector2 pos, Vector2 velocity)
        {
            //find angle from directional vectors
            float dX = pos.X + velocity.X - pos.X;
            float dY = pos.Y + velocity.Y - pos.Y;
            float angle = (float)Math.Atan2(dY, dX);

            //create the bullet
            aiBullets.Add(new Bullet());
            aiBullets[aiBullets.Count - 1].initialise(bg, owner, damage, pos, angle);
        }

        public static Sprite getPlayerBulletSprite(int id) { return playerBullets[id].getSprite(); }
        public static Bullet getPlayerBullet(int id) { return playerBullets[id]; }
        public static Vector2 getPlayerBulletPos(int id) { return playerBullets[id].getPosition(); }
        /// <summary>
        /// Removing shifts every later bullet down by one, so callers looping by index must not
        /// advance past the slot they just removed.
        /// </summary>
        public static void removePlayerBullet(int id) { playerBullets.RemoveAt(id); }
        public static int getPlayerBulletCount() { return playerBullets.Count; }

        //update and render then prune the bullets that have lived too long
        public static void update(float time)
        {
            //player owned bullets
            for (int i = 0; i < playerBullets.Count; i++)
            {
                //if its alive...update
                if (playerBullets[i].isAlive()==true)
                {
                    playerBullets[i].update(time);
                }
                //if its dead we want to prune it from the list
                else
                {
                    // Stepping i back after RemoveAt keeps the bullet that shifted into slot i
                    // from being skipped this frame.
                    playerBullets.RemoveAt(i);
                    // Without this step, two dead bullets next to each other would leave the
                    // second one in the list until the next update.
                    i--;
                }
            }
            //ai owned bullets
            for (int i = 0; i < aiBullets.Count; i++)
            {
                //if its alive...update
                if (aiBullets[i].isAlive() == true)
                {
                    aiBullets[i].update(time);
                }
                //if its dead we want to prune it from the list
                else
                {
                    aiBullets.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Only player bullets are cleared, so AI bullets carry over through a reset until they die
        /// on their own.
        /// </summary>
        public static void clear()
        {
            playerBullets.Clear();
        }

        public static void render(SpriteBatch batch, Camera2D cam)
        {
            //player owned
            for (int i = 0; i < playerBullets.Count; i++)
            {
                // A bullet that dies during update stays in the list until the next update prunes
                // it, so this check keeps it from being drawn.
                if (playerBullets[i].isAlive() == true)
                {
                    playerBullets[i].render(batch, cam);
                }
            }
            //ai owned
            for (int i = 0; i < aiBullets.Count; i++)
            {
                if (aiBullets[i].isAlive() == true)
                {
                    aiBullets[i].render(batch, cam);
                }
            }
        }
    }
}
