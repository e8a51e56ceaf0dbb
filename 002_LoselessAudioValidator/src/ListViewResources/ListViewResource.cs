using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ListViewResources
{
    /// <summary>
    /// Gives a list row the icon and colour of its state. The icons themselves are missing art, so
    /// a list shows them only where its image list holds an image under the key.
    /// </summary>
    internal static class ListViewResource
    {
        static readonly Dictionary<ImageType, Color> ForeColors = new Dictionary<ImageType, Color>
        {
            { ImageType.ImagePicture, Color.RoyalBlue },
            { ImageType.WarningGreen, Color.Firebrick },
            { ImageType.ImageForbitError, Color.DarkRed },
            { ImageType.ImageQuestionGreen, Color.DarkGreen },
            { ImageType.ImageAlbumDeleteView, Color.DarkOrange }
        };

        public static void SwitchListViewItemIcon(ListViewItem item, ImageType imageType)
        {
            item.ImageKey = imageType.ToString();
        }

        public static void SwitchListViewItemStyle(ListViewItem item, ImageType imageType)
        {
            Color color;
            item.ForeColor = ForeColors.TryGetValue(imageType, out color) ? color : SystemColors.WindowText;
        }
    }
}
