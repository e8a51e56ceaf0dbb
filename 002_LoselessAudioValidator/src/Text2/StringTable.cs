// Stand-in: the program's hidden string table is not part of this source, so every id gives an
// empty string. It holds no texts and decodes nothing.
namespace Text2
{
    internal static class StringTable
    {
        public static string NhLMyhZo4(int id)
        {
            return string.Empty;
        }
    }
}
