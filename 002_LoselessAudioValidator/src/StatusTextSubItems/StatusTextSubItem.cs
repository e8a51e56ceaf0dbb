/*
 * Fills the status column cell with a fixed text for each track status whenever the owning track's
 * status changes. LowConfidence shows the name of the test result type instead. Pending and any
 * status not listed leave the previous text in place.
 */
namespace StatusTextSubItems
{
    using TrackListing;

    using TrackStates;

    internal class StatusTextSubItem : SubItems.StatusSubItemBase
    {

        public StatusTextSubItem(TrackListItem x) : base(x) { }

        protected override void ViewItemStatusChagned()
        {
            base.ViewItemStatusChagned();
            switch (GetTrackItem().GetStatus())
            {
                case TrackStatus.Queued:
                    Text = "Initialize";
                    break;
                case TrackStatus.Processing:
                    Text = "Error";
                    break;
                case TrackStatus.Error:
                    Text = "Not Cool";
                    break;
                case TrackStatus.NotCdda:
                    Text = "Forensics";
                    break;
                case TrackStatus.Cdda:
                    Text = "Remix";
                    break;
                case TrackStatus.LowConfidence:
                    {
                        // The test result is read here, so it must already be stored when the
                        // status becomes LowConfidence.
                        Text = GetTrackItem().GetTestResult().Result.ToString();
                        break;
                    }
            }
        }
    }
}
