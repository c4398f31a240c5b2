/*
 * Drives the title menu with the virtual pad, as a player would. It checks the menu's backdrop
 * enemies, moving the selection and starting a wave, reading Game1's private menu and wave fields
 * by reflection. The start and exit checks sit in named collections. Under the ByName orderer the
 * start check runs before everything else, and the exit check, which ends the game's loop for
 * good, runs last.
 */
using Microsoft.Xna.Framework;
using Xunit;
using static NorreNia.Tests.TestGame;

namespace NorreNia.Tests
{
    /// <summary>
    /// ByName compares names ordinally, and "1" sorts before letters, so this collection runs
    /// first.
    /// </summary>
    [Collection("1 Start")]
    public class StartTests
    {
        [Fact]
        public void contentLoadsAndTheMenuOpensOverItsBackdrop()
        {
            // This is the first test on the game, so the state checked is the one right after
            // content loads.
            run(() =>
            {
                Assert.Equal(GameState.Menu, Game1.currentState);
                Assert.NotNull(Game1.spriteFont);
                Assert.NotNull(Game1.menuMusic);
                Assert.NotNull(Game1.menuClick);
                Assert.Equal(new Vector2(1024, 768), GameHelper.ScreenSize);
                // At least one backdrop enemy of these colours is already present in the menu.
                Assert.True(enemies<RedAI>().Count + enemies<BlackAI>().Count + enemies<YellowAI>().Count + enemies<GreenAI>().Count > 0);
            });
        }
    }

    public class MenuTests
    {
        /// <summary>
        /// Reads the highlighted button index from Game1's private menu object.
        /// </summary>
        static int selected()
        {
            return field<int>(field<object>(TheGame, "gameMenu"), "iSelectedButton");
        }

        static void stick(float y)
        {
            // The menu's input timer runs only in the menu: 0.25 s of game time.
            run(idle(20));
            // Pushes until Input reads Y past 0.5 with the same sign as y, then releases until the
            // stick reads zero again.
            pad(() => Pad.setLeftStick(new Vector2(0, y)), () => Input.getLeftThumb(0).Y * y > 0.5f,
                () => Pad.setLeftStick(Vector2.Zero), () => Input.getLeftThumb(0) == Vector2.Zero);
        }

        [Fact]
        public void theStickMovesTheSelectionWithWrapAroundAndAStartsWaveOne()
        {
            backToMenu();
            // Starts from button 0, whatever earlier tests left selected.
            run(() => setField(field<object>(TheGame, "gameMenu"), "iSelectedButton", 0));
            // XNA's Y points up, so y = -1 is down and moves the selection from 0 to 1.
            stick(-1);
            Assert.Equal(1, selected());
            stick(1);
            // Two moves up from 1 go to 0 and then wrap to 3, the last button.
            stick(1);
            Assert.Equal(3, selected());
            // One move down from 3 wraps back to 0.
            stick(-1);
            Assert.Equal(0, selected());

            // A on button 0 starts wave 0 with a target of 65 and 17 trees.
            pressA(() =>
            {
                Assert.Equal(GameState.InGame, Game1.currentState);
                Assert.Equal(0, field<int>(TheGame, "iWave"));
                Assert.Equal(65, field<int>(TheGame, "iTarget"));
                Assert.Equal(17, field<System.Collections.Generic.List<Tree>>(typeof(TreeController), "treeList").Count);
                // Enemies may already have eaten each other.
                Assert.InRange(enemies<GreenAI>().Count, 1, 18);
            });
            backToMenu();
        }

        [Fact]
        public void theMenuBackdropReplacesEveryEnemyThatDies()
        {
            backToMenu();
            int reds = 0;
            run(() =>
            {
                AIControler.addAI(AIType.Red, new Vector2(1400, 1400), 30);
                reds = enemies<RedAI>().Count;
                // A size of 0 leaves the new red dead for the menu's next update.
                enemies<RedAI>()[reds - 1].setSize(0);
            });
            // The game's own menu loop runs AIControler.menuUpdate.
            run(() =>
            {
                Assert.Equal(reds, enemies<RedAI>().Count);
                Assert.All(enemies<RedAI>(), r => Assert.False(r.isDead()));
            });
        }

        [Fact]
        public void inGameADeadEnemyIsRemovedAndTargetsAboveItShiftDown()
        {
            run(() =>
            {
                // Runs in the menu state, calling update directly rather than through the game's
                // loop.
                AIControler.clear();
                // The menu keeps the player parked far away.
                Player far = PlayerController.getPlayer();
                AIControler.addAI(AIType.Red, new Vector2(0, 0), 30);
                AIControler.addAI(AIType.Red, new Vector2(100, 0), 30);
                // Blue enemies far from everything, aiming at the two reds.
                AIControler.addAI(AIType.Blue, new Vector2(2000, 2000), 5);
                AIControler.addAI(AIType.Blue, new Vector2(2000, -2000), 5);
                var blues = enemies<BlueAI>();
                // Blue 0 aims at red 1, and blue 1 aims at red 0, which is about to die.
                blues[0].setTarget(AITarget.Red); blues[0].setTargetID(1);
                blues[1].setTarget(AITarget.Red); blues[1].setTargetID(0);
                enemies<RedAI>()[0].setSize(0);

                AIControler.update(0.001f, far);

                Assert.Single(enemies<RedAI>());
                Assert.Equal(AITarget.Red, blues[0].getTarget());
                // Removing red 0 moves red 1 to index 0, and blue 0's target ID follows it down.
                Assert.Equal(0, blues[0].getTargetID());
                Assert.Equal(AITarget.Player, blues[1].getTarget());
                // Blue 1 lost its target, so it falls back to the player and wanders.
                Assert.Equal(AIState.Wander, field<AIState>(blues[1], "state"));
            });
            backToMenu();
        }
    }

    /// <summary>
    /// "z" sorts after the other names, so this runs last: no test can use the game once its loop
    /// has ended.
    /// </summary>
    [Collection("z Exit")]
    public class ExitTests
    {
        [Fact]
        public void AOnExitEndsTheGame()
        {
            backToMenu();
            // Selects button 3, the one that exits the game.
            run(() => setField(field<object>(TheGame, "gameMenu"), "iSelectedButton", 3));
            pressA();
            // Join returns true if the game's thread ends within 30 s.
            Assert.True(loopEnded(30000));
            Assert.Equal(GameState.Exit, Game1.currentState);
        }
    }
}
