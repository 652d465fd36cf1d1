/*
 * Drives a boss built around a Core piece: the boss owns the core, moves and turns the core's root
 * attachment point each frame, and raises its stats when evolved. Update first runs a timed glide
 * from the spawn position to the appear target, then switches to Fighting and keeps picking
 * maneuvers through StartManeuver. Each maneuver sets a desired velocity and spin, which are
 * smoothed into the actual motion. Core events feed back into the boss: a piece death near the
 * arena centre adds a brief flee push, and the core's death marks the boss Dead and raises OnDie.
 * Evolve uses the first child the core lost to choose one stat to raise, then recomputes every
 * factor.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace InfinityDanger.Logic.Boss
{
    class Boss
    {
        /// <summary>
        /// Count is not a maneuver; it only serves as the bound passed to the random draw in
        /// StartManeuver, so MoveToCenter can be drawn at random as well as forced near the edges.
        /// </summary>
        public enum FightManeuver
        {
            RotateFast,
            Wander,
            MoveToPoint,

            MoveToCenter,

            Count
        }
        FightManeuver currentManeuver;
        public FightManeuver CurrentManeuver { get { return currentManeuver; } }

        /// <summary>
        /// Count is a bound, not a stat; GetStatLevel falls through to the turret level for it.
        /// </summary>
        public enum BossStat
        {
            Mobility,
            Armor,
            Turret,
            Shot,
            Count
        }

        /// <summary>
        /// Dead is the first member, so a new Boss starts Dead, and Update only moves it once Reset
        /// has switched it to Appearing.
        /// </summary>
        public enum BossState
        {
            Dead,
            Appearing,
            Fighting
        }

        /// <summary>
        /// Set true during the appearing glide and while MoveToPoint is aligned with its target;
        /// Wander, RotateFast and MoveToCenter clear it on each frame they run.
        /// </summary>
        bool isThrusting;
        public bool IsThrusting { get { return isThrusting; } }

        int mobilityLevel, armorLevel, turretLevel, shotLevel;
        public int MobilityLevel { get { return mobilityLevel; } }
        public float MobilityFactor { get { return mobilityFactor; } }

        public int ArmorLevel { get { return armorLevel; } }
        public float ProtectionFactor { get { return protectionFactor; } }

        public int TurretLevel { get { return turretLevel; } }
        public float TurretProtectionFactor { get { return turretProtectionFactor; } }

        public float TurretFactor { get { return turretFactor; } }

        public int ShotLevel { get { return shotLevel; } }

        public float ShotFactor { get { return shotFactor; } }

        /// <summary>
        /// Turret shares its branch with default, so Count or any out-of-range value yields
        /// turretLevel.
        /// </summary>
        public int GetStatLevel(BossStat stat)
        {
            switch (stat)
            {
                case BossStat.Armor:
                    return armorLevel;
                case BossStat.Mobility:
                    return mobilityLevel;
                case BossStat.Shot:
                    return shotLevel;
                case BossStat.Turret:
                default:
                    return turretLevel;
            }
        }

        BossState state;

        public bool IsAlive { get { return state != BossState.Dead; } }
        public BossState State { get { return state; } }

        public delegate void BossHandler(Boss boss);

        Core core;
        public Core Core { get { return core; } }
        BossHandler onDie;
        public event BossHandler OnDie { add { onDie += value; } remove { onDie -= value; } }
        
        BossHandler onEvolve;
        public event BossHandler OnEvolve { add { onEvolve += value; } remove { onEvolve -= value; } }

        Vector2 currentSpeed;
        public Vector2 CurrentSpeed { get { return currentSpeed; } }
        float currentRotateSpeed;
        AttachmentPoint coreAttachment;

        /// <summary>
        /// All five factors start at 1 and are only replaced by Evolve, which recomputes them all
        /// from the current levels; mobilityFactor scales the desired velocity in Update.
        /// </summary>
        float mobilityFactor = 1.0f, protectionFactor = 1.0f, turretFactor = 1.0f, turretProtectionFactor = 1.0f, shotFactor = 1.0f;
        Stage stage;

        long maneuverStartTime;

        /// <summary>
        /// The core hangs under a fresh attachment point with a null parent, and that point is the
        /// handle Update moves, so all boss motion goes through coreAttachment.Transform.
        /// </summary>
        public Boss(Stage stage)
        {
            this.stage = stage;
            core = new Core(stage);
            coreAttachment = new AttachmentPoint(null, false, false, false);
            core.Attach(coreAttachment);
            core.OnDie += core_OnDie;
            core.OnChildDeath += core_OnPieceDeath;
        }

        Vector2 childExplosionFleeDirection = Vector2.Zero;

        /// <summary>
        /// A piece counts only if it is a Piece, is not a sibling, and the core is within 40% of
        /// the arena size of the centre on both axes, tested on absolute world coordinates. For
        /// example, with an arena 100 wide and the core at x = -35, |x| = 35 is below 40, so the
        /// push applies if y also passes. The stored direction runs from the dead piece to the boss
        /// root, so the push in Update moves the boss away from the explosion.
        /// </summary>
        void core_OnPieceDeath(Attachable piece, bool isSibling)
        {
            if (!isSibling && piece is Piece)
            {
                Vector2 coreTranslation = GameMath.VectorAbs(core.Transform.WorldTranslation);

                if (coreTranslation.X < GameGlobals.ArenaSize.X * 0.4f && coreTranslation.Y < GameGlobals.ArenaSize.Y * 0.4f)
                {
                    childExplosionTime = stage.Timer.TotalTime;
                    childExplosionFleeDirection = coreAttachment.Transform.WorldTranslation - piece.Transform.WorldTranslation;
                }
            }
        }

        /// <summary>
        /// Walks up the parent pieces until it reaches a child attached directly to the core, then
        /// reports whether that child is one of the two front corners. Anything hanging off a front
        /// corner, however deep, counts as front.
        /// </summary>
        bool CheckIsFront(Attachable attachable)
        {
            if (attachable.AttachedPoint.ParentPiece == core)
            {
                if (attachable == core.FrontLeftCorner || attachable == core.FrontRightCorner)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return CheckIsFront(attachable.AttachedPoint.ParentPiece);
        }

        /// <summary>
        /// Raises exactly one level per call. If no child has been lost, or the first loss is the
        /// core itself, mobility goes up. Otherwise a front weapon raises mobility, a front
        /// non-weapon raises shot, a rear weapon raises turret and a rear non-weapon raises armor.
        /// </summary>
        public void Evolve()
        {
            if (core.FirstDestroyedChild == null || core.FirstDestroyedChild == core)
            {
                mobilityLevel++;
            }
            else
            {
                bool isFront = CheckIsFront(core.FirstDestroyedChild);
                if (isFront)
                {
                    if (core.FirstDestroyedChild is Weapon)
                    {
                        mobilityLevel++;
                    }
                    else
                    {
                        shotLevel++;
                    }
                }
                else
                {
                    if (core.FirstDestroyedChild is Weapon)
                    {
                        turretLevel++;
                    }
                    else
                    {
                        armorLevel++;
                    }
                }
            }

            // All five factors are recomputed even though only one level changed;
            // turretProtectionFactor comes from the turret level as well.
            shotFactor = GameGlobals.ShotFactor(shotLevel);
            turretFactor = GameGlobals.TurretFactor(turretLevel);
            mobilityFactor = GameGlobals.MobilityFactor(mobilityLevel);
            protectionFactor = GameGlobals.ProtectionFactor(armorLevel);
            turretProtectionFactor = GameGlobals.TurretProtectionFactor(turretLevel);
            // core.Evolve and the OnEvolve handlers run after the new levels and factors are in
            // place.
            core.Evolve();
            if (onEvolve != null)
            {
                onEvolve(this);
            }
        }

        /// <summary>
        /// Puts the root back at the spawn position with rotation 0 and starts the appear timer.
        /// Levels and factors are left as they are, so an evolved boss keeps its upgrades; the
        /// maneuver fields are seeded again by StartManeuver when appearing ends.
        /// </summary>
        public void Reset()
        {
            coreAttachment.Transform.Translation = new Vector2(0, GameGlobals.BossSpawnPosition);
            coreAttachment.Transform.Rotation = 0;

            appearTime = stage.Timer.TotalTime;
            state = BossState.Appearing;
            currentSpeed = Vector2.Zero;
            core.Reset();
            isThrusting = false;
        }

        /// <summary>
        /// After this, Update runs neither motion branch but still calls core.Update.
        /// </summary>
        void core_OnDie(Attachable attachable)
        {
            state = BossState.Dead;
            if (onDie != null)
            {
                onDie(this);
            }
        }

        /// <summary>
        /// Wander state: a heading in radians, a steer rate moved toward a randomly chosen target
        /// rate, a speed ramped up from 0, and a spin fixed at the maneuver's start.
        /// </summary>
        float wander_currentDirection, wander_currentSteerRate, wander_desiredSteerRate;

        float wander_speed, wander_rotateSpeed;
        long wander_lastRotateChange;

        /// <summary>
        /// childExplosionFleeDirection starts at zero, and the zero-length guard in Update keeps
        /// the flee push off until a qualifying piece death sets it.
        /// </summary>
        long childExplosionTime, appearTime;

        Vector2 translate_target;

        Vector2 rotate_speed;
        long rotate_lastRotateChange;
        float rotate_rotateSpeed;

        public void Update()
        {
            // This switch is checked before the state switch, so the first Fighting frame already
            // runs a freshly started maneuver.
            if (state == BossState.Appearing
                && stage.Timer.TimeSince(appearTime) > GameGlobals.BossAppearTime)
            {
                state = BossState.Fighting;
                StartManeuver();
            }

            switch (state)
            {
                case BossState.Appearing:
                    isThrusting = true;
                    // The Appearing branch only runs while elapsed time is at most BossAppearTime,
                    // because the check above switches state first, so progress stays within 0 to
                    // 1.
                    float progress = stage.Timer.TimeSince(appearTime) / (float)GameGlobals.BossAppearTime;
                    // 1-(1-p)² eases out: p = 0.5 gives 0.75, so the boss covers most of the
                    // distance early and slows as it arrives at BossAppearTarget.
                    progress = 1-(1-progress)*(1-progress);
                    coreAttachment.Transform.Translation = new Vector2(0, GameMath.Interpolate(GameGlobals.BossSpawnPosition, GameGlobals.BossAppearTarget, progress));
                    break;
                case BossState.Fighting:
                    Vector2 desiredSpeed = Vector2.Zero;
                    float desiredRotateSpeed = 0;

                    switch (currentManeuver)
                    {
                        case FightManeuver.Wander:
                            isThrusting = false;
                            
                            var currentPosition = coreAttachment.Transform.Translation;
                            var direction = GameMath.VectorFromAngle(wander_currentDirection);

                            // When the root is at or past a half-arena edge and still heading
                            // outward, that component of the heading is mirrored, bouncing the
                            // boss back; at x = +50 in an arena 100 wide, heading (0.6, 0.8)
                            // becomes (-0.6, 0.8).
                            if (currentPosition.X >= GameGlobals.ArenaSize.X * 0.5f && direction.X > 0)
                            {
                                direction.X = -direction.X;
                            }
                            if (currentPosition.X <= -GameGlobals.ArenaSize.X * 0.5f && direction.X < 0)
                            {
                                direction.X = -direction.X;
                            }
                            if (currentPosition.Y >= GameGlobals.ArenaSize.Y * 0.5f && direction.Y > 0)
                            {
                                direction.Y = -direction.Y;
                            }
                            if (currentPosition.Y <= -GameGlobals.ArenaSize.Y * 0.5f && direction.Y < 0)
                            {
                                direction.Y = -direction.Y;
                            }

                            // The mirrored vector is turned back into the stored angle, so the
                            // bounce carries into later frames instead of lasting one frame.
                            wander_currentDirection = GameMath.VectorAngle(direction);


                            // The steer rate and the speed both pass through GameMath.Damping
                            // toward their targets; the speed starts at 0 in StartManeuver.
                            wander_currentSteerRate = GameMath.Damping(wander_currentSteerRate, wander_desiredSteerRate, 0.98f);
                            wander_currentDirection += wander_currentSteerRate * stage.Timer.LastIntervalSeconds;

                            wander_speed = GameMath.Damping(wander_speed, GameGlobals.Maneuver_Wander_Speed, 0.98f);

                            // A new target steer rate is drawn every
                            // Maneuver_Wander_RotateChangeInterval, so the path curves one way and
                            // then another.
                            if (stage.Timer.TimeSince(wander_lastRotateChange) > GameGlobals.Maneuver_Wander_RotateChangeInterval)
                            {
                                wander_desiredSteerRate = GameMath.Random.NextFloat(-GameGlobals.Maneuver_Wander_MaxSteerRate, GameGlobals.Maneuver_Wander_MaxSteerRate);
                                wander_lastRotateChange = stage.Timer.TotalTime;
                            }

                            
                            desiredSpeed = GameMath.VectorFromAngle(wander_currentDirection, wander_speed);
                            desiredRotateSpeed = wander_rotateSpeed;

                            if (stage.Timer.TimeSince(maneuverStartTime) > GameGlobals.Maneuver_Wander_Duration)
                            {
                                StartManeuver();
                            }
                            break;
                        // Drifts at the constant velocity chosen at start while spinning. The spin
                        // is re-rolled each change interval, with the sign from a coin flip and
                        // the magnitude kept between the min and max rotate speeds.
                        case FightManeuver.RotateFast:
                            isThrusting = false;
                            desiredRotateSpeed = rotate_rotateSpeed;

                            desiredSpeed=rotate_speed;
                         
                            if (stage.Timer.TimeSince(rotate_lastRotateChange) > GameGlobals.Maneuver_Rotate_RotateChangeInterval)
                            {
                                rotate_rotateSpeed = (GameMath.Random.NextBool() ? 1 : -1) * GameMath.Random.NextFloat(GameGlobals.Maneuver_Rotate_MinRotateSpeed, GameGlobals.Maneuver_Rotate_MaxRotateSpeed);
                                rotate_lastRotateChange = stage.Timer.TotalTime;
                            }

                            if (stage.Timer.TimeSince(maneuverStartTime) > GameGlobals.Maneuver_Rotate_Duration)
                            {
                                StartManeuver();
                            }
                            break;

                        // Turns the facing toward the target and only thrusts once aligned;
                        // outside the thrust band desiredSpeed stays zero, so the boss slows
                        // through the lerp below.
                        case FightManeuver.MoveToPoint:
                            var translateDirection = translate_target - coreAttachment.Transform.Translation;
                            if (translateDirection.Length() < GameGlobals.Maneuver_Translate_TargetReachRadius)
                            {
                                StartManeuver();
                            }
                            else
                            {
                                if (!GameMath.ZeroLength(translateDirection))
                                {
                                    var angleFromTarget = GameMath.VectorAngle(ref translateDirection);
                                    // The facing angle is the rotation minus π/2, so a rotation of
                                    // 0 faces the angle -π/2 as VectorAngle measures it.
                                    var angleFromFace = GameMath.WrapAngle(coreAttachment.Transform.Rotation - MathHelper.PiOver2);

                                    var angleDifference = GameMath.AngleDifferenceRadians(angleFromTarget, angleFromFace);

                                    // Turning stops inside ±0.02 rad, while thrust is allowed
                                    // inside ±0.025 rad; the wider thrust band lets the boss keep
                                    // moving while it stops turning.
                                    if (angleDifference > 0.02f)
                                    {
                                        desiredRotateSpeed = GameGlobals.Maneuver_Translate_RotateSpeed;
                                    }
                                    else if (angleDifference < -0.02f)
                                    {
                                        desiredRotateSpeed = -GameGlobals.Maneuver_Translate_RotateSpeed;
                                    }

                                    isThrusting = false;
                                    if (Math.Abs(angleDifference) <= 0.025f)
                                    {
                                        isThrusting = true;
                                        GameMath.VectorSetLength(ref translateDirection, GameGlobals.Maneuver_Translate_Speed, out desiredSpeed);
                                    }
                                }
                            }
                            break;

                        // Flies straight at translate_target, which StartManeuver set to the
                        // origin, with no spin and no thrust flag. Inside the reach radius it
                        // hands over to a new maneuver.
                        case FightManeuver.MoveToCenter:

                            isThrusting = false;

                            var distanceToOrigin = translate_target - coreAttachment.Transform.Translation;
                            if (distanceToOrigin.Length() < GameGlobals.Maneuver_Translate_TargetReachRadius)
                            {
                                StartManeuver();
                            }
                            else
                            {
                                GameMath.VectorSetLength(ref distanceToOrigin, GameGlobals.Maneuver_Translate_Speed, out desiredSpeed);
                            }

                            break;
                    }

                    // For Boss_ExplosionReactionTime after a qualifying piece death, a push of
                    // fixed length away from the dead piece is added on top of the maneuver
                    // velocity, and mobilityFactor then scales both.
                    if (stage.Timer.TimeSince(childExplosionTime) <= GameGlobals.Boss_ExplosionReactionTime && !GameMath.ZeroLength(childExplosionFleeDirection))
                    {
                        desiredSpeed += GameMath.VectorSetLength(childExplosionFleeDirection, GameGlobals.Boss_ExplosionReactionBaseSpeed);
                    }

                    desiredSpeed *= mobilityFactor;
                    // Each Update call moves the velocity 2% of the way to the desired one; from 0
                    // toward 100 it reads 2, then 3.96.
                    currentSpeed = Vector2.Lerp(currentSpeed, desiredSpeed, 0.02f);


                    currentRotateSpeed = GameMath.Damping(currentRotateSpeed, desiredRotateSpeed, 0.96f);
                    // Position is clamped to the half-arena box on both axes, which is the same
                    // edge where Wander's bounce test fires.
                    coreAttachment.Transform.Translation = Vector2.Clamp((coreAttachment.Transform.Translation + currentSpeed * stage.Timer.LastIntervalSeconds), -GameGlobals.ArenaSize * 0.5f, GameGlobals.ArenaSize * 0.5f);
                    coreAttachment.Transform.Rotation += currentRotateSpeed * stage.Timer.LastIntervalSeconds;

                    break;
            }

            // The core updates in every state, Dead included.
            core.Update();
        }

        void StartManeuver()
        {
            // Inside 45% of the arena size of the centre on both axes a maneuver is drawn at
            // random; otherwise MoveToCenter is forced. With an arena 100 wide, |x| = 47 forces
            // MoveToCenter.
            Vector2 coreTranslation = GameMath.VectorAbs(core.Transform.WorldTranslation);

            if (coreTranslation.X < GameGlobals.ArenaSize.X * 0.45f && coreTranslation.Y < GameGlobals.ArenaSize.Y * 0.45f)
            {
                currentManeuver = (FightManeuver)(GameMath.Random.Next((int)FightManeuver.Count));
            }
            else
            {
                currentManeuver = FightManeuver.MoveToCenter;
            }
            
            // maneuverStartTime is also the base for the Wander and RotateFast change timers
            // seeded below.
            maneuverStartTime = stage.Timer.TotalTime;

            switch (currentManeuver)
            {
                case FightManeuver.Wander:

                    wander_speed = 0;
                    wander_lastRotateChange = maneuverStartTime;
                    wander_currentDirection = GameMath.RandomAngle();
                    wander_currentSteerRate = 0;
                    wander_rotateSpeed = GameMath.Random.NextFloat(-GameGlobals.Maneuver_Wander_MaxRotateSpeed, GameGlobals.Maneuver_Wander_MaxRotateSpeed);

                    wander_desiredSteerRate = GameMath.Random.NextFloat(-GameGlobals.Maneuver_Wander_MaxSteerRate, GameGlobals.Maneuver_Wander_MaxSteerRate);
                    break;
                case FightManeuver.RotateFast:
                    rotate_speed = GameMath.VectorFromAngle(GameMath.RandomAngle(), GameMath.Random.NextFloat(GameGlobals.Maneuver_Rotate_MaxSpeed));
                    rotate_lastRotateChange = maneuverStartTime;
                    rotate_rotateSpeed = (GameMath.Random.NextBool() ? 1 : -1) * GameMath.Random.NextFloat(GameGlobals.Maneuver_Rotate_MinRotateSpeed, GameGlobals.Maneuver_Rotate_MaxRotateSpeed);
                    break;

                case FightManeuver.MoveToPoint:
                    // MoveToPoint takes its target from the stage.
                    translate_target = stage.GetRandomPosition();
                    break;
                case FightManeuver.MoveToCenter:
                    translate_target = Vector2.Zero;
                    break;
            }
        }
    }
}
