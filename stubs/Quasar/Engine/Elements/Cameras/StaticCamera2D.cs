// Stand-in for the engine's fixed 2D camera used by HUD scenes.
namespace Quasar.Elements.Cameras
{
    /// <summary>
    /// A 2D camera that never moves.
    /// </summary>
    public class StaticCamera2D : Camera2D
    {
    }
}
