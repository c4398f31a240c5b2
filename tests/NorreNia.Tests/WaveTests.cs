/*
 * Xunit tests that drive the game through TestGame helpers: each test starts an empty wave,
 * changes a value inside run, then asserts in a later run call which state the game moved to.
 */
using Xunit;
using static NorreNia.Tests.TestGame;

namespace NorreNia.Tests
{
    public class WaveTests
    {
        [Fact]
        public void reachingTheTargetInTimeLoadsTheNextWaveUntilTheFifthIsWon()
        {
            startEmptyWave();
            // A value of 65 clears wave 0, so the game loads wave 1 with target 120 and 25 GreenAI
            // enemies.
            run(() => PlayerController.setValue(65), () =>
            {
                Assert.Equal(GameState.InGame, Game1.currentState);
                Assert.Equal(1, field<int>(TheGame, "iWave"));
                Assert.Equal(120, field<int>(TheGame, "iTarget"));
                Assert.Equal(25, enemies<GreenAI>().Count);
                AIControler.clear();
                TreeController.clear();
                // Enemies and trees are cleared and the wave is set to 4 so the next win completes
                // the fifth wave.
                setField(TheGame, "iWave", 4);
                PlayerController.setValue(1000);
            });
            run(() =>
            {
                Assert.Equal(GameState.GameOver, Game1.currentState);
                Assert.True(Game1.bWin);
            });
            backToMenu();
        }

        [Fact]
        public void runningOutOfTimeLosesAndAOnTheEndScreenGoesBackToTheMenu()
        {
            startEmptyWave();
            // An elapsed time of 120 with no target reached counts as running out of time.
            run(() => setField(TheGame, "fElapsedTime", 120f));
            run(() =>
            {
                Assert.Equal(GameState.GameOver, Game1.currentState);
                Assert.False(Game1.bWin);
            });
            pressA(() => Assert.Equal(GameState.Menu, Game1.currentState));
        }
    }
}
