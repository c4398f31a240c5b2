/*
 * Checks enemy behaviour on the one shared game. Each test queues its steps through TestGame.run
 * so they execute on the game's thread, adds enemies to AIControler's static lists, and advances
 * them with a short AIControler.update. It then reads the private lists back by reflection through
 * enemies<T> and field. The lists, the player and the bullets are shared by every test, so each
 * test clears what it adds, and some restore the player's value or go back to the menu when they
 * end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static NorreNia.Tests.TestGame;

namespace NorreNia.Tests
{
    public class EnemyTests
    {
        static Player player { get { return PlayerController.getPlayer(); } }

        /// <summary>
        /// Clearing first makes the new shot player bullet 0 and keeps older bullets from landing
        /// on the enemy.
        /// </summary>
        static void shootAt(Vector2 where, int damage)
        {
            BulletController.clear();
            // A bullet's box sits up and left of its position, by its unscaled centre.
            BulletController.addPlayerBullet(GameHelper.ContentManager.Load<Texture2D>("bullet"), 0, damage, where + new Vector2(20, 20), new Vector2(1, 0));
        }

        [Fact]
        public void bulletsHurtEnemiesNoBiggerThanThePlayerAndCostAgainstBiggerOnes()
        {
            // The whole scenario goes in one run call: between calls the game keeps updating, and
            // enemies and bullets would move on.
            run(() =>
            {
                AIControler.clear();
                // Parks the player far from the enemy at (300, 300), so only the bullet reaches
                // it.
                PlayerController.setPosition(new Vector2(-2000, -2000));
                // Value 50 is at least the red's 30 and below the yellow's 100 added later.
                PlayerController.setValue(50);
                Vector2 at = new Vector2(300, 300);
                AIControler.addAI(AIType.Red, at, 30);
                shootAt(at, 10);
                // A 0.001 s step lets the hit register while the enemy barely moves off the
                // bullet.
                AIControler.update(0.001f, player);
                // Damage 10 on a size-30 red: the red drops to 20, the player goes from 50 to 55,
                // and the bullet is spent.
                Assert.Equal(20, enemies<RedAI>()[0].getSize());
                Assert.Equal(55, PlayerController.getValue());
                Assert.False(BulletController.getPlayerBullet(0).isAlive());

                // Damage 25 on the remaining size 20 removes the red, and the player gains another
                // 5, reaching 60.
                shootAt(at, 25);
                AIControler.update(0.001f, player);
                Assert.Empty(enemies<RedAI>());
                Assert.Equal(60, PlayerController.getValue());

                AIControler.addAI(AIType.Yellow, at, 100);
                shootAt(at, 10);
                AIControler.update(0.001f, player);
                // Against a yellow of 100, bigger than the player's 60, the bullet does no harm.
                // It is still used up, and it costs the player 1.
                Assert.Equal(100, enemies<YellowAI>()[0].getSize());
                Assert.Equal(59, PlayerController.getValue());
                Assert.False(BulletController.getPlayerBullet(0).isAlive());

                AIControler.clear();
                // Clearing the yellow leaves the blue as the only enemy in the bullet's way.
                AIControler.addAI(AIType.Blue, at, 5);
                shootAt(at, 10);
                AIControler.update(0.001f, player);
                // The blue keeps its size 5, and the bullet is not stopped.
                Assert.Equal(5, enemies<BlueAI>()[0].getSize());
                Assert.True(BulletController.getPlayerBullet(0).isAlive());
                BulletController.clear();
                AIControler.clear();
                // Sets the value to 1 before leaving, as the other tests that change it do.
                PlayerController.setValue(1);
            });
        }

        [Fact]
        public void touchingBlackFeedsThePlayerAndAnyOtherColourEatsIt()
        {
            // Starts wave 1 with no enemies or trees, so only the enemies added here can reach the
            // player.
            startEmptyWave();
            run(() =>
            {
                // Each enemy is placed right on the player, so they touch on the next update.
                Vector2 at = PlayerController.getPosition();
                PlayerController.setValue(10);
                AIControler.addAI(AIType.Black, at, 30);
                AIControler.update(0.001f, player);
                // Touching a size-30 black raises the player from 10 to 40, and the black shrinks
                // to 20.
                Assert.Equal(40, PlayerController.getValue());
                Assert.Equal(20, enemies<BlackAI>()[0].getSize());

                AIControler.clear();
                AIControler.addAI(AIType.Green, at, 30);
                // A size-30 green touching the player at 40 takes it all: the player drops to 0
                // and the green grows to 70.
                AIControler.update(0.001f, player);
                Assert.Equal(0, PlayerController.getValue());
                Assert.Equal(70, enemies<GreenAI>()[0].getSize());
                AIControler.clear();
            });
            // A second run call, so the game's own update sees the value of 0 before the state is
            // checked.
            run(() =>
            {
                Assert.Equal(GameState.GameOver, Game1.currentState);
                Assert.False(Game1.bWin);
            });
            // Goes back through the end screen, so later tests start from the menu.
            backToMenu();
        }

        [Fact]
        public void enemiesChaseOrFleeByWhatIsNear()
        {
            run(() =>
            {
                AIControler.clear();
                // A fresh Player, not the game's own, so moving it does not disturb the running
                // game.
                Player p = new Player();
                p.setPosition(new Vector2(-2400, -2400));
                AIControler.addAI(AIType.Blue, new Vector2(1000, 1000), 10);
                // The red of 50 sits 200 to the right of the size-10 blue.
                AIControler.addAI(AIType.Red, new Vector2(1200, 1000), 50);
                BlueAI blue = enemies<BlueAI>()[0];

                // A bigger red within half a screen: flee from it.
                blue.attackAndFleeCheck(0, p);
                Assert.Equal(AITarget.Red, blue.getTarget());
                // state is private and is read by reflection.
                Assert.Equal(AIState.Flee, field<AIState>(blue, "state"));

                // The player within a quarter screen comes first: attack it.
                p.setPosition(new Vector2(1100, 1000));
                // At 100 away the player takes priority, even though the red is still 200 away.
                blue.attackAndFleeCheck(0, p);
                Assert.Equal(AITarget.Player, blue.getTarget());
                Assert.Equal(AIState.Attack, field<AIState>(blue, "state"));

                // Greens hunt greens under a twentieth of their size, and wander when nothing is near.
                AIControler.clear();
                p.setPosition(new Vector2(-2400, -2400));
                AIControler.addAI(AIType.Green, new Vector2(1000, 1000), 100);
                GreenAI green = enemies<GreenAI>()[0];
                // Alone, with the player far off in the corner, the green finds no target.
                green.attackAndFleeCheck(0, p);
                Assert.Equal(AIState.Wander, field<AIState>(green, "state"));
                // A second green of size 4 is under 100 / 20 = 5, so the first green picks it.
                AIControler.addAI(AIType.Green, new Vector2(1100, 1000), 4);
                green.attackAndFleeCheck(0, p);
                Assert.Equal(AITarget.Green, green.getTarget());
                // A target ID is an index into the green list, and the newcomer sits at index 1.
                Assert.Equal(1, green.getTargetID());
                Assert.Equal(AIState.Attack, field<AIState>(green, "state"));

                // A split player near enough, with less value an orb than this green: attack it.
                p.initialise(new Texture2D[] { GameHelper.ContentManager.Load<Texture2D>("chelly01") }, null);
                p.setPosition(new Vector2(1000, 1400));
                p.split();
                // The green picks the split player, 400 away, over the small green that is still
                // at index 1.
                green.attackAndFleeCheck(0, p);
                Assert.Equal(AITarget.Player, green.getTarget());

                // A lone black, with the player's value past the third level, has no one to hunt,
                // itself included.
                AIControler.clear();
                p.setPosition(new Vector2(-2400, -2400));
                p.setValue(30);
                // The black is the only enemy, so the only candidate in its own list is itself.
                AIControler.addAI(AIType.Black, new Vector2(1000, 1000), 40);
                BlackAI black = enemies<BlackAI>()[0];
                black.attackAndFleeCheck(0, p);
                Assert.Equal(AIState.Wander, field<AIState>(black, "state"));
                AIControler.clear();
            });
        }

        /// <summary>
        /// InRange is inclusive, so an offset of up to 601 on either axis passes.
        /// </summary>
        static void assertWaypointNear(BaseAI ai)
        {
            Vector2 off = field<Vector2>(ai, "vTargetPosition") - ai.getPosition();
            Assert.InRange(off.X, -601, 601);
            Assert.InRange(off.Y, -601, 601);
        }

        [Fact]
        public void enemiesWanderToWaypointsWithin600PerAxisAndComeBackFromTheEdge()
        {
            run(() =>
            {
                // Keeps the player in the corner opposite the enemies at (2000, -2000).
                PlayerController.setPosition(new Vector2(-2400, 2400));
                foreach (AIType type in new[] { AIType.Blue, AIType.Red, AIType.Black, AIType.Yellow, AIType.Green })
                {
                    AIControler.clear();
                    AIControler.addAI(type, new Vector2(2000, -2000), 10);
                    // Uses the same "l" + name + "AI" field pattern as enemies<T>, read as a plain
                    // IList so one loop covers all five types.
                    BaseAI ai = (BaseAI)field<System.Collections.IList>(typeof(AIControler), "l" + type + "AI")[0];
                    // A waypoint equal to the enemy's own position counts as reached, so the
                    // update has to draw a new one.
                    setField(ai, "vTargetPosition", ai.getPosition());
                    AIControler.update(0.001f, player);
                    assertWaypointNear(ai);
                }

                // Back within 1800 of the centre, Return draws a waypoint and wanders again.
                AIControler.clear();
                // At (1200, -1200) the red is about 1697 from the centre, inside the 1800.
                AIControler.addAI(AIType.Red, new Vector2(1200, -1200), 10);
                RedAI red = enemies<RedAI>()[0];
                // Forces Return directly, since the state field is private.
                setField(red, "state", AIState.Return);
                AIControler.update(0.001f, player);
                Assert.Equal(AIState.Wander, field<AIState>(red, "state"));
                assertWaypointNear(red);
                AIControler.clear();
            });
        }

        [Fact]
        public void touchingEnemiesGiveTheSmallerOnesSizeToTheBiggerOnce()
        {
            run(() =>
            {
                AIControler.clear();
                PlayerController.setPosition(new Vector2(-2400, -2400));
                // Both enemies share one point, so they touch on the first update.
                AIControler.addAI(AIType.Blue, new Vector2(1000, 1000), 30);
                AIControler.addAI(AIType.Red, new Vector2(1000, 1000), 10);
                AIControler.update(0.001f, player);
                Assert.Empty(enemies<RedAI>());
                // The red's 10 is added to the blue's 30 once in one update, giving 40, and the
                // red is removed.
                Assert.Equal(40, enemies<BlueAI>()[0].getSize());
                AIControler.clear();
            });
        }

        [Fact]
        public void aTreeSpawnsABlueEnemyAtOnceAndAgainEachTimeItsTimerElapses()
        {
            run(() =>
            {
                AIControler.clear();
                TreeController.clear();
                // Adding a tree spawns a blue immediately, before any update.
                TreeController.add(new Vector2(500, 500));
                Assert.Single(enemies<BlueAI>());
                // After 10 s there is still no second blue.
                TreeController.update(10f);
                Assert.Single(enemies<BlueAI>());
                // By 18 s in total a second blue has spawned, so the timer is longer than 10 s and
                // at most 18 s.
                TreeController.update(8f);
                Assert.Equal(2, enemies<BlueAI>().Count);
                // One more second, 19 s in total, brings no third blue.
                TreeController.update(1f);
                Assert.Equal(2, enemies<BlueAI>().Count);
                TreeController.clear();
                AIControler.clear();
            });
        }
    }
}
