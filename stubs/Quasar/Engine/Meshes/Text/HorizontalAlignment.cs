// Stand-in for the engine's horizontal text alignment (the game writes both Left/Center/Right and LEFT/CENTER).
namespace Quasar.Meshes.Text
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        CENTER = Center
    }
}
