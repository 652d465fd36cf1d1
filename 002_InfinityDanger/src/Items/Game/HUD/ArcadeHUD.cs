/*
 * Draws the arcade-mode heads-up display for a stage: score, remaining time with a tenths digit,
 * and world ranking. Each appears as a translated title over a numeric text mesh. The constructor
 * builds every mesh once at fixed offsets from the pseudo back-buffer centre. DoUpdate then reads
 * the current ArcadeGameData and the stage's wave manager each frame, rebuilding a number only
 * when its cached last value changes. At that moment the mesh jumps to scale 1.3 and then damps
 * back toward 1. The shown time is smoothed toward the real remaining time and tinted to signal
 * gains, losses and the last 30 seconds.
 */
using System;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Mode.Arcade;
using InfinityDanger.Scores;
using InfinityDanger.Template;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar;
using Quasar.Elements.Cameras;
using Quasar.Global;
using Quasar.GUI;
using Quasar.Language;
using Quasar.Meshes.Text;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Template;

namespace InfinityDanger.Items.Game.HUD
{
    class ArcadeHUD : RenderItem
    {
        private Stage stage;

        // Score
        private TextMesh scoreTitleText;
        private TextMesh scoreText;

        // Time
        private TextMesh timeTitleText;
        private TextMesh timeText;
        private TextMesh detailTimeText;

        // Player World Position
        private TextMesh worldPositionTitleText;
        private TextMesh worldPositionText;

        /// <summary>
        /// Last score written into scoreText. Because it starts at 0, a zero score is never
        /// redrawn, so the constructor pre-fills the zero text.
        /// </summary>
        private long lastScore;
        /// <summary>
        /// Remaining time as currently shown, in milliseconds, which lags behind the wave manager's
        /// value while it animates. A value of 0 marks it as unset, so the next update snaps to the
        /// real value.
        /// </summary>
        private int lastRemainingTime;
        /// <summary>
        /// Starts at -1, which no 1-based rank can equal, so the first non-trial update always
        /// writes the ranking.
        /// </summary>
        private int lastPosition = -1;

