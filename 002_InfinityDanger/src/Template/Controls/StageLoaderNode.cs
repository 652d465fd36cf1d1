/*
 * Loading screen for a stage. It builds a panel showing the player's best score for the current
 * mode, or the mode's own description when no score exists, and a blinking status line below the
 * panel. DoUpdate polls the given StageLoader on every frame and rewrites the status text only
 * when the load state changes. It shows a wait message for NOT_STARTED, and for FINISHED either a
 * press-button prompt or the wait message, depending on whether the loader needs confirmation. All
 * text is localized through LanguageManager and LanguageExtender.
 */
using System;
using Quasar.Elements.Cameras;
using Quasar.Meshes.Text;
using InfinityDanger.Logic;
using Quasar;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Meshes;
using Quasar.Meshes;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Global;
using Quasar.GUI.Controls;
using Quasar.Language;
using InfinityDanger.Logic.Mode.Arcade.Solo;
using InfinityDanger.Scores;

namespace InfinityDanger.Template.Controls
{
    class StageLoaderNode : Element
    {
        private StageLoader loader;
        private TextMesh loadingText;
        /// <summary>
        /// Holds the enum's zero value until the first update, so the status text is set only once
        /// the loader reports a state that differs from it.
        /// </summary>
        private Quasar.GameUtils.Template.Controls.ELoadState lastState;
        
        public StageLoaderNode(StageLoader loader)
        {
            this.loader = loader;

            RenderItem background = new RenderItem();
            // The panel is 420x250; the title at y = 100 and the 380x165 description box fit
            // inside it.
            Quasar.GameUtils.Meshes.HUDRectangle backgroundMesh = new HUDRectangle(new Vector2(420, 250));
            background.addMesh(backgroundMesh);

            TextMesh title = new TextMesh(Quasar.GameUtils.Template.GameTemplate.StandardFont, new TextDrawProperties(1, new Vector2(0, 100), HorizontalAlignment.CENTER), 40);
            title.FirstMaterial.Diffuse = Quasar.GameUtils.Template.GameTemplate.DialogTitleColor;
            background.addMesh(title);

            TextBoxMesh description = new TextBoxMesh(Quasar.GameUtils.Template.GameTemplate.StandardFont, new TextBoxDrawProperties(HorizontalAlignment.LEFT, new Vector2(380, 165), 1, VerticalAlignment.CENTER, new Vector2(0, -10)));

            // Filled by BestEntry through ref and shown as rank + 1, so a rank of 0 is displayed
            // as position 1.
            UInt32 rank = 0;

            switch (GameManager.GameMode)
            {
                // Story mode sets no title or description text.
                case Quasar.GameUtils.Logic.Mode.GameMode.Story:
                    break;

                case Quasar.GameUtils.Logic.Mode.GameMode.Time1:
                case Quasar.GameUtils.Logic.Mode.GameMode.Time2:
                case Quasar.GameUtils.Logic.Mode.GameMode.Time3:
                case Quasar.GameUtils.Logic.Mode.GameMode.Time4:
                    {
                        // In trial mode the timed modes show only a trial notice and do not look
                        // up any score.
                        if (Guide.IsTrialMode)
                        {
                            title.Text = Quasar.Language.LanguageManager.Texts["YOUR_BEST_SCORE"];
                            description.Text = LanguageExtender.Translate("TRIAL_MODE");
                        }
                        else
                        {
                            // Requires GameManager.CurrentConfig to be a SoloGameConfig. Otherwise
                            // the cast gives null and reading PlayerIndex throws.
                            SoloGameConfig soloConfig = GameManager.CurrentConfig as SoloGameConfig;
                            var entry = GameP2PScoreManager.Instance.BestEntry(soloConfig.PlayerIndex, ref rank) as GameHighscore;

                            if(entry != null)
                            {
                                string position = GameMath.UIntToString(rank + 1);

                                title.Text = LanguageManager.Texts["YOUR_BEST_SCORE"];
                                // Builds three lines: score, highest level reached and world
                                // position. The translated strings are used as format patterns, so
                                // every translation must keep its {0} placeholder.
                                description.Text = string.Format(LanguageExtender.Translate("BEST_SCORE: {0}"), GameMath.LongToString(entry.Score)) + "\n"
                                    + string.Format(LanguageExtender.Translate("LEVEL: {0}"), entry.MaxLevel) + "\n"
                                    + string.Format(LanguageExtender.Translate("WORLD_RANKING: {0}"), position);
                            }
                            else
                            {
                                // With no recorded entry, the panel shows the mode's title and
                                // both its short and long descriptions.
                                title.Text = GameManager.CurrentGame.ModeTitle;
                                description.Text = GameManager.CurrentGame.ModeShortDescription + "\n" + GameManager.CurrentGame.ModeDescription;
                            }
                        }
                    } break;

                case Quasar.GameUtils.Logic.Mode.GameMode.Arcade:
                    {
                        SoloGameConfig soloConfig = GameManager.CurrentConfig as SoloGameConfig;
                        var entry = GameP2PScoreManager.Instance.BestEntry(soloConfig.PlayerIndex, ref rank) as GameHighscore;
                        
                        if(entry != null)
                        {
                            // Unlike the timed modes, Arcade looks up the score even in trial mode
                            // and replaces only the ranking with the trial notice.
                            string position = Guide.IsTrialMode ? LanguageExtender.Translate("TRIAL_MODE") : GameMath.UIntToString(rank + 1);

                            title.Text = LanguageManager.Texts["YOUR_BEST_SCORE"];
                            description.Text = string.Format(LanguageExtender.Translate("BEST_SCORE: {0}"), GameMath.LongToString(entry.Score)) + "\n"
                                + string.Format(LanguageExtender.Translate("LEVEL: {0}"), entry.MaxLevel) + "\n"
                                + string.Format(LanguageExtender.Translate("WORLD_RANKING: {0}"), position);
                        }
                        else
                        {
                            title.Text = GameManager.CurrentGame.ModeTitle;
                            // Arcade's fallback shows the short description only, without the long
                            // one.
                            description.Text = GameManager.CurrentGame.ModeShortDescription;
                        }
                    } break;
            }

            background.addMesh(description);

            addChild(background);

            RenderItem loading = new RenderItem();

            loadingText = new TextMesh(
                Quasar.GameUtils.Template.GameTemplate.StandardFont,
                new TextDrawProperties(1, Vector2.Zero, HorizontalAlignment.CENTER), 40);

            loading.addMesh(loadingText);
            // Places the status line at y = -150 relative to the node.
            loading.Transform.Translation = new Vector3(0, -150, 0);

            addChild(loading);
        }

