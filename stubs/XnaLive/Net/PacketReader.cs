// Stand-in for the XNA PacketReader: reads values back from an in-memory packet.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Packet being read, in the order its values were written by a <see cref="PacketWriter"/>.
    /// </summary>
    public class PacketReader : BinaryReader
    {
        #region Constructors

        /// <summary>
        /// Reads the given packet bytes, such as those of <see cref="PacketWriter.ToArray"/>.
        /// </summary>
        public PacketReader(byte[] data)
            : base(new MemoryStream(data, false))
        {
        }

        #endregion
    }
}
