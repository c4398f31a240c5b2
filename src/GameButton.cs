using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorreNia;

namespace NorreNia
{
    /// <summary>
    /// A menu button that draws its label centred on its background and tints it when selected.
    /// </summary>
    class GameButton
    {
        /// <summary>
        /// Creates a clickable button which sets the gamestate to different levels and ways of playing the game
        /// </summary>
        Sprite sBackground = new Sprite();

        Texture2D tBackground;
        Color cSelected = Color.CornflowerBlue;
        Color cDefault = Color.White;

        bool bSelected;
        String sLabel;

        public void initialise(Texture2D bg, String label)
        {
            tBackground = bg;
            sBackground.initialise(bg);
            sBackground.setAlignment(SpriteAlignment.Center);
            sLabel = label;
        }
        /// <summary>
        /// selects the button
        /// </summary>
        public void select()
        {
            bSelected = true;
        }
        /// <summary>
        /// deselects the button
        /// </summary>
        public void deselect()
        {
            bSelected = false;
        }
        /// <summary>
        /// sets the position in the menu screen where the button will now be clickable
        /// </summary>
        /// <param name="pos"></param>
        public void setPosition(Vector2 pos)
        {
            sBackground.setPosition(pos);
        }
        /// <summary>
        /// returns whether each button has been selected or not
        /// </summary>
        /// <returns></returns>
        public bool isSelected()
        {
            return bSelected;
        }
        /// <summary>
        /// Renders and draws the button - used in the menu screen
        /// </summary>
        /// <param name="batch"></param>
        /// <param name="font"></param>
        public void render(SpriteBatch batch, SpriteFont font)
        {
            // Opens and closes its own batch, so it must not be called inside another Begin/End
            // pair.
            batch.Begin();
            sBackground.subRender(batch);
            if (bSelected)
            {
                // The selected label is centred through the origin argument; the default branch
                // gets the same placement by subtracting half the text size from the position.
                batch.DrawString(font, sLabel, sBackground.getPosition(), cSelected, 0.0f, new Vector2(font.MeasureString(sLabel).X / 2, font.MeasureString(sLabel).Y / 2), 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                batch.DrawString(font, sLabel, sBackground.getPosition() - new Vector2(font.MeasureString(sLabel).X / 2, font.MeasureString(sLabel).Y / 2), cDefault, 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);
            }
            batch.End();
        }
    }
}
