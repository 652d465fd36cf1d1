/*
 * Game modes available in this project; ArcadeSolo is the only member.
 */
namespace InfinityDanger.Logic.Mode
{
    enum GameMode
    {
        ArcadeSolo
    }
}
