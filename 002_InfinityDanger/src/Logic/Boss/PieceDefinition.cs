/*
 * Holds one boss piece type read from an XML element. It carries a model path, vertex list, centre
 * point, random-selection weight and flag, a base transform, and the attachment points listed as
 * child elements. The static FromXml builds the whole definition in one pass, and each
 * AttachmentPoint child is parsed by the nested type.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Quasar.Global;
using System.Xml.Linq;

namespace InfinityDanger.Logic.Boss
{
    class PieceDefinition
    {
        /// <summary>
        /// One attachment point on a piece: a transform plus flipX, flipY and weaponOnly flags. The
        /// fields keep their defaults until FromXml is called on the instance.
        /// </summary>
        public class AttachmentPointDefinition
        {
            private Transform2D transform = new Transform2D();
            private bool weaponOnly;
            private bool flipX;
            private bool flipY;

            public Transform2D Transform { get { return transform; } }
            public bool WeaponOnly { get { return weaponOnly; } }
            public bool FlipX { get { return flipX; } }
            public bool FlipY { get { return flipY; } }

            public AttachmentPointDefinition()
            {
            }

            public void FromXml(XElement xe)
            {
                // The transform and all three flags come from attributes of the same element.
                transform.FromXml(xe);

                flipX = XDocHelper.ParseXMLBoolAttribute(xe, "flipX");
                flipY = XDocHelper.ParseXMLBoolAttribute(xe, "flipY");

                weaponOnly = XDocHelper.ParseXMLBoolAttribute(xe, "weaponOnly");
            }
        }


        private string model;
        private string name;
        private float weight;
        private bool eligibleForRandom;

        private Vector2 centerPoint;

        private List<AttachmentPointDefinition> attachmentPoints = new List<AttachmentPointDefinition>();
        private List<Vector2> vertices = new List<Vector2>();
        private Transform2D transform = new Transform2D();



        public PieceDefinition(string name)
        {
            this.name = name;
        }

        public string Model { get { return model; } }
        public string Name { get { return name; } }
        public float Weight { get { return weight; } }
        public bool EligibleForRandom { get { return eligibleForRandom; } }

        public List<AttachmentPointDefinition> AttachmentPoints { get { return attachmentPoints; } }
        public List<Vector2> Vertices { get { return vertices; } }

        public Vector2 CenterPoint { get { return centerPoint; } }

        public Transform2D Transform { get { return transform; } }

        public static PieceDefinition FromXml(XElement xe)
        {
            // The name is read first because the constructor needs it; the other fields are then
            // set directly, since they have no setters.
            PieceDefinition pieceDef = new PieceDefinition(XDocHelper.GetXMLAttribute(xe, "name"));

            // The model attribute is prefixed with "Boss/", so model "Core" gives "Boss/Core".
            pieceDef.model = "Boss/" + XDocHelper.GetXMLAttribute(xe, "model");
            // Replaces the empty list created by the field initializer.
            pieceDef.vertices = XDocHelper.ParseXMLVector2ListAttribute(xe, "vertices");
            pieceDef.eligibleForRandom = XDocHelper.ParseXMLBoolAttribute(xe, "isRandom");

            pieceDef.centerPoint = XDocHelper.ParseXMLVector2Attribute(xe, "center");

            // Passes 1 as the fallback weight for the random draw.
            pieceDef.weight = XDocHelper.ParseXMLFloatAttribute(xe, "weight", 1f);

            pieceDef.transform.FromXml(xe);

            // Attachment points are added in document order.
            foreach (XElement child in xe.Elements("AttachmentPoint"))
            {
                AttachmentPointDefinition attPoint = new AttachmentPointDefinition();
                attPoint.FromXml(child);
                pieceDef.attachmentPoints.Add(attPoint);
            }

            return pieceDef;
        }
    }
}
