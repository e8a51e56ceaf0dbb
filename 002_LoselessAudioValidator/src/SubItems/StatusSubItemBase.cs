/*
 * Base for list view cells tied to one track item. The constructor stores the item and subscribes
 * to its StatusChanged event, which calls the overridable ViewItemStatusChagned so derived cells
 * can redraw. ShowsResultText is true only for Cdda, NotCdda and LowConfidence, the statuses
 * ApplyValidation sets after storing a test result.
 */
using System;

namespace SubItems
{
    using TrackListing;

    using TrackStates;

    internal class StatusSubItemBase : System.Windows.Forms.ListViewItem.ListViewSubItem
    {
        #region ViewItemHandledSubItem

        TrackListItem _trackItem;

        public TrackListItem GetTrackItem()
        {
            return _trackItem;
        }

        public void SetTrackItem(TrackListItem value)
        {
            _trackItem = value;
        }
        #endregion
        /// <summary>
        /// The item must not be null. The handler captures this cell, so the item's event keeps the
        /// cell reachable as long as the item lives.
        /// </summary>
        public StatusSubItemBase(TrackListItem i)
        {
            SetTrackItem(i);
            i.StatusChanged += (object o, EventArgs e) =>
            {
                ViewItemStatusChagned();
            };
        }

        protected virtual void ViewItemStatusChagned()
        {
        }

        protected bool ShowsResultText()
        {
            return GetTrackItem().GetStatus() == TrackStatus.Cdda || GetTrackItem().GetStatus() == TrackStatus.NotCdda || GetTrackItem().GetStatus() == TrackStatus.LowConfidence;
        }
    }
}
