// Stand-in for a gamepad: starts the real game and drives a virtual pad from the keyboard, for
// the controls the game reads. Keys are listed in the README.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace NorreNia.KeyboardPad
{
    public class KeyboardPad : GameComponent
    {
        VirtualPad pad;

        public KeyboardPad(Game game, VirtualPad pad) : base(game)
        {
            this.pad = pad;
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState k = Keyboard.GetState();
            pad.setLeftStick(stick(k, Keys.Left, Keys.Right, Keys.Down, Keys.Up));
            pad.setRightStick(stick(k, Keys.A, Keys.D, Keys.S, Keys.W));
            // The triggers here are only ever fully off or fully on, 0 or 1, where a real pad's
            // analogue triggers also report the values in between.
            pad.setTriggers(k.IsKeyDown(Keys.Q) ? 1 : 0, k.IsKeyDown(Keys.E) ? 1 : 0);
            pad.setButtonDown(VirtualPad.Button.A, k.IsKeyDown(Keys.Enter));
            pad.setButtonDown(VirtualPad.Button.B, k.IsKeyDown(Keys.Back));
            pad.setButtonDown(VirtualPad.Button.Back, k.IsKeyDown(Keys.End));
            pad.setButtonDown(VirtualPad.Button.RightShoulder, k.IsKeyDown(Keys.R));
            pad.setButtonDown(VirtualPad.Button.DPadUp, k.IsKeyDown(Keys.PageUp));
            pad.setButtonDown(VirtualPad.Button.DPadDown, k.IsKeyDown(Keys.PageDown));
        }

        static Vector2 stick(KeyboardState k, Keys left, Keys right, Keys down, Keys up)
        {
            return new Vector2((k.IsKeyDown(right) ? 1 : 0) - (k.IsKeyDown(left) ? 1 : 0), (k.IsKeyDown(up) ? 1 : 0) - (k.IsKeyDown(down) ? 1 : 0));
        }

        static void Main()
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new KeyboardPad(game, new VirtualPad()));
                game.Run();
            }
        }
    }
}
