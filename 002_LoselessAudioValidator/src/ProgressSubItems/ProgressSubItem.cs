/*
 * Maps the track's status to one of three words on each status change. Queued and Processing each
 * get their own text, and every other TrackStatus value, whatever it is, falls to the default and
 * reads Done.
 */
namespace ProgressSubItems
{
    using SubItems;
    using TrackListing;
    using TrackStates;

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
                case TrackStatus.Queued:
                    Text = "Queued";
                    break;
                case TrackStatus.Processing:
                    Text = "Running";
                    break;
                default:
                    Text = "Done";
                    break;
            }
        }
    }
}
