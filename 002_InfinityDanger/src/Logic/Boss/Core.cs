/*
 * Builds and grows the boss's central piece. The constructor mounts four corner pieces in the
 * core's first four slots and fills every corner slot with Vulcan weapons, linking each left/right
 * pair as siblings. For each weapon type it counts kills (from each weapon's OnHitPlayer) and
 * destructions (from ChildDead), and turns those counts into draw weights. Evolve picks one weapon
 * type by weight and grows the front-right and rear-right corners, and each change is mirrored
 * through sibling links. Child deaths are also passed on to listeners through OnChildDeath.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;
using Quasar;
using Quasar.Meshes;
using Quasar.Items;
using Quasar.Elements;
using Quasar.Textures;
using Quasar.Particles;

namespace InfinityDanger.Logic.Boss
{
    class Core : Piece
    {
        /// <summary>
        /// isSibling comes straight from ChildDead; GameCamera, for example, shakes only when it is
        /// false.
        /// </summary>
        public delegate void AttachableDeathHandler(Attachable piece, bool isSibling);        

        AttachmentPoint frontLeft;
        Piece frontLeftCorner;
        AttachmentPoint frontRight;
        Piece frontRightCorner;

        AttachmentPoint rearLeft;
        Piece rearLeftCorner;
        AttachmentPoint rearRight;
        Piece rearRightCorner;
        

        /// <summary>
        /// One slot per Weapon.WeaponType value, indexed by the type as Weapon_OnHitPlayer and
        /// CheckWeaponDestroyed cast it.
        /// </summary>
        WeaponStats[] weaponStats = new WeaponStats[(int)Weapon.WeaponType.Count];
        /// <summary>
        /// This is a struct, so Kill and Destroyed change the counters only when called on the
        /// array element itself, as the code here does; called on a copy, they would change only
        /// the copy.
        /// </summary>
        struct WeaponStats
        {
            public int destroyCount;
            public int killCount;

            public void Destroyed()
            {
                destroyCount++;
            }

            public void Kill()
            {
                killCount++;
            }

            public float Weight
            {
                get
                {
                    // Example with both global weights at 1: 3 kills and 1 destruction give
                    // (3+1)/(1+1) = 2. The result is clamped to the range 0.5 to 3, and an
                    // untouched type weighs 1.
                    return 1.0f * GameMath.Clamp(0.5f, 3.0f, (GameGlobals.Weapon_EvolveKilledWeight * killCount + 1.0f) / (GameGlobals.Weapon_EvolveDestroyedWeight * destroyCount + 1));
                }
            }
        }


        public Piece FrontLeftCorner
        {
            get
            {
                return frontLeftCorner;
            }
        }

        public Piece FrontRightCorner
        {
            get
            {
                return frontRightCorner;
            }
        }

        public Piece RearLeftCorner
        {
            get
            {
                return rearLeftCorner;
            }
        }

        public Piece RearRightCorner
        {
            get
            {
                return rearRightCorner;
            }
        }
        

        public Core(Stage stage)
            : base(stage, PieceDefinitionManager.Pieces["Core"], false, false)            
        {
            // Sets both the maximum and the current health from the same global.
            maxHealth = health = GameGlobals.Boss_CoreHealth;

            // default(WeaponStats) sets both counters to zero, the same start state a new array
            // already has.
            for (int i = 0; i < weaponStats.Length; i++)
            {
                weaponStats[i] = default(WeaponStats);
            }

            // attach the corners.
            frontRight = Attachments[0];
            // Slots 0 to 3 of the Core definition are used, in order, as front right, front left,
            // rear right and rear left; the left corners are flipped in X and the rear ones in Y.
            frontRightCorner = PieceDefinitionManager.CreatePiece("Corner", stage, false, false);
            frontRight.Attach(frontRightCorner);

            frontLeft = Attachments[1];
            frontLeftCorner = PieceDefinitionManager.CreatePiece("Corner", stage, true, false);
            frontLeft.Attach(frontLeftCorner);

            // Sibling links are what EvolveWeapon and AddEvolvedPiece follow to mirror each change
            // onto the other side.
            Attachable.SetSiblings(frontRightCorner, frontLeftCorner);

            // attach the weapons.

            for (int i = 0; i < frontRightCorner.Attachments.Count; i++)
            {
                // Both corners come from the "Corner" definition, so the right corner's slot count
                // drives the loop for both. Each slot index gets one weapon per side, flipped like
                // its corner, and the two are paired.
                Weapon right = new Weapon(stage, Weapon.WeaponType.Vulcan, frontRightCorner.FlipX, frontRightCorner.FlipY);
                right.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);
                frontRightCorner.Attachments[i].Attach(right);

                Weapon left = new Weapon(stage, Weapon.WeaponType.Vulcan, frontLeftCorner.FlipX, frontLeftCorner.FlipY);
                left.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);
                frontLeftCorner.Attachments[i].Attach(left);

                Attachable.SetSiblings(right, left);

            }


            // The rear pair repeats the front setup with Y flipped.
            rearRight = Attachments[2];
            rearRightCorner = PieceDefinitionManager.CreatePiece("Corner", stage, false, true);
            rearRight.Attach(rearRightCorner);

            rearLeft = Attachments[3];
            rearLeftCorner = PieceDefinitionManager.CreatePiece("Corner", stage, true, true);
            rearLeft.Attach(rearLeftCorner);

            Attachable.SetSiblings(rearRightCorner, rearLeftCorner);

            // attach the weapons.

            for (int i = 0; i < rearRightCorner.Attachments.Count; i++)
            {
                Weapon right = new Weapon(stage, Weapon.WeaponType.Vulcan, rearRightCorner.FlipX, rearRightCorner.FlipY);
                right.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);
                rearRightCorner.Attachments[i].Attach(right);

                Weapon left = new Weapon(stage, Weapon.WeaponType.Vulcan, rearLeftCorner.FlipX, rearLeftCorner.FlipY);
                left.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);
                rearLeftCorner.Attachments[i].Attach(left);

                Attachable.SetSiblings(right, left);

            }

        }

        /// <summary>
        /// Each hit on the player counts as a kill for that weapon's type, which raises the type's
        /// evolution weight.
        /// </summary>
        void Weapon_OnHitPlayer(Weapon weapon)
        {
            weaponStats[(int)weapon.Type].Kill();
        }

        /// <summary>
        /// Backing delegate for OnChildDeath; ChildDead checks it for null before raising it.
        /// </summary>
        AttachableDeathHandler childDeath;
        public event AttachableDeathHandler OnChildDeath
        {
            add { childDeath += value; }
            remove { childDeath -= value; }
        }

        /// <summary>
        /// A weapon adds one destruction to its type. A piece is walked recursively, so every
        /// weapon below it that is still alive is counted too; items that are no longer alive are
        /// skipped.
        /// </summary>
        void CheckWeaponDestroyed(Attachable piece)
        {
            if (piece is Weapon)
            {                
                Weapon wp = piece as Weapon;
                weaponStats[(int)wp.Type].Destroyed();
                return;
            }

            if (piece is Piece)
            {                
                foreach (AttachmentPoint ap in (piece as Piece).Attachments)
                {
                    if (ap.AttachedItem != null && ap.AttachedItem.IsAlive)
                        CheckWeaponDestroyed(ap.AttachedItem);
                }
                
            }
        }

        /// <summary>
        /// Sibling deaths are not counted as destructions. Every death is still reported to
        /// OnChildDeath listeners first, and the base handling runs after that.
        /// </summary>
        public override void ChildDead(Attachable child, bool isSibling)
        {
            if (!isSibling)
            {
                CheckWeaponDestroyed(child);                
            }
            if(childDeath != null)
                childDeath(child, isSibling);
            base.ChildDead(child, isSibling);
        }


        /// <summary>
        /// Walks down the piece tree to choose where to grow. If the piece has weapons, one is
        /// chosen at random among the weapons found in slots that are not weapon-only and is
        /// replaced by a new piece pair. Otherwise the walk goes into a random slot that is not
        /// weapon-only. Example: with three such weapons, pick is 0, 1 or 2, and the loop counts
        /// weapons in slot order until index equals pick.
        /// </summary>
        private void EvolvePiece(Piece piece)
        {
            int numWeapons = piece.WeaponsMountedOnPieceAttachments;
            if (numWeapons > 0)
            {
                int pick = Quasar.Global.GameMath.Random.Next(numWeapons);
                int index = 0;

                foreach (AttachmentPoint apWeapon in piece.Attachments)
                {
                    if (!apWeapon.WeaponOnly)
                    {
                        Weapon w = apWeapon.AttachedItem as Weapon;
                        if (w != null)
                        {
                            if (index == pick)
                            {
                                AddEvolvedPiece(apWeapon);
                                return;
                            }
                            index++;
                        }
                    }
                }
            }
            else
            {
                // pick counts every slot that is not weapon-only, empty ones included. If the
                // chosen slot holds no piece, the walk stops without growing anything.
                int pick = Quasar.Global.GameMath.Random.Next(piece.PieceAttachmentsCount);
                int index = 0;


                foreach (AttachmentPoint apPiece in piece.Attachments)
                {
                    if (!apPiece.WeaponOnly)
                    {
                        if (index == pick)
                        {
                            Piece att = apPiece.AttachedItem as Piece;
                            if (att == null) return;

                            EvolvePiece(att);
                            break;
                        }
                        index++;
                    }
                }
            }
            
        }

        /// <summary>
        /// Roulette draw over the type weights. Example: weights 1, 2 and 1 sum to 4; a roll of 2.5
        /// passes the running sums 1 and 3, and type 1 is returned.
        /// </summary>
        private Weapon.WeaponType GetWeaponEvolution()
        {
            float sum = 0.0f;
            for (int i = 0; i < weaponStats.Length; i++)
            {
                sum += weaponStats[i].Weight;
            }

            float diceRoll = Quasar.Global.GameMath.Random.NextFloat(sum);

            sum = 0.0f;

            for (int i = 0; i < weaponStats.Length; i++)
            {
                sum += weaponStats[i].Weight;
                if (sum > diceRoll)
                {
                    return (Weapon.WeaponType)i;
                }
            }
            // should not happen, but just for security we return a default
            return Weapon.WeaponType.Vulcan;
        }

        /// <summary>
        /// Replaces a weapon and its sibling with two new weapons of evolveWeaponType, each keeping
        /// the flips of the weapon it replaces. The big sibling's slot is always treated as
        /// primary, so the pair is rebuilt in the same order whichever one was passed in. The
        /// attached item must have a sibling.
        /// </summary>
        private void EvolveWeapon(AttachmentPoint point)
        {
            Attachable attached = point.AttachedItem;

            if (attached == null) return;
            // pick one of the weapons
            AttachmentPoint primaryPoint, siblingPoint;

            if (attached.IsBigSibling)
            {
                primaryPoint = point;
                siblingPoint = attached.Sibling.AttachedPoint;
            }
            else
            {
                primaryPoint = attached.Sibling.AttachedPoint;
                siblingPoint = point;
            }

            Attachable b1 = primaryPoint.AttachedItem;
            Attachable b2 = siblingPoint.AttachedItem;


            // The flips are read before Attach, which detaches the old weapons.
            Weapon ww = new Weapon(stage, evolveWeaponType, b1.FlipX, b1.FlipY);
            ww.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);
            Weapon w2 = new Weapon(stage, evolveWeaponType, b2.FlipX, b2.FlipY);
            w2.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);

            primaryPoint.Attach(ww);
            siblingPoint.Attach(w2);

            Attachable.SetSiblings(ww, w2);

        }

        /// <summary>
        /// Visits every item below the given one, dead or alive, and gives each weapon it reaches a
        /// Weapon_EvolveChance roll to be upgraded together with its sibling.
        /// </summary>
        private void EvolveWeapons(Attachable attachable)
        {
            if (attachable is Weapon)
            {
                if (Quasar.Global.GameMath.Random.RollDice(GameGlobals.Weapon_EvolveChance))
                {
                    EvolveWeapon(attachable.AttachedPoint);
                }
            }
            if (attachable is Piece)
            {
                Piece piece = attachable as Piece;

                foreach (AttachmentPoint ap in piece.Attachments)
                {
                    if (ap.AttachedItem != null)
                    {
                        EvolveWeapons(ap.AttachedItem);
                    }
                }
            }            
        }

        /// <summary>
        /// Set once per round by Evolve() before the corners are processed, and read by
        /// EvolveWeapon and AddEvolvedPiece.
        /// </summary>
        Weapon.WeaponType evolveWeaponType = Weapon.WeaponType.Vulcan;

        /// <summary>
        /// Replaces the item in ap, and the item in its sibling's slot, with a pair of pieces from
        /// one random definition. It fills every slot of both new pieces with evolveWeaponType
        /// weapons and links the pieces and the weapons as sibling pairs.
        /// </summary>
        private void AddEvolvedPiece(AttachmentPoint ap)
        {
            PieceDefinition pd = PieceDefinitionManager.GetRandomPieceDefinition;

            Attachable attached = ap.AttachedItem;

            if (attached == null) return;

            // pick one of the weapons
            AttachmentPoint primaryPoint, siblingPoint;

            if (attached.IsBigSibling)
            {
                primaryPoint = ap;
                siblingPoint = attached.Sibling.AttachedPoint;    
            }
            else
            {
                primaryPoint = attached.Sibling.AttachedPoint;
                siblingPoint = ap;
            }

            Attachable b1 = primaryPoint.AttachedItem;
            Attachable b2 = siblingPoint.AttachedItem;

            // The new piece is flipped exactly when the slot's flip and the old item's flip differ
            // (an XOR). For example, slot FlipX true and old item FlipX true give false.
            bool flipx = primaryPoint.FlipX ? !b1.FlipX: b1.FlipX;
            bool flipy = primaryPoint.FlipY ? !b1.FlipY: b1.FlipY;

            bool flipx2 = siblingPoint.FlipX ? !b2.FlipX: b2.FlipX;
            bool flipy2 = siblingPoint.FlipY ? !b2.FlipY: b2.FlipY;

            Piece p = new Piece(stage, pd, flipx, flipy);
            Piece q = new Piece(stage, pd, flipx2, flipy2);

            primaryPoint.Attach(p);
            siblingPoint.Attach(q);

            Attachable.SetSiblings(p, q);


            // Both pieces share one definition, so p's slot count also serves q.
            for (int i = 0; i < p.Attachments.Count; i++)
            {
                Weapon ww = new Weapon(stage, evolveWeaponType, p.FlipX, p.FlipY);
                ww.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);
                p.Attachments[i].Attach(ww);
                Weapon w2 = new Weapon(stage, evolveWeaponType, q.FlipX, q.FlipY);
                w2.OnHitPlayer += new Weapon.WeaponHandler(Weapon_OnHitPlayer);
                q.Attachments[i].Attach(w2);

                Attachable.SetSiblings(ww, w2);
            }

        }


        /// <summary>
        /// If nothing under the corner has been destroyed, it grows at a random spot. Otherwise
        /// every weapon under the corner may first upgrade, and then the first destroyed child
        /// decides the growth. A weapon in a general slot becomes a new piece pair in that slot; a
        /// weapon in a weapon-only slot makes its parent piece grow; a destroyed piece grows from
        /// within.
        /// </summary>
        private void Evolve(Piece cornerPiece)
        {
            // any destroyed child pieces?
            // we take the first destroyed child
            Attachable first = cornerPiece.FirstDestroyedChild;

            
            if (first == null)
            {
                EvolvePiece(cornerPiece);
                return;
            }
            // The slot is read before EvolveWeapons, which may put a new weapon into it.
            AttachmentPoint attachPoint = first.AttachedPoint;

            
            EvolveWeapons(cornerPiece);

            if (first is Weapon)
            {
                if (!attachPoint.WeaponOnly)
                {
                    AddEvolvedPiece(attachPoint);
                    return;
                }
                EvolvePiece(attachPoint.ParentPiece);                
            }
            else
                if (first is Piece)
                {
                    EvolvePiece(first as Piece);
                    
                }
        }

        public override void Reset()
        {
            base.Reset();
            // Health is set again after the base reset, from the same global the constructor uses.
            health = GameGlobals.Boss_CoreHealth;            
        }

        public void Evolve()
        {
            // One weapon type is drawn per round and shared by all new weapons. Only the right
            // corners are passed in; sibling links carry each change to the matching left corner.
            evolveWeaponType = GetWeaponEvolution();
            Evolve(frontRightCorner);
            Evolve(rearRightCorner);
        }



    }
}
