// Stand-in for the engine's input reader: one state per pad each frame, the keyboard acting as pad one.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XnaGamePad = Microsoft.Xna.Framework.Input.GamePad;
using XnaKeyboard = Microsoft.Xna.Framework.Input.Keyboard;

namespace Quasar.Input
{
    /// <summary>
    /// Reads the keyboard and the four pads once per frame (<see cref="Update"/>) and keeps this frame's and
    /// last frame's state of each pad. Pad one also takes the keyboard: WASD left stick, arrow keys right
    /// stick and D-pad, Enter/Space A, Escape/Backspace B, X key X, Y key Y, P Start, Q left trigger, E right
    /// trigger. Sticks get the radial dead zone set with <see cref="Gamepad.SetDeadZone"/>. Tests feed input
    /// through <see cref="KeyboardOverride"/> and <see cref="GamePadOverrides"/>; without a running
    /// <see cref="Quasar.Global.XNAGame"/> the real devices are not read.
    /// </summary>
    public static class InputManager
    {
        #region Fields

        /// <summary>When set, used instead of the real keyboard (tests only).</summary>
        public static KeyboardState? KeyboardOverride;

        /// <summary>Per pad (index 0 to 3): when set, used instead of the real pad (tests only).</summary>
        public static readonly GamePadState?[] GamePadOverrides = new GamePadState?[4];

        private static readonly GamePadState[] current = new GamePadState[4];
        private static readonly GamePadState[] previous = new GamePadState[4];
        private static bool devicesEnabled;

        private static readonly Buttons[] AllButtons = new Buttons[]
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftStick, Buttons.RightStick,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };

        #endregion

        #region Properties

        internal static bool DevicesEnabled
        {
            get { return devicesEnabled; }
            set { devicesEnabled = value; }
        }

        #endregion

        #region Methods

        /// <summary>The states of the frame before become the previous states.</summary>
        public static void Update()
        {
            KeyboardState keyboard = KeyboardOverride ?? (devicesEnabled ? XnaKeyboard.GetState() : new KeyboardState());
            for (int i = 0; i < 4; i++)
            {
                previous[i] = current[i];
                GamePadState pad = GamePadOverrides[i] ?? (devicesEnabled ? XnaGamePad.GetState(i, GamePadDeadZone.None) : new GamePadState());
                if (i == 0)
                {
                    pad = MergeKeyboard(pad, keyboard);
                }
                current[i] = ApplyDeadZone(pad);
            }
            Gamepad.UpdateAll();
        }

        public static GamePadState GetState(PlayerIndex index)
        {
            return current[(int)index];
        }

        public static GamePadState GetPreviousState(PlayerIndex index)
        {
            return previous[(int)index];
        }

        /// <summary>Text, not an image: the keyboard key in brackets, such as "[Enter]".</summary>
        public static string GetInputGlyph(MenuInputCodes code)
        {
            switch (code)
            {
                case MenuInputCodes.Up:
                    return "[Up]";
                case MenuInputCodes.Down:
                    return "[Down]";
                case MenuInputCodes.Left:
                    return "[Left]";
                case MenuInputCodes.Right:
                    return "[Right]";
                case MenuInputCodes.A:
                    return "[Enter]";
                case MenuInputCodes.B:
                    return "[Esc]";
                case MenuInputCodes.X:
                    return "[X]";
                case MenuInputCodes.Y:
                    return "[Y]";
                case MenuInputCodes.L:
                    return "[Q]";
                case MenuInputCodes.R:
                    return "[E]";
                default:
                    return "[P]";
            }
        }

        private static GamePadState MergeKeyboard(GamePadState pad, KeyboardState keyboard)
        {
            Vector2 left = KeyAxes(keyboard, Keys.A, Keys.D, Keys.S, Keys.W);
            Vector2 right = KeyAxes(keyboard, Keys.Left, Keys.Right, Keys.Down, Keys.Up);
            Buttons buttons = 0;
            foreach (Buttons button in AllButtons)
            {
                if (pad.IsButtonDown(button))
                {
                    buttons |= button;
                }
            }
            buttons |= KeyButton(keyboard, Keys.Enter, Buttons.A) | KeyButton(keyboard, Keys.Space, Buttons.A)
                | KeyButton(keyboard, Keys.Escape, Buttons.B) | KeyButton(keyboard, Keys.Back, Buttons.B)
                | KeyButton(keyboard, Keys.X, Buttons.X) | KeyButton(keyboard, Keys.Y, Buttons.Y)
                | KeyButton(keyboard, Keys.P, Buttons.Start)
                | KeyButton(keyboard, Keys.Up, Buttons.DPadUp) | KeyButton(keyboard, Keys.Down, Buttons.DPadDown)
                | KeyButton(keyboard, Keys.Left, Buttons.DPadLeft) | KeyButton(keyboard, Keys.Right, Buttons.DPadRight);
            float leftTrigger = keyboard.IsKeyDown(Keys.Q) ? 1f : pad.Triggers.Left;
            float rightTrigger = keyboard.IsKeyDown(Keys.E) ? 1f : pad.Triggers.Right;
            return new GamePadState(
                left != Vector2.Zero ? left : pad.ThumbSticks.Left,
                right != Vector2.Zero ? right : pad.ThumbSticks.Right,
                leftTrigger,
                rightTrigger,
                buttons);
        }

        private static Buttons KeyButton(KeyboardState keyboard, Keys key, Buttons button)
        {
            return keyboard.IsKeyDown(key) ? button : 0;
        }

        private static Vector2 KeyAxes(KeyboardState keyboard, Keys negativeX, Keys positiveX, Keys negativeY, Keys positiveY)
        {
            Vector2 axes = new Vector2(
                (keyboard.IsKeyDown(positiveX) ? 1f : 0f) - (keyboard.IsKeyDown(negativeX) ? 1f : 0f),
                (keyboard.IsKeyDown(positiveY) ? 1f : 0f) - (keyboard.IsKeyDown(negativeY) ? 1f : 0f));
            if (axes.X != 0f && axes.Y != 0f)
            {
                axes.Normalize();
            }
            return axes;
        }

        private static GamePadState ApplyDeadZone(GamePadState pad)
        {
            if (!pad.IsConnected)
            {
                return pad;
            }
            Buttons buttons = 0;
            foreach (Buttons button in AllButtons)
            {
                if (pad.IsButtonDown(button))
                {
                    buttons |= button;
                }
            }
            return new GamePadState(
                DeadZone(pad.ThumbSticks.Left),
                DeadZone(pad.ThumbSticks.Right),
                pad.Triggers.Left,
                pad.Triggers.Right,
                buttons);
        }

        private static Vector2 DeadZone(Vector2 stick)
        {
            float deadZone = Gamepad.DeadZone;
            float length = stick.Length();
            if (length <= deadZone)
            {
                return Vector2.Zero;
            }
            float scaled = System.Math.Min(1f, (length - deadZone) / (1f - deadZone));
            return stick * (scaled / length);
        }

        #endregion

        public enum MenuInputCodes
        {
            Up,
            Down,
            Left,
            Right,
            A,
            B,
            X,
            Y,
            L,
            R
        }
    }
}
