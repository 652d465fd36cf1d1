/*
 * Models one mounting slot on a boss piece. It holds its parent piece, whether it mirrors in X or
 * Y, whether it accepts only weapons, and which Attachable currently sits in it. Attach keeps the
 * slot and the item linked both ways: it clears any old occupant and any old slot of the incoming
 * item before the item records this slot.
 */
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
    class AttachmentPoint
    {
        Quasar.Global.Transform2D transform = new Quasar.Global.Transform2D();
        public Quasar.Global.Transform2D Transform
        {
            get
            {
                return transform;
            }
        }


        Attachable attachedItem;
        public Attachable AttachedItem
        {
            get
            {
                return attachedItem;
            }
        }

        bool weaponOnly;

        public bool WeaponOnly
        {
            get
            {
                return weaponOnly;
            }
        }


        bool flipX;

        public bool FlipX
        {
            get
            {
                return flipX;
            }
        }

        bool flipY;

        public bool FlipY
        {
            get
            {
                return flipY;
            }
        }

        Piece parentPiece;

        public Piece ParentPiece
        {
            get
            {
                return parentPiece;
            }
        }

        public AttachmentPoint(Piece parentPiece, bool flipX, bool flipY, bool weaponOnly)
        {
            this.flipX = flipX;
            this.flipY = flipY;
            this.parentPiece = parentPiece;
            this.weaponOnly = weaponOnly;
        }

        public void Attach(Attachable attachable)
        {
            // Detaching the current occupant first means a slot never points at two items.
            if (attachedItem != null)
                attachedItem.Detach();
            // The item's previous slot is cleared directly, so that slot no longer refers to an
            // item that has moved here.
            if (attachable.AttachedPoint != null)
                attachable.AttachedPoint.attachedItem = null;
            attachable.Attach(this);
            attachedItem = attachable;
        }
    }
}
