/*
 * Shows one page of a HighScores selector as a five-row table of rank and name, score and level,
 * under titled columns, with the selector's own control above it. The constructor builds all text
 * meshes once. DoUpdate compares the selector's option and page with those seen on the last frame
 * and rewrites the rows from GetEntries only when one has changed. Height reports the space the
 * node takes in its group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quasar.GameUtils.Template;
using Quasar;
using Microsoft.Xna.Framework;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Meshes;
using Quasar.Language;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Global;
using Quasar.GUI.Elements;

namespace InfinityDanger.Template.Controls
{
    class HighScoresNode : Element, GroupControlElement
    {
        struct HighScoreEntry
        {
            public TextMesh gamertag;
            public TextMesh score;
            public TextMesh level;
        }

        HighScores selector;
        SettingsSelectorItem selectorItem;

        public HighScoresNode(HighScores selector)
        {
            selectorItem = new SettingsSelectorItem(selector);
            // The selector control sits 235 units up the screen's negative Y, and Height adds the
            // same 235 back.
            selectorItem.Transform.Translation = new Vector3(0, -235, 0);
            addChild(selectorItem);

            RenderItem ri = new RenderItem();

            HUDRectangle rect = new HUDRectangle(new Vector2(680, 315));
            HUDDetailRectangle drect = new HUDDetailRectangle(new Vector2(640, 275));

            ri.addMesh(rect);
            ri.addMesh(drect);

            // Rows are 45 units apart from y = 80, so row 0 sits at 80 and row 4 at -100; the
            // titles sit above them at 120.
            for (int i = 0; i < 5; i++)
            {
                HighScoreEntry ent = new HighScoreEntry();

                ent.score = new TextMesh(GameTemplate.StandardFont, 
                                        new TextDrawProperties(1.0f, new Vector2(200, 80-45*i), HorizontalAlignment.Center), 40);
                ent.gamertag = new TextMesh(GameTemplate.StandardFont,
                                        new TextDrawProperties(1.0f, new Vector2(-305, 80-45*i), HorizontalAlignment.Left), 40);

                ent.level = new TextMesh(GameTemplate.StandardFont,
                        new TextDrawProperties(1.0f, new Vector2(270, 80 - 45 * i), HorizontalAlignment.Center), 40);

                entries.Add(ent);
                ri.addMesh(ent.score);
                ri.addMesh(ent.gamertag);
                ri.addMesh(ent.level);
            }

            TextMesh scoreTitle = new TextMesh(GameTemplate.StandardFont,
                                        new TextDrawProperties(1.0f, new Vector2(200, 120), HorizontalAlignment.Center), 40);

            TextMesh levelTitle = new TextMesh(GameTemplate.StandardFont,
                                        new TextDrawProperties(1.0f, new Vector2(300, 120), HorizontalAlignment.Center), 40);



            TextMesh nameTitle = new TextMesh(GameTemplate.StandardFont,
                                        new TextDrawProperties(1.0f, new Vector2(-305, 120), HorizontalAlignment.Left), 40);

            scoreTitle.Diffuse = GameTemplate.DialogTitleColor;
            nameTitle.Diffuse = GameTemplate.DialogTitleColor;
            levelTitle.Diffuse = GameTemplate.DialogTitleColor;

            scoreTitle.Text = LanguageManager.Texts["SCORE"];
            nameTitle.Text = LanguageManager.Texts["NAME"];
            levelTitle.Text = LanguageManager.Texts["LEVEL"];

            ri.addMesh(scoreTitle);
            ri.addMesh(levelTitle);
            ri.addMesh(nameTitle);
            // Moves the whole table, titles included, 45 units down.
            ri.Transform.Translation = new Vector3(0, -45, 0);
            addChild(ri);

            this.selector = selector;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this list already exists when the
        /// constructor adds rows to it.
        /// </summary>
        List<HighScoreEntry> entries = new List<HighScoreEntry>();        


        /// <summary>
        /// These starting values differ from any non-negative option and page, so the first update
        /// fills the table.
        /// </summary>
        int lastOption = -2;
        int lastPage = -1;

        protected override void DoUpdate()
        {
            int option = selector.CurrentOption;
            int currentPage = selector.CurrentPage;
            
            // The rows are rewritten only when the option or the page changes, not on every frame.
            if (option != lastOption || currentPage != lastPage)
            {
                UpdateData(option);
            }
            lastPage = currentPage;
            lastOption = option;
            base.DoUpdate();
        }

        private void UpdateData(int option)
        {
            var data = selector.GetEntries();                        

            int i = 0;
            // Rows are filled up to the smaller of 5 and the entry count. A null entry leaves that
            // row showing its previous text.
            for (; i < Math.Min(entries.Count, data.Count); i++)
            {
                var ent = entries[i];
                var item = data[i];

                if (item == null) continue;

                // The rank is the page's base offset plus the row plus 1, shown before the name;
                // for example, BaseItem 10 at row 2 shows "13. " followed by the name.
                ent.gamertag.Text = string.Format("{1}. {0}", item.Gamer, GameMath.IntToString(i + selector.BaseItem + 1));
                ent.level.Text = GameMath.UIntToString(item.MaxLevel);
                ent.score.Text = GameMath.LongToString(item.Score, "#,0");
                // Local players are highlighted in the title color only on the global table; every
                // other row is white.
                var col = item.IsLocal && selector.IsGlobal ? GameTemplate.DialogTitleColor : Vector3.One;
                ent.level.Diffuse = ent.score.Diffuse = ent.gamertag.Diffuse = col;
            }

            // Leftover rows are blanked, so a short page shows nothing from the previous one.
            for (; i < entries.Count; i++)
            {
                var ent = entries[i];
                ent.gamertag.Text = "";
                ent.score.Text = "";
                ent.level.Text = "";
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }


        public Element Element
        {
            get { return this; }
        }

        public float Height
        {
            get { return selectorItem.Height + 235; }
        }
    }
}
