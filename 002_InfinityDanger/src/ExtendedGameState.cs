/*
 * Integer state identifiers for the game's screens, declared as plain constants numbered 5 to 13
 * rather than as enum members.
 */
using Quasar.GameUtils.Template;

namespace InfinityDanger
{
    static class ExtendedGameState
    {
        public const int Playing = 5;
        public const int Loading = 6;
        public const int Settings = 7;
        public const int Extras = 8;
        public const int Awards = 9;
        public const int OtherGames = 10;
        public const int HighScores = 11;
        public const int Credits = 12;
        public const int Stats = 13;
    }
}
