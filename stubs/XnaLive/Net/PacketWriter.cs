// Stand-in for the XNA PacketWriter: writes values into an in-memory packet.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>Binary, in memory; no session sends it.</summary>
    public class PacketWriter : BinaryWriter
    {
        #region Constructors

        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        #endregion

        #region Methods

        /// <summary>Bytes written so far, for a <see cref="PacketReader"/> to read back.</summary>
        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }

        #endregion
    }
}
