/*
 * Defines an enum with three result kinds: Unknown, CDDA and MPEG.
 */
namespace LoselessAudioValidator.Lib
{
    public enum AucdTestResultType
    {
        /// <summary>
        /// Listed first, so it is zero and the enum's default value.
        /// </summary>
        Unknown,
        CDDA,
        MPEG,
    }
}
