// Stand-in for the framework's credits roles: what a person did, combined as flags.
using System;

namespace Quasar.GameUtils.Template.Controls
{
    [Flags]
    public enum CreditsFunctions
    {
        None = 0
    }
}
