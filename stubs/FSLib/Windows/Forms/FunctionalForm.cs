// Stand-in for the maker's FSLib message helpers: only Infomation, which the program calls.
using System.Windows.Forms;

namespace FSLib.Windows.Forms
{
    public static class FunctionalForm
    {
        /// <summary>
        /// Shows an information message box.
        /// </summary>
        public static void Infomation(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
