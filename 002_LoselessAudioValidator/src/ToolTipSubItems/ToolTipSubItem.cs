namespace ToolTipSubItems
{
    using SubItems;
    using TrackListing;

    /// <summary>
    /// Keeps the row's tooltip in step with its status.
    /// </summary>
    internal class ToolTipSubItem : StatusSubItemBase
    {
        public ToolTipSubItem(TrackListItem i) : base(i) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            GetTrackItem().ToolTipText = GetTrackItem().BuildToolTip();
        }
    }
}
