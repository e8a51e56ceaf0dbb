// Stand-in for the maker's FSLib file open modes: only ReadOnly, which the program uses.
namespace FSLib.FileFormats
{
    public enum OpenMode
    {
        ReadOnly
    }
}
