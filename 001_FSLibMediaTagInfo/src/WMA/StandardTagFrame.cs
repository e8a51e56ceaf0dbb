using System;
using System.Text;
using System.IO;

namespace FSLib.Media.TagInfo.WMA
{
    public class StandardTagFrame : FrameBase
    {
        public StandardTagFrame()
        {
            FrameHeader = new byte[] { 0x33, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C };
            // FrameHeaderString holds the same 16 bytes decoded as ASCII, where bytes above 0x7F
            // become '?'.
            FrameHeaderString = Encoding.ASCII.GetString(FrameHeader);
            // Starts the four strings empty so none is null before Read runs.
            Artist = Title = CopyRight = Comment = string.Empty; 
        }

       
        public string Artist
        {
            get
            {
                return mArtist;
            }
            set
            {
                mArtist = value;
            }
        }
        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }
        public string CopyRight
        {
            get
            {
                return mCopyright;
            }
            set
            {
                mCopyright = value;
            }
        }
        public string Comment
        {
            get
            {
                return mComment;
            }
            set
            {
                mComment = value;
            }
        }

        protected override void Read(BinaryReader br)
        {
            int maxLength = 0;
            // All five lengths are read before any data, and the largest one sizes a single buffer
            // that every block reuses.
            UInt16[] size = new UInt16[5];
            for (int i = 0; i < size.Length; i++)
            {
                size[i] = br.ReadUInt16();
                if (maxLength < size[i]) maxLength = size[i];
            }
            byte[] buf = new byte[maxLength];
            br.Read(buf, 0, size[0]);
            // Lengths are byte counts, so 10 bytes give five characters; trailing null characters
            // are not removed.
            Title = Encoding.Unicode.GetString(buf, 0, size[0]);
            br.Read(buf, 0, size[1]);
            Artist = Encoding.Unicode.GetString(buf, 0, size[1]);
            br.Read(buf, 0, size[2]);
            CopyRight = Encoding.Unicode.GetString(buf, 0, size[2]);
            br.Read(buf, 0, size[3]);
            Comment = Encoding.Unicode.GetString(buf, 0, size[3]);
            // The fifth block is read into the buffer and discarded, which leaves the stream
            // positioned after all five blocks.
            br.Read(buf, 0, size[4]);
        }

        string mArtist;

        string mTitle;

        string mCopyright;

        string mComment;
    }
}
