/*
 * Takes exactly one argument and otherwise prints usage and exits with 2. Any path that exists is
 * read by StandardTagFrame, whatever its extension, and its four strings are printed with trailing
 * NUL characters cut. If ReadFrame reports nothing found, the program exits with 1. Any other
 * argument is treated as text: ID3Helper encodes it first as ISO-8859-1 and then as Unicode, and
 * both results are printed as hex.
 */
using System;
using System.IO;
using FSLib.Media.TagInfo;
using FSLib.Media.TagInfo.WMA;

namespace Example
{
    /// <summary>
    /// Given a .wma file, prints its content description; given any other text, prints the ID3v2
    /// frame bytes of that text in both encodings.
    /// </summary>
    internal static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Example.exe <file.wma | text>");
                return 2;
            }
            if (File.Exists(args[0]))
            {
                var frame = new StandardTagFrame();
                using (var stream = File.OpenRead(args[0]))
                {
                    if (!frame.ReadFrame(stream))
                    {
                        Console.Error.WriteLine("no content description in " + args[0]);
                        return 1;
                    }
                }
                Console.WriteLine("Title:     " + frame.Title.TrimEnd('\0'));
                Console.WriteLine("Artist:    " + frame.Artist.TrimEnd('\0'));
                Console.WriteLine("Copyright: " + frame.CopyRight.TrimEnd('\0'));
                Console.WriteLine("Comment:   " + frame.Comment.TrimEnd('\0'));
                return 0;
            }
            foreach (TextEncodingTypes encoding in new[] { TextEncodingTypes.ISO88591, TextEncodingTypes.Unicode })
            {
                byte[] bytes = ID3Helper.GetID3FrameStringBytes(new ID3Frame(), args[0], encoding);
                // Dashes become spaces, so the bytes 0x41 and 0x42 print as "41 42" rather than
                // "41-42".
                Console.WriteLine(encoding + ": " + BitConverter.ToString(bytes).Replace("-", " "));
            }
            return 0;
        }
    }
}
