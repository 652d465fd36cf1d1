/*
 * Gathers the statistic keys as public static string fields, each holding its name as lowercase
 * words joined by underscores. The first eight are game-wide totals. The rest come as kill and
 * death pairs, one pair for each weapon kind named in the key.
 */
namespace InfinityDanger
{
    static class GameStats
    {
        public static string PlayTime = "play_time";
        public static string BossesDestroyed = "bosses_destroyed";
        public static string MaxLevel = "max_level";
        public static string TotalDeaths = "total_deaths";
        public static string TotalScore = "total_score";
        public static string ShotsFired = "shots_fired";
        public static string PiecesDestroyed = "pieces_destroyed";
        public static string Crashes = "crashes";
        /// <summary>
        /// From here the keys form seven kill/death pairs: vulcan, smash, beam, missile, ballistic,
        /// cannon and needle.
        /// </summary>
        public static string VulcanKills = "vulcan_kills";
        public static string VulcanDeaths = "vulcan_deaths";
        public static string SmashKills = "smash_kills";
        public static string SmashDeaths = "smash_deaths";
        public static string BeamKills = "beam_kills";
        public static string BeamDeaths = "beam_deaths";
        public static string MissileKills = "missile_kills";
        public static string MissileDeaths = "missile_deaths";
        public static string BallisticKills = "ballistic_kills";
        public static string BallisticDeaths = "ballistic_deaths";
        public static string CannonKills = "cannon_kills";
        public static string CannonDeaths = "cannon_deaths";
        public static string NeedleKills = "needle_kills";
        public static string NeedleDeaths = "needle_deaths";
    }
}
