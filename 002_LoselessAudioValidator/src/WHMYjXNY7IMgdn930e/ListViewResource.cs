using System.Drawing;
using System.Windows.Forms;

namespace WHMYjXNY7IMgdn930e
{
    /// <summary>
    /// Gives a list row the icon and colours of its state. The icons themselves are missing art, so
    /// a list shows them only where its image list holds an image under the key.
    /// </summary>
    internal static class ListViewResource
    {
        public static void SwitchListViewItemIcon(ListViewItem item, ImageType imageType)
        {
            item.ImageKey = imageType.ToString();
        }

        public static void SwitchListViewItemStyle(ListViewItem item, ImageType imageType)
        {
            switch (imageType)
            {
                case ImageType.ImagePicture:
                    item.ForeColor = Color.RoyalBlue;
                    break;
                case ImageType.WarningGreen:
                    item.ForeColor = Color.Firebrick;
                    break;
                case ImageType.ImageForbitError:
                    item.ForeColor = Color.DarkRed;
                    break;
                case ImageType.ImageQuestionGreen:
                    item.ForeColor = Color.DarkGreen;
                    break;
                case ImageType.ImageAlbumDeleteView:
                    item.ForeColor = Color.DarkOrange;
                    break;
                default:
                    item.ForeColor = SystemColors.WindowText;
                    break;
            }
        }
    }
}
