/*
 * Whenever the item's status changes and result text is shown, displays the track's nonlinearity
 * coefficient divided by 1000, formatted with a table string.
 */
using SubItems;
using TrackListing;
using Text2;

namespace ItemViews
{
    internal class NonlinearityPhaseItem : StatusSubItemBase
    {
        public NonlinearityPhaseItem(TrackListItem e) : base(e)
        {
        }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            if (!this.ShowsResultText())
            {
                return;
            }
            // For example, a stored 2500 becomes 2.5 before formatting.
            this.Text = (this.GetTrackItem().GetTestResult().CoefficientNonlinearityAPhase/1000.0).ToString(StringTable.NhLMyhZo4(11956));
        }
    }
}
