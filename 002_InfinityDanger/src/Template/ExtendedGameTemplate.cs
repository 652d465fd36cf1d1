/*
 * Extends the base game template with the game's colors, fonts, menu sounds and menu node types.
 * The constructor fills the shared template settings: margin, pooled sounds, colors, the
 * "MainGroup" looping horizontal navigation, and the "HighScores" control factory. The Create
 * overrides then choose which node class represents each GUI control or group, mainly by control
 * type and group id.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Quasar;
using Quasar.Audios;
using Quasar.Global;
using Quasar.GameUtils.Template;
using Quasar.Meshes.Text;
using Quasar.GUI.Elements;
using Quasar.GUI;
using Quasar.GUI.Controls;
using InfinityDanger.Logic;
using InfinityDanger.Template.Controls;

namespace InfinityDanger.Template
{
    class ExtendedGameTemplate : GameTemplate
    {
        public static String Template = "Game";

        public static Vector3 LightGreen = new Vector3(0.6f, 1, 0.258f);
        public static Vector3 LightRed = new Vector3(1, 0.482f, 0.196f);

        private static BitmapFont menuFont = null;
        /// <summary>
        /// Looks up the "HUD" bitmap font on first access and caches it; HUDFont below reads the
        /// same font key with its own cache.
        /// </summary>
        public static BitmapFont MenuFont
        {
            get
            {
                if(menuFont == null)
                {
                    menuFont = BitmapFontManager.Fonts["HUD"];
                }

                return menuFont;
            }
        }

        public static Vector3 HUDTitleColor = new Vector3(0.784f, 0.078f, 0.078f);
        public static Vector3 HUDColor = Vector3.One;
        public static Vector3 HUDChangedColor = new Vector3(0.784f, 0.784f, 0.078f);

        private static BitmapFont hudFont = null;
        public static BitmapFont HUDFont
        {
            get
            {
                if(hudFont == null)
                {
                    hudFont = BitmapFontManager.Fonts["HUD"];
                }

                return hudFont;
            }
        }

        public ExtendedGameTemplate()
        {
            HUDRectangleMargins[3] = 17;

            // Each sound effect is wrapped in a PooledAudio built with a count of 3 or 5.
            interactionAudio = new PooledAudio(SoundEffectManager.SoundEffects[GameTemplate.interactAudioName], 3);
            GameTemplate.selectorAudio = new PooledAudio(SoundEffectManager.SoundEffects[GameTemplate.selectorAudioName], 5);
            GameTemplate.cancelAudio = new PooledAudio(SoundEffectManager.SoundEffects["MenuBack"], 3);
            GameTemplate.moveAudio = new PooledAudio(SoundEffectManager.SoundEffects["MenuMove"], 5);

            GameTemplate.DialogTitleColor = GameMath.RGBToVector(255, 50, 50);

            GroupConfiguration config = new GroupConfiguration();
            config.Loop = true;
            config.NavigateMode = GroupNavigateMode.Horizontal;
            // Registers a looping, horizontally navigated configuration under the id "MainGroup".
            GroupConfigurationManager.Config.AddConfig("MainGroup", config);

            GroupControlCreatorManager.Instance.addFactory("HighScores", HighScoresCreator.Instance);

            GameTemplate.TitleColor = GameMath.RGBToVector(255, 200, 50);
            // This overrides the DialogTitleColor assigned earlier in the constructor, so dialog
            // titles, including the wave results titles, get the same color as TitleColor.
            GameTemplate.DialogTitleColor = GameMath.RGBToVector(255, 200, 50);
        }

        public override DialogNode CreateDialog(Layout layout)
        {
            return new GameDialogNode(layout.ActiveDialog);
        }

        public override GroupControlElement CreateGroupControl(GroupControl control, Group group)
        {
            // HighScores controls get their own node in any group, before the group id is checked.
            switch(control.ControlType)
            {
                case "HighScores":
                    return new HighScoresNode((HighScores)control);
            }

            // Selectors and buttons use menu-styled nodes in "MainMenuGroup" and settings-styled
            // nodes in every other group; other control types fall through to the base template.
            if(group.Id == "MainMenuGroup")
            {
                switch(control.ControlType)
                {
                    case "Selector":
                        return new MenuSelectorItem((Quasar.GUI.Controls.GroupControls.Selector)control);
                    case "Button":
                        return new MenuButtonItem((Quasar.GUI.Controls.GroupControls.Button)control);
                }
            }
            else
            {
                switch(control.ControlType)
                {
                    case "Selector":
                        return new SettingsSelectorItem((Quasar.GUI.Controls.GroupControls.Selector)control);
                    case "Button":
                        return new SettingsButtonItem((Quasar.GUI.Controls.GroupControls.Button)control);
                }
            }

            return base.CreateGroupControl(control, group);
        }

        public override GroupNode CreateGroup(Quasar.GUI.Controls.Group group)
        {
            GroupNode groupNode = base.CreateGroup(group);
            // The main menu group is centred vertically and moved to 0.35 × width, 0.2 × height of
            // the pseudo back buffer.
            if(group.Id == "MainMenuGroup")
            {
                groupNode.VerticalMode = GroupNode.VerticalLayout.Center;
                groupNode.Transform.Translation = new Vector3(Quasar.Elements.Cameras.Camera2D.PseudoBackBufferWidth * 0.35f, Quasar.Elements.Cameras.Camera2D.PseudoBackBufferHeight * 0.2f, 0);
            }

            return groupNode;
        }

        public override Element CreateControl(Control control)
        {
            switch(control.ControlType)
            {
                case "StageLoader":
                    // Returning null here produces no element for a StageLoader, and the base
                    // template is not consulted for it.
                    return null;
            }

            return base.CreateControl(control);
        }

        protected override void CreateElement(Layout layout, LayoutElement element)
        {
            // Every layout element gets an ANLayoutTitle child built from its layout; the base
            // implementation is not called.
            element.addChild(new ANLayoutTitle(layout));
        }
    }
}
