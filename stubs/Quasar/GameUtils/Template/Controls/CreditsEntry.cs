// Stand-in for the framework's credits entry: one person or company of the credits.
namespace Quasar.GameUtils.Template.Controls
{
    public class CreditsEntry
    {
    }
}
