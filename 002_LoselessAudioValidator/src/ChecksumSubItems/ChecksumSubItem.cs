namespace ChecksumSubItems
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// The low and high cut frequencies of the test result, in Hz.
    /// </summary>
    internal class ChecksumSubItem : StatusSubItemBase
    {
        public ChecksumSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            if (ShowsResultText())
            {
                Text = GetTrackItem().GetTestResult().LowCutFrequency.ToString("0") + " - " + GetTrackItem().GetTestResult().HiCutFrequency.ToString("0");
            }
        }
    }
}
