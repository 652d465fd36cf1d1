/*
 * Gathers the game's tuning values in one static class: arena sizes, boss timing, scoring, player
 * and weapon stats, the battle clock and boss health. Durations are written in milliseconds, as in
 * 30 * 1000. Per-type values come from switch methods keyed on WeaponType or AttackType, each with
 * a default arm for unlisted types. Per-level scaling comes from exponential factor methods.
 */
using System;
using InfinityDanger.Logic.Boss;
using static InfinityDanger.Logic.Boss.EnemyAttack;
using static InfinityDanger.Logic.Boss.Weapon;
using Microsoft.Xna.Framework;

namespace InfinityDanger.Logic
{
    static class GameGlobals
    {
        public const uint TRIAL_MAX_LEVEL = 6;

        public static readonly Vector2 ArenaSize = new Vector2(1280, 720);
        public static readonly Vector2 ExteriorArenaSize = new Vector2(2048, 1511.9999f);

        /// <summary>
        /// Derived from ArenaSize when the type initialises: (0, -216), i.e. 30% of the 720 height
        /// below the origin.
        /// </summary>
        public static readonly Vector2 PlayerRespawnPosition = new Vector2(0, -ArenaSize.Y * 0.3f);

        // Boss
        public const float BossSpawnPosition = 1000f;
        public const float BossAppearTarget = 200f;
        public const int BossAppearTime = 2000;

        // Score
        public const int Score_WeaponDestroy = 1000;
        public const int Score_PieceDestroy = 2000;
        public const float Score_LevelFactor = 0.2f;
        public const int Score_BossDestroy = 50000;
        public const int Score_FlawlessExtraScore = 25000;
        /// <summary>
        /// Par time of 30000 ms.
        /// </summary>
        public const int Score_ParTime = 30 * 1000;
        public const float Score_LevelTimeFactor = 0.2f;
        public const int Score_TimeScore = 1500;

        // Shoot aperture
        public const float MaxShootAperture = 1.2f;
        public const float MinShootAperture = 0.25f;
        public const float ShootApertureChangeSpeed = 1.5f;

        // Maneuvers
        public const float Maneuver_Wander_Speed = 40f;
        public const float Maneuver_Wander_MaxSteerRate = 0.5f;
        public const float Maneuver_Wander_MaxRotateSpeed = 0.1f;
        /// <summary>
        /// The wander and rotate maneuvers both last 12000 ms.
        /// </summary>
        public const int Maneuver_Wander_Duration = 12 * 1000;
        public const int Maneuver_Wander_RotateChangeInterval = 4000;

        public const float Maneuver_Rotate_MinRotateSpeed = 0.1f;
        public const float Maneuver_Rotate_MaxRotateSpeed = 0.3f;
        public const int Maneuver_Rotate_RotateChangeInterval = 5000;
        public const int Maneuver_Rotate_Duration = 12 * 1000;
        public const float Maneuver_Rotate_MaxSpeed = 20f;

        public const float Maneuver_Translate_TargetReachRadius = 10f;
        public const float Maneuver_Translate_RotateSpeed = 0.2f;
        public const float Maneuver_Translate_Speed = 80f;

        // Explosion reaction
        public const int Boss_ExplosionReactionTime = 150;
        public const float Boss_ExplosionReactionBaseSpeed = 400f;

        // Weapons
        public const float WeaponSize = 30f;
        public const float WeaponRotationSpeed = 0.3f;

        // Player
        public const float PlayerBulletRadius = 16;
        public const float PlayerBulletSpeed = 1000;
        public const int PlayerBulletLifespan = 1500;
        public const int PlayerBulletDamage = 125;
        public const float ShootRate = 200f;
        public const float PlayerRadius = 12.5f;
        public const int RespawnShieldDuration = 3500;
        public const float PlayerSpeed = 450f;
        public const int PlayerRespawnTime = 500;

        // Boss health
        public const int Boss_PieceHealth   = 15000;
        public const int Boss_CoreHealth    = 25000;
        public const int Boss_WeaponHealth  = 7500;

        public const int NeedleAttackCount = 8;

