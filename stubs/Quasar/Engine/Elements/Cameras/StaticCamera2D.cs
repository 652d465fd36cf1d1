// Stand-in for the engine's fixed 2D camera used by HUD scenes.
namespace Quasar.Elements.Cameras
{
    public class StaticCamera2D : Camera2D
    {
    }
}
