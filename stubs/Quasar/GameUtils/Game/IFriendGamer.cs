// Stand-in for the framework's friend interface: a gamer on a signed-in gamer's friends list.
namespace Quasar.GameUtils.Game
{
    /// <summary>
    /// A friend of a signed-in gamer.
    /// </summary>
    public interface IFriendGamer : IGamer
    {
    }
}
