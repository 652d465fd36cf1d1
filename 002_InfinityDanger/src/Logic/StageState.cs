using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Collision;
using Quasar.Sprites.Animations;
using InfinityDanger.Logic.Boss;
using Quasar.Sprites;
using Microsoft.Xna.Framework;
using InfinityDanger.Logic.Boss.Generators;
using Quasar;
using Quasar.Drawing;
using Quasar.Viewport;
using Quasar.Global;
using Quasar.Audio;
using Quasar.Sprites.Loading;
using InfinityDanger.Logic.Boss.Pieces.Arms.Bosses.Boss4.Cables;
using Quasar.Meshes;
using InfinityDanger.Logic.Mode.Arcade.Solo;
using InfinityDanger.Logic.Mode.Single;
using Quasar.Logic.Game;
using Quasar.Logic.Collision;
using InfinityDanger.Items.Loaders;
using InfinityDanger.Config;
using Quasar.Achievements;
using Quasar.GameUtils.Gui.Dialogs;
using Quasar.GameUtils;
using Quasar.Scenes.Components.States;
using Quasar.GameUtils.Template;
using Quasar.Logic.Collision.Filters;
using Quasar.Logic.States;
using Quasar.Logic.Leaderboards;

namespace InfinityDanger.Logic
{
    /// <summary>
    /// Declaration order fixes the underlying values, starting with Created = 0. A default
    /// StageState is therefore Created, and reordering the members changes their numbers.
    /// </summary>
    public enum StageState
    {
        Created,
        Playing,
        Finished,
        Paused,
        WaveEnded,
        WaveStarting
    }
}