        /// <summary>
        /// Layout uses offsets from 40% of the pseudo back-buffer size. Score meshes sit on the
        /// negative-X side and time meshes on the positive-X side, while the ranking uses the
        /// opposite vertical sign from score and time.
        /// </summary>
        public ArcadeHUD(Stage stage)
        {
            this.stage = stage;

            // Score
            scoreTitleText = new TextMesh(ExtendedGameTemplate.HUDFont,
                new TextDrawProperties(1f,
                    new Vector2(-Camera2D.PseudoBackBufferWidth * 0.4f + 30 + 0.5f,
                        Camera2D.PseudoBackBufferHeight * 0.4f - 15 + 0.5f),
                        HorizontalAlignment.Left), 30);
            scoreTitleText.Text = "SCORE".Translate();
            scoreTitleText.Diffuse = GameTemplate.DialogTitleColor;
            addMesh(scoreTitleText);

            scoreText = new TextMesh(BitmapFontManager.Fonts["NumbersSmall"],
                new TextDrawProperties(1f,
                    new Vector2(-Camera2D.PseudoBackBufferWidth * 0.4f + 160 + 0.5f,
                        Camera2D.PseudoBackBufferHeight * 0.4f - 13 + 0.5f),
                        HorizontalAlignment.Left), 30, true);
            // Pre-fills a zero in the same 9-digit, thousands-separated, no-decimal format that
            // DoUpdate uses, because the first update skips a score of 0.
            scoreText.StringBuilder.AppendNumber(0f, 9, AppendNumberOptions.ThousandsSeparator | AppendNumberOptions.NoDecimals);
            addMesh(scoreText);

            // Time
            timeTitleText = new TextMesh(ExtendedGameTemplate.HUDFont,
                new TextDrawProperties(1f, 
                    new Vector2(Camera2D.PseudoBackBufferWidth * 0.4f - 300 + 0.5f,
                        Camera2D.PseudoBackBufferHeight * 0.4f - 15 + 0.5f),
                    HorizontalAlignment.Right), 30);
            timeTitleText.Text = "TIME_LEFT".Translate();
            timeTitleText.Diffuse = GameTemplate.DialogTitleColor;
            addMesh(timeTitleText);

            timeText = new TextMesh(BitmapFontManager.Fonts["Numbers"],
                new TextDrawProperties(1f, 
                    new Vector2(Camera2D.PseudoBackBufferWidth * 0.4f - 80 + 0.5f,
                        Camera2D.PseudoBackBufferHeight * 0.4f - 44 + 0.5f),
                    HorizontalAlignment.Right), 30, true);
            // Placeholder until the first update. With lastRemainingTime at 0, that update snaps
            // to the real time and rewrites this text unless the time is under one second.
            timeText.StringBuilder.Append("000");
            addMesh(timeText);

            detailTimeText = new TextMesh(BitmapFontManager.Fonts["NumbersSmall"],
                new TextDrawProperties(1f,
                    new Vector2(Camera2D.PseudoBackBufferWidth * 0.4f - 70 + 0.5f,
                        Camera2D.PseudoBackBufferHeight * 0.4f - 15 + 0.5f),
                    HorizontalAlignment.Left), 2, true);
            detailTimeText.StringBuilder.Append("0");
            addMesh(detailTimeText);

            // World Position
            worldPositionTitleText = new TextMesh(ExtendedGameTemplate.HUDFont,
                new TextDrawProperties(1f, 
                    new Vector2(Camera2D.PseudoBackBufferWidth * 0.4f - 30 + 0.5f,
                        -Camera2D.PseudoBackBufferHeight * 0.4f + 15 + 0.5f),
                    HorizontalAlignment.Right), 30);
            worldPositionTitleText.Text = "WORLD_RANKING".Translate();
            worldPositionTitleText.Diffuse = GameTemplate.DialogTitleColor;
            addMesh(worldPositionTitleText);

            worldPositionText = new TextMesh(BitmapFontManager.Fonts["NumbersSmall"],
                new TextDrawProperties(1f, 
                    new Vector2(Camera2D.PseudoBackBufferWidth * 0.4f - 30 + 0.5f,
                        -Camera2D.PseudoBackBufferHeight * 0.4f + 50 + 0.5f),
                    HorizontalAlignment.Right), 30, true);
            worldPositionText.StringBuilder.Append("0");
            addMesh(worldPositionText);
        }

