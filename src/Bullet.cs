/*
 * Holds one projectile: its damage, position, unit direction, sprite and alive flag. initialise
 * sets it up from an angle, update moves it each frame at a speed derived from its damage, and
 * other code marks it dead through setAlive when it hits something.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace NorreNia {
    public class Bullet {

        private Vector2 vPosition = Vector2.Zero;
        private Vector2 vVelocity = Vector2.Zero;
        private Sprite sBullet = new Sprite();
        private int iOwner;                               //sets bullet owner
        private int iDamage;
        private int iBulletSpeed = 200;                    //pixels per second
        private int iMaxBulletSpeed = 600;               
        private bool bAlive;                    //checks if alive

        public void initialise(Texture2D bg, int owner, int damage, Vector2 pos, float bulletangle){
            bAlive = true;
            sBullet.initialise(bg);
            iOwner = owner;
            iDamage = damage;
            vPosition = pos;
            // The angle is negated before taking cosine and sine, so the Y part of the direction
            // is -sin(bulletangle); the vector has length 1 and the speed is applied in update.
            vVelocity = new Vector2((float)Math.Cos(-bulletangle), (float)Math.Sin(-bulletangle));
            sBullet.setAlignment(SpriteAlignment.Center);
            sBullet.setPosition(vPosition);

            // Sprite size grows with damage but never goes below 0.2: damage 50 gives 0.1, raised
            // to 0.2; damage 250 gives 0.5.
            float scale = iDamage / 500f;
            if (scale < 0.2f) {
                scale = 0.2f;
            }
            sBullet.setScale(scale, scale);

        }

        public Sprite getSprite() {
            return sBullet;
        }

        public void setAlive(bool alive){
            bAlive = alive;
        }

        public bool isAlive(){
            return bAlive;
        }

        public Vector2 getPosition() {
            return vPosition;
        }

        public int getDamage() {
            return iDamage;
        }

        public void update(float time){
            // Speed is recomputed every frame and cast to int: damage 1 gives 500, damage 50 gives
            // 598, damage 200 gives 599.5, cut to 599.
            iBulletSpeed = (int)(iMaxBulletSpeed - 100f/ iDamage);     //Slows down bullets that are fired
            vPosition += vVelocity * iBulletSpeed * time;               //Moves in correct direction and updates position
            sBullet.setPosition(vPosition);
        }

        public void render(SpriteBatch batch, Camera2D cam){
            sBullet.render(batch, cam);
        }
    }
}
