using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using NorreNia.KeyboardPad;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("NorreNia.Tests.ByName", "NorreNia.Tests")]

namespace NorreNia.Tests
{
    /// <summary>
    /// The one Game1 of the test run: its Run() loop on a thread of its own, with a component that
    /// runs each test's steps on the game's thread, one step a frame, after the game's own update.
    /// A step that returns false runs again the next frame.
    /// </summary>
    public static class TestGame
    {
        static Game1 game;
        static Thread thread;
        static Exception loopFault;
        static readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        static Exception stepFault;
        public static VirtualPad Pad;

        class Stepper : GameComponent
        {
            public Stepper(Game g) : base(g) { }
            public override void Update(GameTime gameTime)
            {
                Func<bool> step;
                lock (steps)
                {
                    if (steps.Count == 0) return;
                    step = steps.Peek();
                }
                try { if (!step()) return; }
                catch (Exception e) { stepFault = e; }
                lock (steps)
                {
                    steps.Dequeue();
                    if (stepFault != null) steps.Clear();
                    Monitor.PulseAll(steps);
                }
            }
        }

        public static Game1 TheGame
        {
            get
            {
                if (thread == null)
                {
                    var ready = new ManualResetEventSlim();
                    thread = new Thread(() =>
                    {
                        game = new Game1();
                        Pad = new VirtualPad();
                        game.Components.Add(new Stepper(game));
                        ready.Set();
                        try { game.Run(); } catch (Exception e) { loopFault = e; }
                    }) { IsBackground = true };
                    thread.Start();
                    ready.Wait();
                }
                return game;
            }
        }

        /// <summary>
        /// Runs the steps on the game's thread, one a frame, and waits for the last. The game
        /// runs on between two calls, so steps that must follow each other go in one call.
        /// </summary>
        public static void run(params Action[] frames)
        {
            wait(frames.Select(once).ToArray());
        }

        static Func<bool> once(Action step)
        {
            return () => { step(); return true; };
        }

        static void wait(params Func<bool>[] frames)
        {
            _ = TheGame;
            lock (steps)
            {
                stepFault = null;
                foreach (Func<bool> f in frames) steps.Enqueue(f);
                DateTime end = DateTime.Now.AddSeconds(30 + frames.Length);
                while (steps.Count > 0 && thread.IsAlive && DateTime.Now < end)
                    Monitor.Wait(steps, 200);
                if (stepFault != null)
                    throw new Exception("step failed", stepFault);
                int left = steps.Count;
                steps.Clear();
                Assert.True(left == 0, "the game did not run the steps, or a check never held: " + loopFault);
            }
        }

        public static Action[] idle(int frames)
        {
            return Enumerable.Repeat<Action>(() => { }, frames).ToArray();
        }

        /// <summary>
        /// Pushes, checks once a frame until the game's own Input has read the push, releases,
        /// checks likewise for the release, then runs the steps after: SDL takes a pad change only
        /// when the loop pumps its events, once a tick, and a tick that falls behind runs several
        /// updates.
        /// </summary>
        public static void pad(Action push, Func<bool> read, Action release, Func<bool> released, params Action[] then)
        {
            wait(new[] { once(push), read, once(release), released }.Concat(then.Select(once)).ToArray());
        }

        /// <summary>
        /// Holds A until the game reads it and lets go: Input's "pressed" fires on the release.
        /// </summary>
        public static void pressA(params Action[] then)
        {
            pad(() => Pad.setButtonDown(VirtualPad.Button.A, true), () => Input.isADown(0),
                () => Pad.setButtonDown(VirtualPad.Button.A, false), () => !Input.isADown(0), then);
        }

        /// <summary>
        /// Through the game's own way back: the end screen, then A.
        /// </summary>
        public static void backToMenu()
        {
            run(() => { Pad.reset(); Game1.currentState = GameState.GameOver; });
            pressA(() => Assert.Equal(GameState.Menu, Game1.currentState));
        }

        /// <summary>
        /// Wave 1 from the menu, emptied of enemies and trees so a test sets up its own.
        /// </summary>
        public static void startEmptyWave()
        {
            run(() => { Pad.reset(); Game1.currentState = GameState.InGame; TheGame.resetGame(); AIControler.clear(); TreeController.clear(); });
        }

        public static bool loopEnded(int ms)
        {
            return thread.Join(ms);
        }

        public static T field<T>(object owner, string name)
        {
            return (T)fieldInfo(owner, name).GetValue(owner is Type ? null : owner);
        }

        public static void setField(object owner, string name, object value)
        {
            fieldInfo(owner, name).SetValue(owner is Type ? null : owner, value);
        }

        static FieldInfo fieldInfo(object owner, string name)
        {
            Type t = owner as Type ?? owner.GetType();
            return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
        }

        public static List<T> enemies<T>()
        {
            return field<List<T>>(typeof(AIControler), "l" + typeof(T).Name);
        }
    }

    /// <summary>
    /// Collections run by name, so the one that ends the game's loop runs last.
    /// </summary>
    public class ByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
        }
    }
}
