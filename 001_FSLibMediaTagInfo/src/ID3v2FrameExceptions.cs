/*
 * Each exception here pairs the ID3Frame being read with a fixed English message. The base class
 * stores the frame, and the five subclasses only build the message, one for each kind of bad frame
 * data: a language code, an encoding byte, a big-endian byte order mark, a missing byte order
 * mark, and invalid or truncated data.
 */
using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// An error in the data of one ID3v2 frame; Frame is the frame being read.
    /// </summary>
    public class ID3v2FrameException : Exception
    {
        public ID3v2FrameException(ID3Frame frame, string message)
            : base(message)
        {
            Frame = frame;
        }

        public ID3Frame Frame { get; private set; }
    }

    public class ID3v2InvalidLanguageCodeFrameException : ID3v2FrameException
    {
        /// <summary>
        /// A null code concatenates as an empty string, giving "Invalid ID3v2 language code: ''."
        /// </summary>
        public ID3v2InvalidLanguageCodeFrameException(ID3Frame frame, string languageCode)
            : base(frame, "Invalid ID3v2 language code: '" + languageCode + "'.")
        {
        }
    }

    public class ID3v2InvalidTextEncodingException : ID3v2FrameException
    {
        /// <summary>
        /// The encoding is printed as its number, so an undefined byte 3 gives "Invalid ID3v2 text
        /// encoding: 3."
        /// </summary>
        public ID3v2InvalidTextEncodingException(ID3Frame frame, TextEncodingTypes encoding)
            : base(frame, "Invalid ID3v2 text encoding: " + (int)encoding + ".")
        {
        }
    }

    public class ID3v2UnsupportedUnicodeByteOrderException : ID3v2FrameException
    {
        public ID3v2UnsupportedUnicodeByteOrderException(ID3Frame frame)
            : base(frame, "Big-endian Unicode text (byte order mark FE FF) is not supported.")
        {
        }
    }

    public class ID3v2InvalidUnicodeByteOrderException : ID3v2FrameException
    {
        public ID3v2InvalidUnicodeByteOrderException(ID3Frame frame)
            : base(frame, "Unicode text without a byte order mark; read as little-endian.")
        {
        }
    }

    public class ID3v2InvalidFrameDataException : ID3v2FrameException
    {
        public ID3v2InvalidFrameDataException(ID3Frame frame)
            : base(frame, "The frame data is invalid or truncated.")
        {
        }
    }
}
