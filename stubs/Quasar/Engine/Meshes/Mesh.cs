// Stand-in for the engine's mesh: shader, materials, offset and alpha of drawable geometry.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Shaders;

namespace Quasar.Meshes
{
    /// <summary>
    /// Drawable geometry. It keeps its shader, materials, offset and alpha; nothing is drawn.
    /// </summary>
    public class Mesh
    {
        #region Fields
        /// <summary>
        /// Shader the mesh is drawn with; null when none is loaded.
        /// </summary>
        protected Effect shader;
        private readonly List<Material> materials = new List<Material>();
        private Vector2 offset = Vector2.Zero;
        private float alpha = 1f;
        #endregion

        #region Properties
        /// <summary>
        /// Shader the mesh is drawn with; null when none is loaded.
        /// </summary>
        public Effect Shader
        {
            get { return shader; }
            set { shader = value; }
        }

        /// <summary>
        /// Materials of the mesh.
        /// </summary>
        public List<Material> Materials
        {
            get { return materials; }
        }

        /// <summary>
        /// First material; one is created when the mesh has none.
        /// </summary>
        public Material FirstMaterial
        {
            get
            {
                if (materials.Count == 0)
                    materials.Add(new Material());
                return materials[0];
            }
        }

        /// <summary>
        /// Colour tint, held by the first material.
        /// </summary>
        public Vector3 Diffuse
        {
            get { return FirstMaterial.Diffuse; }
            set { FirstMaterial.Diffuse = value; }
        }

        /// <summary>
        /// Opacity from 0 to 1.
        /// </summary>
        public float Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }

        /// <summary>
        /// 2D offset of the geometry from the item's origin.
        /// </summary>
        public Vector2 Offset
        {
            get { return offset; }
            set { offset = value; }
        }
        #endregion
    }
}
