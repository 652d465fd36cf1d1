// Stand-in for the engine's player controls: sticks, pressed buttons and which pads may answer.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Quasar.Input
{
    /// <summary>
    /// A button or menu direction counts as pressed in the frame it goes down. Calls taking
    /// <c>ref PlayerIndex</c> set it to the pad that pressed. Which pads may answer: the forced pad if set;
    /// otherwise, while <see cref="IgnoreIndices"/> is on and <see cref="PlayerIndices"/> is not empty, only
    /// those pads; otherwise all four. Menu directions come from the D-pad or the left stick pushed past half
    /// way (keyboard: arrows or WASD).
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

        public static List<PlayerIndex> PlayerIndices
        {
            get { return playerIndices; }
        }

        public static bool IgnoreIndices
        {
            get { return ignoreIndices; }
            set { ignoreIndices = value; }
        }

        #endregion

        #region Methods

        /// <summary>Also turns <see cref="IgnoreIndices"/> off, so any pad answers.</summary>
        public static void ClearIndices()
        {
            playerIndices.Clear();
            ignoreIndices = false;
        }

        /// <summary>Only this pad answers from now on (turns <see cref="IgnoreIndices"/> on).</summary>
        public static void SetIndex(PlayerIndex index)
        {
            playerIndices.Clear();
            playerIndices.Add(index);
            ignoreIndices = true;
        }

        public static void SetForcedPlayerIndex(PlayerIndex index)
        {
            forcedPlayerIndex = index;
        }

        public static void ClearForcedPlayerIndex()
        {
            forcedPlayerIndex = null;
        }

        /// <summary>Left stick (keyboard: WASD), Y up.</summary>
        public static Vector2 Movement(PlayerIndex index)
        {
            return InputManager.GetState(index).ThumbSticks.Left;
        }

        /// <summary>Right stick (keyboard: arrow keys), Y up.</summary>
        public static Vector2 Aim(PlayerIndex index)
        {
            return InputManager.GetState(index).ThumbSticks.Right;
        }

        /// <summary>On the given pad only, not the answering pads (keyboard: P).</summary>
        public static bool Start(PlayerIndex index)
        {
            return Pressed(index, Buttons.Start);
        }

        public static bool ButtonA()
        {
            PlayerIndex who = PlayerIndex.One;
            return ButtonA(ref who);
        }

        public static bool ButtonA(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.A, ref who);
        }

        public static bool ButtonB()
        {
            PlayerIndex who = PlayerIndex.One;
            return ButtonB(ref who);
        }

        public static bool ButtonB(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.B, ref who);
        }

        public static bool ButtonX(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.X, ref who);
        }

        public static bool ButtonY(ref PlayerIndex who)
        {
            return AnyPressed(Buttons.Y, ref who);
        }

        public static bool MenuUp(ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(Buttons.DPadUp) || s.ThumbSticks.Left.Y >= StickThreshold, ref who);
        }

        public static bool MenuDown(ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(Buttons.DPadDown) || s.ThumbSticks.Left.Y <= -StickThreshold, ref who);
        }

        public static bool MenuLeft(ref PlayerIndex who)
        {
            return AnyPressed(s => s.IsButtonDown(Buttons.DPadLeft) || s.ThumbSticks.Left.X <= -StickThreshold, ref who);
        }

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
