// Stand-in for the maker's FSLib string extensions: only FormatWith, which the program calls.
namespace FSLib
{
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format with this string as the format; a null format gives null.
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return format == null ? null : string.Format(format, args);
        }
    }
}
