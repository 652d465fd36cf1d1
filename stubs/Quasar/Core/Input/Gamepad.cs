// Stand-in for the engine's pad wrapper: triggers, connection and timed vibration of one pad.
using Microsoft.Xna.Framework;
using Quasar.Global;
using XnaGamePad = Microsoft.Xna.Framework.Input.GamePad;

namespace Quasar.Input
{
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
        /// When off, <see cref="vibrateFor"/> does nothing and running vibrations stop at the next
        /// <see cref="InputManager.Update"/>.
        /// </summary>
        public static bool VibrationEnabled
        {
            get { return vibrationEnabled; }
            set { vibrationEnabled = value; }
        }

        /// <summary>Radial; applies to both sticks.</summary>
        internal static float DeadZone
        {
            get { return deadZone; }
        }

        /// <summary>Always true for pad one, which the keyboard also drives.</summary>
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

        public static Gamepad Instance(PlayerIndex index)
        {
            return pads[(int)index];
        }

        /// <summary>Clamped to [0, 0.99]; smaller stick deflections read as zero.</summary>
        public static void SetDeadZone(float value)
        {
            deadZone = MathHelper.Clamp(value, 0f, 0.99f);
        }

        /// <summary>0 (released) to 1.</summary>
        public float TriggerPosition(Trigger trigger)
        {
            Microsoft.Xna.Framework.Input.GamePadTriggers triggers = InputManager.GetState(index).Triggers;
            return trigger == Trigger.Left ? triggers.Left : triggers.Right;
        }

        /// <summary>
        /// Motors 0 to 1, for the given milliseconds of the frame clock; nothing when vibration is disabled.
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

        /// <summary>Stops the vibrations whose time is over; called by <see cref="InputManager.Update"/>.</summary>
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
