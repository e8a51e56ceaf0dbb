// Stand-in for the maker's FSLib cue sheet reader: reads the FILE, TRACK and INDEX 01 commands of a
// .cue file, or of the cue sheet in the CUESHEET comment of a FLAC file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace FSLib.FileFormats.Cue
{
    /// <summary>
    /// The FILE command: the audio file that the tracks after it stand in.
    /// </summary>
    public class FileCommand
    {
        /// <summary>
        /// The audio file's path, resolved against the sheet's folder.
        /// </summary>
        public string AudioFile { get; internal set; }
    }

    public class TrackCommand
    {
        public int Number { get; internal set; }

        public FileCommand File { get; internal set; }

        /// <summary>
        /// Where INDEX 01 puts the track's start (mm:ss:ff, 75 frames a second).
        /// </summary>
        public TimeSpan StartTime { get; internal set; }
    }

    public class CueFile
    {
        static readonly Regex FileLine = new Regex("^\\s*FILE\\s+(?:\"([^\"]*)\"|(\\S+))", RegexOptions.IgnoreCase);
        static readonly Regex TrackLine = new Regex("^\\s*TRACK\\s+(\\d+)", RegexOptions.IgnoreCase);
        static readonly Regex IndexLine = new Regex("^\\s*INDEX\\s+0*1\\s+(\\d+):(\\d+):(\\d+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Reads a .cue file, or for a .flac file the cue sheet in its CUESHEET comment; a FLAC
        /// file without one gives no tracks.
        /// </summary>
        public CueFile(string path)
        {
            Tracks = new List<TrackCommand>();
            string text;
            if (string.Equals(Path.GetExtension(path), ".flac", StringComparison.OrdinalIgnoreCase))
            {
                FilePath = string.Empty;
                EmbeddedPath = path;
                text = ReadFlacCueSheet(path);
            }
            else
            {
                FilePath = path;
                text = System.IO.File.ReadAllText(path);
            }
            if (text != null)
            {
                Parse(text, Path.GetDirectoryName(Path.GetFullPath(path)));
            }
        }

        /// <summary>
        /// The .cue file read; empty for a sheet embedded in a FLAC file.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// The FLAC file whose sheet was read; null for a .cue file.
        /// </summary>
        public string EmbeddedPath { get; private set; }

        public List<TrackCommand> Tracks { get; private set; }

        void Parse(string text, string folder)
        {
            FileCommand file = null;
            TrackCommand track = null;
            foreach (var line in text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
            {
                Match m;
                if ((m = FileLine.Match(line)).Success)
                {
                    string name = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                    file = new FileCommand { AudioFile = Path.Combine(folder, name) };
                }
                else if ((m = TrackLine.Match(line)).Success)
                {
                    track = new TrackCommand { Number = int.Parse(m.Groups[1].Value), File = file };
                    Tracks.Add(track);
                }
                else if (track != null && (m = IndexLine.Match(line)).Success)
                {
                    long frames = (long.Parse(m.Groups[1].Value) * 60 + long.Parse(m.Groups[2].Value)) * 75 + long.Parse(m.Groups[3].Value);
                    track.StartTime = TimeSpan.FromTicks(frames * TimeSpan.TicksPerSecond / 75);
                }
            }
        }

        /// <summary>
        /// The value of the CUESHEET comment in the FLAC file's VORBIS_COMMENT block, or null.
        /// </summary>
        static string ReadFlacCueSheet(string path)
        {
            using (var br = new BinaryReader(System.IO.File.OpenRead(path)))
            {
                if (Encoding.ASCII.GetString(br.ReadBytes(4)) != "fLaC")
                {
                    throw new InvalidDataException(path + " is not a FLAC file.");
                }
                bool last = false;
                while (!last)
                {
                    // Block header: last-block flag and type in one byte, then a 24-bit big-endian length.
                    byte type = br.ReadByte();
                    var size = br.ReadBytes(3);
                    int length = (size[0] << 16) | (size[1] << 8) | size[2];
                    last = (type & 0x80) != 0;
                    if ((type & 0x7F) != 4)
                    {
                        br.BaseStream.Seek(length, SeekOrigin.Current);
                        continue;
                    }
                    // VORBIS_COMMENT: little-endian lengths, the vendor string, then "NAME=value" comments.
                    br.ReadBytes(br.ReadInt32());
                    int count = br.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string comment = Encoding.UTF8.GetString(br.ReadBytes(br.ReadInt32()));
                        if (comment.StartsWith("CUESHEET=", StringComparison.OrdinalIgnoreCase))
                        {
                            return comment.Substring("CUESHEET=".Length);
                        }
                    }
                    return null;
                }
                return null;
            }
        }
    }
}
