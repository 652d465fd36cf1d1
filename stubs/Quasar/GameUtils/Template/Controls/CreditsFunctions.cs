// Stand-in for the framework's credits roles: what a person did, combined as flags.
using System;

namespace Quasar.GameUtils.Template.Controls
{
    [Flags]
    public enum CreditsFunctions
    {
        None = 0,
        Programming = 1,
        Design = 2,
        Graphics = 4,
        Music = 8,
        Sound = 16,
        Production = 32,
        Testing = 64
    }
}
