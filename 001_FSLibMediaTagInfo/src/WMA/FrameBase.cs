using System;
using System.IO;
using System.Text;

namespace FSLib.Media.TagInfo.WMA
{
    /// <summary>
    /// An object inside the header object of an ASF (Windows Media) file, found by its GUID.
    /// </summary>
    public abstract class FrameBase
    {
        /// <summary>
        /// The object's GUID bytes as they are stored in the file.
        /// </summary>
        public byte[] FrameHeader { get; protected set; }

        public string FrameHeaderString { get; protected set; }

        /// <summary>
        /// Reads the object's data; the reader stands just after the object's GUID and size.
        /// </summary>
        protected abstract void Read(BinaryReader br);

        /// <summary>
        /// Walks the objects of the header object at the start of the stream and reads the first
        /// one whose GUID matches FrameHeaderString. Returns false when the header holds none.
        /// </summary>
        public bool ReadFrame(Stream stream)
        {
            var br = new BinaryReader(stream);
            // Header object: GUID (16), size (8), object count (4), two reserved bytes.
            br.ReadBytes(24);
            uint count = br.ReadUInt32();
            br.ReadBytes(2);
            for (uint i = 0; i < count; i++)
            {
                string guid = Encoding.ASCII.GetString(br.ReadBytes(16));
                long size = br.ReadInt64();
                if (guid == FrameHeaderString)
                {
                    Read(br);
                    return true;
                }
                // The size counts the object's own GUID and size fields.
                stream.Seek(size - 24, SeekOrigin.Current);
            }
            return false;
        }
    }
}
