/*
 * Game-over screen for arcade mode: a splat title, a finish-place text node, and a score chart
 * that starts hidden, with labels at the left and values at the right. The chart is one RenderItem
 * holding the frames and texts as meshes, and a tip sits below it. Show stamps showTime on the
 * default timer, plays the game-over sound and fills the values from the current ArcadeGameData
 * and the stage timer. DoUpdate runs a timeline from that stamp: for 3000 ms only the finish-place
 * node shows, scaling down from 2 over its first 125 ms. After that the chart and tip appear, and
 * the B and A buttons raise OnConfirm.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar;
using Quasar.Audios;
using Quasar.GameUtils.Logic;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Meshes;
using Quasar.GameUtils.Template;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using Quasar.Meshes.Text;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Mode.Arcade;
using Quasar.Global;
using Quasar.Meshes;
using InfinityDanger.Scenes;
using InfinityDanger.Scores;
using GameManager = Quasar.GameUtils.Logic.Mode.GameManager;

namespace InfinityDanger.Items.Game.HUD
{
  internal class ArcadeResultsNode : Element
  {
    /// <summary>
    /// Carries the player's choice from this node to the HUD scene.
    /// </summary>
    public delegate void FinishConfirmation (HUDScene.EFinishAction action);

    public ArcadeResultsNode (Stage stage)
    {
      this.stage = stage;

      gameOverSplat = new SplatItem(new Vector2(275f, 64f), GameTemplate.TitleFont);
      gameOverSplat.Text = "GAME_OVER_TITLE".Translate();
      gameOverSplat.DoSplat();
      base.addChild(gameOverSplat);


      finishPlaceNode = new Element();
 
      finishPlace = new TextMesh(GameTemplate.TitleFont, new TextDrawProperties(1f, Vector2.Zero, HorizontalAlignment.Center), 40);
      finishPlace.Diffuse = GameTemplate.TitleColor;
      finishPlaceNode.Transform.Translation = new Vector3(0f, 0f, 0f);

      finishPlaceNode.addChild(new RenderItem(finishPlace));

      base.addChild(finishPlaceNode);

      // Everything in the chart is a mesh of this one item, so toggling its Visible hides or shows
      // the frames, labels and values together.
      scoreChartItem = new RenderItem();

      HUDRectangle rect = new HUDRectangle(new Vector2(600f, 400f));
      scoreChartItem.addMesh(rect);

      HUDDetailRectangle innerRect = new HUDDetailRectangle(new Vector2(580f, 380f));
      scoreChartItem.addMesh(innerRect);

      // Labels sit at x -275 and step down by 50 (165, 115, 65), with the score row at -85. The
      // values use the same y at x 275, aligned right, so each value lines up with its label.
      var mesh = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(-275f, 165f), HorizontalAlignment.Left), 40, false);
      mesh.Text = "ELAPSED_TIME".Translate();
      scoreChartItem.addMesh(mesh);

      mesh = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(-275f, 115f), HorizontalAlignment.Left), 40, false);
      mesh.Text = "MAX_LEVEL".Translate();
      scoreChartItem.addMesh(mesh);

      mesh = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(-275f, 65f), HorizontalAlignment.Left), 40, false);
      mesh.Text = "DEATHS".Translate();
      scoreChartItem.addMesh(mesh);

      if (false)
      {
        mesh = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(-275f, 15f), HorizontalAlignment.Left), 40, false);
        mesh.Text = "WORLD_RANKING".Translate();
        scoreChartItem.addMesh(mesh);
      }

      mesh = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(-275f, -85f), HorizontalAlignment.Left), 40, false);
      mesh.Text = "SCORE".Translate();
      mesh.Diffuse = GameTemplate.DialogTitleColor;
      scoreChartItem.addMesh(mesh);




      elapsedTime = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(275f, 165f), HorizontalAlignment.Right), 40, false);
      scoreChartItem.addMesh(elapsedTime);

      maxLevel = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(275f, 115f), HorizontalAlignment.Right), 40, false);
      scoreChartItem.addMesh(maxLevel);

      deaths = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(275f, 65f), HorizontalAlignment.Right), 40, false);
      scoreChartItem.addMesh(deaths);

      if (false)
      {
        worldRanking = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(275f, 15f), HorizontalAlignment.Right), 40, false);
        scoreChartItem.addMesh(worldRanking);
      }


      score = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(275f, -85f), HorizontalAlignment.Right), 50, false);
      score.Diffuse = GameTemplate.DialogTitleColor;
      scoreChartItem.addMesh(score);

      buttonsText = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(275f, -150f), HorizontalAlignment.Right), 40, false);
      scoreChartItem.addMesh(buttonsText);

      // The chart is raised 80 units, and the tip is set 250 below the centre, so the two do not
      // overlap.
      scoreChartItem.Transform.Translation = new Vector3(0f, 80f, 0f);

      base.addChild(scoreChartItem);
      // The chart stays hidden until DoUpdate sees the 3000 ms delay pass.
      scoreChartItem.Visible = false;

      tipItem = new TipItem();
      tipItem.Transform.Translation = new Vector3(0f, -250f, 0f);
      base.addChild(tipItem);
      tipItem.Visible = false;


      gameOverAudio = new SimpleAudio(SoundEffectManager.SoundEffects["GameOver"]);
    }

    public void Show ()
    {
      // This stamp comes from the default timer, not the stage timer, and DoUpdate measures every
      // phase from it, so Show must run each time the node is shown.
      showTime = Timer.DefaultTimer.TotalTime;

      gameOverAudio.Start();

      // The title is reset and splatted again on every Show, not only in the constructor.
      gameOverSplat.Text = "GAME_OVER_TITLE".Translate();
      gameOverSplat.DoSplat();

      // The current game must be an ArcadeGameData; with any other type the cast yields null and
      // the next line throws.
      ArcadeGameData data = GameManager.CurrentGame as ArcadeGameData;


      score.Text = data.Score.Score.LongToString("#,0");

      // The stage timer runs in milliseconds and is clamped at zero; 125500 ms gives 125 s and
      // shows as "02:05".
      long seconds = stage.Timer.TotalTime / 1000;
      seconds = Math.Max(0, seconds);

      elapsedTime.Text = string.Format("{0:00}:{1:00}".Translate(), seconds / 60, seconds % 60);

      deaths.Text = data.DeathCount.IntToString("#,0");
      // The level is shown one-based, so a CurrentLevel of 0 displays as 1.
      maxLevel.Text = (data.CurrentLevel + 1).IntToString();

      if (worldRanking != null)
      {
        if (Guide.IsTrialMode)
          worldRanking.Text = "TRIAL_MODE".Translate();
        else
        {
          // The zero-based position is shifted by one before the ordinal suffix is added, so
          // position 0 shows as 1 with its suffix.
          int pos = GameP2PScoreManager.Instance.PositionForScore(data.Score.Score);
          pos += 1;

          worldRanking.Text = pos.IntToString("#,0") + pos.OrdinalFor();
        }
      }

      if (false)
      {
        buttonsText.Text = string.Format("{0} {1}  {2} {3}  {4} {5}",  ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.Accept), "RETRY".Translate(), ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.Cancel),
          "EXIT".Translate(), ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.Options), "NOTIFY_FRIENDS_SHORT".Translate());
      }
      else
      {
        // The prompt pairs Accept with retry and Cancel with exit, which matches the ButtonA and
        // ButtonB checks in DoUpdate.
        buttonsText.Text = string.Format("{0} {1}   {2} {3}",  ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.Accept), "RETRY".Translate(), ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.Cancel),
          "EXIT".Translate());
      }
    }

    protected override void DoUpdate ()
    {
      if (Visible)
      {
        // This is the same clock that Show stamped, so the differences below are milliseconds
        // since Show.
        long now = Timer.DefaultTimer.TotalTime;

        const uint delay = 3000;

        if (now - showTime > delay)
        {
          scoreChartItem.Visible = true;
          tipItem.Visible = true;
          this.finishPlaceNode.Visible = false;
        }
        else
        {
          scoreChartItem.Visible = false;
          tipItem.Visible = false;
          this.finishPlaceNode.Visible = true;
          // For the first 125 ms the scale goes from 2 toward 1 as (now - showTime)/125 rises from
          // 0 to 1; at 62.5 ms the factor is 0.5.
          if (now - showTime > 125)
          {
            this.finishPlaceNode.Transform.Scale = Vector3.One;
          }
          else
          {
            finishPlaceNode.Transform.Scale = new Vector3(GameMath.Interpolate(2f, 1f, (now - showTime) / 125f));
          }
        }

        // This is the same condition as the 3000 ms check above, so the prompt turns opaque
        // exactly when the chart appears.
        if (Timer.DefaultTimer.TotalTime > showTime + delay)
        {
          buttonsText.Diffuse = Vector3.One;
          buttonsText.Alpha = 1f;

          // Input is read only when a handler is attached; if none is, the buttons do nothing.
          if (OnConfirm != null)
          {

            // B is checked before A, so if both are pressed in the same frame OnConfirm fires
            // twice, first with Continue and then with Retry.
            if (Controls.ButtonB())
            {
              OnConfirm(HUDScene.EFinishAction.Continue);
            }

            if (Controls.ButtonA())
            {
              OnConfirm(HUDScene.EFinishAction.Retry);
            }

            if (false)
            {
              PlayerIndex index = PlayerIndex.One;
              if (Controls.ButtonY(ref index))
              {
                GameP2PScoreManager.Instance.NotifyScores(index);
              }
            }
          }
        }
        else
        {
          // During the intro the prompt keeps its text but is fully transparent.
          buttonsText.Alpha = 0f;
        }
      }

      base.DoUpdate();
    }

    public override void Dispose ()
    {
      if (gameOverAudio != null)
        gameOverAudio.Dispose();

      // Setting the field to null makes a second Dispose call skip the audio.
      gameOverAudio = null;

      base.Dispose();
    }

    public event FinishConfirmation OnConfirm;

    private TextMesh score;
    private TextMesh elapsedTime;
    private TextMesh deaths;
    private TextMesh maxLevel;
    private TextMesh worldRanking;
    private TextMesh buttonsText;

    private SimpleAudio gameOverAudio;

    private Stage stage;
    private Element finishPlaceNode;
    private SplatItem gameOverSplat;
    private RenderItem scoreChartItem;
    private TextMesh finishPlace;
    private TipItem tipItem;

    private long showTime;
  }
}
