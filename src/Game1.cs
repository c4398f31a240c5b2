using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorreNia
{
    /// This is the main type for the game
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        //global resources
        public static SpriteFont spriteFont;
        public static Song menuMusic, gameMusic, gameMusic1;
        public static SoundEffect levelUp, levelDown, shoot, bigShot, menuClick;
        //global game state
        public static GameState currentState = GameState.Menu;

        //splitter timer
        private Timer splitTimer = new Timer();

        //local variables
        private GameHUD playerHud = new GameHUD();
        private Camera2D cam = new Camera2D();
        //zoom the d-pad has added on top of the level-based zoom
        private float fZoomAdjust;
        private GameMenu gameMenu = new GameMenu();
        private Environment gameEnv = new Environment();
        
        //win or lose
        public static bool bWin = false;

        //currently at wave
        private int iWave;

        //end of game objects
        private Sprite sGameOverWin = new Sprite();
        private Sprite sGameOver = new Sprite();

        //target our wave needs to reach
        private int iTarget = 65;

        //our time limit for the wave
        private float fTimeLimit = 120f;
        private float fElapsedTime;

        //wave hud display timer variable
        private Timer waveDisplay = new Timer();

        public Game1()
        {
            graphics = new GraphicsDeviceManager (this);
            Content.RootDirectory = "Content";

            // The requested back buffer is 1024x768, and the HUD and the wave text are placed
            // against the screen width.
            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 768;
        }

        protected override void Initialize()
        {
            Input.initialise();

            //2 new timers for controlling splitting,and for our wave hud display
            splitTimer.setLength(0.25f);
            // The wave banner is drawn while this timer has not yet elapsed, which gives 2.5
            // seconds after each nextWave reset.
            waveDisplay.setLength(2.5f);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            GameHelper.initialise(graphics, Content, spriteBatch);

            //player spritesheet

            Texture2D[] playerSheets =
            {
                Content.Load<Texture2D>("chelly01"),
                Content.Load<Texture2D>("chelly02"),
                Content.Load<Texture2D>("chelly03"),
                Content.Load<Texture2D>("chelly04"),
                Content.Load<Texture2D>("chelly05"),
                Content.Load<Texture2D>("chelly05"),
                Content.Load<Texture2D>("chelly05"),
                Content.Load<Texture2D>("chelly05"),
                Content.Load<Texture2D>("chelly05")
             };

            PlayerController.initialise(playerSheets, Content.Load<Texture2D>("bullet"));
            spriteFont = Content.Load<SpriteFont>("GameFont");
            gameMenu.initialise(Content.Load<Texture2D>("mainmenubackground"), Content.Load<Texture2D>("button"), 
                Content.Load<Texture2D>("controlsscreen"), Content.Load<Texture2D>("howtoplayscreen1"), Content.Load<Texture2D>("howtoplayscreen2"), spriteFont);
            TreeController.initialise(Content.Load<Texture2D>("tree01"));

            //pass in the content to the hud to load and initialise our textures for us
            playerHud.initialise(Content.Load<Texture2D>("HUD\\score"), Content.Load<Texture2D>("HUD\\hud"), Content.Load<Texture2D>("HUD\\hudbar"), Content.Load<Texture2D>("HUD\\map"),
                Content.Load<Texture2D>("HUD\\player"), Content.Load<Texture2D>("HUD\\enemy"));

            Random rand = new Random();

            //ai enemy spritesheet
            Texture2D[] enemySheets =
            {
                Content.Load<Texture2D>("chelly01"),
                Content.Load<Texture2D>("chelly02"),
                Content.Load<Texture2D>("chelly03"),
                Content.Load<Texture2D>("chelly04"),
                Content.Load<Texture2D>("chelly05")
             };

            //ai enemy spritesheet 1
            Texture2D[] enemy1Sheets =
            {
                Content.Load<Texture2D>("red01"),
                Content.Load<Texture2D>("red02"),
                Content.Load<Texture2D>("red03"),
                Content.Load<Texture2D>("red04"),
                Content.Load<Texture2D>("red05")
             };

            //ai enemy spritesheet 2
            Texture2D[] enemy2Sheets =
            {
                Content.Load<Texture2D>("black01"),
                Content.Load<Texture2D>("black02"),
                Content.Load<Texture2D>("black03"),
                Content.Load<Texture2D>("black04"),
                Content.Load<Texture2D>("black05")
             };

            //ai enemy spritesheet 3
            Texture2D[] enemy3Sheets =
            {
                Content.Load<Texture2D>("yellow01"),
                Content.Load<Texture2D>("yellow02"),
                Content.Load<Texture2D>("yellow03"),
                Content.Load<Texture2D>("yellow04"),
                Content.Load<Texture2D>("yellow05")
             };

            //ai enemy spritesheet 4
            Texture2D[] enemy4Sheets =
            {
                Content.Load<Texture2D>("green01"),
                Content.Load<Texture2D>("green02"),
                Content.Load<Texture2D>("green03"),
                Content.Load<Texture2D>("green04"),
                Content.Load<Texture2D>("green05")
             };

            //load in our win and loose game over screens
            sGameOverWin.initialise(Content.Load<Texture2D>("winscreen"));
            sGameOver.initialise(Content.Load<Texture2D>("gameoverSCREEN"));

            //make our environment from our images
            //environmant
            gameEnv.initialise(Content.Load<Texture2D>("Environment\\whiteball01"), Content.Load<Texture2D>("Environment\\whiteblob01"),  
                Content.Load<Texture2D>("Environment\\whiteorb01"), Content.Load<Texture2D>("Environment\\whiteplus01"), 
                Content.Load<Texture2D>("Environment\\whitetri01"), Content.Load<Texture2D>("Environment\\whitezag01"), -2500, 2500);

            //load in the music
            gameMusic = Content.Load<Song>("Music\\gamemusic1");
            gameMusic1 = Content.Load<Song>("Music\\RAVE");
            menuMusic = Content.Load<Song>("Music\\Funkorama");

            //load in our sound effects
            levelDown = Content.Load<SoundEffect>("SFX\\popdown");
            levelUp = Content.Load<SoundEffect>("SFX\\popup");
            shoot = Content.Load<SoundEffect>("SFX\\LightShot01");
            bigShot = Content.Load<SoundEffect>("SFX\\Bigboy01");
            menuClick = Content.Load<SoundEffect>("SFX\\Buttonmove");

            //initialise the ai enemy
            AIControler.initialise(enemySheets, enemy1Sheets, enemy2Sheets, enemy3Sheets, enemy4Sheets);
            
            //add 20 enemies in a random position, with a random size
            for (int i = 0; i < 20; i++)
            {
                // Next(1, 5) returns 1 to 4, so after the -1 the cast only produces the first four
                // AIType values, 0 to 3.
                AIType eType = (AIType)(Rand.Next(1, 5)-1);

                // The upper bound is exclusive, so positions fall in the range -1500 to 1499 on
                // each axis.
                Vector2 vPos = new Vector2(Rand.Next(-1500, 1500), Rand.Next(-1500, 1500));

                //add an enemy ai which flocks back to the player
                AIControler.addAI(eType, vPos, Rand.Next(10, 80));
            }

            MediaPlayer.Play(menuMusic);
            MediaPlayer.IsRepeating = true;
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            //Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                this.Exit();

            //update the input controller
            Input.update((float)gameTime.ElapsedGameTime.TotalSeconds);

           switch (currentState)
            {
                case GameState.Menu:
                    
                    // The menu update is what moves currentState to InGame, so the check below
                    // sees the change in the same frame.
                    gameMenu.update((float)(gameTime.ElapsedGameTime.TotalSeconds));

                    //move our player behind the menu and play some cool AI
                    PlayerController.setPosition(new Vector2(6000, 6000));
                    // While the menu is shown, the player is parked at 6000,6000, away from the
                    // ±1500 spawn area, so the AI has a target to move toward.
                    PlayerController.update((float)(gameTime.ElapsedGameTime.TotalSeconds));
                    AIControler.menuUpdate((float)(gameTime.ElapsedGameTime.TotalSeconds), PlayerController.getPlayer());

                    //if player hits play...set our game state to ingame, and go through the process of resetting player position, wave
                    if (currentState == GameState.InGame)
                    {
                        //reset our player, enemies and wave
                        resetGame();
                    }
                    break;

                case GameState.InGame:



                    //update our local and global variables
                    waveDisplay.update((float)(gameTime.ElapsedGameTime.TotalSeconds));
                    fElapsedTime += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                    splitTimer.update((float)(gameTime.ElapsedGameTime.TotalSeconds));
                    playerHud.update((float)(gameTime.ElapsedGameTime.TotalSeconds));

                    //split or merge button is pressed
                    if (Input.getRightTrigger(0) >= 0.2f && splitTimer.isElapsed()==true)
                    {
                        splitTimer.reset();
                        PlayerController.split();
                    }
                    if (Input.getLeftTrigger(0) >= 0.2f && splitTimer.isElapsed() == true)
                    {
                        splitTimer.reset();
                        PlayerController.merge();
                    }

                    //the right shoulder adds one to the player's value
                    if (Input.isRightShoulderPressed(0) == true)
                    {
                        PlayerController.setValue(PlayerController.getValue() + 1);
                    }

                    //grab the controller input explicitly for this frame
                    GamePadState FrameInput = GamePad.GetState(PlayerIndex.One, GamePadDeadZone.Circular);

                    //movement and shooting
                    Vector2 VInput = FrameInput.ThumbSticks.Left;
                    PlayerController.setVelocity(VInput);
                    // The right stick is read again here instead of reusing FrameInput, and its
                    // vector gives the direction to shoot.
                    PlayerController.shoot(GamePad.GetState(PlayerIndex.One, GamePadDeadZone.Circular).ThumbSticks.Right);

                    //update the player controller
                    PlayerController.update((float)(gameTime.ElapsedGameTime.TotalSeconds));

                    //update our camera position to reflect the player
                    cam.setPosition(PlayerController.getPosition());
                    // The zoom shrinks by 0.1 for each player level, so level 3 gives 0.7, and the
                    // D-pad's adjustment is kept on top of it.
                    cam.setZoom(1.0f-(PlayerController.getCurrentLevel() * 0.1f) + fZoomAdjust);

                    //update the tree and enemies
                    TreeController.update((float)(gameTime.ElapsedGameTime.TotalSeconds));
                    AIControler.update((float)(gameTime.ElapsedGameTime.TotalSeconds), PlayerController.getPlayer());

                    //update the bullets
                    BulletController.update((float)(gameTime.ElapsedGameTime.TotalSeconds));

                    //if the dpad down or up is depressed,adjust zoom
                    if (Input.isDPadUpDown(0) == true)
                    {
                        // The D-pad adjusts the zoom by 0.05 per second, shown from the next frame.
                        fZoomAdjust += -0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                    if (Input.isDPadDownDown(0) == true)
                    {
                        fZoomAdjust += 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }

                    //if we have met our target we move on to the next wave, but we must stay active otherwise we have lost obviously
                    if (PlayerController.getValue() >= iTarget && fElapsedTime < fTimeLimit)
                    {
                        // iWave is advanced before nextWave reads it, and once it reaches 5
                        // nextWave switches to the win screen.
                        iWave++;
                        nextWave();
                    }

                    //if we got to the end of our wave we have lost
                    if (fElapsedTime >= fTimeLimit)
                    {
                        bWin = false;
                        currentState = GameState.GameOver;
                    }

                    //if we quited out of the game due to losing/choice to quit, we set up our menu again
                    if (currentState == GameState.Menu)
                    {
                        //add 20 random enemies to the environment to make it look alive on main menu
                        AIControler.clear();
                        for (int i = 0; i < 20; i++)
                        {
                            AIType eType = (AIType)(Rand.Next(1, 5) - 1);

                            Vector2 vPos = new Vector2(Rand.Next(-1500, 1500), Rand.Next(-1500, 1500));

                            //add an enemy ai which flocks back to the player
                            AIControler.addAI(eType, vPos, Rand.Next(10, 80));
                        }

                        MediaPlayer.Stop();
                        MediaPlayer.Play(menuMusic);
                    }
                    break;

                case GameState.GameOver:

                    //only allow exit back to menu once a press has been made and it was released after
                    if (Input.isAPressed(0) == true)
                    {
                        // resetGame loads wave 1 at once, so the next entry from the menu starts
                        // wave 1 fresh.
                        resetGame();
                        MediaPlayer.Stop();
                        MediaPlayer.Play(menuMusic);
                        MediaPlayer.IsRepeating = true;
                        currentState = GameState.Menu;
                    }
                    break;

                case GameState.Exit:
                    this.Exit();
                    break;
            }
            base.Update(gameTime);
        }

        //moves to next wave
        public void nextWave()
        {
            //win condition
            if (iWave > 4)
            {
                bWin = true;
                currentState = GameState.GameOver;
                return;
            }

            //reset the wave var on the hud
            waveDisplay.reset();

            //clear enemies
            AIControler.clear();

            //clear the trees and make new ones
            TreeController.clear();

            //centre player and camera
            PlayerController.setPosition(new Vector2(0, 0));
            cam.setZoom(1.0f);
            // Each wave's timer starts from zero. The end of the switch sets the target and time
            // limit, for example wave 3 gets 300 points in 90 s.
            fElapsedTime = 0f;

            //load this waves data
            switch (iWave)
            {
                //wave 1, target = 65
                case 0:

                    {
                        //add 17 trees in random positions
                        for (int i = 0; i < 17; i++)
                        {
                            TreeController.add(Rand.NextVector2(-2000, 2000));
                        }

                        //load 18 green, 20 yellow and 10 red enemies
                        for (int i = 0; i < 18; i++)
                        {
                            AIType eAType = AIType.Green;
                            // In every wave, enemies spawn within ±2500, which matches the
                            // environment bounds given in LoadContent, while trees stay within
                            // ±2000.
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eAType, vPos, Rand.Next(7, 20));
                        }

                        for (int i = 0; i < 20; i++)
                        {
                            AIType eBType = AIType.Yellow;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eBType, vPos, Rand.Next(20, 70));
                        }

                        for(int i = 0; i < 10;i++)
                        {
                            AIType eCType = AIType.Red;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eCType, vPos, Rand.Next(50, 100));
                        }

                        iTarget = 65;
                        fTimeLimit = 120;

                        break;
                    }

                //wave 2, target = 120
                case 1:

                    {
                        //add 14 trees in random positions
                        for (int i = 0; i < 14; i++)
                        {
                            TreeController.add(Rand.NextVector2(-2000, 2000));
                        }

                        //load 25 green, 30 yellow and 15 red enemies
                        for (int i = 0; i < 25; i++)
                        {
                            AIType eAType = AIType.Green;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eAType, vPos, Rand.Next(60, 120));
                        }

                        for (int i = 0; i < 30; i++)
                        {
                            AIType eBType = AIType.Yellow;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eBType, vPos, Rand.Next(100, 150));
                        }

                        for (int i = 0; i < 15; i++)
                        {
                            AIType eCType = AIType.Red;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eCType, vPos, Rand.Next(90, 200));
                        }

                        iTarget = 120;
                        fTimeLimit = 120;

                        break;
                    }

                //wave 3, target = 300
                case 2:

                    {
                        //add 10 trees in random positions
                        for (int i = 0; i < 10; i++)
                        {
                            TreeController.add(Rand.NextVector2(-2000, 2000));
                        }

                        //load 20 green, 35 red and 10 black enemies
                        for (int i = 0; i < 20; i++)
                        {
                            AIType eAType = AIType.Green;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eAType, vPos, Rand.Next(110, 210));
                        }

                        for (int i = 0; i < 35; i++)
                        {
                            AIType eBType = AIType.Red;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eBType, vPos, Rand.Next(160, 230));
                        }

                        for (int i = 0; i < 10; i++)
                        {
                            AIType eCType = AIType.Black;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eCType, vPos, Rand.Next(210, 260));
                        }

                        iTarget = 300;
                        fTimeLimit = 90;

                        break;
                    }

                //wave 4, target = 600
                case 3:

                    {
                        //add 12 trees in random positions
                        for (int i = 0; i < 12; i++)
                        {
                            TreeController.add(Rand.NextVector2(-2000, 2000));
                        }

                        //load 15 green, 20 red, 30 yellow and 20 black enemies
                        for (int i = 0; i < 15; i++)
                        {
                            AIType eAType = AIType.Green;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eAType, vPos, Rand.Next(290, 360));
                        }

                        for (int i = 0; i < 20; i++)
                        {
                            AIType eBType = AIType.Red;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eBType, vPos, Rand.Next(320, 420));
                        }

                        for (int i = 0; i < 30; i++)
                        {
                            AIType eCType = AIType.Yellow;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eCType, vPos, Rand.Next(410, 500));
                        }

                        for (int i = 0; i < 20; i++)
                        {
                            AIType eDType = AIType.Black;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eDType, vPos, Rand.Next(400, 600));
                        }

                        iTarget = 600;
                        fTimeLimit = 90;

                        break;
                    }

                //wave 5 (final wave), target = 1000
                case 4:

                    {
                        //add 10 trees in random positions
                        for (int i = 0; i < 10; i++)
                        {
                            TreeController.add(Rand.NextVector2(-2000, 2000));
                        }

                        //load 8 green, 10 red, 30 yellow and 30 black enemies
                        for (int i = 0; i < 8; i++)
                        {
                            AIType eAType = AIType.Green;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eAType, vPos, Rand.Next(580, 650));
                        }

                        for (int i = 0; i < 10; i++)
                        {
                            AIType eBType = AIType.Red;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eBType, vPos, Rand.Next(640, 700));
                        }

                        for (int i = 0; i < 30; i++)
                        {
                            AIType eCType = AIType.Yellow;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eCType, vPos, Rand.Next(690, 810));
                        }

                        for (int i = 0; i < 30; i++)
                        {
                            AIType eCType = AIType.Black;
                            Vector2 vPos = new Vector2(Rand.Next(-2500, 2500), Rand.Next(-2500, 2500));
                            AIControler.addAI(eCType, vPos, Rand.Next(830, 950));
                        }

                        iTarget = 1000;
                        fTimeLimit = 60;

                        break;
                    }
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            //clear our back buffer
            graphics.GraphicsDevice.Clear(Color.Black);
            
            //render according to state
            switch (currentState)
            {
                case GameState.Menu:

                    //render the menu
                    gameMenu.render(spriteBatch);
                    break;


                case GameState.InGame:

                    //render the game itself
                    gameEnv.render(spriteBatch, cam);
                    AIControler.render(spriteBatch, cam);
                    BulletController.render(spriteBatch, cam);
                    PlayerController.render(spriteBatch, cam);
                    TreeController.render(spriteBatch, cam);

                    //after the game so its rendered on top
                    playerHud.render(spriteBatch, spriteFont);

                    //render the wave number for 2.5 seconds
                    if (waveDisplay.isElapsed() == false)
                    {
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                        // The string is measured and half its width is taken off the screen
                        // centre, so the text appears centred horizontally at y = 180.
                        spriteBatch.DrawString(spriteFont, ("Wave : " + (iWave + 1) + " / 5"), new Vector2(GameHelper.ScreenWidth / 2f - spriteFont.MeasureString("Wave : " + (iWave + 1) + " / 5").X / 2, 180), Color.Red);
                        spriteBatch.End();
                    }

                    //non additive for time left
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    // The seconds left are cut to an int, so 119.7 shows as 119. The value can go
                    // negative for the frame in which the wave times out.
                    spriteBatch.DrawString(spriteFont, ((int)(fTimeLimit-fElapsedTime)).ToString(), new Vector2(GameHelper.ScreenWidth-200f, 55f), Color.Black);
                    spriteBatch.End();

                    break;


                case GameState.GameOver:

                    //show the win or loose game over screens
                    if (bWin == true)
                    {
                        sGameOverWin.render(spriteBatch);
                    }
                    else
                    {
                        sGameOver.render(spriteBatch);      
                    }                 
                    break;


                case GameState.Exit:
                    break;
            }
            base.Draw(gameTime);
        }

        //resets the game
        public void resetGame()
        {
            //set our player to new values
            PlayerController.setValue(1);
            PlayerController.merge();
            PlayerController.setPosition(new Vector2(0f, 0f));

            //reset all ai/bullets/trees
            AIControler.clear();
            TreeController.clear();
            // Only player bullets are cleared here, as BulletController.clear shows.
            BulletController.clear();

            //reset waves and load up the first wave
            iWave = 0;

            fElapsedTime = 0f;
            // resetGame calls nextWave directly without incrementing iWave, so iWave 0 loads wave
            // 1.
            nextWave();
        }
    }

    //a timer class used for our cooldown(s)
    class Timer
    {
        //length of the timer and time elapsed so far
        private float fLength;
        private float fElapsed;

        //sets the length of the timer
        public void setLength(float length)
        {
            // Setting a length also clears the elapsed time, so a new timer starts unexpired
            // unless its length is 0 or less.
            fLength = length;
            reset();
        }
        public void reset() { fElapsed = 0f; }
        public void update(float time) { fElapsed += time; }
        public Boolean isElapsed()
        {
            // isElapsed stays true until reset is called. The elapsed time keeps growing and is
            // never clamped.
            if (fElapsed >= fLength)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
