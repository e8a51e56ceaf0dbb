namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// The text encoding byte of an ID3v2 frame.
    /// </summary>
    public enum TextEncodingTypes : byte
    {
        ISO88591 = 0,
        Unicode = 1
    }
}
