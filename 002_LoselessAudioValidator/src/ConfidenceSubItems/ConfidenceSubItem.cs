/*
 * Shows the track's test-result possibility as a percentage in its cell. It refreshes whenever the
 * row's status changes, but only while ShowsResultText() holds.
 */
namespace ConfidenceSubItems
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// The possibility of the test result, in percent.
    /// </summary>
    internal class ConfidenceSubItem : StatusSubItemBase
    {
        public ConfidenceSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            if (ShowsResultText())
            {
                // A possibility of 92 shows as "92%".
                Text = GetTrackItem().GetTestResult().Possibility + "%";
            }
        }
    }
}
