// Stand-in for the engine's 2D scene (HUD and menus on the virtual 2D screen).
using Quasar.Global;

namespace Quasar.Scenes
{
    public class Scene2D : Scene
    {
    }
}
