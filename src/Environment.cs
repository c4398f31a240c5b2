/*
 * Scatters decorative background shapes and draws them faintly. initialise stores six textures and
 * fills six parallel position lists with twelve points each from Rand.NextVector2 over the given
 * range. render walks index 0 to 11 and, for each index, draws all six shapes by retargeting one
 * shared Sprite's texture and position before each draw. initialise must run before render,
 * because render indexes the lists directly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    class Environment
    {
        private List<Vector2> ballList = new List<Vector2>();
        private List<Vector2> blobList = new List<Vector2>();
        private List<Vector2> orbList = new List<Vector2>();
        private List<Vector2> plusList = new List<Vector2>();
        private List<Vector2> triList = new List<Vector2>();
        private List<Vector2> zagList = new List<Vector2>();

        private Texture2D tBall;
        private Texture2D tBlob;
        private Texture2D tOrb;
        private Texture2D tPlus;
        private Texture2D tTri;
        private Texture2D tZag;

        /// <summary>
        /// One sprite is reused for all 72 draws per frame; only texture and position change, so
        /// the colour set at the end of initialise applies to every shape.
        /// </summary>
        private Sprite sRenderSprite = new Sprite();

        public void initialise(
            Texture2D ball,
            Texture2D blob,
            Texture2D orb,
            Texture2D plus,
            Texture2D tri,
            Texture2D zag,
            int minRange,
            int maxRange)
        {
            // The ball texture is only a starting value; render replaces the texture before each
            // draw.
            sRenderSprite.initialise(ball);

            tBall = ball;
            tBlob = blob;
            tOrb = orb;
            tPlus = plus;
            tTri = tri;
            tZag = zag;

            // This loop and the one in render both hard-code 12, so a second call appends twelve
            // more points per list that render never reaches.
            for (int i = 0; i < 12; i++)
            {
                ballList.Add(Rand.NextVector2(minRange, maxRange));
                blobList.Add(Rand.NextVector2(minRange, maxRange));
                orbList.Add(Rand.NextVector2(minRange, maxRange));
                plusList.Add(Rand.NextVector2(minRange, maxRange));
                triList.Add(Rand.NextVector2(minRange, maxRange));
                zagList.Add(Rand.NextVector2(minRange, maxRange));
            }

            // White scaled by 0.2 tints every shape to a fifth of full intensity.
            sRenderSprite.setColour(Color.White * 0.2f);
        }

        public void render(SpriteBatch batch, Camera2D cam)
        {
            for (int i = 0; i < 12; i++) 
            {
                sRenderSprite.setTexture(tBall);
                sRenderSprite.setPosition(ballList[i]);
                sRenderSprite.render(batch, cam);

                sRenderSprite.setTexture(tBlob);
                sRenderSprite.setPosition(blobList[i]);
                sRenderSprite.render(batch, cam);

                sRenderSprite.setTexture(tOrb);
                sRenderSprite.setPosition(orbList[i]);
                sRenderSprite.render(batch, cam);

                sRenderSprite.setTexture(tPlus);
                sRenderSprite.setPosition(plusList[i]);
                sRenderSprite.render(batch, cam);

                sRenderSprite.setTexture(tTri);
                sRenderSprite.setPosition(triList[i]);
                sRenderSprite.render(batch, cam);

                sRenderSprite.setTexture(tZag);
                sRenderSprite.setPosition(zagList[i]);
                sRenderSprite.render(batch, cam);
            }
        }
    }
}
