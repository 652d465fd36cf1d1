// Stand-in for the engine's mesh: shader, materials, offset and alpha of drawable geometry.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Shaders;

namespace Quasar.Meshes
{
    /// <summary>Keeps its shader, materials, offset and alpha; nothing is drawn.</summary>
    public class Mesh
    {
        #region Fields
        protected Effect shader;
        private readonly List<Material> materials = new List<Material>();
        private Vector2 offset = Vector2.Zero;
        private float alpha = 1f;
        #endregion

        #region Properties
        /// <summary>Null when none is loaded.</summary>
        public Effect Shader
        {
            get { return shader; }
            set { shader = value; }
        }

        public List<Material> Materials
        {
            get { return materials; }
        }

        /// <summary>One is created when the mesh has none.</summary>
        public Material FirstMaterial
        {
            get
            {
                if (materials.Count == 0)
                    materials.Add(new Material());
                return materials[0];
            }
        }

        /// <summary>Colour tint, held by the first material.</summary>
        public Vector3 Diffuse
        {
            get { return FirstMaterial.Diffuse; }
            set { FirstMaterial.Diffuse = value; }
        }

        /// <summary>Opacity, 0 to 1.</summary>
        public float Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }

        /// <summary>2D offset of the geometry from the item's origin.</summary>
        public Vector2 Offset
        {
            get { return offset; }
            set { offset = value; }
        }
        #endregion
    }
}
