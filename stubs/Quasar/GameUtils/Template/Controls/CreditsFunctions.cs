// Stand-in for the framework's credits roles: what a person did, combined as flags.
using System;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// Roles of a person in the credits; a person may have several.
    /// </summary>
    [Flags]
    public enum CreditsFunctions
    {
        /// <summary>No role.</summary>
        None = 0,
        /// <summary>Programming.</summary>
        Programming = 1,
        /// <summary>Game design.</summary>
        Design = 2,
        /// <summary>Graphics.</summary>
        Graphics = 4,
        /// <summary>Music.</summary>
        Music = 8,
        /// <summary>Sound effects.</summary>
        Sound = 16,
        /// <summary>Production.</summary>
        Production = 32,
        /// <summary>Testing.</summary>
        Testing = 64
    }
}
