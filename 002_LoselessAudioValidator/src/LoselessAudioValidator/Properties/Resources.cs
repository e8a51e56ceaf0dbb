// The program's resources, embedded as plain files beside this one. Both are placeholders: the
// splash art is missing, so splash.png is a blank dark picture; the analysis program is an outside
// Windows program that can't be had here, so naXiDpLiq.gz is the gzip of no bytes.
using System.Drawing;
using System.IO;

namespace LoselessAudioValidator.Properties
{
    internal static class Resources
    {
        static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources).Namespace + "." + name);
        }

        /// <summary>
        /// A new picture on every call, since the splash draws on it.
        /// </summary>
        internal static Image splash
        {
            get
            {
                using (var stream = Open("splash.png"))
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
        }

        /// <summary>
        /// The gzip-compressed analysis program.
        /// </summary>
        internal static byte[] naXiDpLiq()
        {
            using (var stream = Open("naXiDpLiq.gz"))
            using (var bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