        /// <summary>
        /// Attacks per use. Missile, Needle and any other unlisted type fall to the default of 1,
        /// the same as Cannon.
        /// </summary>
        public static int WeaponAttackCount(WeaponType type)
        {
            switch (type)
            {
                case WeaponType.Vulcan:
                    return 4;

                case WeaponType.Ballistic:
                    return 2;

                case WeaponType.Smash:
                    return 5;

                case WeaponType.Beam:
                    return 15;

                case WeaponType.Cannon:
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Five types share 12000, Vulcan gets 7500, and Cannon plus anything unlisted get 5000.
        /// </summary>
        public static int WeaponFreezeTime(WeaponType type)
        {
            switch (type)
            {
                case WeaponType.Beam:
                case WeaponType.Smash:
                case WeaponType.Ballistic:
                case WeaponType.Missile:
                case WeaponType.Needle:
                    return 12000;

                case WeaponType.Vulcan:
                    return 7500;

                case WeaponType.Cannon:
                default:
                    return 5000;
            }
        }

        /// <summary>
        /// Smash and Beam get 100, Vulcan 200 and Ballistic 250; Missile, Needle and Cannon all
        /// fall to 500.
        /// </summary>
        public static int WeaponAttackInterval(WeaponType type)
        {
            switch (type)
            {
                case WeaponType.Smash:
                case WeaponType.Beam:
                    return 100;

                case WeaponType.Vulcan:
                    return 200;

                case WeaponType.Ballistic:
                    return 250;

                case WeaponType.Cannon:
                default:
                    return 500;
            }
        }

        // Weapon evolution
        public const float Weapon_EvolveChance = 0.2f;
        public const float Weapon_EvolveKilledWeight = 8f;
        public const float Weapon_EvolveDestroyedWeight = 0.1f;

        public const float Weapon_MinRandomShootTime = 0.8f;
        public const float Weapon_MaxRandomShootTime = 2f;

        // Battle time
        public const int BaseRemainingTime = 2 * 60 * 1000 + 30 * 1000;
        public const int ExtraWaveTime = 20 * 1000;
        public const int PlayerDeathTimeLoss = 10 * 1000;
        public const int PieceDestroyTime = 1000;

        /// <summary>
        /// Beam is by far the fastest at 1750; Vulcan and unlisted types share 350.
        /// </summary>
        public static float EnemyAttackSpeed(AttackType type)
        {
            switch (type)
            {
                case AttackType.Needle:
                    return 225;

                case AttackType.Smash:
                    return 250f;

                case AttackType.Beam:
                    return 1750;

                case AttackType.Ballistic:
                    return 300;

                case AttackType.Cannon:
                    return 150;

                case AttackType.Vulcan:
                default:
                    return 350;
            }
        }

        /// <summary>
        /// 0.95 raised to the level, so level 0 gives 1 and level 10 gives about 0.599.
        /// ProtectionFactor and TurretProtectionFactor use the same curve.
        /// </summary>
        public static float ShotFactor(int level)
        {
            return (float) Math.Pow(0.95f, level);
        }

        public static float ProtectionFactor(int level)
        {
            return (float) Math.Pow(0.95f, level);
        }

        public static float TurretProtectionFactor(int level)
        {
            return (float) Math.Pow(0.95f, level);
        }

        /// <summary>
        /// 1.05 raised to the level, growing with level, so level 10 gives about 1.629;
        /// MobilityFactor matches it.
        /// </summary>
        public static float TurretFactor(int level)
        {
            return (float) Math.Pow(1.05f, level);
        }

        public static float MobilityFactor(int level)
        {
            return (float) Math.Pow(1.05f, level);
        }


        public const float Smash_RandomAngle = 0.7f;

        /// <summary>
        /// Unlike the const values, BeamSize and MissileSize are ordinary static fields whose
        /// values are set at type initialisation.
        /// </summary>
        public static Vector2 BeamSize = new Vector2(1500, 32);
        /// <summary>
        /// The 1000 ms beam charge sits within its 1500 ms total.
        /// </summary>
        public const int BeamChargeTime = 1000;
        public const int BeamTotalTime = 1500;

        public static Vector2 MissileSize = new Vector2(32, 16);
        public const float MissileSpeed = 400;
        public const float MissileTurnSpeed = 1.8f;
        public const int MissilePursueTime = 3000;
    }
}
