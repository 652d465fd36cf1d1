/*
 * Drives a boss turret that aims at the player and fires in bursts. While idle, each DoUpdate
 * turns the turret toward the player and waits out a randomised rest after the last burst. It then
 * calls Attack once immediately and again every attack interval until the type's shot count is
 * reached, after which a new rest begins. Attack asks the stage to spawn either a missile or an
 * EnemyAttack, and EnemyAttack later reads AttackStartTime and calls HitEnemy, which raises
 * OnHitPlayer.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Common;
using FarseerPhysics.Common.Decomposition;

namespace InfinityDanger.Logic.Boss
{
    class Weapon : Attachable
    {
        /// <summary>
        /// The order differs from EnemyAttack.AttackType and includes Missile and Count, so Attack
        /// converts with a switch instead of a cast.
        /// </summary>
        public enum WeaponType
        {
            Vulcan = 0,
            Smash,
            Beam,
            Needle,
            Missile,
            Ballistic,
            Cannon,

            Count
        }

        public delegate void WeaponHandler(Weapon weapon);
        public event WeaponHandler OnHitPlayer;

        WeaponType type;
        public WeaponType Type { get { return type; } }

        public bool IsBeam { get { return Type == WeaponType.Beam; } }
        public bool IsBeamActive
        {
            get
            {
                if (!IsBeam || !performingAttack) { return false; }
                // A beam warms up for 1000 ms after its burst starts and only counts as active
                // after that, matching EnemyAttack.IsBeamActive, until the burst ends.
                return stage.Timer.TimeSince(attackStartTime) >= GameGlobals.BeamChargeTime;
            }
        }

        /// <summary>
        /// Timestamps from stage.Timer.TotalTime: the last shot, and the start and end of the
        /// current or previous burst.
        /// </summary>
        long lastAttackTime;
        long attackStartTime;
        bool performingAttack;
        int attackCount;
        long attackEndTime;
        /// <summary>
        /// Random multiplier on the rest time, redrawn after each burst so every rest differs.
        /// </summary>
        float randomWait;


        //Creating a Weapon =========================================================================
        public Weapon(Stage stage, WeaponType type, bool flipX, bool flipY)
            : base(stage, flipX, flipY)
        {
            this.type = type;

            // attackEndTime starts at 0, so the first rest is measured from the timer's zero
            // point.
            randomWait = GameMath.Random.NextFloat(GameGlobals.Weapon_MinRandomShootTime, GameGlobals.Weapon_MaxRandomShootTime);
            maxHealth = health = GameGlobals.Boss_WeaponHealth;
        }


        //Update State ==============================================================================
        public long AttackStartTime { get { return attackStartTime; } }
        public bool IsShooting { get { return performingAttack; } }

        protected override void DoUpdate()
        {
            // Missile turrets never rotate, and no turret turns during a burst, so every shot in a
            // burst uses the aim held when the burst began.
            if (!performingAttack && Type != WeaponType.Missile)
            {
                //Rotate Weapon

                float playerAngle = GameMath.VectorAngle(stage.Player.Position - Transform.WorldTranslation);
                // The target angle is the player's direction relative to the parent's rotation,
                // because transform.Rotation is local. The turn is capped at rotation speed ×
                // TurretFactor × frame time.
                float toAngle = GameMath.AngleDifferenceRadians(playerAngle, transform.Parent.Rotation);
                float maxRotateAmount = GameGlobals.WeaponRotationSpeed * stage.Boss.TurretFactor * stage.Timer.LastIntervalSeconds;
                transform.Rotation = GameMath.AngleApproximate(transform.Rotation, toAngle, maxRotateAmount);
            }

            if (!performingAttack)
            {
                // Rest length in milliseconds is randomWait × ShotFactor × WeaponFreezeTime,
                // truncated to int; 1.5 × 1 × 2000 gives 3000 ms after attackEndTime.
                if (stage.Timer.TimeSince(attackEndTime) >= (int)(randomWait * stage.Boss.ShotFactor * GameGlobals.WeaponFreezeTime(type)))
                {
                    //Start Attacking
                    performingAttack = true;
                    // EnemyAttack copies attackStartTime to time a beam's charge, so it is set
                    // once per burst.
                    lastAttackTime = attackStartTime = stage.Timer.TotalTime;
                    attackCount = 0;
                    // The first shot fires in the same update that starts the burst.
                    Attack();
                }
            }
            else
            { //Perform Attack
                if (stage.Timer.TimeSince(lastAttackTime) >= GameGlobals.WeaponAttackInterval(Type))
                {
                    lastAttackTime = stage.Timer.TotalTime;

                    Attack();
                }
            }
        }
        private void Attack()
        {
            EnemyAttack.AttackType attackType;
            switch (Type)
            {
                case WeaponType.Vulcan:
                    attackType = EnemyAttack.AttackType.Vulcan;
                    break;
                case WeaponType.Beam:
                    attackType = EnemyAttack.AttackType.Beam;
                    break;
                case WeaponType.Needle:
                    attackType = EnemyAttack.AttackType.Needle;
                    break;
                case WeaponType.Smash:
                    attackType = EnemyAttack.AttackType.Smash;
                    break;
                case WeaponType.Ballistic:
                    attackType = EnemyAttack.AttackType.Ballistic;
                    break;
                case WeaponType.Cannon:
                    attackType = EnemyAttack.AttackType.Cannon;
                    break;
                // Missiles do not use attackType; Vulcan only fills the variable.
                case WeaponType.Missile:
                default:
                    attackType = EnemyAttack.AttackType.Vulcan;
                    break;
            }

            switch (Type)
            {
                case WeaponType.Missile:
                    stage.PerformShootMissile(this);
                    break;
                default:
                    stage.PerformWeaponAttack(this, attackType);
                    break;
            }

            attackCount++;
            // Ends the burst after WeaponAttackCount shots and stamps the end time that the next
            // rest is measured from.
            if (attackCount >= GameGlobals.WeaponAttackCount(Type))
            { //Finish
                performingAttack = false;
                attackEndTime = stage.Timer.TotalTime;

                randomWait = GameMath.Random.NextFloat(GameGlobals.Weapon_MinRandomShootTime, GameGlobals.Weapon_MaxRandomShootTime);
            }
        }

        /// <summary>
        /// Called by EnemyAttack when its hit kills the player.
        /// </summary>
        public void HitEnemy()
        {
            if (OnHitPlayer != null)
            {
                OnHitPlayer(this);
            }
        }


        //Health ===============================================
        public override void Damage(int damage)
        {
            // Unlike Piece.Damage, damage is not split; only TurretProtectionFactor scales it, and
            // a hit equal to or above the remaining health kills.
            damage = (int)(damage * stage.Boss.TurretProtectionFactor);
            if (health > damage) { health -= damage; return; }

            Die(true);
        }
        public override void Die(bool notifyParent)
        {
            if (state == AttachableState.Dead) { return; }

            base.Die(notifyParent);
            health = 0;
        }

        public override void Reset()
        {
            health = GameGlobals.Boss_WeaponHealth;
            performingAttack = false;
            // Abandons any burst in progress and restarts the rest timer from the moment of reset.
            attackEndTime = stage.Timer.TotalTime;
            attackCount = 0;

            base.Reset();
        }
    }
}
