/*
 * Stores the trees in a static list and passes update and camera render calls on to each tree in
 * list order; clear empties the list and keeps the texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
namespace NorreNia
{
    public static class TreeController
    {
        private static List<Tree> treeList = new List<Tree>();
        private static Texture2D treeBg;
        static public void initialise( Texture2D bg)
        {
            treeBg = bg;
        }

        /// <summary>
        /// initialise must have run first, since each new tree is built from the stored texture.
        /// </summary>
        static public void add(Vector2 pos)
        {
            Tree tree = new Tree();
            tree.initialise(treeBg, pos);
            treeList.Add(tree);
        }

        static public void update(float time)
        {
            for(int i = 0; i < treeList.Count; i++)
                {
                    treeList[i].update(time);
                }
        }
        static public void render(SpriteBatch batch, Camera2D cam)
        {
                for (int i = 0; i < treeList.Count; i++)
                {
                    treeList[i].render(batch, cam);
                }
        }       

        static public void clear()
        {
            treeList.Clear();
        }
  
    }
}
