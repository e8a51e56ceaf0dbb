namespace NncikMSYLeEn7T0lOc
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// How far the track is through the validation queue.
    /// </summary>
    internal class ProgressSubItem : StatusSubItemBase
    {
        public ProgressSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            switch (GetTrackItem().GetStatus())
            {
                case b.TrackStatus.Queued:
                    Text = "Queued";
                    break;
                case b.TrackStatus.Processing:
                    Text = "Running";
                    break;
                default:
                    Text = "Done";
                    break;
            }
        }
    }
}
