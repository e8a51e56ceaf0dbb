namespace ValidationDetails
{
    /// <summary>
    /// Details of a track's validation; nothing fills or reads them yet.
    /// </summary>
    internal class TrackDetails
    {
    }
}
