/*
 * Shows a track's first-order smoothness to two decimals once a result is available, refreshing
 * the cell on each status change.
 */
namespace SmoothnessSubItems
{
    using TrackListing;

    internal class SmoothnessSubItem : SubItems.StatusSubItemBase
    {
        /// <summary>
        /// Writes the formatted value into Text as a side effect and returns an empty string; for
        /// statuses without a result, Text is left as it was.
        /// </summary>
        public override string ToString()
        {
            if (ShowsResultText())
            {
                Text = GetTrackItem().GetTestResult().FirstOrderSmothness.ToString("0.00");
            }
            return "";
        }

        public SmoothnessSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            ToString();
        }
    }
}