        protected override void DoUpdate()
        {
            // Hidden once the stage is finished; base.DoUpdate still runs in that case.
            Visible = (stage.StageState != StageState.Finished);
            if(Visible)
            { 
                // The cast assumes the current game is arcade data; any other GameData type makes
                // it throw InvalidCastException.
                ArcadeGameData gameData = (ArcadeGameData)GameManager.CurrentGame;

                // Score
                long score = gameData.Score.Score;
                if (lastScore != score)
                {
                    scoreText.StringBuilder.Length = 0;
                    scoreText.StringBuilder.AppendNumber(gameData.Score.Score, 9, AppendNumberOptions.ThousandsSeparator | AppendNumberOptions.NoDecimals);
                    // A changed score pops the mesh to 1.3, and the else branch eases it back
                    // toward 1 each frame with factor 0.97.
                    scoreText.Scale = 1.3f;
                    lastScore = score;
                }
                else
                {
                    scoreText.Scale = GameMath.Damping(scoreText.Scale, 1, 0.97f);
                }

                int remainingTime = stage.WaveManager.RemainingTime;
                int actualRemainingTime = lastRemainingTime;
                // Unset shown time: take the real value and reset the tint to white.
                if (actualRemainingTime == 0)
                {
                    actualRemainingTime = remainingTime;
                    detailTimeText.Diffuse = timeText.Diffuse = Vector3.One;
                }
                else if (Math.Abs(remainingTime - actualRemainingTime) > stage.Timer.LastInterval)
                {
                    // The gap exceeds one frame interval, so the time moved by more than normal
                    // countdown. The shown value still counts down this frame, then steps toward
                    // the target by at most 100 ms. For example, shown 60000 with target 80000 and
                    // interval 16 gives 59984, then 60084, tinted green (UnitY). A drop is tinted
                    // red (UnitX) instead.
                    actualRemainingTime -= stage.Timer.LastInterval;

                    int timeDelta = remainingTime - actualRemainingTime;
                    if (timeDelta > 0)
                    {
                        actualRemainingTime += Math.Min(timeDelta, 100);
                        detailTimeText.Diffuse = timeText.Diffuse = Vector3.UnitY;
                    }
                    else if (timeDelta < 0)
                    {
                        actualRemainingTime -= Math.Min(-timeDelta, 100);
                        detailTimeText.Diffuse = timeText.Diffuse = Vector3.UnitX;
                    }
                }
                else
                {
                    // Low time
                    if (remainingTime < 30000)
                    {
                        // Under 30 seconds the digits blink, switching between orange and white
                        // every 250 ms of the default timer's total time.
                        detailTimeText.Diffuse = timeText.Diffuse = 
                            (Timer.DefaultTimer.TotalTime / 250) % 2 == 0 ? 
                            new Vector3(1, 0.5f, 0) : 
                            Vector3.One;
                    }
                    else
                    {
                        detailTimeText.Diffuse = timeText.Diffuse = Vector3.One;
                    }
                    // The gap is within one frame interval, so show the real value directly.
                    actualRemainingTime = remainingTime;
                }

                // The seconds text is rebuilt only when the whole-second count changes. For
                // example, 59999 to 59983 stays at 59 and is skipped, while 60005 to 59989
                // rewrites to 59 with a scale pop.
                if (lastRemainingTime / 1000 != actualRemainingTime / 1000)
                {
                    timeText.Scale = 1.3f;
                    timeText.StringBuilder.Length = 0;
                    // Integer division truncates to whole seconds before the float conversion; the
                    // result is shown with three digits.
                    timeText.StringBuilder.AppendNumber((float)(actualRemainingTime / 1000), 3, AppendNumberOptions.NoDecimals);
                }
                else
                {
                    timeText.Scale = GameMath.Damping(timeText.Scale, 1, 0.97f);
                }

                // The tenths digit is rebuilt whenever the count of 100 ms steps changes.
                if (lastRemainingTime / 100 % 1000 !=
                    actualRemainingTime / 100 % 1000)
                {
                    detailTimeText.StringBuilder.Length = 0;
                    // Milliseconds within the second, e.g. 59734 gives 734, and the text is cut to
                    // its first character, so 734 shows 7. Values below 100 are written as '0'
                    // directly, since AppendNumber would print them without a leading zero.
                    int timePart = actualRemainingTime % 1000;
                    if (timePart < 100) detailTimeText.StringBuilder.Append('0');
                    else
                        detailTimeText.StringBuilder.AppendNumber(timePart);
                    detailTimeText.StringBuilder.Length = 1;
                }
                // Stores the shown time, not the real one, so the next frame continues the
                // animation from here.
                lastRemainingTime = actualRemainingTime;

                // World Position
                if (!Guide.IsTrialMode)
                {
                    // PositionForScore plus one gives the rank shown, so 0 becomes 1.
                    int currentPosition = GameP2PScoreManager.Instance.PositionForScore(gameData.Score.Score) + 1;
                    if (currentPosition != lastPosition)
                    {
                        worldPositionText.StringBuilder.Length = 0;
                        worldPositionText.StringBuilder.AppendNumber(currentPosition, AppendNumberOptions.ThousandsSeparator);
                        worldPositionText.Scale = 1.3f;
                        lastPosition = currentPosition;
                    }
                    else
                    {
                        // The ranking eases back more slowly than score and time, with factor
                        // 0.99.
                        worldPositionText.Scale = GameMath.Damping(worldPositionText.Scale, 1, 0.99f);
                    }
                }
                else
                {
                    // In trial mode the ranking slot shows the trial text instead, reassigned
                    // every frame.
                    worldPositionText.Text = LanguageManager.Texts["TRIAL_MODE_UPPER"];
                }
            }
            base.DoUpdate();
        }
    }
}