        protected override void DoUpdate()
        {
            Quasar.GameUtils.Template.Controls.ELoadState newState = loader.LoadState;

            if (newState != lastState)
            {
                // Only NOT_STARTED and FINISHED set text; any other state keeps the previous
                // message.
                switch (loader.LoadState)
                {
                    case Quasar.GameUtils.Template.Controls.ELoadState.NOT_STARTED:
                        loadingText.Text = LanguageExtender.Translate("LOADING_PLEASE_WAIT");
                        break;

                    case Quasar.GameUtils.Template.Controls.ELoadState.FINISHED:
                        if (loader.NeedsUserConfirm)
                        {
                            // The prompt names the button mapped to InstructionsButtons.One.
                            loadingText.Text = String.Format(LanguageExtender.Translate("PRESS_{0}_TO_CONTINUE"), ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.One));
                        }
                        else
                        {
                            loadingText.Text = LanguageExtender.Translate("LOADING_PLEASE_WAIT");

                        }
                        break;
                }
            }

            lastState = newState;

            loadingText.Diffuse = Vector3.One;
            // Integer-divides total time into steps of 500 and hides the text on every third step.
            // Steps 0, 3 and 6 are hidden and steps 1, 2, 4 and 5 are shown, so the text is
            // visible two thirds of the time.
            loadingText.Alpha = (int)(Timer.DefaultTimer.TotalTime / 500) % 3 == 0 ? 0 : 1;

            base.DoUpdate();
        }
    }

    /// <summary>
    /// Groups the three text meshes of one high-score row: gamertag, score and level.
    /// </summary>
    struct HighScoreEntry
    {
        public TextMesh gamertag;
        public TextMesh score;
        public TextMesh level;
    }
}
