// Stand-in for the maker's FSLib WAV reader: reads the fmt and data chunks of a RIFF/WAVE file and
// closes it again.
using System;
using System.IO;
using System.Text;

namespace FSLib.FileFormats.Wav
{
    public class WaveFormat
    {
        public short Channels { get; internal set; }

        public int SampleRate { get; internal set; }
    }

    public class WaveFormatChunk
    {
        public WaveFormat WaveFormat { get; internal set; }

        public short BitsPerSmaple { get; internal set; }

        /// <summary>
        /// Bytes of one sample frame (all channels).
        /// </summary>
        internal short BlockAlign { get; set; }

        /// <summary>
        /// The fmt chunk's data as stored, written again into cut files.
        /// </summary>
        internal byte[] Data { get; set; }
    }

    public class WavFile
    {
        public WavFile(string path, OpenMode mode)
        {
            using (var br = new BinaryReader(File.OpenRead(path)))
            {
                var stream = br.BaseStream;
                // RIFF header: "RIFF", the file size less 8, "WAVE".
                var header = br.ReadBytes(12);
                if (header.Length < 12 || Encoding.ASCII.GetString(header, 0, 4) != "RIFF" || Encoding.ASCII.GetString(header, 8, 4) != "WAVE")
                {
                    throw new InvalidDataException(path + " is not a WAV file.");
                }
                while (DataOffset == 0 && stream.Position + 8 <= stream.Length)
                {
                    string id = ReadId(br);
                    long size = br.ReadUInt32();
                    if (id == "fmt " && size >= 16)
                    {
                        var data = br.ReadBytes((int)size);
                        WaveFormat = new WaveFormatChunk
                        {
                            WaveFormat = new WaveFormat { Channels = BitConverter.ToInt16(data, 2), SampleRate = BitConverter.ToInt32(data, 4) },
                            BlockAlign = BitConverter.ToInt16(data, 12),
                            BitsPerSmaple = BitConverter.ToInt16(data, 14),
                            Data = data
                        };
                    }
                    else if (id == "data")
                    {
                        DataOffset = stream.Position;
                        // A size larger than the file (as written by streaming tools) counts to the end.
                        DataLength = Math.Min(size, stream.Length - DataOffset);
                        break;
                    }
                    else
                    {
                        // Chunks are padded to an even size.
                        stream.Seek(size + (size & 1), SeekOrigin.Current);
                    }
                }
                if (WaveFormat == null || DataOffset == 0 || WaveFormat.BlockAlign <= 0 || WaveFormat.WaveFormat.SampleRate <= 0)
                {
                    throw new InvalidDataException(path + " is not a WAV file: no valid fmt and data chunks.");
                }
            }
        }

        static string ReadId(BinaryReader br)
        {
            return Encoding.ASCII.GetString(br.ReadBytes(4));
        }

        public WaveFormatChunk WaveFormat { get; private set; }

        internal long DataOffset { get; private set; }

        internal long DataLength { get; private set; }

        /// <summary>
        /// Number of sample frames in the data chunk.
        /// </summary>
        public long SampleCount
        {
            get { return DataLength / WaveFormat.BlockAlign; }
        }

        public TimeSpan Time
        {
            get { return TimeSpan.FromTicks(SampleCount * TimeSpan.TicksPerSecond / WaveFormat.WaveFormat.SampleRate); }
        }
    }
}
