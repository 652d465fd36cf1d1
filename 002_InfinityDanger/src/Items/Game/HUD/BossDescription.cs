/*
 * Builds the between-wave boss briefing overlay for a Stage. It holds a shadow panel, the wave
 * number, a generated boss name, a blinking warning, one rotated line per boss stat, and a ring of
 * weapon labels around a WeaponAmountMesh. The constructor subscribes OnWaveStart to the stage,
 * and each wave start refreshes the stat texts, the weapon counts and both titles from the stage's
 * boss. The boss name joins a prefix picked from the most frequent weapon with a suffix from
 * GetStatName, which sorts statIndices through this class's own IComparer so levels come out
 * highest first. DoUpdate ties visibility to the WaveStarting state and animates the warning only
 * while it is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quasar;
using Quasar.Shaders;
using Quasar.Meshes;
using Quasar.Global;
using Quasar.Meshes.Text;
using Microsoft.Xna.Framework;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using Boss = InfinityDanger.Logic.Boss;
using Microsoft.Xna.Framework.Graphics;
using InfinityDanger.Logic.Mode;
using Quasar.Particles;
using Quasar.Elements.Cameras;
using InfinityDanger.Template;
using Quasar.Elements;
using Quasar.Language;
using Quasar.GameUtils;

namespace InfinityDanger.Items.Game.HUD
{
    class BossDescription : RenderItem, IComparer<int>
    {
        #region Fields

        /// <summary>
        /// One text line per boss stat, indexed by the stat's enum value; OnWaveStart rewrites each
        /// with the level shown one higher than GetStatLevel returns.
        /// </summary>
        TextMesh[] bossStats;
        /// <summary>
        /// Holds the stat indices 0..3. GetStatName re-sorts it in place so the
        /// highest-level stat comes first.
        /// </summary>
        List<int> statIndices = new List<int>(4);
        Stage stage;
        WeaponAmountMesh weaponAmountMesh;
        TextMesh waveText, bossNameText;
        RenderItem warningItem;

        /// <summary>
        /// Stage timer total time recorded when the latest wave began.
        /// </summary>
        long waveStartTime;

        #endregion Fields

        #region Constructors

        public BossDescription(Stage stage)
        {
            // Dark backing panel 1.1 times the pseudo back-buffer width and 0.6 times its height.
            HUDShadowRectangle shadow = new HUDShadowRectangle(new Vector2(Camera2D.PseudoBackBufferWidth * 1.1f, Camera2D.PseudoBackBufferHeight * 0.6f));
            shadow.Offset = new Vector2(0, 0);
            addMesh(shadow);

            this.stage = stage;
            stage.OnWaveStart += new Stage.WaveHandler(OnWaveStart);

            waveText = new TextMesh(ExtendedGameTemplate.HUDFont, new TextDrawProperties(0.7f,
                new Vector2(Camera2D.PseudoBackBufferWidth * 0.375f, -Camera2D.PseudoBackBufferHeight * 0.225f), HorizontalAlignment.Center), 40, true);
            addMesh(waveText);

            bossNameText = new TextMesh(ExtendedGameTemplate.HUDFont, new TextDrawProperties(
                new Vector2(Camera2D.PseudoBackBufferWidth * 0.175f, Camera2D.PseudoBackBufferHeight * 0.075f), HorizontalAlignment.Left), 60, true);
            addMesh(bossNameText);

            warningItem = new RenderItem();
            warningItem.Transform.Translation = new Vector3(Camera2D.PseudoBackBufferWidth * 0.175f, Camera2D.PseudoBackBufferHeight * 0.175f, 0);
            TextMesh warningText = new TextMesh(BitmapFontManager.Fonts["NumbersSmall"], new TextDrawProperties(1.25f, HorizontalAlignment.Left));
            warningText.Text = "DANGER!";
            warningItem.addMesh(warningText);
            addChild(warningItem);

            RenderItem bossStatsItem = new RenderItem();
            // Sized by the BossStat count; the loop also fills statIndices with 0 to Count-1, so
            // GetStatName has one entry per stat.
            bossStats = new TextMesh[(int)Boss.Boss.BossStat.Count];
            for (int i = 0; i < bossStats.Length; ++i)
            {
                statIndices.Add(i);

                // Each line is shifted by (10, -40) per index, giving a staircase that the -0.2
                // radian rotation of bossStatsItem then tilts as a whole.
                bossStats[i] = new TextMesh(ExtendedGameTemplate.HUDFont, new TextDrawProperties(0.6f,
                    new Vector2(10 * i, -40 * i), HorizontalAlignment.Right), 40, false);
                bossStats[i].Text = "MOBILITY Lvl 1";

                bossStatsItem.addMesh(bossStats[i]);
            }
            bossStatsItem.Transform.Translation = new Vector3(0.0f * Camera2D.PseudoBackBufferWidth, Camera2D.PseudoBackBufferHeight * 0.0f, 0.0f);
            bossStatsItem.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -0.2f);
            addChild(bossStatsItem);

            RenderItem weaponAmountRenderItem = new RenderItem();
            weaponAmountMesh = new WeaponAmountMesh(stage);
            weaponAmountRenderItem.addMesh(weaponAmountMesh);
            addChild(weaponAmountRenderItem);

            for (int i = 0; i < (int)Weapon.WeaponType.Count; ++i)
            {
                // Spreads the labels evenly around a circle starting at a quarter turn: label i
                // sits at pi/2 plus i/Count of a full turn.
                float angle = MathHelper.Pi / 2 + (MathHelper.Pi * 2 * i / (int)Weapon.WeaponType.Count);

                TextMesh name = new TextMesh(ExtendedGameTemplate.HUDFont, new TextDrawProperties(0.4f, new Vector2(190, 12), HorizontalAlignment.Center), 40, false);
                name.Text = LanguageManager.Texts[((Weapon.WeaponType)i).ToString().ToUpper()];
                RenderItem nameItem = new RenderItem(name);

                // True for the first half of the weapons, where i/Count is below one half. Those
                // labels get the mirrored offset (-190, 12), right alignment and an extra half
                // turn, which keeps them near the same radial line but with the text turned over.
                // For example, i = 0 gives angle pi/2 and a difference of 0, so that label is
                // flipped.
                if (angle - (MathHelper.Pi / 2) < MathHelper.Pi)
                {
                    name.Offset = new Vector2(-190, 12);
                    name.Alignment = HorizontalAlignment.Right;
                    nameItem.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle + MathHelper.Pi);
                }
                else
                {
                    nameItem.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
                }

                weaponAmountRenderItem.addChild(nameItem);
            }

            // Moves the whole weapon ring, labels included, left by a fifth of the pseudo
            // back-buffer width.
            weaponAmountRenderItem.Transform.Translation = new Vector3(-Camera2D.PseudoBackBufferWidth * 0.2f, 0f, 0);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Stage handler for each wave start; wave is zero-based, so every displayed number adds
        /// one to it.
        /// </summary>
        private void OnWaveStart(Stage s, int wave)
        {
            waveStartTime = s.Timer.TotalTime;

            for (int i = 0; i < bossStats.Length; ++i)
            {
                bossStats[i].Text = LanguageManager.Texts[((Boss.Boss.BossStat)i).ToString().ToUpper()] + ' '
                    + LanguageManager.Texts["LVL"] + ' ' + GameMath.IntToString(stage.Boss.GetStatLevel((Boss.Boss.BossStat)i) + 1);
            }

            // Refreshes the weapon counts before GetMostFrequentWeapon reads them below.
            weaponAmountMesh.checkValues();

            // Rebuilds the wave label in place, and numbers under 10 get a leading zero: wave 4
            // shows the number 05, while wave 11 shows 12.
            waveText.StringBuilder.Length = 0;
            waveText.StringBuilder.Append(LanguageManager.Texts["WAVE"]);
            waveText.StringBuilder.Append(" ");
            int waveNumber = wave + 1;
            if (waveNumber < 10)
            {
                waveText.StringBuilder.Append('0');
            }
            waveText.StringBuilder.AppendNumber(waveNumber);

            // The first wave (wave 0) uses the fixed CORE_MENACE name; later waves join a
            // weapon-based prefix with a stat-based suffix, each looked up in
            // LanguageManager.Texts.
            if (wave > 0)
            {
                string bossType = "";

                Weapon.WeaponType wtype = weaponAmountMesh.GetMostFrequentWeapon();
                switch (wtype)
                {
                    case Weapon.WeaponType.Cannon:
                        bossType = "DESTROYER";
                        break;
                    case Weapon.WeaponType.Ballistic:
                        bossType = "SNIPER";
                        break;
                    case Weapon.WeaponType.Beam:
                        bossType = "LASER";
                        break;
                    case Weapon.WeaponType.Smash:
                        bossType = "CRASH";
                        break;
                    case Weapon.WeaponType.Vulcan:
                        bossType = "PIERCING";
                        break;
                    case Weapon.WeaponType.Needle:
                        bossType = "PORCUPINE";
                        break;
                    case Weapon.WeaponType.Missile:
                        bossType = "ROCKET";
                        break;
                }

                string bossName = GetStatName();

                bossNameText.StringBuilder.Length = 0;
                bossNameText.StringBuilder.Append(LanguageManager.Texts[bossType]);
                bossNameText.StringBuilder.Append(' ');
                bossNameText.StringBuilder.Append(LanguageManager.Texts[bossName]);
            }
            else
            {
                bossNameText.Text = LanguageManager.Texts["CORE_MENACE"];
            }

            // DoUpdate recomputes Visible from the stage state on every update, so this setting
            // holds only until then.
            Visible = true;
        }

        /// <summary>
        /// Picks a name key from the boss's stat levels. After sorting highest first, it counts how
        /// many stats directly after the first share the top level (numEquals) and stops at the
        /// first lower one. It sets isDifferent when that lower stat is at least 3 levels below the
        /// top. For example, levels 5, 2, 2, 1 give numEquals 0 and isDifferent true, while 4, 4,
        /// 2, 1 give numEquals 1.
        /// </summary>
        public string GetStatName()
        {
            // Orders by level, descending, through Compare. List.Sort is not stable, so the order
            // among equal levels is not fixed, which is why the tie case below uses Math.Max and
            // Math.Min on the two indices.
            statIndices.Sort(this);
            int max = stage.Boss.GetStatLevel((Boss.Boss.BossStat)statIndices[0]);
            int numEquals = 0;
            bool isDifferent = false;
            for (int i = 1; i < statIndices.Count; ++i)
            {
                int n = stage.Boss.GetStatLevel((Boss.Boss.BossStat)statIndices[i]);
                if (n == max)
                {
                    ++numEquals;
                }
                else
                {
                    if (max - n >= 3)
                    {
                        isDifferent = true;
                    }
                    break;
                }
            }

            // Three or more stats share the top level.
            if (numEquals >= 2)
            {
                return "INVADER";
            }

            if (numEquals == 1)
            {
                // Exactly two stats tie at the top; taking their larger and smaller enum values
                // makes the result independent of which one the sort put first.
                switch ((Boss.Boss.BossStat)Math.Max(statIndices[0], statIndices[1]))
                {
                    case Boss.Boss.BossStat.Shot:
                        switch ((Boss.Boss.BossStat)Math.Min(statIndices[0], statIndices[1]))
                        {
                            case Boss.Boss.BossStat.Turret:
                                return "GUNNER";
                            case Boss.Boss.BossStat.Armor:
                                return "BATTLESHIP";
                            default:
                                return "CRUISER";
                        }
                    case Boss.Boss.BossStat.Turret:
                        switch ((Boss.Boss.BossStat)Math.Min(statIndices[0], statIndices[1]))
                        {
                            case Boss.Boss.BossStat.Armor:
                                return "BOMBER";
                            default:
                                return "SCOUT";
                        }
                    case Boss.Boss.BossStat.Armor:
                        return "FIGHTER";
                    default:
                        return "INVADER";
                }
            }

            // A single top stat: isDifferent picks the stronger name when the next level is 3 or
            // more below it.
            switch ((Boss.Boss.BossStat)statIndices[0])
            {
                case Boss.Boss.BossStat.Armor:
                    return isDifferent ? "PROTECTOR" : "DEFENDER";
                case Boss.Boss.BossStat.Mobility:
                    return isDifferent ? "PURSUER" : "SPEEDER";
                case Boss.Boss.BossStat.Shot:
                    return isDifferent ? "RETALIATOR" : "ATTACKER";
                case Boss.Boss.BossStat.Turret:
                    return isDifferent ? "INTERDICTOR" : "SUPRESSOR";
                default:
                    return "INVADER";
            }
        }

        #endregion Methods

        #region RenderItem Members
        /// <summary>
        /// Shown only during StageState.WaveStarting; the weapon mesh and warning animate only
        /// while shown, and base.DoUpdate runs in either case.
        /// </summary>
        protected override void DoUpdate()
        {
            Visible = stage.StageState == StageState.WaveStarting;
            if (Visible)
            {
                weaponAmountMesh.updateMesh();
                // Splits the default timer into 125-unit slots and hides the warning in every
                // fourth slot, so it blinks off a quarter of the time.
                warningItem.Visible = ((Timer.DefaultTimer.TotalTime / 125) % 4) != 0;
                // The blend factor 0.5 + 0.5 sin(4t) stays within 0 to 1, sweeping the tint
                // between the two colours once about every 1.57 seconds (2 pi / 4).
                warningItem.Diffuse = Vector3.Lerp(GameMath.RGBToVector(249, 112, 29), GameMath.RGBToVector(255, 0, 0), 0.5f + 0.5f * (float)Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 4));
            }

            base.DoUpdate();
        }
        #endregion

        #region IComparer<int> Members

        /// <summary>
        /// Arguments are stat indices; comparing y's level against x's reverses the natural order,
        /// so sorting with it puts the highest level first.
        /// </summary>
        int IComparer<int>.Compare(int x, int y)
        {
            return stage.Boss.GetStatLevel((Boss.Boss.BossStat)y).CompareTo(stage.Boss.GetStatLevel((Boss.Boss.BossStat)x));
        }

        #endregion
    }
}
