// Stand-in for the maker's per-pixel-alpha window. Per-pixel alpha is a Windows API, so this form
// shows FormBitmap in a borderless window of the bitmap's size.
using System.Drawing;
using System.Windows.Forms;

namespace FSLib.Windows.Forms
{
    public class PerPixelAlphaForm : Form
    {
        Bitmap formBitmap;

        public PerPixelAlphaForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }

        public Bitmap FormBitmap
        {
            get { return formBitmap; }
            set
            {
                formBitmap = value;
                BackgroundImage = value;
                ClientSize = value.Size;
            }
        }
    }
}
