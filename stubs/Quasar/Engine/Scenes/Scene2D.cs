// Stand-in for the engine's 2D scene (HUD and menus on the virtual 2D screen).
using Quasar.Global;

namespace Quasar.Scenes
{
    /// <summary>
    /// A scene of 2D items, usually seen through a 2D camera.
    /// </summary>
    public class Scene2D : Scene
    {
    }
}
