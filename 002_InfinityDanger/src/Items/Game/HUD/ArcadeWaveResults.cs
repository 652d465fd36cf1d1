/*
 * Shows the arcade end-of-wave results panel with time, par time, score rows and the total. The
 * constructor subscribes to the game's wave-end event and builds the background and title/value
 * text pairs once. When a wave ends, OnWaveEnd rewrites the value texts from the event's
 * arguments. DoUpdate then shows the panel only while the stage is in the wave-ended state and
 * more than 2000 has passed since the wave ended.
 */
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Meshes.Text;
using Quasar.Elements.Cameras;
using Quasar.Language;
using InfinityDanger.Logic.Mode.Arcade;
using InfinityDanger.Template;
using InfinityDanger.Logic;

namespace InfinityDanger.Items.Game.HUD
{
    class ArcadeWaveResults : Element
    {
        /// <summary>
        /// Holds the background and every title and value mesh, and is added as this element's
        /// single child so they all draw together.
        /// </summary>
        protected RenderItem waveResults;

        /// <summary>
        /// Value meshes kept as fields so OnWaveEnd can rewrite their text; the matching title
        /// meshes are built in the constructor and never change.
        /// </summary>
        protected TextMesh timeSpent;
        protected TextMesh parTime;
        protected TextMesh timeScore;
        protected TextMesh flawlessScore;
        protected TextMesh waveScore;
        protected TextMesh scoreFactor;
        protected TextMesh totalScore;

        protected Stage stage;
        protected long showTime;

        /// <summary>
        /// Vertical spacing between rows: row n sits at 0.15 × PseudoBackBufferHeight − 40n, so row
        /// 3 (flawless score) is 120 below the first row.
        /// </summary>
        protected const int Y_OFFSET = 40;

        public ArcadeWaveResults(Stage stage)
        {
            this.stage = stage;

            // The cast assumes the current game is arcade data; the handler registered here is
            // what fills the panel at each wave end.
            ArcadeGameData data = GameManager.CurrentGame as ArcadeGameData;
            data.OnWaveEnd += OnWaveEnd;

            waveResults = new RenderItem();

            HUDShadowRectangle background = new HUDShadowRectangle(
                new Vector2(Camera2D.PseudoBackBufferWidth * 1.1f, Camera2D.PseudoBackBufferHeight * 0.6f));
            background.Offset = new Vector2();
            waveResults.addMesh(background);

            // Each row pairs a right-aligned title ending at x = −0.05 × width with a
            // right-aligned value ending at x = +0.1 × width, so the two columns meet around the
            // centre.
            TextMesh time = createTitleText(LanguageExtender.Translate("TIME"));
            time.Offset = new Vector2(-Camera2D.PseudoBackBufferWidth * 0.05f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 0);
            waveResults.addMesh(time);

            timeSpent = createScoreText();
            timeSpent.Offset = new Vector2(Camera2D.PseudoBackBufferWidth * 0.1f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 0);
            timeSpent.Text = "30";
            waveResults.addMesh(timeSpent);

            TextMesh par = createTitleText(LanguageExtender.Translate("PAR_TIME"));
            par.Offset = new Vector2(-Camera2D.PseudoBackBufferWidth * 0.05f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 1);
            waveResults.addMesh(par);

            parTime = createScoreText();
            parTime.Offset = new Vector2(Camera2D.PseudoBackBufferWidth * 0.1f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 1);
            waveResults.addMesh(parTime);

            TextMesh timeScoreTitle = createTitleText(LanguageExtender.Translate("TIME_SCORE"));
            timeScoreTitle.Offset = new Vector2(-Camera2D.PseudoBackBufferWidth * 0.05f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 2);
            waveResults.addMesh(timeScoreTitle);

            timeScore = createScoreText();
            timeScore.Offset = new Vector2(Camera2D.PseudoBackBufferWidth * 0.1f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 2);
            waveResults.addMesh(timeScore);

            TextMesh flawless = createTitleText(LanguageExtender.Translate("FLAWLESS_SCORE"));
            flawless.Offset = new Vector2(-Camera2D.PseudoBackBufferWidth * 0.05f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 3);
            waveResults.addMesh(flawless);

            flawlessScore = createScoreText();
            flawlessScore.Offset = new Vector2(Camera2D.PseudoBackBufferWidth * 0.1f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 3);
            waveResults.addMesh(flawlessScore);

            TextMesh bossDestroy = createTitleText(LanguageExtender.Translate("BOSS_DESTROY_SCORE"));
            bossDestroy.Offset = new Vector2(-Camera2D.PseudoBackBufferWidth * 0.05f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 4);
            waveResults.addMesh(bossDestroy);

            waveScore = createScoreText();
            waveScore.Offset = new Vector2(Camera2D.PseudoBackBufferWidth * 0.1f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 4);
            waveScore.Text = "30,000";
            waveResults.addMesh(waveScore);

            TextMesh scoreMultiplier = createTitleText(LanguageExtender.Translate("WAVE_SCORE_MULTIPLIER"));
            scoreMultiplier.Offset = new Vector2(-Camera2D.PseudoBackBufferWidth * 0.05f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 5);
            waveResults.addMesh(scoreMultiplier);

            scoreFactor = createScoreText();
            scoreFactor.Offset = new Vector2(Camera2D.PseudoBackBufferWidth * 0.1f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 5);
            scoreFactor.Text = "30,000";
            waveResults.addMesh(scoreFactor);

            TextMesh total = createTitleText(LanguageExtender.Translate("TOTAL_SCORE"));
            total.Offset = new Vector2(-Camera2D.PseudoBackBufferWidth * 0.05f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 6);
            waveResults.addMesh(total);

            totalScore = createScoreText();
            totalScore.Offset = new Vector2(Camera2D.PseudoBackBufferWidth * 0.1f,  Camera2D.PseudoBackBufferHeight * 0.15f - Y_OFFSET * 6);
            totalScore.Text = "30,000";
            waveResults.addMesh(totalScore);

            addChild(waveResults);
            // The panel starts hidden; DoUpdate decides when it appears.
            Visible = false;
        }

