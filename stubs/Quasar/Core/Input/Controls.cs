// Stand-in for the engine's player controls: sticks, pressed buttons and which pads may answer.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Quasar.Input
{
    /// <summary>
    /// Player input read from <see cref="InputManager"/>. A button or menu direction counts as
    /// pressed in the frame it goes down. Calls taking <c>ref PlayerIndex</c> set it to the pad that
    /// pressed. Which pads may answer: the forced pad if set; otherwise, while
    /// <see cref="IgnoreIndices"/> is on, only the pads in <see cref="PlayerIndices"/>; otherwise
    /// all four. Menu directions come from the D-pad or the left stick pushed past half way (keyboard: arrows
    /// or WASD).
    /// </summary>
    public static class Controls
    {
        #region Fields

        private const float StickThreshold = 0.5f;

        private static readonly PlayerIndex[] allPads = new PlayerIndex[]
        {
            PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four
        };

        private static readonly List<PlayerIndex> playerIndices = new List<PlayerIndex>();
        private static bool ignoreIndices;
        private static PlayerIndex? forcedPlayerIndex;

        #endregion

        #region Properties

        /// <summary>
        /// The pads bound to the game with <see cref="SetIndex"/>.
        /// </summary>
        public static List<PlayerIndex> PlayerIndices
        {
            get { return playerIndices; }
        }

        /// <summary>
        /// When true, input from pads not in <see cref="PlayerIndices"/> is ignored; when false any
        /// pad answers.
        /// </summary>
        public static bool IgnoreIndices
        {
            get { return ignoreIndices; }
            set { ignoreIndices = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Forgets the bound pads, so any pad answers.
        /// </summary>
        public static void ClearIndices()
        {
            playerIndices.Clear();
            ignoreIndices = false;
        }

        /// <summary>
        /// Binds input to one pad: only it answers from now on.
        /// </summary>
        public static void SetIndex(PlayerIndex index)
        {
            playerIndices.Clear();
            playerIndices.Add(index);
            ignoreIndices = true;
        }

        /// <summary>
        /// Makes only the given pad answer until <see cref="ClearForcedPlayerIndex"/>.
        /// </summary>
        public static void SetForcedPlayerIndex(PlayerIndex index)
        {
            forcedPlayerIndex = index;
        }

        /// <summary>
        /// Ends <see cref="SetForcedPlayerIndex"/>.
        /// </summary>
        public static void ClearForcedPlayerIndex()
        {
            forcedPlayerIndex = null;
        }

        /// <summary>
        /// Left stick of a pad (keyboard: WASD), Y up.
        /// </summary>
        public static Vector2 Movement(PlayerIndex index)
        {
            return InputManager.GetState(index).ThumbSticks.Left;
        }

        /// <summary>
        /// Right stick of a pad (keyboard: arrow keys), Y up.
        /// </summary>
        public static Vector2 Aim(PlayerIndex index)
        {
            return InputManager.GetState(index).ThumbSticks.Right;
        }

        /// <summary>
        /// Whether Start was pressed on the given pad (keyboard: P).
        /// </summary>
        public static bool Start(PlayerIndex index)
        {
            return Pressed(index, Buttons.Start);
        }

        /// <summary>
        /// Whether A (accept) was pressed on an answering pad.
        /// </summary>
        public static bool ButtonA()
        {
            PlayerIndex who = PlayerIndex.One;
            return ButtonA(ref who);
        }

        /// <summary>
        /// Whether A (accept) was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool ButtonA(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.A, ref who);
        }

        /// <summary>
        /// Whether B (back) was pressed on an answering pad.
        /// </summary>
        public static bool ButtonB()
        {
            PlayerIndex who = PlayerIndex.One;
            return ButtonB(ref who);
        }

        /// <summary>
        /// Whether B (back) was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool ButtonB(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.B, ref who);
        }

        /// <summary>
        /// Whether X was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool ButtonX(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.X, ref who);
        }

        /// <summary>
        /// Whether Y was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool ButtonY(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.Y, ref who);
        }

        /// <summary>
        /// Whether menu up was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool MenuUp(ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(Buttons.DPadUp) || s.ThumbSticks.Left.Y >= StickThreshold, ref who);
        }

        /// <summary>
        /// Whether menu down was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool MenuDown(ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(Buttons.DPadDown) || s.ThumbSticks.Left.Y <= -StickThreshold, ref who);
        }

        /// <summary>
        /// Whether menu left was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool MenuLeft(ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(Buttons.DPadLeft) || s.ThumbSticks.Left.X <= -StickThreshold, ref who);
        }

        /// <summary>
        /// Whether menu right was pressed on an answering pad; sets <paramref name="who"/>.
        /// </summary>
        public static bool MenuRight(ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(Buttons.DPadRight) || s.ThumbSticks.Left.X >= StickThreshold, ref who);
        }

        private static bool AnyPressed(Buttons button, ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(button), ref who);
        }

        private static bool AnyPressed(Func<GamePadState, bool> held, ref PlayerIndex who)
        {
            foreach (PlayerIndex index in AnsweringPads())
            {
                if (Pressed(index, held))
                {
                    who = index;
                    return true;
                }
            }
            return false;
        }

        private static IEnumerable<PlayerIndex> AnsweringPads()
        {
            if (forcedPlayerIndex.HasValue)
            {
                return new PlayerIndex[] { forcedPlayerIndex.Value };
            }
            if (ignoreIndices && playerIndices.Count > 0)
            {
                return playerIndices.ToArray();
            }
            return allPads;
        }

        private static bool Pressed(PlayerIndex index, Buttons button)
        {
            return Pressed(index, s => s.IsButtonDown(button));
        }

        private static bool Pressed(PlayerIndex index, Func<GamePadState, bool> held)
        {
            return held(InputManager.GetState(index)) && !held(InputManager.GetPreviousState(index));
        }

        #endregion
    }
}
