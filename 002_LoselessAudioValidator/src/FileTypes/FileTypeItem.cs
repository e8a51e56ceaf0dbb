/*
 * Sets a track's file-type label to an uppercased extension: the track's own file when it has no
 * cue sheet, otherwise the cue's audio file or its embedded path, each joined with a fixed table
 * string.
 */
namespace FileTypes
{
    using System;
    using System.IO;

    using SubItems;
    using TrackListing;
    using Text2;

    internal class FileTypeItem : StatusSubItemBase
    {
        public FileTypeItem(TrackListItem e) : base(e)
        {
            if (e.GetCueFile() == null)
            {
                // Trimming dots and uppercasing turns "song.flac" into "FLAC".
                this.Text = Path.GetExtension(e.GetFilePath()).Trim(new[] { '.' }).ToUpper();
            }
            else if (string.IsNullOrEmpty(e.GetCueFile().EmbeddedPath))
            {
                this.Text = StringTable.NhLMyhZo4(11932) + Path.GetExtension(e.GetTrackCommand().File.AudioFile).Trim(new[] { '.' }).ToUpper();
            }
            else
            {
                this.Text = Path.GetExtension(e.GetCueFile().EmbeddedPath).Trim(new[] { '.' }).ToUpper() + StringTable.NhLMyhZo4(11944);
            }
        }
    }
}
