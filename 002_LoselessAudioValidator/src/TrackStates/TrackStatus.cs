namespace TrackStates
{
    /// <summary>
    /// Where a track stands in validation; Pending, the default, is a row not yet queued.
    /// </summary>
    internal enum TrackStatus
    {
        Pending,
        Queued,
        Processing,
        Error,
        NotCdda,
        Cdda,
        LowConfidence
    }
}
