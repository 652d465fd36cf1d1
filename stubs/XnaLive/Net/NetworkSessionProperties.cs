// Stand-in for the XNA NetworkSessionProperties: search values of a network session, never used to join one.
namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSessionProperties
    {
    }
}
