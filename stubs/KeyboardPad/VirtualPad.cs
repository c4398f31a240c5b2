// Stand-in for a gamepad: a virtual SDL game controller attached inside the game's own process,
// so MonoGame's GamePad.GetState reads it through its normal path. Not a device driver.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;

namespace NorreNia.KeyboardPad
{
    public class VirtualPad
    {
        // SDL's game-controller order for a virtual pad's buttons and axes.
        public enum Button { A, B, X, Y, Back, Guide, Start, LeftStick, RightStick, LeftShoulder, RightShoulder, DPadUp, DPadDown, DPadLeft, DPadRight }
        enum Axis { LeftX, LeftY, RightX, RightY, TriggerLeft, TriggerRight }

        delegate int AttachVirtual(int type, int naxes, int nbuttons, int nhats);
        delegate IntPtr JoystickOpen(int index);
        delegate int SetVirtualAxis(IntPtr joystick, int axis, short value);
        delegate int SetVirtualButton(IntPtr joystick, int button, byte value);

        SetVirtualAxis setAxis;
        SetVirtualButton setButton;
        IntPtr joystick;

        /// <summary>
        /// Must be called after the game is created, when MonoGame has loaded and started SDL: the
        /// pad has to live in that same SDL library, found among the process's loaded ones.
        /// </summary>
        public VirtualPad()
        {
            string sdl = File.ReadLines("/proc/self/maps").Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length >= 6 && Path.GetFileName(f[5]).StartsWith("libSDL2")).Select(f => f[5]).First();
            IntPtr lib = NativeLibrary.Load(sdl);
            T get<T>(string name) { return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(lib, name)); }
            setAxis = get<SetVirtualAxis>("SDL_JoystickSetVirtualAxis");
            setButton = get<SetVirtualButton>("SDL_JoystickSetVirtualButton");
            // SDL_JOYSTICK_TYPE_GAMECONTROLLER is 1: 6 axes, 15 buttons, no hats.
            int index = get<AttachVirtual>("SDL_JoystickAttachVirtual")(1, 6, 15, 0);
            joystick = get<JoystickOpen>("SDL_JoystickOpen")(index);
            if (index < 0 || joystick == IntPtr.Zero)
                throw new InvalidOperationException("SDL could not attach the virtual pad");
        }

        public void setButtonDown(Button button, bool down)
        {
            setButton(joystick, (int)button, (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// Stick vectors as XNA gives them, Y up; SDL's Y grows downward.
        /// </summary>
        public void setLeftStick(Vector2 stick) { setStick(Axis.LeftX, stick); }
        public void setRightStick(Vector2 stick) { setStick(Axis.RightX, stick); }

        void setStick(Axis x, Vector2 stick)
        {
            setAxis(joystick, (int)x, toAxis(stick.X));
            setAxis(joystick, (int)x + 1, toAxis(-stick.Y));
        }

        /// <summary>
        /// SDL spreads a trigger's 0..1 over the whole axis, so a trigger at rest is the axis minimum.
        /// </summary>
        public void setTriggers(float left, float right)
        {
            setAxis(joystick, (int)Axis.TriggerLeft, toAxis(left * 2 - 1));
            setAxis(joystick, (int)Axis.TriggerRight, toAxis(right * 2 - 1));
        }

        /// <summary>
        /// Releases every button and centres sticks and triggers.
        /// </summary>
        public void reset()
        {
            foreach (Button b in Enum.GetValues(typeof(Button)))
                setButtonDown(b, false);
            setLeftStick(Vector2.Zero);
            setRightStick(Vector2.Zero);
            setTriggers(0, 0);
        }

        static short toAxis(float v)
        {
            v = MathHelper.Clamp(v, -1, 1);
            return (short)(v < 0 ? v * 32768 : v * 32767);
        }
    }
}
