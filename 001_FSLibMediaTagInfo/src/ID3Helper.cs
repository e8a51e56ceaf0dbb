/*
 * Static helpers convert between raw ID3 tag bytes and .NET values: big-endian integers,
 * null-terminated ISO-8859-1 or UTF-16 strings, language codes and nullable numbers. Readers find
 * a terminator with GetNullTerminationPosition or FindUnicodeStringTermination, then decode the
 * range through GetString. GetString sends Unicode data to GetUnicodeString, which handles the
 * BOM. GetID3FrameStringBytes writes the matching layout. ISO88591 text in GetString and
 * GetID3FrameStringBytes goes through the shared, settable TextEncoding, which the static
 * constructor sets to Encoding.Default, so changing it affects every later read and write. Invalid
 * input surfaces as ID3v2 exceptions that carry the frame.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ConstrainedExecution;
using System.Text.RegularExpressions;
using System.IO;

namespace FSLib.Media.TagInfo
{
    public static class ID3Helper
    {
        static ID3Helper()
        {
            // Encoding.Default depends on the runtime and platform, so ISO88591 bytes can decode
            // differently between machines until a caller assigns TextEncoding.
            TextEncoding = Encoding.Default;
        }

        /// <summary>
        /// Each get builds a new array of three '\0' characters; callers compare against its string
        /// form to detect an empty three-character field.
        /// </summary>
        public static char[] CharSpliter
        {
            get
            {
                return new char[3];
            }
        }
        public static byte ByteSpliter
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// FF FE marks little-endian UTF-16, the byte order Encoding.Unicode produces, so
        /// GetUnicodeString skips exactly this prefix.
        /// </summary>
        internal static byte[] GetUnicodeBom()
        {
            byte[] buffer = new byte[2];
            buffer[0] = 255;
            buffer[1] = 254;
            return buffer;
        }
        /// <summary>
        /// Null counts as valid; otherwise only four-digit years pass, e.g. 1999 is accepted while
        /// 999 or 10000 is rejected.
        /// </summary>
        internal static bool checkID3v1Year(short? value)
        {
            return value == null || (value.Value >= 1000 && value.Value <= 9999);
        }
        /// <summary>
        /// Widens the byte to short, so results stay in 0..255, e.g. 200 gives 200; a null byte
        /// stays null.
        /// </summary>
        internal static short? ConvertValueToID3v1Year(byte? value)
        {
            if (value != null)
            {
                return (short)value;
            }
            return null;
        }
        /// <summary>
        /// A non-empty comment must have at least three characters or Substring throws; null or
        /// empty yields three '\0' characters.
        /// </summary>
        internal static string ConvertValueToID3v1Track(string comment)
        {
            if (!string.IsNullOrEmpty(comment))
            {
                return comment.Substring(0, 3);
            }
            return new string(CharSpliter);
        }
        internal static string ConvertCharsToID3v2LanguageString(ID3Frame frame, char[] chars)
        {
            string str = new string(chars);

            // Three '\0' characters mean no language was stored, which is reported as an empty
            // string rather than an error.
            if (str == new string(CharSpliter))
            {
                return string.Empty;
            }

            // The anchored pattern requires exactly three ASCII letters, e.g. "eng" passes while
            // "en1" or "engl" throws with the frame attached.
            if (!Regex.IsMatch(str, @"^[a-zA-Z]{3}$"))
            {
                throw new ID3v2InvalidLanguageCodeFrameException(frame, new string(chars));
            }

            return str;
        }//ConvertCharsToID3v2LanguageString
        /// <summary>
        /// Null becomes the literal text "null", so the result is never empty; the byte, long and
        /// short overloads below follow the same rule.
        /// </summary>
        internal static string ConvertValueToString(int? value)
        {
            if (value != null)
            {
                return value.ToString();
            }
            return @"null";
        }
        internal static string ConvertValueToString(byte? value)
        {
            if (value != null)
            {
                return value.ToString();
            }
            return @"null";
        }
        internal static string ConvertValueToString(long? value)
        {
            if (value != null)
            {
                return value.ToString();
            }
            return @"null";
        }
        internal static string ConvertValueToString(short? value)
        {
            if (value != null)
            {
                return value.ToString();
            }
            return @"null";
        }
        /// <summary>
        /// Buffer.BlockCopy throws when start plus length runs past src, so callers must pass a
        /// range inside the array.
        /// </summary>
        internal static byte[] CopyArray(byte[] src, int start, int length)
        {
            byte[] buffer = new byte[length];
            Buffer.BlockCopy(src, start, buffer, 0, length);
            return buffer;
        }
        internal static byte[] CopyArray(byte[] src, int start)
        {
            // Copies from start to the end of src; a start equal to src.Length gives an empty
            // array.
            return CopyArray(src, start, src.Length - start);
        }
        internal static short? ConverValueToID3v2Duration(string str)
        {
            // Whitespace is trimmed first, so "  " yields null; any other text must parse as a
            // short, so "abc" or "40000" throws from short.Parse.
            str = str.Trim();
            if (str != string.Empty)
            {
                return short.Parse(str);
            }
            return null;
        } 
        /// <summary>
        /// 将大尾数存储的字节数组转换为16位整数对象
        /// </summary>
        /// <param name="data">原始字节数</param>
        /// <returns>转换后的16位整数对象</returns>
        internal static short ConvertToShortInBigEndian(byte[] data)
        {
            // Reverses the caller's array in place, so a second call on the same array sees the
            // opposite order; on a little-endian host {0x01,0x02} gives 258, and a longer array is
            // read from its last two bytes.
            Array.Reverse(data);
            return BitConverter.ToInt16(data, 0);
        }

        /// <summary>
        /// 将16位整数对象转换为字节数组(以BigEndian方式排序)
        /// </summary>
        /// <param name="value">16位整数对象</param>
        /// <returns>字节数组对象</returns>
        internal static byte[] ConvertToShortInBigEndian(short value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            // On a little-endian host the reverse yields big-endian order, e.g. 258 becomes
            // {0x01,0x02}.
            Array.Reverse(bytes);
            return bytes;
        }
        /// <summary>
        /// 将字符串转换为字节对象
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>字节对象</returns>
        public static byte? ConvertStringToByte(string value)
        {
            // Only the exact empty string maps to null; values above 255 or non-numeric text make
            // byte.Parse throw.
            if (value != string.Empty)
            {
                return byte.Parse(value);
            }
            return null;
        } 
        /// <summary>
        /// 将大尾数排序的字节数组转换为整數
        /// </summary>
        /// <param name="data">字节数组</param>
        /// <returns>转换后的整数对象</returns>
        internal static int ConvertToInt32InBigEndian(byte[] data)
        {
            // Also reverses the caller's array in place; the input is read as big-endian, e.g.
            // {0,0,1,0} gives 256.
            Array.Reverse(data);
            return System.BitConverter.ToInt32(data, 0);
        }

        /// <summary>
        /// 将整数对象转换为字节数组对象(以BigEndian方式排序的字节数组)
        /// </summary>
        /// <param name="value">整数对象</param>
        /// <returns>字节数组对象</returns>
        internal static byte[] ConvertToInt32InBigEndian(int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            // On a little-endian host the reverse yields big-endian order, e.g. 1 becomes
            // {0,0,0,1}, the layout the byte[] overload reads back.
            Array.Reverse(bytes); 
            return bytes;
        }

        /// <summary>
        /// 格式化指定长度的字节数组，如果length小于数组的长度则数组不变
        /// </summary>
        /// <param name="srcArray">源字节数组</param>
        /// <param name="length">长度</param>
        /// <returns>格式化好的的字节数组</returns>
        public static byte[] PaddingArray(byte[] srcArray, int length)
        {
            // A shorter array is copied into a zero-filled buffer, e.g. {1,2} with length 4 gives
            // {1,2,0,0}; an array that is already long enough comes back as the same instance and
            // is never truncated.
            if (srcArray.Length < length)
            {
                byte[] buffer = new byte[length];
                srcArray.CopyTo(buffer, 0);
                return buffer;
            }
            return srcArray;
        }
        /// <summary>
        /// Returns the offset of the terminator, or -1 when there is none; any encoding other than
        /// the two handled yields 0.
        /// </summary>
        internal static int GetNullTerminationPosition(byte[] data, int start, TextEncodingTypes encoding)
        {
            switch (encoding)
            {
                case TextEncodingTypes.ISO88591:
                    // This Array.IndexOf overload searches from start to the end of data for the
                    // first zero byte.
                    return Array.IndexOf<byte>(data, 0, start);

                case TextEncodingTypes.Unicode:
                    return FindUnicodeStringTermination(data, start);
            }
            return 0;
        }
        internal static int FindUnicodeStringTermination(byte[] data, int start)
        {
            int index = start;
            // Stepping two bytes keeps the search on character boundaries counted from start, so a
            // zero pair that straddles two characters is ignored; e.g. {0x41,0x00,0x00,0x00}
            // returns 2, not 1.
            while (index + 1 < data.Length)
            {
                if ((data[index] == 0) && (data[index + 1] == 0))
                {
                    return index;
                }
                index += 2;
            }
            // -1 also covers a trailing odd byte that has no partner.
            return -1;
        }
        internal static string ConvertBytesToID3v2LanguageString(ID3Frame frame, char[] chars)
        {
            // Only the first character is checked, so a code that starts with '\0' counts as
            // absent whatever follows it.
            if (chars[0] == 0)
            {
                return string.Empty;
            }

            if (!Regex.IsMatch(new string(chars), @"^[a-zA-Z]{3}$"))
            {
                throw new ID3v2InvalidLanguageCodeFrameException(frame, new string(chars));
            }
            return new string(chars);
        }

        

        /// <summary>
        /// ISO88591 gives 1, and every other value, Unicode included, gives 2.
        /// </summary>
        internal static int GetBomSize(TextEncodingTypes encoding)
        {
            switch (encoding)
            {
                case TextEncodingTypes.ISO88591:
                    return 1;

                case TextEncodingTypes.Unicode:
                    return 2;
            }
            return 2;
        }
        internal static string GetString(ID3Frame frame, byte[] data, int start, TextEncodingTypes encoding)
        {
            return GetString(frame, data, start, data.Length - start, encoding);
        }
        internal static string GetString(ID3Frame frame, byte[] data, int start, int bytesCount, TextEncodingTypes encoding)
        {
            // Zero or negative counts return an empty string before the encoding is examined, so
            // an unknown encoding throws only when there are bytes to decode.
            if (bytesCount <= 0)
            {
                return string.Empty;
            }
            switch (encoding)
            {
                case TextEncodingTypes.ISO88591:
                    // Uses the shared TextEncoding rather than a fixed Latin-1 decoder.
                    return TextEncoding.GetString(data, start, bytesCount);

                case TextEncodingTypes.Unicode:
                    return GetUnicodeString(frame, data, start, bytesCount);
            }

            throw new ID3v2InvalidTextEncodingException(frame, encoding);
        }
        internal static string GetUnicodeString(ID3Frame frame, byte[] data, int start, int bytesCount)
        {
            // Reads two bytes at start, so the range needs at least two bytes.
            byte firstByte = data[start];
            byte secondByte = data[start + 1];
            if (firstByte == 0xff && secondByte == 0xfe)
            {
                // Skips the two BOM bytes, e.g. {FF,FE,41,00} decodes to "A".
                return Encoding.Unicode.GetString(data, start + 2, bytesCount - 2);
            }
            if (firstByte == 0xfe && secondByte == 0xff)
            {
                // FE FF marks big-endian UTF-16, which this helper rejects.
                throw new ID3v2UnsupportedUnicodeByteOrderException(frame);
            }

            // Without a BOM the problem is recorded on the frame, and the whole range, first two
            // bytes included, is still decoded as little-endian.
            frame.Exceptions.Add(new ID3v2InvalidUnicodeByteOrderException(frame));
            return Encoding.Unicode.GetString(data, start, bytesCount);
        }

        public static byte[] GetID3FrameStringBytes(ID3Frame frame, string str, TextEncodingTypes encode)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            // The output mirrors what GetString and GetDescriptionPair read: ISO88591 text plus
            // one zero byte, or FF FE, UTF-16LE bytes and two zero bytes, e.g. "A" in Unicode
            // becomes FF FE 41 00 00 00.
            switch (encode)
            {
                case TextEncodingTypes.ISO88591:
                    byte[] src = TextEncoding.GetBytes(str);
                    bw.Write(src);
                    bw.Write((byte)0);
                    break;

                case TextEncodingTypes.Unicode:
                    byte[] buffer2 = Encoding.Unicode.GetBytes(str);
                    // An empty string gets no BOM, so it is written as just the two-byte
                    // terminator.
                    if (buffer2.Length > 0)
                    {
                        bw.Write(GetUnicodeBom());
                        bw.Write(buffer2);
                    }
                    bw.Write((byte)0);
                    bw.Write((byte)0);
                    break;

                default:
                    throw new ID3v2InvalidTextEncodingException(frame, encode);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Splits frame data into a description and a value separated by the encoding's terminator;
        /// e.g. ISO88591 bytes {'a','b',0,'x'} give ("ab","x").
        /// </summary>
        internal static KeyValuePair<string, string> GetDescriptionPair(ID3Frame frame, byte[] data, TextEncodingTypes encoding)
        {
            KeyValuePair<string, string> pair = new KeyValuePair<string, string>();
            try
            {
                switch (encoding)
                {
                    case TextEncodingTypes.ISO88591:
                        // A non-empty description ends at the first zero byte; the value follows it.
                        if (data[0] == 0)
                        {
                            pair = new KeyValuePair<string, string>(string.Empty, GetString(frame, data, 1, encoding));
                        }
                        else
                        {
                            // end indexes the zero byte, which also equals the description's byte
                            // count.
                            int end = GetNullTerminationPosition(data, 0, encoding);
                            if (end <= -1)
                            {
                                throw new ID3v2InvalidFrameDataException(frame);
                            }
                            pair = new KeyValuePair<string, string>(GetString(frame, data, 0, end, encoding), GetString(frame, data, end + 1, encoding));
                        }
                        break;

                    case TextEncodingTypes.Unicode:
                        // A leading zero pair means an empty description; otherwise the
                        // description runs to the first aligned zero pair.
                        if ((data[0] != 0) || (data[1] != 0))
                        {
                            int position = FindUnicodeStringTermination(data, 0);
                            if (position <= -1)
                            {
                                throw new ID3v2InvalidFrameDataException(frame);
                            }
                            string description = GetString(frame, data, 0, position, encoding);
                            // The value begins after the two-byte terminator.
                            string value = GetString(frame, data, position + 2, encoding);
                            pair = new KeyValuePair<string, string>(description, value);
                            break;
                        }
                        pair = new KeyValuePair<string, string>(string.Empty, GetString(frame, data, 2, encoding));
                        // ByteSpliter is zero, and data[0] is zero here, so terminator is always 0
                        // and the description is empty.
                        int terminator = Array.IndexOf<byte>(data, ByteSpliter);
                        if (terminator <= -1)
                        {
                            throw new ID3v2InvalidFrameDataException(frame);
                        }
                        string descriptionText = GetString(frame, data, 0, terminator, encoding);
                        // Starts after the two-byte terminator; trailing nulls are trimmed.
                        string valueText = GetString(frame, data, terminator + 2, encoding).TrimEnd(new char[] { '\0' });
                        pair = new KeyValuePair<string, string>(descriptionText, valueText);
                        break;
                    default:
                        // Other encodings leave the default pair, whose key and value are null.
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // Data too short for the indexes used, such as data[1] on a one-byte array, is
                // reported as invalid frame data.
                throw new ID3v2InvalidFrameDataException(frame);
            }
            return pair;
        }

        /// <summary>
        /// Setting this changes how every later ISO88591 string is encoded and decoded through this
        /// class.
        /// </summary>
        public static Encoding TextEncoding
        {
            get
            {
                return TextEncode;
            }
            set
            {
                TextEncode = value;
            }
        }
        internal static Encoding GetUnicodeEncoding()
        {
            return Encoding.Unicode;
        }
        /// <summary>
        /// Returns the settable TextEncoding, not a fixed ISO-8859-1 encoding;
        /// GetDefaultTextEncoding returns the same object.
        /// </summary>
        internal static Encoding GetISO88591Encoding()
        {
            return TextEncoding;
        }
        internal static Encoding GetDefaultTextEncoding()
        {
            return TextEncoding;
        }
        private static Encoding TextEncode;

    }
}
