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
    }
}
