/*
 * Gathers the award keys as public static string fields, one per award, each holding its name as
 * lowercase words joined by underscores, so code can name an award by field rather than by
 * spelling out its key.
 */
namespace InfinityDanger
{
    static class GameAwards
    {
        public static string Aleste = "aleste";
        public static string Genki = "genki";
        public static string ForeverWarned = "forever_warned";
        public static string Dormin = "dormin";
        public static string MyOtherBossIsAColossus = "my_other_boss_is_a_colossus";
        public static string Bushido = "bushido";
        public static string BadLuck = "bad_luck";
        public static string DeathBeforeDishonor = "death_before_dishonor";
        public static string BulletHell = "bullet_hell";
        /// <summary>
        /// The second bullet hell award differs from the first only by the _2 suffix on its key.
        /// </summary>
        public static string BulletHell2 = "bullet_hell_2";
        public static string ZenAtWar = "zen_at_war";
        public static string Nirvana = "nirvana";
        public static string HighScore = "high_score";
        public static string Elite = "elite";
        public static string WorldsWorstFriend = "worlds_worst_friend";
        public static string BragRights = "brag_rights";
        public static string DieAlready = "die_already";
        public static string TurretHell = "turret_hell";
    }
}
