/*
 * Represents a structural boss segment. It holds attachment points that carry child pieces or
 * weapons, owns a sensor physics body that kills the player on contact, and splits incoming damage
 * across its living subtree. The constructor builds attachment points from a PieceDefinition,
 * mirrors them and the outline when flipped, then creates the body. Each DoUpdate reparents and
 * updates attached items and moves the body to the piece's transform. Dying cascades to every
 * attached item, and the first destroyed descendant is recorded and passed up the parent chain
 * through ChildDead.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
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
    class Piece : Attachable
    {
        protected string name;
        public string Name { get { return name; } }

        private List<AttachmentPoint> attachments;
        public List<AttachmentPoint> Attachments { get { return attachments; } }

        protected void addAttachment(AttachmentPoint attachment)
        {
            attachments.Add(attachment);
        }

        private Attachable firstDestroyedChild;
        public Attachable FirstDestroyedChild { get { return firstDestroyedChild; } }

        /// <summary>
        /// Counts weapons mounted on points that also accept pieces; weapon-only points are
        /// skipped.
        /// </summary>
        public int WeaponsMountedOnPieceAttachments
        {
            get
            {
                int ret = 0;

                foreach (AttachmentPoint p in Attachments)
                {
                    if (p.WeaponOnly) { continue; }
                    if (p.AttachedItem is Weapon) { ret++; }
                }

                return ret;
            }
        }
        /// <summary>
        /// Number of points that are not weapon-only.
        /// </summary>
        public int PieceAttachmentsCount
        {
            get
            {
                int ret = 0;

                foreach (AttachmentPoint p in Attachments)
                {
                    if (!p.WeaponOnly) { ret++; }
                }

                return ret;
            }
        }


        protected Body pieceBody;
        public Body Body { get { return pieceBody; } }

        protected virtual void InitPhysics(World world, Vertices vertices)
        {
            // The body is not simulated into place; DoUpdate sets its transform each frame, so it
            // starts at the origin without gravity.
            pieceBody = BodyFactory.CreateBody(world, Vector2.Zero);
            pieceBody.IgnoreGravity = true;
            pieceBody.BodyType = BodyType.Dynamic;

            // Splits a possibly concave outline into convex parts, since polygon fixtures must be
            // convex. Each part becomes a fixture whose user data is this piece.
            List<Vertices> chunks = BayazitDecomposer.ConvexPartition(vertices);
            List<Fixture> fs = FixtureFactory.CreateCompoundPolygon(chunks, 1, pieceBody, this);
            foreach (Fixture f in fs)
            {
                // A sensor reports contact without pushing anything, so touching the player
                // triggers OnCollision but moves neither body.
                f.IsSensor = true;
                f.OnCollision += OnCollision;

                // A shared negative group stops these fixtures from colliding with one another.
                // They collide only with Cat1 and also belong to Cat2.
                f.CollisionFilter.CollisionGroup = -1;
                f.CollisionFilter.CollidesWith = Category.Cat1;
                f.CollisionFilter.AddCollisionCategory(Category.Cat2);
            }
        }

        //Collision ============================================
        private bool OnCollision(Fixture f1, Fixture f2, Contact contact)
        {
            if (!IsAlive) { return false; }

            // Only player fixtures, identified by their user data, have any effect; dead pieces
            // and dead players are ignored.
            Player p = f2.UserData as Player;
            if (p != null)
            {
                if (!p.IsAlive) { return false; }

                p.Die(false, Player.DeathReason.Collision);

                return true;
            }

            return false;
        }

        public Piece(Stage stage, PieceDefinition pd, bool flipX, bool flipY)
            : base(stage, flipX, flipY)
        {
            attachments = new List<AttachmentPoint>(4);
            maxHealth = health = GameGlobals.Boss_PieceHealth;


            //Init properties
            centerPoint = pd.CenterPoint;
            transform.Assign(pd.Transform);

            // Sign vector for mirroring; flipX alone gives (-1, 1).
            Vector2 flip = new Vector2(flipX ? -1 : 1, flipY ? -1 : 1);
            
            foreach (PieceDefinition.AttachmentPointDefinition d in pd.AttachmentPoints)
            {
                AttachmentPoint a = new AttachmentPoint(this, d.FlipX, d.FlipY, d.WeaponOnly);
                a.Transform.Assign(d.Transform);

                //Flip transform
                a.Transform.Translation *= flip;
                // Mirroring across one axis negates the angle, and flipping both axes negates it
                // twice, leaving it unchanged. With flipX alone, a point at (10, 5) with rotation
                // 0.3 becomes (-10, 5) with -0.3.
                if (flipX) { a.Transform.Rotation *= -1; }
                if (flipY) { a.Transform.Rotation *= -1; }

                //Add to attachment list
                addAttachment(a);
            }



            //Flip vertices
            //Note: This needs to happen last, so we still use the old, non-flipped values for above code.
            centerPoint *= flip;
            transform.Translation *= flip;
            if (flipX) { transform.Rotation *= -1; }
            if (flipY) { transform.Rotation *= -1; }
            
            Vertices vertices = new Vertices(pd.Vertices);
            vertices.Scale(ref flip);
            // Mirroring on one axis reverses vertex winding, so the order is forced
            // counter-clockwise before decomposition.
            vertices.ForceCounterClockWise();

            InitPhysics(stage.World, vertices);

            name = pd.Name;
        }


        //Update State ==============================================================================
        protected override void DoUpdate()
        {
            foreach (AttachmentPoint a in attachments)
            {
                // Parent is set on every update, which keeps the points tied to this piece's
                // transform.
                a.Transform.Parent = Transform;
                if (a.AttachedItem != null) { a.AttachedItem.Update(); }
            }

            // Runs after the attached items update and moves the sensor body to this piece's world
            // position and rotation.
            pieceBody.SetTransform(Transform.WorldTranslation, Transform.WorldMatrix.Rotation);
        }

        //Chain Reaction ========================================================
        public override void Damage(int damage)
        {
            damage = (int)(damage * stage.Boss.ProtectionFactor);

            // After scaling by the boss protection factor, damage is shared equally by this piece
            // and every living piece below it, using integer division: 100 damage over a weight of
            // 3 removes 33. A share equal to or above the remaining health kills the piece.
            int weight = GetPieceWeight();
            int individualDamage = damage / weight;
            
            if (health > individualDamage) { health -= individualDamage; return; }

            Die(true);
        }
        public override void Die(bool notifyParent)
        {
            // Repeated calls return here, so the cascade below runs once per death.
            if (state == AttachableState.Dead) { return; }

            base.Die(notifyParent);
            health = 0;

            //Kill all children
            foreach (AttachmentPoint a in attachments)
            {
                // Children die with notifyParent false, so only the piece that was hit directly
                // records itself as first destroyed.
                if (a.AttachedItem != null) { a.AttachedItem.Die(false); }
            }

            if (notifyParent)
            {
                if (firstDestroyedChild == null) { firstDestroyedChild = this; }
            }
        }

        /// <summary>
        /// Keeps the earliest destroyed descendant and forwards it up through each parent piece, so
        /// the root ends up holding the first item lost anywhere below it.
        /// </summary>
        public virtual void ChildDead(Attachable child, bool isSibling)
        {
            if (firstDestroyedChild == null) { firstDestroyedChild = child; }

            if (attachedPoint != null && attachedPoint.ParentPiece != null)
            {
                attachedPoint.ParentPiece.ChildDead(child, isSibling);
            }
        }

        public override void Reset()
        {
            health = GameGlobals.Boss_PieceHealth;

            foreach (AttachmentPoint p in Attachments)
            {
                if (p.AttachedItem != null) { p.AttachedItem.Reset(); }
            }

            // Cleared so the next round records a new first loss.
            firstDestroyedChild = null;

            base.Reset();
        }
        /// <summary>
        /// Counts this piece plus every living piece beneath it. Weapons add nothing, and a dead
        /// piece returns 0, so its whole subtree drops out.
        /// </summary>
        private int GetPieceWeight()
        {
            if (!IsAlive) { return 0; }

            int ret = 1;

            foreach (AttachmentPoint a in attachments)
            {
                Piece p = a.AttachedItem as Piece;
                if (p != null)
                {
                    ret += p.GetPieceWeight();
                }
            }

            return ret;
        }
    }
}
