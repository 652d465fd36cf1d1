// Stand-in for the framework's stage interface: a loaded stage stepped by the game data.
using System;

namespace Quasar.GameUtils.Logic.Mode
{
    public interface IStage : IDisposable
    {
        /// <summary>Steps the stage by one frame.</summary>
        void Update();
    }
}
