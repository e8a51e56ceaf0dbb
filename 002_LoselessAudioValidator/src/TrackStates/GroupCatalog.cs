using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TrackStates
{
    /// <summary>
    /// One list view group per track status; rows move between them as their status changes.
    /// </summary>
    internal static class GroupCatalog
    {
        public static readonly Dictionary<TrackStatus, ListViewGroup> StatusGroups = new Dictionary<TrackStatus, ListViewGroup>();

        static GroupCatalog()
        {
            foreach (TrackStatus status in Enum.GetValues(typeof(TrackStatus)))
            {
                StatusGroups[status] = new ListViewGroup(status.ToString(), status.ToString());
            }
        }
    }
}
