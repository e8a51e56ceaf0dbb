/*
 * Shows the track's validation message in its cell, refreshed on every status change.
 */
namespace ErrorSubItems
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// The message of a failed validation.
    /// </summary>
    internal class ErrorSubItem : StatusSubItemBase
    {
        public ErrorSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            // Set after the base call, with no status check, unlike the result columns.
            Text = GetTrackItem().GetValidationMessage();
        }
    }
}
