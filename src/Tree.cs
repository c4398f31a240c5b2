/*
 * Draws a tree sprite whose bottom centre sits at the given position, and creates Blue AI at that
 * point. initialise adds one AI and sets the spawn timer's length; each later update call advances
 * the timer and, whenever it has elapsed, resets it and adds one more AI.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    class Tree
    {
        Sprite sTree = new Sprite();
        Timer spawnTimer = new Timer();
        public void initialise(Texture2D bg, Vector2 pos)
        {
            sTree.initialise(bg);
            sTree.setAlignment(SpriteAlignment.BottomCenter);
            sTree.setPosition(pos);

            spawnTimer.setLength(15 + Rand.Next(-2, 4));

            AIControler.addAI(AIType.Blue, sTree.getPosition(), Rand.Next(1, 2));
        }

        public void update(float time)
        {
            spawnTimer.update(time);
            if (spawnTimer.isElapsed())
            {
                // Resetting before spawning gives at most one new AI per elapsed period.
                spawnTimer.reset();
                AIControler.addAI(AIType.Blue, sTree.getPosition(), 1);
            }
        }

        public void render(SpriteBatch batch, Camera2D cam)
        {
            sTree.render(batch, cam);
        }
    }
}
