using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace NorreNia
{
    /// <summary>
    /// Keeps the current and previous state of all four gamepads. Edge checks compare the two, so
    /// update must run exactly once per frame, before any queries.
    /// </summary>
    public static class Input
    {
        private class PadVibrate
        {
            public float Time;
            public Vector2 Vibration;

            /// <summary>
            /// The first value after time goes into X and the second into Y. X and Y are later
            /// passed to GamePad.SetVibration as its left and right motor.
            /// </summary>
            public PadVibrate(float time, float right, float left)
            {
                Time = time;
                Vibration.X = right;
                Vibration.Y = left;
            }

            public PadVibrate(float time, float fStrength)
            {
                Time = time;
                Vibration.X = Vibration.Y = fStrength;
            }
        }
        

        /// <summary>
        /// The arrays are indexed by the PlayerIndex value 0-3. Any other index throws.
        /// </summary>
        private static GamePadState[] prevPadState = new GamePadState[4];
        private static GamePadState[] padState = new GamePadState[4];
        private static List<PadVibrate>[] padVibration = new List<PadVibrate>[4];

        /// <summary>
        /// This must run before update or addVibration, which index into these lists.
        /// </summary>
        public static void initialise()
        {
            for (int i = 0; i < padVibration.Length; ++i)
            {
                padVibration[i] = new List<PadVibrate>();
            }
        }

        /// <summary>
        /// Updates the state of the Input class
        /// </summary>
        /// <param name="fElapsed">Time since last update</param>
        public static void update(float fElapsed)
        {
            for (int i = 0; i < padState.Length; ++i)
            {
                // The previous state must be copied before the new read, or the previous and
                // current states would be the same and edge checks would never fire.
                prevPadState[i] = padState[i];
                // Dead zone None returns raw stick values, so any dead-zone handling is left to
                // the caller.
                padState[i] = GamePad.GetState((PlayerIndex)i, GamePadDeadZone.None);

                // The count is recorded so the motors are only re-sent when a vibration has
                // expired.
                int prevSize = padVibration[i].Count;

                for (int k = 0; k < padVibration[i].Count; ++k)
                {
                    padVibration[i][k].Time -= fElapsed;
                    if (padVibration[i][k].Time < 0)
                    {
                        // Stepping k back after RemoveAt keeps the loop from skipping the item
                        // that shifted into slot k.
                        padVibration[i].RemoveAt(k);
                        --k;
                    }
                }

                // After the last entry expires, getVibration returns zero, which turns the motors
                // off.
                if (padVibration[i].Count != prevSize)
                {
                    setVibration(i, getVibration(i));
                }
            }
        }

        public static bool isAPressed(PlayerIndex i)
        {
            return isAPressed((int)i);
        }

        /// <summary>
        /// Determines if the A button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the A button was pressed this frame</returns>
        public static bool isAPressed(int i)
        {
            return padState[i].Buttons.A == ButtonState.Released && prevPadState[i].Buttons.A == ButtonState.Pressed;
        }

        public static bool isADown(PlayerIndex i)
        {
            return isADown((int)i);
        }

        /// <summary>
        /// Determines if the A button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the A button is held down while this method is called</returns>
        public static bool isADown(int i)
        {
            return padState[i].Buttons.A == ButtonState.Pressed;
        }

        public static bool isAReleased(PlayerIndex i)
        {
            return isAReleased((int)i);
        }

        /// <summary>
        /// Determines if the A button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the A button is released this frame</returns>
        public static bool isAReleased(int i)
        {
            return padState[i].Buttons.A == ButtonState.Released;
        }

        public static bool isBPressed(PlayerIndex i)
        {
            return isBPressed((int)i);
        }

        /// <summary>
        /// Determines if the B button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the B button was pressed this frame</returns>
        public static bool isBPressed(int i)
        {
            return padState[i].Buttons.B == ButtonState.Released && prevPadState[i].Buttons.B == ButtonState.Pressed;
        }

        public static bool isBDown(PlayerIndex i)
        {
            return isBDown((int)i);
        }

        /// <summary>
        /// Determines if the B button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the B button is held down while this method is called</returns>
        public static bool isBDown(int i)
        {
            return padState[i].Buttons.B == ButtonState.Pressed;
        }

        public static bool isBReleased(PlayerIndex i)
        {
            return isBReleased((int)i);
        }

        /// <summary>
        /// Determines if the B button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the B button is released this frame</returns>
        public static bool isBReleased(int i)
        {
            return padState[i].Buttons.B == ButtonState.Released;
        }

        public static bool isXPressed(PlayerIndex i)
        {
            return isXPressed((int)i);
        }

        /// <summary>
        /// Determines if the X button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the X was pressed this frame</returns>
        public static bool isXPressed(int i)
        {
            return padState[i].Buttons.X == ButtonState.Released && prevPadState[i].Buttons.X == ButtonState.Pressed;
        }

        public static bool isXDown(PlayerIndex i)
        {
            return isXDown((int)i);
        }

        /// <summary>
        /// Determines if the X button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the X button is held down while this method is called</returns>
        public static bool isXDown(int i)
        {
            return padState[i].Buttons.X == ButtonState.Pressed;
        }

        public static bool isXReleased(PlayerIndex i)
        {
            return isXReleased((int)i);
        }

        /// <summary>
        /// Determines if the X button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the X button is released this frame</returns>
        public static bool isXReleased(int i)
        {
            return padState[i].Buttons.X == ButtonState.Released;
        }

        public static bool isYPressed(PlayerIndex i)
        {
            return isYPressed((int)i);
        }

        /// <summary>
        /// Determines if the Y button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Y button was pressed this frame</returns>
        public static bool isYPressed(int i)
        {
            return padState[i].Buttons.Y == ButtonState.Released && prevPadState[i].Buttons.Y == ButtonState.Pressed;
        }

        public static bool isYDown(PlayerIndex i)
        {
            return isYDown((int)i);
        }

        /// <summary>
        /// Determines if the Y button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Y button is held down while this method is called</returns>
        public static bool isYDown(int i)
        {
            return padState[i].Buttons.Y == ButtonState.Pressed;
        }

        public static bool isYReleased(PlayerIndex i)
        {
            return isYReleased((int)i);
        }

        /// <summary>
        /// Determines if the Y button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Y button is released this frame</returns>
        public static bool isYReleased(int i)
        {
            return padState[i].Buttons.Y == ButtonState.Released;
        }

        public static bool isBackPressed(PlayerIndex i)
        {
            return isBackPressed((int)i);
        }

        /// <summary>
        /// Determines if the Back button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Back button was pressed this frame</returns>
        public static bool isBackPressed(int i)
        {
            return padState[i].Buttons.Back == ButtonState.Released && prevPadState[i].Buttons.Back == ButtonState.Pressed;
        }

        public static bool isBackDown(PlayerIndex i)
        {
            return isBackDown((int)i);
        }

        /// <summary>
        /// Determines if the Back button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Back button is held down while this method is called</returns>
        public static bool isBackDown(int i)
        {
            return padState[i].Buttons.Back == ButtonState.Pressed;
        }

        public static bool isBackReleased(PlayerIndex i)
        {
            return isBackReleased((int)i);
        }

        /// <summary>
        /// Determines if the Back button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Back button is released this frame</returns>
        public static bool isBackReleased(int i)
        {
            return padState[i].Buttons.Back == ButtonState.Released;
        }

        public static bool isLeftShoulderPressed(PlayerIndex i)
        {
            return isLeftShoulderPressed((int)i);
        }

        /// <summary>
        /// Determines if the Left Shoulder button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left Shoulder button was pressed this frame</returns>
        public static bool isLeftShoulderPressed(int i)
        {
            return padState[i].Buttons.LeftShoulder == ButtonState.Released && prevPadState[i].Buttons.LeftShoulder == ButtonState.Pressed;
        }

        public static bool isLeftShoulderDown(PlayerIndex i)
        {
            return isLeftShoulderDown((int)i);
        }

        /// <summary>
        /// Determines if the Left Shoulder button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left Shoulder button is held down while this method is called</returns>
        public static bool isLeftShoulderDown(int i)
        {
            return padState[i].Buttons.LeftShoulder == ButtonState.Pressed;
        }

        public static bool isLeftShoulderReleased(PlayerIndex i)
        {
            return isLeftShoulderReleased((int)i);
        }

        /// <summary>
        /// Determines if the Left Shoulder button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left Shoulder button is released this frame</returns>
        public static bool isLeftShoulderReleased(int i)
        {
            return padState[i].Buttons.LeftShoulder == ButtonState.Released;
        }

        public static bool isLeftStickPressed(PlayerIndex i)
        {
            return isLeftStickPressed((int)i);
        }

        /// <summary>
        /// Determines if the Left Stick button was pushed down this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left Stick button was pushed down this frame</returns>
        public static bool isLeftStickPressed(int i)
        {
            return padState[i].Buttons.LeftStick == ButtonState.Released && prevPadState[i].Buttons.LeftStick == ButtonState.Pressed;
        }

        public static bool isLeftStickDown(PlayerIndex i)
        {
            return isLeftStickDown((int)i);
        }

        /// <summary>
        /// Determines if the Left Stick button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left Stick button is held down while this method is called</returns>
        public static bool isLeftStickDown(int i)
        {
            return padState[i].Buttons.LeftStick == ButtonState.Pressed;
        }

        public static bool isLeftStickReleased(PlayerIndex i)
        {
            return isLeftStickReleased((int)i);
        }

        /// <summary>
        /// Determines if the Left Stick button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left Stick button is released this frame</returns>
        public static bool isLeftStickReleased(int i)
        {
            return padState[i].Buttons.LeftStick == ButtonState.Released;
        }

        public static bool isRightShoulderPressed(PlayerIndex i)
        {
            return isRightShoulderPressed((int)i);
        }

        /// <summary>
        /// Determines if the Right Shoulder button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right Shoulder button was pressed this frame</returns>
        public static bool isRightShoulderPressed(int i)
        {
            return padState[i].Buttons.RightShoulder == ButtonState.Released && prevPadState[i].Buttons.RightShoulder == ButtonState.Pressed;
        }

        public static bool isRightShoulderDown(PlayerIndex i)
        {
            return isRightShoulderDown((int)i);
        }

        /// <summary>
        /// Determines if the Right Shoulder button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right Shoulder button is held down while this method is called</returns>
        public static bool isRightShoulderDown(int i)
        {
            return padState[i].Buttons.RightShoulder == ButtonState.Pressed;
        }

        public static bool isRightShoulderReleased(PlayerIndex i)
        {
            return isRightShoulderReleased((int)i);
        }

        /// <summary>
        /// Determines if the Right Shoulder button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right Shoulder button is released this frame</returns>
        public static bool isRightShoulderReleased(int i)
        {
            return padState[i].Buttons.RightShoulder == ButtonState.Released;
        }

        public static bool isRightStickPressed(PlayerIndex i)
        {
            return isRightStickPressed((int)i);
        }

        /// <summary>
        /// Determines if the Right Stick button was pushed down this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right Stick button was pushed down this frame</returns>
        public static bool isRightStickPressed(int i)
        {
            return padState[i].Buttons.RightStick == ButtonState.Released && prevPadState[i].Buttons.RightStick == ButtonState.Pressed;
        }

        public static bool isRightStickDown(PlayerIndex i)
        {
            return isRightStickDown((int)i);
        }

        /// <summary>
        /// Determines if the Right Stick button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right Stick button is held down while this method is called</returns>
        public static bool isRightStickDown(int i)
        {
            return padState[i].Buttons.RightStick == ButtonState.Pressed;
        }

        public static bool isRightStickReleased(PlayerIndex i)
        {
            return isRightStickReleased((int)i);
        }

        /// <summary>
        /// Determines if the Right Stick button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right Stick button is released this frame</returns>
        public static bool isRightStickReleased(int i)
        {
            return padState[i].Buttons.RightStick == ButtonState.Released;
        }

        public static bool isStartPressed(PlayerIndex i)
        {
            return isStartPressed((int)i);
        }

        /// <summary>
        /// Determines if the Start button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Start button was pressed this frame</returns>
        public static bool isStartPressed(int i)
        {
            return padState[i].Buttons.Start == ButtonState.Released && prevPadState[i].Buttons.Start == ButtonState.Pressed;
        }

        public static bool isStartDown(PlayerIndex i)
        {
            return isStartDown((int)i);
        }

        /// <summary>
        /// Determines if the Start button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Start button is held down while this method is called</returns>
        public static bool isStartDown(int i)
        {
            return padState[i].Buttons.Start == ButtonState.Pressed;
        }

        public static bool isStartReleased(PlayerIndex i)
        {
            return isStartReleased((int)i);
        }

        /// <summary>
        /// Determines if the Start button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Start button is released this frame</returns>
        public static bool isStartReleased(int i)
        {
            return padState[i].Buttons.Start == ButtonState.Released;
        }

        public static bool isPadConnected(PlayerIndex i)
        {
            return isPadConnected((int)i);
        }

        /// <summary>
        /// Determines if the gamepad is connected at the start of the frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the controller is connected at the start of the frame</returns>
        public static bool isPadConnected(int i)
        {
            // Connection state is as read in the latest update, not live.
            return padState[i].IsConnected;
        }

        public static float getRightTrigger(PlayerIndex i)
        {
            return getRightTrigger((int)i);
        }

        /// <summary>
        /// Gets the value of the Right Trigger
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>Returns the value of the Right Trigger</returns>
        public static float getRightTrigger(int i)
        {
            return padState[i].Triggers.Right;
        }

        public static float getLeftTrigger(PlayerIndex i)
        {
            return getLeftTrigger((int)i);
        }

        /// <summary>
        /// Gets the value of the Left Trigger
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>Returns the value of the Left Trigger</returns>
        public static float getLeftTrigger(int i)
        {
            return padState[i].Triggers.Left;
        }

        public static Vector2 getRightThumb(PlayerIndex i)
        {
            return getRightThumb((int)i);
        }

        /// <summary>
        /// Gets the direction of the Right Thumbstick
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>Returns the direction of the Right Thumbstick</returns>
        public static Vector2 getRightThumb(int i)
        {
            return padState[i].ThumbSticks.Right;
        }

        public static Vector2 getLeftThumb(PlayerIndex i)
        {
            return getLeftThumb((int)i);
        }

        /// <summary>
        /// Gets the direction of the Left Thumbstick
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>Returns the direction of the Left Thumbstick</returns>
        public static Vector2 getLeftThumb(int i)
        {
            return padState[i].ThumbSticks.Left;
        }

        public static bool isDPadUpPressed(PlayerIndex i)
        {
            return isDPadUpPressed((int)i);
        }

        /// <summary>
        /// Determines if the Up D-pad button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Up D-pad button was pressed this frame</returns>
        public static bool isDPadUpPressed(int i)
        {
            return padState[i].DPad.Up == ButtonState.Released && prevPadState[i].DPad.Up == ButtonState.Pressed;
        }

        public static bool isDPadUpDown(PlayerIndex i)
        {
            return isDPadUpDown((int)i);
        }

        /// <summary>
        /// Determines if the Up D-pad button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Up D-pad button is held down while this method is called</returns>
        public static bool isDPadUpDown(int i)
        {
            return padState[i].DPad.Up == ButtonState.Pressed;
        }

        public static bool isDPadUpReleased(PlayerIndex i)
        {
            return isDPadUpReleased((int)i);
        }

        /// <summary>
        /// Determines if the Up D-pad button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Up D-pad button is released this frame</returns>
        public static bool isDPadUpReleased(int i)
        {
            return padState[i].DPad.Up == ButtonState.Released;
        }

        public static bool isDPadDownPressed(PlayerIndex i)
        {
            return isDPadDownPressed((int)i);
        }

        /// <summary>
        /// Determines if the Down D-pad button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Down D-pad button was pressed this frame</returns>
        public static bool isDPadDownPressed(int i)
        {
            return padState[i].DPad.Down == ButtonState.Released && prevPadState[i].DPad.Down == ButtonState.Pressed;
        }

        public static bool isDPadDownDown(PlayerIndex i)
        {
            return isDPadDownDown((int)i);
        }

        /// <summary>
        /// Determines if the Down D-pad button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Down D-pad button is held down while this method is called</returns>
        public static bool isDPadDownDown(int i)
        {
            return padState[i].DPad.Down == ButtonState.Pressed;
        }

        public static bool isDPadDownReleased(PlayerIndex i)
        {
            return isDPadDownReleased((int)i);
        }

        /// <summary>
        /// Determines if the Down D-pad button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Down D-pad button is released this frame</returns>
        public static bool isDPadDownReleased(int i)
        {
            return padState[i].DPad.Down == ButtonState.Released;
        }

        public static bool isDPadLeftPressed(PlayerIndex i)
        {
            return isDPadLeftPressed((int)i);
        }

        /// <summary>
        /// Determines if the Left D-pad button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left D-pad button was pressed this frame</returns>
        public static bool isDPadLeftPressed(int i)
        {
            return padState[i].DPad.Left == ButtonState.Released && prevPadState[i].DPad.Left == ButtonState.Pressed;
        }

        public static bool isDPadLeftDown(PlayerIndex i)
        {
            return isDPadLeftDown((int)i);
        }

        /// <summary>
        /// Determines if the Left D-pad button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left D-pad button is held down while this method is called</returns>
        public static bool isDPadLeftDown(int i)
        {
            return padState[i].DPad.Left == ButtonState.Pressed;
        }

        public static bool isDPadLeftReleased(PlayerIndex i)
        {
            return isDPadLeftReleased((int)i);
        }

        /// <summary>
        /// Determines if the Left D-pad button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Left D-pad button is released this frame</returns>
        public static bool isDPadLeftReleased(int i)
        {
            return padState[i].DPad.Left == ButtonState.Released;
        }

        public static bool isDPadRightPressed(PlayerIndex i)
        {
            return isDPadRightPressed((int)i);
        }

        /// <summary>
        /// Determines if the Right D-pad button was pressed this frame
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right D-pad button was pressed this frame</returns>
        public static bool isDPadRightPressed(int i)
        {
            return padState[i].DPad.Right == ButtonState.Released && prevPadState[i].DPad.Right == ButtonState.Pressed;
        }

        public static bool isDPadRightDown(PlayerIndex i)
        {
            return isDPadRightDown((int)i);
        }

        /// <summary>
        /// Determines if the Right D-pad button is held down while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right D-pad button is held down while this method is called</returns>
        public static bool isDPadRightDown(int i)
        {
            return padState[i].DPad.Right == ButtonState.Pressed;
        }

        public static bool isDPadRightReleased(PlayerIndex i)
        {
            return isDPadRightReleased((int)i);
        }

        /// <summary>
        /// Determines if the Right D-pad button is released while this method is called
        /// </summary>
        /// <param name="i">The index of the controller</param>
        /// <returns>True if the Right D-pad button is released this frame</returns>
        public static bool isDPadRightReleased(int i)
        {
            return padState[i].DPad.Right == ButtonState.Released;
        }

        public static void addVibration(PlayerIndex i, float fLeft, float fRight, float fTime)
        {
            addVibration((int)i, fLeft, fRight, fTime);
        }
        /// <summary>
        /// Adds a vibration to the gamepad, it will stop after the given time.
        /// </summary>
        /// <param name="i">Gamepad to add the vibration to</param>
        /// <param name="fLeft">Strength of the left vibration</param>
        /// <param name="fRight">Strength of the right vibration</param>
        /// <param name="fTime">Time (in seconds) to stop the vibration after</param>
        public static void addVibration(int i, float fLeft, float fRight, float fTime)
        {
            // Vibrations stack. The motors are re-sent immediately with the capped sum of all
            // active entries instead of waiting for the next update.
            padVibration[i].Add(new PadVibrate(fTime, fLeft, fRight));
            setVibration(i, getVibration(i));
        }

        public static void addVibration(PlayerIndex i, float fStrength, float fTime)
        {
            addVibration((int)i, fStrength, fTime);
        }
        /// <summary>
        /// Adds a vibration to the gamepad, it will stop after the given time.
        /// </summary>
        /// <param name="i">Gamepad to add the vibration to</param>
        /// <param name="fStrength">Strength of the vibration on both sides</param>
        /// <param name="fTime">Time (in seconds) to stop the vibration after</param>
        public static void addVibration(int i, float fStrength, float fTime)
        {
            padVibration[i].Add(new PadVibrate(fTime, fStrength));
            setVibration(i, getVibration(i));
        }

        /// <summary>
        /// These overloads write to the motors directly. The next addition or expiry overwrites
        /// them with the timed total.
        /// </summary>
        public static void setVibration(PlayerIndex i, Vector2 vStrength)
        {
            GamePad.SetVibration(i, vStrength.X, vStrength.Y);
        }

        public static void setVibration(PlayerIndex i, float fStrength)
        {
            GamePad.SetVibration(i, fStrength, fStrength);
        }

        public static void setVibration(PlayerIndex i, float fLeft, float fRight)
        {
            GamePad.SetVibration(i, fLeft, fRight);
        }

        /// <summary>
        /// Directly sets the gamepad vibration (ignores time based ones)
        /// </summary>
        /// <param name="i">Gamepad to set vibration on</param>
        /// <param name="vStrength">Strength of the vibrations (not for time-based vibations)</param>
        public static void setVibration(int i, Vector2 vStrength)
        {
            GamePad.SetVibration((PlayerIndex)i, vStrength.X, vStrength.Y);
        }
        /// <summary>
        /// Directly sets the gamepad vibration (ignores time based ones)
        /// </summary>
        /// <param name="i">Gamepad to set vibration on</param>
        /// <param name="fStrength">Strength of the vibrations (not for time-based vibations)</param>
        public static void setVibration(int i, float fStrength)
        {
            GamePad.SetVibration((PlayerIndex)i, fStrength, fStrength);
        }

        /// <summary>
        /// Directly sets the gamepad vibration (ignores time based ones)
        /// </summary>
        /// <param name="i">Gamepad to set vibration on</param>
        /// <param name="fLeft">Strength of the left vibrations (not for time-based vibations)</param>
        /// <param name="fRight">Strength of the right vibrations (not for time-based vibations)</param>
        public static void setVibration(int i, float fLeft, float fRight)
        {
            GamePad.SetVibration((PlayerIndex)i, fLeft, fRight);
        }

        /// <summary>
        /// Gets the combined vibration of the gamepad including time-based ones (capped at 1.0f each side)
        /// </summary>
        /// <param name="i">Gamepad to get</param>
        public static Vector2 getVibration(PlayerIndex i)
        {
            return getVibration((int)i);
        }

        /// <summary>
        /// Gets the combined vibration of the gamepad including time-based ones (capped at 1.0f each side)
        /// </summary>
        /// <param name="i">Gamepad to get</param>
        public static Vector2 getVibration(int i)
        {
            // With no entries this returns zero on both sides.
            Vector2 vib = Vector2.Zero;

            for (int k = 0; k < padVibration[i].Count; ++k)
            {
                vib += padVibration[i][k].Vibration;
            }

            // Each side is capped at 1 because summed entries can exceed the motor range. For
            // example, 0.7 plus 0.6 gives 1. Negative sums are not clamped.
            if (vib.X > 1.0)
            {
                vib.X = 1.0f;
            }

            if (vib.Y > 1.0)
            {
                vib.Y = 1.0f;
            }

            return vib;
        }
    }
}
