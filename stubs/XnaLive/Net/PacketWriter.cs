// Stand-in for the XNA PacketWriter: writes values into an in-memory packet.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Packet being written, one value after another, in binary form. No session sends it.
    /// </summary>
    public class PacketWriter : BinaryWriter
    {
        #region Constructors

        /// <summary>
        /// Creates an empty packet.
        /// </summary>
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The bytes written so far, for a <see cref="PacketReader"/> to read back.
        /// </summary>
        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }

        #endregion
    }
}
