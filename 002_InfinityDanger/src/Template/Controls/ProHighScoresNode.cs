/*
 * Builds a high score panel with a bordered window, a header row and fifteen rows of position,
 * name and score text meshes. It also adds an optional friend-filter label, an optional period
 * label and input hint lines. All of these go into one RenderItem that is shifted and scaled by
 * the pseudo back buffer height, then attached to this node. The row meshes are kept in entries
 * and the given selector is stored, but no row text is set in the constructor.
 */
using Quasar;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.Input;
using Quasar.GameUtils.Template;
using Quasar.Language;
using System.Collections.Generic;
using InfinityDanger.Scores;
using Quasar.GameUtils.Meshes;
using Quasar.Elements.Cameras;
using Quasar.Global;

namespace InfinityDanger.Template.Controls
{
	/// <summary>
	/// Holds the three text meshes that make up one score row.
	/// </summary>
	struct ProHighScoreEntry
	{
		public TextMesh pos;
		public TextMesh gamertag;
		public TextMesh score;
	}

	internal class ProHighScoresNode : RenderItem
	{
		/// <summary>
		/// Holds the 15 rows in order from the top, row 0 first.
		/// </summary>
		private List<ProHighScoreEntry> entries = new List<ProHighScoreEntry>();

		private ProHighscores<GameHighscore> selector;
		private TextMesh filterText;
		private TextMesh periodText;

		public ProHighScoresNode(ProHighscores<GameHighscore> selector)
		{
			Element container = new Element();
			// This separate child is offset by -235 on Y and gets no meshes in this constructor.
			container.Transform.Translation = new Vector3(0, -235, 0);
			addChild(container);

			// The scale grows with the back buffer height over 720. At 720 it is (490 + 0) / 490 =
			// 1; at 1080 it is (490 + 180) / 490, about 1.37.
			float globalScale = (490 + (Camera2D.PseudoBackBufferHeight - 720) * 0.5f) / 490;

			RenderItem mainItem = new RenderItem();
			HUDRectangle windowBorder = new HUDRectangle(new Vector2(700, 490));
			HUDDetailRectangle window = new HUDDetailRectangle(new Vector2(660, 400));
			window.Offset = new Vector2(0, 25);
			HUDDetailRectangle topBar = new HUDDetailRectangle(new Vector2(660, 58));
			topBar.Offset = new Vector2(0, -201);
			mainItem.addMesh(windowBorder);
			mainItem.addMesh(window);
			mainItem.addMesh(topBar);

			TextMesh text;
			ProHighScoreEntry entry;

			// Each row's Y is 185 - 24 * i, so row 0 sits at 185 and row 14 at 185 - 336 = -151,
			// below the header at 215.
			for (int i = 0; i < 15; ++i)
			{
				entry = new ProHighScoreEntry();

				entry.pos = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f,
						new Vector2(-315, 185 - 24 * i), HorizontalAlignment.Left), 8, true);
				entry.score = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(245, 185 - 24 * i), HorizontalAlignment.Right), 40, true);
				entry.gamertag = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f, new Vector2(-250, 185 - 24 * i), HorizontalAlignment.Left), 40, false);
				// All three meshes in a row share a 0.7 scale.
				entry.pos.Scale = entry.score.Scale = entry.gamertag.Scale = 0.7f;
				entry.score.Offset = new Vector2(315, 185 - 24 * i);

				entries.Add(entry);

				mainItem.addMesh(entry.pos);
				mainItem.addMesh(entry.score);
				mainItem.addMesh(entry.gamertag);
			}

			// filterText stays null unless the platform supports friends, so any code that uses it
			// must check for null.
			if (PlatformInterface.Instance.SupportsFriends)
			{
				filterText = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(0.75f, new Vector2(-325, -180), HorizontalAlignment.Left), 20, true);
				mainItem.addMesh(filterText);
			}

			// periodText stays null unless the score manager supports periods.
			if (selector.ScoreManager.SupportsPeriods)
			{
				periodText = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(0.75f, new Vector2(-325, -212), HorizontalAlignment.Left), 20, true);
				mainItem.addMesh(periodText);
			}

			TextMesh glyphText = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(0.75f, new Vector2(-75, -180), HorizontalAlignment.Left), 20, false);
			// The hint pairs the glyph for the Left menu input with the translated MY_BEST_SCORE
			// label.
			glyphText.Text = InputManager.GetInputGlyph(InputManager.MenuInputCodes.Left) + LanguageExtender.Translate("MY_BEST_SCORE");
			mainItem.addMesh(glyphText);

			// The challenge hint, bound to the R input glyph, is added only when the platform has
			// messaging.
			if (PlatformInterface.Instance.HasMessaging)
			{
			glyphText = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(0.75f, new Vector2(-75, -212), HorizontalAlignment.Left), 20, false);
			glyphText.Text = InputManager.GetInputGlyph(InputManager.MenuInputCodes.R) + LanguageExtender.Translate("CHALLENGE");
			mainItem.addMesh(glyphText);
			}

			glyphText = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(0.75f,
					new Vector2(325, -196), HorizontalAlignment.Right), 40, false);
			glyphText.Text = LanguageExtender.Translate("HIGH_SCORES_INSTRUCTIONS");
			mainItem.addMesh(glyphText);

			// The header row at Y 215 uses the dialog title colour for the score, # and name
			// columns.
			text = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f,
					new Vector2(230, 215), HorizontalAlignment.Right), 40, false);
			text.Diffuse = GameTemplate.DialogTitleColor;
			text.Text = LanguageManager.Texts["SCORE"];
			mainItem.addMesh(text);
			text.Offset = new Vector2(315, 215);
			text = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f,
					new Vector2(-315, 215), HorizontalAlignment.Left), 40, false);
			text.Diffuse = GameTemplate.DialogTitleColor;
			text.Text = "#";
			mainItem.addMesh(text);
			text = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(1f,
					new Vector2(-250, 215), HorizontalAlignment.Left), 40, false);
			text.Diffuse = GameTemplate.DialogTitleColor;
			text.Text = LanguageManager.Texts["NAME"];
			mainItem.addMesh(text);

			// The whole panel is moved down 30 units and scaled uniformly by globalScale.
			mainItem.Transform.Translation = new Vector3(0, -30, 0);
			mainItem.Transform.Scale = new Vector3(globalScale);
			addChild(mainItem);

			// The selector is stored only after every mesh has been built.
			this.selector = selector;
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
