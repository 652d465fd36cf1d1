/*
 * Lifecycle states of a stage: creation, active play, pause, completion, and the two phases around
 * the boundary between waves.
 */
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Collision;
using InfinityDanger.Logic.Boss;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Drawing;
using Quasar.Global;
using Quasar.Meshes;
using InfinityDanger.Logic.Mode.Arcade.Solo;
using InfinityDanger.Config;
using Quasar.GameUtils;
using Quasar.GameUtils.Template;

namespace InfinityDanger.Logic
{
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
