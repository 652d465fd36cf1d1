// Stand-in for the XNA PacketReader: reads values back from an in-memory packet.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>Values are read in the order a <see cref="PacketWriter"/> wrote them.</summary>
    public class PacketReader : BinaryReader
    {
        #region Constructors

        public PacketReader(byte[] data)
            : base(new MemoryStream(data, false))
        {
        }

        #endregion
    }
}
