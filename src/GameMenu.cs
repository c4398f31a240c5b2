/*
 * Runs the title menu as a three-screen state machine driven by player one's controller. update
 * moves the highlight with the left stick, acts on A and goes back with B; render draws whichever
 * screen menuState names. Choosing Play Game or Exit writes the static Game1.currentState, which
 * is how control leaves the menu. initialise must run first, because it creates the buttons that
 * update and render dereference.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorreNia
{
    class GameMenu
    {
        /// <summary>
        /// Starts at Main, the enum's default value of 0.
        /// </summary>
        private MenuState menuState;

        private Sprite sBackground = new Sprite();
        private Sprite sControls = new Sprite();
        private Sprite sHowToPlay1 = new Sprite();
        private Sprite sHowToPlay2 = new Sprite();

        private Texture2D tBackground;

        private SpriteFont sFont;

        private GameButton[] menuOptions = new GameButton[4];

        /// <summary>
        /// Index into menuOptions, kept within 0 to 3 by the wrapping in update.
        /// </summary>
        private int iSelectedButton;

        private Timer inputTimer = new Timer();

        /// <summary>
        /// Flips between 0 and 1 and is not reset on leaving How To Play, so re-entering shows the
        /// page last viewed.
        /// </summary>
        private int iHowToPlayPage;

        public void initialise(
            Texture2D bg,
            Texture2D button,
            Texture2D controls,
            Texture2D htp1,
            Texture2D htp2,
            SpriteFont font)
        {
            tBackground = bg;
            sFont = font;

            // Gates stick-driven moves: a move is accepted only when the timer reports elapsed,
            // and each accepted move resets it.
            inputTimer.setLength(0.25f);
            
            sBackground.initialise(tBackground);
            sControls.initialise(controls);
            sHowToPlay1.initialise(htp1);
            sHowToPlay2.initialise(htp2);

            for (int i = 0; i < 4; i++)
            {
                menuOptions[i] = new GameButton();
            }

            menuOptions[0].initialise(button, "Play Game");
            menuOptions[1].initialise(button, "How To Play");
            menuOptions[2].initialise(button, "Controls");
            menuOptions[3].initialise(button, "Exit");

            // Buttons are centred horizontally and spaced 140 pixels apart, from y 260 down to
            // 680.
            menuOptions[0].setPosition(new Vector2(GameHelper.ScreenWidth / 2, 260));
            menuOptions[1].setPosition(new Vector2(GameHelper.ScreenWidth / 2, 400));
            menuOptions[2].setPosition(new Vector2(GameHelper.ScreenWidth / 2, 540));
            menuOptions[3].setPosition(new Vector2(GameHelper.ScreenWidth / 2, 680));
        }

        public void update(float time)
        {
            inputTimer.update(time);

            switch (menuState)
            {
                case MenuState.Main:
                    // A stick Y of 0.4 or more counts as up and moves the highlight to the
                    // previous button; from button 0 it wraps to 3.
                    if (Input.getLeftThumb(PlayerIndex.One).Y >= 0.4f && inputTimer.isElapsed())
                    {
                        inputTimer.reset();
                        Game1.menuClick.Play();

                        iSelectedButton--;
                        if (iSelectedButton < 0)
                        {
                            iSelectedButton = 3;
                        }
                    }

                    // Down wraps the other way: at -0.4 or below, button 3 goes to 0.
                    if (Input.getLeftThumb(PlayerIndex.One).Y <= -0.4f && inputTimer.isElapsed())
                    {
                        inputTimer.reset();
                        Game1.menuClick.Play();

                        iSelectedButton++;
                        if (iSelectedButton >= 4)
                        {
                            iSelectedButton = 0;
                        }
                    }

                    // Acts on the highlight as already changed by this frame's stick handling
                    // above.
                    if (Input.isAPressed(PlayerIndex.One))
                    {
                        switch (iSelectedButton)
                        {
                            case 0:
                                // The current track is stopped before the game track starts
                                // looping; menuState stays Main.
                                MediaPlayer.Stop();
                                MediaPlayer.Play(Game1.gameMusic);
                                MediaPlayer.IsRepeating = true;
                                Game1.currentState = GameState.InGame;
                                break;
                            case 1:
                                menuState = MenuState.HowToPlay;
                                break;
                            case 2:
                                menuState = MenuState.Controls;
                                break;
                            case 3:
                                Game1.currentState = GameState.Exit;
                                break;
                        }
                    }

                    // select is called on just the highlighted button and deselect on the other
                    // three, recomputed on every Main update.
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == iSelectedButton)
                        {
                            menuOptions[i].select();
                        }
                        else
                        {
                            menuOptions[i].deselect();
                        }
                    }

                    break;
                case MenuState.Controls:
                    if (Input.isBPressed(PlayerIndex.One))
                    {
                        menuState = MenuState.Main;
                    }

                    break;
                case MenuState.HowToPlay:
                    // A flips between the two instruction pages; B below returns to Main from
                    // either page.
                    if (Input.isAPressed(PlayerIndex.One))
                    {
                        if (iHowToPlayPage == 0)
                        {
                            iHowToPlayPage = 1;
                        }
                        else
                        {
                            iHowToPlayPage = 0;
                        }
                    }

                    if (Input.isBPressed(PlayerIndex.One))
                    {
                        menuState = MenuState.Main;
                    }

                    break;
            }
        }

        public void render(SpriteBatch batch)
        {
            switch (menuState)
            {
                case MenuState.Main:
                    sBackground.render(batch);
                    // The AI controller draws after the background and before the buttons, so its
                    // output sits behind the menu options.
                    AIControler.render(batch);

                    for (int i = 0; i < 4; i++)
                    {
                        menuOptions[i].render(batch, sFont);
                    }
                    break;
                case MenuState.Controls:
                    sControls.render(batch);

                    break;
                case MenuState.HowToPlay:
                    if (iHowToPlayPage == 0)
                    {
                        sHowToPlay1.render(batch);
                    }
                    else
                    {
                        sHowToPlay2.render(batch);
                    }

                    break;
            }
        }
    }
}
