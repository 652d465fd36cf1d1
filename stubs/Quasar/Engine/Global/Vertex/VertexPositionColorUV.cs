// Stand-in for the engine's vertex with position, colour and texture coordinates.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Global.Vertex
{
    /// <summary>
    /// Vertex with a position, a colour and texture coordinates.
    /// </summary>
    public struct VertexPositionColorUV : IVertexType
    {
        #region Fields
        /// <summary>Position.</summary>
        public Vector3 Position;
        /// <summary>Colour.</summary>
        public Color Color;
        /// <summary>Texture coordinates.</summary>
        public Vector2 UV;

        /// <summary>
        /// Layout of the vertex: position, colour, texture coordinates.
        /// </summary>
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            new VertexElement(12, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(16, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0));
        #endregion

        #region Properties
        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }
        #endregion
    }
}
