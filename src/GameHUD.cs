/*
 * Draws the on-screen HUD: a score panel, an evolution bar, a minimap with a player marker and
 * enemy markers, and the player's total value and level. Positions are screen pixels, and
 * initialise must run before update or render because both read the sprite sizes it loads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace NorreNia
{
  class GameHUD
  {
    Sprite sScoreBG = new Sprite();
    Sprite sEvolutionBG = new Sprite();
    Sprite sEvolutionBar = new Sprite();
    Sprite sMap = new Sprite();
    Sprite sPlus = new Sprite();
    Sprite sEnemy = new Sprite();

    public void initialise(Texture2D scorebg, Texture2D evobg, Texture2D evobar, Texture2D map, Texture2D plus, Texture2D enemy)
    {
      sScoreBG.initialise(scorebg);
      sEvolutionBG.initialise(evobg);
      sEvolutionBar.initialise(evobar);
      sMap.initialise(map);
      sPlus.initialise(plus);

      sEvolutionBG.setPosition(new Vector2(0, 30));
      sScoreBG.setPosition(new Vector2(GameHelper.ScreenWidth - sScoreBG.getWidth(), 50));
      sEvolutionBar.setPosition(new Vector2(sEvolutionBG.getPosition().X + 116, 58));
      sMap.setPosition(0, (int)(GameHelper.ScreenHeight - sMap.getHeight()));
      sPlus.setAlignment(SpriteAlignment.Center); 

      sEnemy.initialise(enemy);
      sEnemy.setAlignment(SpriteAlignment.Center);
    }

    public void update(float time)
    {
      // The bar is stretched 180 × progress horizontally, so at half progress it is drawn at 90
      // times its texture width.
      sEvolutionBar.setScale(180 * PlayerController.getLevelProgress(), 1);
      // Maps world −2500..2500 to 0..1 of the minimap's size. The origin lands at the map's
      // centre, and (2500, −2500) at its top-right corner.
      sPlus.setPosition(sMap.getPosition() + (PlayerController.getPosition() + new Vector2(2500, 2500)) / 5000 * new Vector2(sMap.getWidth(), sMap.getHeight()));
    }

    public void render(SpriteBatch batch, SpriteFont font)
    {
      sScoreBG.render(batch);
      sEvolutionBG.render(batch);
      sEvolutionBar.render(batch);
      sMap.render(batch);
      sPlus.render(batch);

      // sEnemy is reused as the stamp for every enemy marker, drawn against the same map.
      AIControler.renderHud(batch,sEnemy,sMap);

      batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
      batch.DrawString(font, PlayerController.getTotalValue().ToString(), new Vector2(sEvolutionBG.getPosition().X + 50, 80), Color.Black);
      // The level is stored from 0, so one is added for display.
      batch.DrawString(font, (PlayerController.getCurrentLevel() + 1).ToString(), new Vector2(sEvolutionBG.getPosition().X + 150, 94), Color.Black);
      batch.End();
    }
  }
}
