/*
 * On every status change, after the base class has updated, the cell's text is replaced with the
 * track's current status text.
 */
namespace DetailSubItems
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// The track's status text.
    /// </summary>
    internal class DetailSubItem : StatusSubItemBase
    {
        public DetailSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            Text = GetTrackItem().GetStatusText();
        }
    }
}
