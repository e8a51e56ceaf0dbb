namespace OffsetSubItems
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// Where a cue track starts in its audio file; empty for a plain file.
    /// </summary>
    internal class OffsetSubItem : StatusSubItemBase
    {
        public OffsetSubItem(TrackListItem i) : base(i)
        {
            // The start is known from the first, so it shows while the row is still Pending.
            ViewItemStatusChagned();
        }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            Text = GetTrackItem().GetTrackCommand() == null ? "" : GetTrackItem().GetTrackCommand().StartTime.ToString(@"hh\:mm\:ss\.fff");
        }
    }
}
