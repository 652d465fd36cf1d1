// Stand-in for the XNA NetworkSessionProperties: search values of a network session, never used to join one.
namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Values that identify a kind of network session. No sessions exist, so none are searched.
    /// </summary>
    public class NetworkSessionProperties
    {
    }
}
