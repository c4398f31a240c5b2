/*
 * Checks the player's movement, shooting, splitting into orbs and levelling. Tests that read the
 * pad start an empty wave, hold the virtual stick until the game's Input has read it, and then
 * call the PlayerController or Player update methods directly with set time steps. The worked
 * speeds come from those steps: 400 a second whole, 160 split. Tests that start a wave return to
 * the menu at the end, and the levelling test sets the value back to 1.
 */
using Microsoft.Xna.Framework;
using Xunit;
using static NorreNia.Tests.TestGame;

namespace NorreNia.Tests
{
    public class PlayerTests
    {
        static Player player { get { return PlayerController.getPlayer(); } }

        [Fact]
        public void theLeftStickMovesThePlayerAtItsSpeedAndNotOutOfTheWorld()
        {
            startEmptyWave();
            // Holds the left stick right until Input reads X past 0.5, then releases until it
            // reads zero before the checks run.
            pad(() => Pad.setLeftStick(new Vector2(1, 0)), () => Input.getLeftThumb(0).X > 0.5f,
                () => Pad.setLeftStick(Vector2.Zero), () => Input.getLeftThumb(0) == Vector2.Zero, () =>
            {
                Assert.True(PlayerController.getPosition().X > 0);

                PlayerController.setPosition(Vector2.Zero);
                // Velocity Y points up, so 0.5 s ends at screen Y = -200, which is 400 per second.
                PlayerController.setVelocity(new Vector2(0, 1));
                PlayerController.update(0.5f);
                Assert.Equal(0f, Vector2.Distance(new Vector2(0, -200), PlayerController.getPosition()), 3);

                // Split, the player covers 80 in 0.5 s, which is 160 per second.
                PlayerController.split();
                PlayerController.setVelocity(new Vector2(1, 0));
                PlayerController.update(0.5f);
                Assert.Equal(0f, Vector2.Distance(new Vector2(80, -200), PlayerController.getPosition()), 3);
                PlayerController.merge();

                // A step right from x = 2450 leaves it where it is.
                PlayerController.setPosition(new Vector2(2450, 0));
                PlayerController.update(0.5f);
                Assert.Equal(new Vector2(2450, 0), PlayerController.getPosition());
            });
            backToMenu();
        }

        [Fact]
        public void shotsFollowTheStickAtTheFireRateAndDieFarAway()
        {
            startEmptyWave();
            // Held until the fire-rate timer lets a shot go.
            pad(() => { BulletController.clear(); Pad.setRightStick(new Vector2(0, 1)); }, () => BulletController.getPlayerBulletCount() > 0,
                () => Pad.setRightStick(Vector2.Zero), () => Input.getRightThumb(0) == Vector2.Zero, () =>
            {
                // The hold only ended once a bullet existed, so at least one is expected here.
                Assert.True(BulletController.getPlayerBulletCount() > 0);

                BulletController.clear();
                PlayerController.setPosition(Vector2.Zero);
                // A full second lets the fire-rate timer elapse before the shots below.
                player.update(1f);
                Vector2 from = PlayerController.getPosition();
                PlayerController.shoot(new Vector2(0, 1));
                PlayerController.shoot(new Vector2(0, 1));
                // The second shot at the same moment is held back by the fire rate.
                Assert.Equal(1, BulletController.getPlayerBulletCount());
                BulletController.update(0.1f);
                Vector2 shot = BulletController.getPlayerBulletPos(0) - from;
                Assert.Equal(0, shot.X, 3);
                // Stick up sends the bullet straight up the screen: X stays the same and Y
                // decreases.
                Assert.True(shot.Y < 0);

                player.update(0.25f);
                PlayerController.shoot(new Vector2(1, 0));
                // 0.25 s later a shot is allowed again, so the interval is at most 0.25 s.
                Assert.Equal(2, BulletController.getPlayerBulletCount());

                BulletController.clear();
                PlayerController.split();
                player.update(1f);
                PlayerController.shoot(new Vector2(1, 0));
                // Split, 1 s is not enough for a shot.
                Assert.Equal(0, BulletController.getPlayerBulletCount());
                player.update(0.75f);
                PlayerController.shoot(new Vector2(1, 0));
                // By 1.75 s one shot gives eleven bullets, so the split interval is above 1 s and
                // at most 1.75 s.
                Assert.Equal(11, BulletController.getPlayerBulletCount());
                PlayerController.merge();

                // Damage 1 flies at 500 a second: 950 away it stays, 1050 away it is gone.
                BulletController.clear();
                player.update(1f);
                PlayerController.shoot(new Vector2(-1, 0));
                // 1.9 s at 500 a second is 950.
                BulletController.update(1.9f);
                player.update(0f);
                Assert.Equal(1, BulletController.getPlayerBulletCount());
                // 0.2 s more makes 2.1 s, which is 1050.
                BulletController.update(0.2f);
                player.update(0f);
                Assert.Equal(0, BulletController.getPlayerBulletCount());
            });
            backToMenu();
        }

