// Stand-in for the engine's vertical text alignment.
namespace Quasar.Meshes.Text
{
    public enum VerticalAlignment
    {
        TOP
    }
}
