/*
 * On a status change, after the base update, the cell shows the name of the test result's verdict,
 * but only while ShowsResultText allows it; otherwise this class leaves Text untouched.
 */
namespace FormatSubItems
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// The verdict type of the test result.
    /// </summary>
    internal class FormatSubItem : StatusSubItemBase
    {
        public FormatSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            if (ShowsResultText())
            {
                Text = GetTrackItem().GetTestResult().Result.ToString();
            }
        }
    }
}