        [Fact]
        public void splitMakesTenTrailingOrbsOnceAndMergeRemovesThem()
        {
            run(() =>
            {
                PlayerController.merge();
                // A second split adds no further orbs.
                PlayerController.split();
                PlayerController.split();
                Assert.Equal(10, player.getOrbs().Count);
                PlayerController.merge();
                Assert.Empty(player.getOrbs());
            });
        }

        [Fact]
        public void orbsFollowTheTrailInOrderWithoutOverlapping()
        {
            run(() =>
            {
                PlayerController.setValue(10);
                PlayerController.setPosition(Vector2.Zero);
                PlayerController.split();
                PlayerController.setVelocity(new Vector2(1, 0));
                // 300 steps of 0.02 s make 6 s at 160 a second, which is 960.
                for (int i = 0; i < 300; i++) player.update(0.02f);
                var orbs = player.getOrbs();
                // The player is 960 along; the chain of ten trails it.
                Assert.All(orbs, o => Assert.InRange(o.getPosition().X, 200, 960));
                for (int i = 1; i < orbs.Count; i++)
                {
                    // Each orb aims at a trail point no later than the orb ahead of it.
                    Assert.True(orbs[i].getTargetTrail() <= orbs[i - 1].getTargetTrail());
                    // Centres are at least half the sum of both widths apart, less 1.
                    Assert.True(Vector2.Distance(orbs[i].getPosition(), orbs[i - 1].getPosition()) >= (orbs[i].getWidth() + orbs[i - 1].getWidth()) / 2 - 1);
                }
                PlayerController.merge();
            });
        }

        [Fact]
        public void valueThresholdsRaiseTheLevelAndTheHudShowsItsProgress()
        {
            run(() =>
            {
                PlayerController.setPosition(Vector2.Zero);
                // 64 is below the first threshold, 65.
                PlayerController.setValue(64);
                PlayerController.update(0f);
                Assert.Equal(0, PlayerController.getCurrentLevel());
                PlayerController.setValue(65);
                PlayerController.update(0f);
                Assert.Equal(1, PlayerController.getCurrentLevel());
                PlayerController.setValue(300);
                PlayerController.update(0f);
                Assert.Equal(3, PlayerController.getCurrentLevel());
                PlayerController.setValue(5000);
                PlayerController.update(0f);
                Assert.Equal(4, PlayerController.getCurrentLevel());
                PlayerController.setValue(210);
                // Right after setValue the level reads 0, not the 4 it had; only update recomputes
                // it.
                Assert.Equal(0, PlayerController.getCurrentLevel());
                PlayerController.update(0f);
                Assert.Equal(2, PlayerController.getCurrentLevel());
                // At 210 the player is level 2 and halfway to level 3.
                Assert.Equal(0.5f, PlayerController.getLevelProgress(), 3);

                object hud = field<object>(TheGame, "playerHud");
                ((GameHUD)hud).update(0f);
                // At progress 0.5 the HUD's evolution bar is scaled to 90 across.
                Assert.Equal(90f, field<Sprite>(hud, "sEvolutionBar").getScale().X, 3);

                PlayerController.setValue(3);
                // Unlike the level, progress follows the value at once, without an update.
                Assert.Equal(0.6f, PlayerController.getLevelProgress(), 3);
                // Sets the value back to 1 for the other tests.
                PlayerController.setValue(1);
            });
        }
    }
}