        protected TextMesh createTitleText(string text)
        {
            TextMesh mesh = new TextMesh(ExtendedGameTemplate.HUDFont, new TextDrawProperties(0.5f, HorizontalAlignment.Right), 30, false);
            mesh.Text = text;
            mesh.Diffuse = ExtendedGameTemplate.DialogTitleColor;

            return mesh;
        }

        protected TextMesh createScoreText()
        {
            return new TextMesh(ExtendedGameTemplate.HUDFont, new TextDrawProperties(0.5f, HorizontalAlignment.Right), 20, true);
        }

        /// <summary>
        /// Several parameters share names with the value fields, so those fields need the this.
        /// prefix; without it the assignments would hit the int parameters.
        /// </summary>
        protected void OnWaveEnd(int wave, int time, int parTime, int timeScore, int flawlessScore, int waveEndScore, float scoreFactor, int totalScore)
        {
            // Setting Length to 0 empties each mesh's existing builder in place before the new
            // number is appended.
            timeSpent.StringBuilder.Length = 0;
            // Times arrive in thousandths and are scaled by 0.001, so 45250 is appended as 45.25
            // with a precision argument of 3.
            timeSpent.StringBuilder.AppendNumber(time * 0.001f, 3);

            this.timeScore.StringBuilder.Length = 0;
            this.timeScore.StringBuilder.AppendNumber(timeScore);

            this.parTime.StringBuilder.Length = 0;
            this.parTime.StringBuilder.AppendNumber(parTime * 0.001f, 3);

            this.flawlessScore.StringBuilder.Length = 0;
            this.flawlessScore.StringBuilder.AppendNumber(flawlessScore);

            waveScore.StringBuilder.Length = 0;
            waveScore.StringBuilder.AppendNumber(waveEndScore);

            this.scoreFactor.StringBuilder.Length = 0;
            // The multiplier is prefixed with 'x', so a factor of 1.5 reads as x1.5.
            this.scoreFactor.StringBuilder.Append('x');
            this.scoreFactor.StringBuilder.AppendNumber(scoreFactor, 1);

            this.totalScore.StringBuilder.Length = 0;
            this.totalScore.StringBuilder.AppendNumber(totalScore);

            showTime = stage.Timer.TotalTime;
            // Setting Visible here lasts only until the next DoUpdate, which recomputes it from
            // the stage state.
            Visible = true;
        }

        protected override void DoUpdate()
        {
            // Recomputed every update: the panel hides as soon as the stage leaves WaveEnded, and
            // stays hidden for the first 2000 after WaveEndTime.
            Visible = this.stage.StageState == StageState.WaveEnded && stage.Timer.TimeSince(this.stage.WaveEndTime) > 2000;

            base.DoUpdate();
        }
    }
}
