/*
 * Checks the tag library's ID3 text helpers and its WMA content description reader against byte
 * arrays built in the tests. The ID3 tests cover how strings become frame bytes for each text
 * encoding and how they are read back, including terminators, byte order marks and
 * description/value pairs; problems are either thrown or recorded on the frame passed in. The WMA
 * test assembles a minimal ASF header holding an unrelated object and a content description
 * object, and expects the reader to find the latter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FSLib.Media.TagInfo;
using FSLib.Media.TagInfo.WMA;
using Xunit;

public class TagInfoTests
{
    [Fact]
    public void FrameStringBytesFollowTheEncoding()
    {
        var frame = new ID3Frame();
        // ISO-8859-1 gives one byte per character and a single zero terminator.
        Assert.Equal(new byte[] { 0x41, 0x62, 0 }, ID3Helper.GetID3FrameStringBytes(frame, "Ab", TextEncodingTypes.ISO88591));
        // Unicode gives the FF FE byte order mark, UTF-16 little-endian characters and a two-byte
        // terminator.
        Assert.Equal(new byte[] { 0xFF, 0xFE, 0x41, 0, 0x62, 0, 0, 0 }, ID3Helper.GetID3FrameStringBytes(frame, "Ab", TextEncodingTypes.Unicode));
        // An empty Unicode string gives only the terminator, without a byte order mark.
        Assert.Equal(new byte[] { 0, 0 }, ID3Helper.GetID3FrameStringBytes(frame, "", TextEncodingTypes.Unicode));
        // The cast value 3 is rejected, and the exception carries the frame it was built for.
        var e = Assert.Throws<ID3v2InvalidTextEncodingException>(() => ID3Helper.GetID3FrameStringBytes(frame, "Ab", (TextEncodingTypes)3));
        Assert.Same(frame, e.Frame);
    }

    [Fact]
    public void ByteConversionAndPadding()
    {
        // An empty string gives null instead of a byte.
        Assert.Null(ID3Helper.ConvertStringToByte(""));
        Assert.Equal((byte)200, ID3Helper.ConvertStringToByte("200"));
        // A shorter array is extended with zeros up to the length asked for.
        Assert.Equal(new byte[] { 1, 2, 0, 0 }, ID3Helper.PaddingArray(new byte[] { 1, 2 }, 4));
        var longer = new byte[] { 1, 2, 3 };
        // An array already longer than the length asked for comes back as the same instance, not
        // cut down.
        Assert.Same(longer, ID3Helper.PaddingArray(longer, 2));
    }

    [Fact]
    public void UnicodeTextWithoutByteOrderMarkIsKeptAndRecorded()
    {
        var frame = new ID3Frame();
        // Two bytes without a byte order mark are read as little-endian "A"; the missing mark is
        // added to the frame's Exceptions instead of being thrown.
        Assert.Equal("A", ID3Helper.GetString(frame, new byte[] { 0x41, 0 }, 0, TextEncodingTypes.Unicode));
        Assert.IsType<ID3v2InvalidUnicodeByteOrderException>(Assert.Single(frame.Exceptions));
        // The FE FF mark (big-endian) is not read but thrown.
        Assert.Throws<ID3v2UnsupportedUnicodeByteOrderException>(() => ID3Helper.GetString(frame, new byte[] { 0xFE, 0xFF, 0, 0x41 }, 0, TextEncodingTypes.Unicode));
    }

    [Fact]
    public void DescriptionPairsSplitAtTheTerminator()
    {
        var frame = new ID3Frame();
        // "Desc" with its zero terminator, then "Value" without one; the pair splits at the
        // terminator.
        var latin = Combine(ID3Helper.GetID3FrameStringBytes(frame, "Desc", TextEncodingTypes.ISO88591), Encoding.ASCII.GetBytes("Value"));
        Assert.Equal(new KeyValuePair<string, string>("Desc", "Value"), ID3Helper.GetDescriptionPair(frame, latin, TextEncodingTypes.ISO88591));
        // An empty Unicode description is just its two-byte terminator, followed by "Ab" with mark
        // and terminator; the value comes back without them.
        var unicode = Combine(ID3Helper.GetID3FrameStringBytes(frame, "", TextEncodingTypes.Unicode), ID3Helper.GetID3FrameStringBytes(frame, "Ab", TextEncodingTypes.Unicode));
        Assert.Equal(new KeyValuePair<string, string>("", "Ab"), ID3Helper.GetDescriptionPair(frame, unicode, TextEncodingTypes.Unicode));
    }

    static byte[] AsfObject(byte[] guid, byte[] data)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write(guid);
        w.Write((long)(24 + data.Length));
        w.Write(data);
        return ms.ToArray();
    }

    static byte[] AsfHeader(params byte[][] objects)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        foreach (var o in objects) w.Write(o);
        var body = ms.ToArray();
        return AsfObject(Guid.NewGuid().ToByteArray(), Combine(BitConverter.GetBytes((uint)objects.Length), new byte[] { 1, 2 }, body));
    }

    static byte[] Combine(params byte[][] parts)
    {
        var ms = new MemoryStream();
        foreach (var p in parts) ms.Write(p, 0, p.Length);
        return ms.ToArray();
    }

    [Fact]
    public void WmaContentDescriptionIsRead()
    {
        var frame = new StandardTagFrame();
        var texts = new[] { "Title", "Artist", "(c) 2026", "Comment", "Rating" };
        var data = new MemoryStream();
        var w = new BinaryWriter(data);
        // Five 16-bit lengths counted in bytes of UTF-16 text ("Title" is 10), then the five texts
        // back to back with no terminators.
        foreach (var t in texts) w.Write((ushort)Encoding.Unicode.GetByteCount(t));
        foreach (var t in texts) w.Write(Encoding.Unicode.GetBytes(t));
        // An unrelated object of 64 bytes (24 of header, 40 of data) comes first, so the reader
        // has to step past it.
        var other = AsfObject(Guid.NewGuid().ToByteArray(), new byte[40]);
        // The content description object takes its GUID from the frame's FrameHeader.
        var file = AsfHeader(other, AsfObject(frame.FrameHeader, data.ToArray()));

        Assert.True(frame.ReadFrame(new MemoryStream(file)));
        Assert.Equal("Title", frame.Title);
        Assert.Equal("Artist", frame.Artist);
        Assert.Equal("(c) 2026", frame.CopyRight);
        Assert.Equal("Comment", frame.Comment);

        // A header without a content description object gives false.
        Assert.False(new StandardTagFrame().ReadFrame(new MemoryStream(AsfHeader(other))));
    }
}
