// Stand-in for the engine's pad wrapper: triggers, connection and timed vibration of one pad.
using Microsoft.Xna.Framework;
using Quasar.Global;
using XnaGamePad = Microsoft.Xna.Framework.Input.GamePad;

namespace Quasar.Input
{
    /// <summary>
    /// One of the four pads, read through <see cref="InputManager"/>. Pad one also stands for the
    /// keyboard, so it always counts as connected.
    /// </summary>
    public class Gamepad
    {
        #region Fields

        private static readonly Gamepad[] pads = new Gamepad[]
        {
            new Gamepad(PlayerIndex.One), new Gamepad(PlayerIndex.Two),
            new Gamepad(PlayerIndex.Three), new Gamepad(PlayerIndex.Four)
        };

        private static float deadZone = 0.2f;
        private static bool vibrationEnabled = true;

        private readonly PlayerIndex index;
        private float leftMotor;
        private float rightMotor;
        private long vibrationEnd;

        #endregion

        #region Properties

        /// <summary>
        /// Whether <see cref="vibrateFor"/> shakes the pads. Turning it off stops any vibration.
        /// </summary>
        public static bool VibrationEnabled
        {
            get { return vibrationEnabled; }
            set { vibrationEnabled = value; }
        }

        /// <summary>
        /// Radial dead zone applied to both sticks.
        /// </summary>
        internal static float DeadZone
        {
            get { return deadZone; }
        }

        /// <summary>
        /// Whether the pad is plugged in (always true for pad one, the keyboard's pad).
        /// </summary>
        public bool Connected
        {
            get { return index == PlayerIndex.One || InputManager.GetState(index).IsConnected; }
        }

        #endregion

        #region Constructors

        private Gamepad(PlayerIndex index)
        {
            this.index = index;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The pad of a player.
        /// </summary>
        public static Gamepad Instance(PlayerIndex index)
        {
            return pads[(int)index];
        }

        /// <summary>
        /// Sets the radial dead zone (0 to 1) of the sticks; smaller deflections read as zero.
        /// </summary>
        public static void SetDeadZone(float value)
        {
            deadZone = MathHelper.Clamp(value, 0f, 0.99f);
        }

        /// <summary>
        /// How far a trigger is pressed, from 0 to 1.
        /// </summary>
        public float TriggerPosition(Trigger trigger)
        {
            Microsoft.Xna.Framework.Input.GamePadTriggers triggers = InputManager.GetState(index).Triggers;
            return trigger == Trigger.Left ? triggers.Left : triggers.Right;
        }

        /// <summary>
        /// Runs the left and right motors (0 to 1) for the given milliseconds of the frame clock,
        /// when vibration is enabled.
        /// </summary>
        public void vibrateFor(float left, float right, int milliseconds)
        {
            if (!vibrationEnabled)
            {
                return;
            }
            vibrationEnd = Timer.DefaultTimer.TotalTime + milliseconds;
            SetMotors(left, right);
        }

        /// <summary>
        /// Stops the vibrations whose time is over; called by <see cref="InputManager.Update"/>.
        /// </summary>
        internal static void UpdateAll()
        {
            foreach (Gamepad pad in pads)
            {
                bool vibrating = pad.leftMotor > 0f || pad.rightMotor > 0f;
                if (vibrating && (!vibrationEnabled || Timer.DefaultTimer.TotalTime >= pad.vibrationEnd))
                {
                    pad.SetMotors(0f, 0f);
                }
            }
        }

        private void SetMotors(float left, float right)
        {
            leftMotor = left;
            rightMotor = right;
            if (InputManager.DevicesEnabled)
            {
                XnaGamePad.SetVibration(index, left, right);
            }
        }

        #endregion
    }
}
