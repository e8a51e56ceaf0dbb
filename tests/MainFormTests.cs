/*
 * Exercises the main window and the WAV splitter dialog through xUnit, driving them on the test
 * thread without ever showing them. Inputs are cue sheets, a FLAC file built byte by byte and
 * synthetic WAVs from TestFiles, each in its own temp folder, fed to AddFiles, ValidatePending,
 * CopyFile and the splitter's save handler. Background work either returns a thread or is
 * signalled by the form becoming enabled again, and the test pumps window messages until then, so
 * anything queued for the window's thread has run before the asserts. The splitter's private
 * fields and handlers are reached by reflection. NewForm empties the shared status groups before
 * each window, so rows from earlier tests don't carry over.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FSLib.FileFormats;
using FSLib.FileFormats.Wav;
using LoselessAudioValidator;
using LoselessAudioValidator.Dialogs;
using TrackStates;
using Xunit;

public class MainFormTests
{
    /// <summary>
    /// Three tracks under one quoted file name containing a space; the REM line must be ignored,
    /// and track 2 has an INDEX 00 at 1 s before its INDEX 01 at 2 s, so its start has to come from
    /// INDEX 01 alone; track 3 starts at 3 s and 37 frames, which is 3 * 75 + 37 = 262 frames.
    /// </summary>
    const string Sheet = "REM a sheet\r\nFILE \"disc image.wav\" WAVE\r\n  TRACK 01 AUDIO\r\n    INDEX 01 00:00:00\r\n  TRACK 02 AUDIO\r\n    INDEX 00 00:01:00\r\n    INDEX 01 00:02:00\r\n  TRACK 03 AUDIO\r\n    INDEX 01 00:03:37\r\n";

    static MainForm NewForm()
    {
        // The status groups are shared: rows of an earlier window leave them first.
        foreach (var group in GroupCatalog.StatusGroups.Values)
        {
            group.Items.Clear();
        }
        var form = new MainForm();
        // Reading Handle creates the native window, so the form and its controls can be used
        // without Show.
        Assert.NotEqual(IntPtr.Zero, form.Handle);
        return form;
    }

    [Fact]
    public void CueSheetAddsARowPerTrack()
    {
        // TempPath makes a fresh folder for each call, so the FILE name in the sheet resolves
        // inside a folder holding nothing else.
        var cue = TestFiles.TempPath("disc.cue");
        File.WriteAllText(cue, Sheet);
        var form = NewForm();

        form.AddFiles(new[] { cue });

        var rows = form.GetTracks().ToList();
        Assert.Equal(new[] { "disc image.wav #01", "disc image.wav #02", "disc image.wav #03" }, rows.Select(o => o.Text));
        // Starts are turned back into CD frames: 262 frames become 34933333 ticks after integer
        // division, which is 261.99999 frames, so the value is rounded rather than truncated.
        Assert.Equal(new[] { 0, 150, 262 }, rows.Select(o => (int)Math.Round(o.GetTrackCommand().StartTime.TotalSeconds * 75)));
        // The FILE name is resolved against the sheet's own folder, not the working folder.
        Assert.Equal(Path.Combine(Path.GetDirectoryName(cue), "disc image.wav"), rows[2].GetDisplayPath());
        // Track 2's INDEX 01 at 00:02:00 shows as two seconds in its offset cell.
        Assert.Equal("00:00:02.000", rows[1].SubItems.OfType<OffsetSubItems.OffsetSubItem>().Single().Text);
        form.Dispose();
    }

    static byte[] Le(int value)
    {
        return BitConverter.GetBytes(value);
    }

    [Fact]
    public void FlacWithCueSheetAddsARowPerTrack()
    {
        var flac = TestFiles.TempPath("album.flac");
        // The whole Sheet becomes the value of a single CUESHEET comment.
        var comment = Encoding.UTF8.GetBytes("CUESHEET=" + Sheet);
        var block = new MemoryStream();
        // Vorbis comment body: a vendor string of length 3 ("xyz"), a count of one comment, then
        // that comment's length and bytes.
        block.Write(Le(3), 0, 4);
        block.Write(Encoding.ASCII.GetBytes("xyz"), 0, 3);
        block.Write(Le(1), 0, 4);
        block.Write(Le(comment.Length), 0, 4);
        block.Write(comment, 0, comment.Length);
        var file = new MemoryStream();
        // Signature, then a STREAMINFO header (type 0, last flag clear, length 34) and 34 zero
        // bytes of content.
        file.Write(Encoding.ASCII.GetBytes("fLaC"), 0, 4);
        file.Write(new byte[] { 0, 0, 0, 34 }, 0, 4);
        file.Write(new byte[34], 0, 34);
        // 0x84 sets the last-block flag with type 4; the length is 24-bit big-endian with its top
        // byte written as zero, so the block must stay under 65536 bytes.
        file.Write(new byte[] { 0x84, 0, (byte)(block.Length >> 8), (byte)block.Length }, 0, 4);
        block.WriteTo(file);
        File.WriteAllBytes(flac, file.ToArray());
        var plain = TestFiles.TempPath("plain.flac");
        // The first 42 bytes are the signature, the STREAMINFO header and its content; byte 4
        // becomes 0x80, marking STREAMINFO as the last block, so this file carries no Vorbis
        // comment and no cue sheet.
        File.WriteAllBytes(plain, file.ToArray().Take(42).Select((v, i) => i == 4 ? (byte)0x80 : v).ToArray());
        var form = NewForm();

        form.AddFiles(new[] { flac, plain });

        var rows = form.GetTracks().ToList();
        // A FLAC with a sheet gives one row per track; one without gives a single row named after
        // the file, with no cue file behind it.
        Assert.Equal(new[] { "album.flac #01", "album.flac #02", "album.flac #03", "plain.flac" }, rows.Select(o => o.Text));
        Assert.Equal(flac, rows[0].GetCueFile().EmbeddedPath);
        Assert.Null(rows[3].GetCueFile());
        form.Dispose();
    }

    [Fact]
    public void ValidationEndsInErrorAndLeavesNoTrackFile()
    {
        // The WAV is named as the sheet's FILE and sits beside it, so the three cue tracks point
        // at this file.
        var wav = TestFiles.Wav(TestFiles.TempPath("disc image.wav"), 5);
        var cue = Path.Combine(Path.GetDirectoryName(wav), "disc.cue");
        File.WriteAllText(cue, Sheet);
        // Only files directly in the temp folder are counted; TempPath puts the test's own files
        // in subfolders, so any change here comes from validation.
        var before = Directory.GetFiles(Path.GetTempPath()).Length;
        var form = NewForm();
        form.AddFiles(new[] { wav, cue });

        // Before any message is pumped, every row must already be Queued.
        var thread = form.ValidatePending();
        Assert.All(form.GetTracks(), o => Assert.Equal(TrackStatus.Queued, o.GetStatus()));
        TestFiles.Pump(() => !thread.IsAlive);

        // Four rows: the WAV added on its own plus the sheet's three tracks.
        Assert.Equal(4, form.GetTracks().Count());
        Assert.All(form.GetTracks(), o =>
        {
            Assert.Equal(TrackStatus.Error, o.GetStatus());
            Assert.False(string.IsNullOrEmpty(o.GetValidationMessage()));
        });
        Assert.Equal(before, Directory.GetFiles(Path.GetTempPath()).Length);
        form.Dispose();
    }

    [Fact]
    public void CopyGivesAnEqualFile()
    {
        var wav = TestFiles.Wav(TestFiles.TempPath("a.wav"), 1);
        var form = NewForm();

        // CopyFile returns the thread doing the copy; once it has ended and messages are pumped,
        // the copy must match byte for byte.
        var thread = form.CopyFile(wav, wav + ".copy");
        TestFiles.Pump(() => !thread.IsAlive);

        Assert.Equal(File.ReadAllBytes(wav), File.ReadAllBytes(wav + ".copy"));
        form.Dispose();
    }

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    static WavSplitter OpenSplitter(string source, string target)
    {
        // Work posted through AsyncOperationManager captures the current synchronisation context;
        // with the Windows Forms one installed, such posts arrive as window messages on this
        // thread, which Pump then runs.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var form = new WavSplitter();
        Assert.NotEqual(IntPtr.Zero, form.Handle);
        // Both paths go straight into the private fields, and EnableSetting runs only after they
        // are set.
        typeof(WavSplitter).GetField("srcPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, source);
        typeof(WavSplitter).GetField("dstPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, target);
        Call(form, "EnableSetting");
        return form;
    }

    [Fact]
    public void WavSplitterSavesTheChosenSeconds()
    {
        // Five seconds at 8000 Hz, 16-bit mono: 2 bytes a frame, 40000 frames, 80000 data bytes.
        var source = TestFiles.Wav(TestFiles.TempPath("five.wav"), 5);
        var target = source + ".clip.wav";
        var form = OpenSplitter(source, target);
        Field<NumericUpDown>(form, "startTimeNumberUpDown1").Value = 1;
        Field<NumericUpDown>(form, "endTimeNumberUpDown1").Value = 3;

        Call(form, "saveCropToolStripMenuItem_Click", null, EventArgs.Empty);
        // The form is disabled as soon as the save starts; pumping until it is enabled again waits
        // for the cut to end.
        Assert.False(form.Enabled);
        TestFiles.Pump(() => form.Enabled);

        var clip = new WavFile(target, OpenMode.ReadOnly);
        // Seconds 1 to 3 give 2 s, that is 16000 frames.
        Assert.Equal(TimeSpan.FromSeconds(2), clip.Time);
        Assert.Equal(8000, clip.WaveFormat.WaveFormat.SampleRate);
        // Source data starts at byte 54: 12 for RIFF, 24 for fmt, 10 for the LIST chunk, 8 for the
        // data header; frame 8000 lies 16000 bytes in, and 16000 frames are 32000 bytes. The
        // clip's header is 44 bytes, with no LIST chunk. Samples 8000 to 23999 never wrap, so a
        // shift by even one frame fails the comparison.
        var sourceBytes = File.ReadAllBytes(source);
        var clipBytes = File.ReadAllBytes(target);
        // The clip's data starts with the source's frame 8000, at byte 54 of the source.
        Assert.Equal(sourceBytes.Skip(54 + 16000).Take(32000), clipBytes.Skip(44));
        // The progress bar must end full.
        Assert.Equal(100, Field<ToolStripProgressBar>(form, "progressBar1").Value);

        // A later start pushes the end past it.
        Field<NumericUpDown>(form, "startTimeNumberUpDown1").Value = 4;
        // Start 4 is past the old end of 3; the end must move to 5, the full length of the source.
        Assert.Equal(5, Field<NumericUpDown>(form, "endTimeNumberUpDown1").Value);
        form.Dispose();
    }

    [Fact]
    public void WavSplitterShowsTheCuttersErrorAndStaysUsable()
    {
        var source = TestFiles.Wav(TestFiles.TempPath("five.wav"), 5);
        // The target's folder is never created, so writing the clip has to fail.
        var form = OpenSplitter(source, Path.Combine(source + ".missing", "clip.wav"));

        Call(form, "saveCropToolStripMenuItem_Click", null, EventArgs.Empty);
        TestFiles.Pump(() => form.Enabled);

        // The failure must reach the status label with the file name in it, and the pump above
        // only returns once the form is enabled again.
        Assert.Contains("clip.wav", Field<ToolStripStatusLabel>(form, "statusLabel").Text);
        form.Dispose();
    }
}
