// Stand-in for the framework's friend interface: a gamer on a signed-in gamer's friends list.
namespace Quasar.GameUtils.Game
{
    public interface IFriendGamer : IGamer
    {
    }
}
