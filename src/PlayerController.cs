/*
 * Wraps one static Player so any code can reach it without holding a reference, and each method
 * forwards to that instance. initialise must run first, because update reads level thresholds that
 * only initialise sets.
 */
using NorreNia;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    public static class PlayerController
    {
        /// <summary>
        /// Created with the class, before initialise has given it any textures.
        /// </summary>
        static Player playerData = new Player();
        static public void initialise(Texture2D[] bg, Texture2D bullet)
        {
            playerData.initialise(bg, bullet);
        }
        static public void setVelocity(Vector2 velocity)
        {
            playerData.setVelocity(velocity);
        }
        static public void shoot(Vector2 direction)
        {
            playerData.shoot(direction);
        }
        /// <summary>
        /// Goes through setValue, which resets the level to 0 and the first texture; the next
        /// update climbs back, so 100 plus 30 gives 130, passing the 65 and 120 thresholds, and
        /// level 2.
        /// </summary>
        static public void addOrbs(int amount)
        {
            playerData.setValue(playerData.getValue() + amount);
        }
        static public void setValue(int value)
        {
            playerData.setValue(value);
        }
        static public Sprite getSprite()
        {
            return playerData.getSprite();
        }
        static public int getValue()
        {
            return playerData.getValue();
        }
        static public float getLevelProgress()
        {
            return playerData.getLevelProgress();
        }
        static public int getCurrentLevel()
        {
            return playerData.getLevel();
        }
        static public int getTotalValue()
        {
            return playerData.getTotalValue();
        }
        /// <summary>
        /// Returns the shared instance itself, so changes made through it show up for every caller
        /// of this class.
        /// </summary>
        static public Player getPlayer()
        {
            return playerData;
        }
        static public Vector2 getPosition()
        {
            return playerData.getPosition();
        }
        static public void setPosition(Vector2 pos)
        {
            playerData.setPosition(pos);
        }

        static public void split()
        {
            playerData.split();
        }

        static public void merge()
        {
            playerData.merge();
        }

        static public void update(float time)
        {
            playerData.update(time);
        }
        static public void render(SpriteBatch batch, Camera2D cam)
        {
            playerData.render(batch, cam);
        }
    }
}
