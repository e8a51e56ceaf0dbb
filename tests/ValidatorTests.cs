/*
 * Xunit tests check four behaviours: how a track list item's status, group, columns and icon
 * follow each validation verdict, how a file copy worker reports progress and handles held or
 * missing sources, how the settings store loads defaults and rereads values from its file, and how
 * a WorkerBase helper writes gzip-decompressed bytes to disk. Each test builds its own object and
 * uses its own temporary file, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Configuration;
using Conversion;
using LoselessAudioValidator.Lib;
using TrackListing;
using TrackStates;
using Xunit;

public class ValidatorTests
{
    /// <summary>
    /// Fixes the cut frequencies at 20 and 21000, which is where the expected "20 - 21000" text in
    /// the verdict test comes from.
    /// </summary>
    static AucdTestResult Result(AucdTestResultType type, int possibility)
    {
        return new AucdTestResult { Result = type, Possibility = possibility, LowCutFrequency = 20, HiCutFrequency = 21000 };
    }

    static string SubItemText<T>(TrackListItem item)
    {
        // Single throws unless exactly one sub-item of type T exists, so each use also asserts
        // that the column is present only once.
        return item.SubItems.OfType<T>().Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Single().Text;
    }

    [Fact]
    public void TrackStatusFollowsTheVerdict()
    {
        var item = new TrackListItem("/music/a.flac");
        Assert.Equal(TrackStatus.Pending, item.GetStatus());
        Assert.Same(GroupCatalog.StatusGroups[TrackStatus.Pending], item.Group);
        Assert.Equal("FLAC", item.SubItems[1].Text);
        Assert.False(item.IsCompleted());

        // The default threshold is 80.
        item.ApplyValidation(true, Result(AucdTestResultType.CDDA, 80), null);
        Assert.Equal(TrackStatus.Cdda, item.GetStatus());
        Assert.Same(GroupCatalog.StatusGroups[TrackStatus.Cdda], item.Group);
        Assert.Equal("CDDA", SubItemText<FormatSubItems.FormatSubItem>(item));
        Assert.Equal("80%", SubItemText<ConfidenceSubItems.ConfidenceSubItem>(item));
        Assert.Equal("20 - 21000", SubItemText<ChecksumSubItems.ChecksumSubItem>(item));
        Assert.Equal("Done", SubItemText<ProgressSubItems.ProgressSubItem>(item));
        Assert.Equal("ImageQuestionGreen", item.ImageKey);
        Assert.True(item.IsCompleted());

        // A possibility of 79 is one below the threshold of 80, so the verdict drops to
        // LowConfidence while the status text still shows the CDDA format.
        item.ApplyValidation(true, Result(AucdTestResultType.CDDA, 79), null);
        Assert.Equal(TrackStatus.LowConfidence, item.GetStatus());
        Assert.Equal("CDDA", SubItemText<StatusTextSubItems.StatusTextSubItem>(item));

        item.ApplyValidation(true, Result(AucdTestResultType.MPEG, 95), null);
        Assert.Equal(TrackStatus.NotCdda, item.GetStatus());
        Assert.Equal("MPEG", SubItemText<FormatSubItems.FormatSubItem>(item));

        // The result is kept so the test can show that a failed run keeps the previous result
        // object instead of clearing it.
        var earlier = item.GetTestResult();
        // A failed run passes a null result and a message; the status becomes Error, the message
        // fills the error column and the tooltip still includes the path.
        item.ApplyValidation(false, null, "analysis failed");
        Assert.Equal(TrackStatus.Error, item.GetStatus());
        Assert.Equal("analysis failed", item.GetValidationMessage());
        Assert.Same(earlier, item.GetTestResult());
        Assert.Equal("analysis failed", SubItemText<ErrorSubItems.ErrorSubItem>(item));
        Assert.Equal("WarningGreen", item.ImageKey);
        Assert.Contains("/music/a.flac", item.ToolTipText);
    }

    [Fact]
    public void FileCopyWorkerCopiesWithProgress()
    {
        var source = TestFiles.TempPath("source.bin");
        // Three mebibytes from a fixed seed give repeatable content for the byte-by-byte
        // comparison.
        var data = new byte[3 * 1048576];
        new Random(1).NextBytes(data);
        File.WriteAllBytes(source, data);
        var worker = new FileCopyWorker();
        worker.SetSourcePath(source);
        worker.SetDestinationPath(source + ".copy");
        var events = new List<string>();
        worker.ProgressChanged += (o, e) => events.Add(e.CurrentCount.ToString());
        worker.RunCompleted += (o, e) => events.Add("completed");

        worker.CopyWithProgress();

        // Take(4) compares only the first four events, so any events raised after the first
        // completion are ignored.
        Assert.Equal(new[] { "34", "67", "100", "completed" }, events.Take(4));
        Assert.Equal(data, File.ReadAllBytes(source + ".copy"));

        // A source that another reader holds open is still copied.
        worker.SetDestinationPath(source + ".held");
        using (new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            worker.CopyWithProgress();
        }
        Assert.Equal(data, File.ReadAllBytes(source + ".held"));

        worker.SetSourcePath(source + ".missing");
        worker.SetDestinationPath(source + ".never");
        // A missing source must throw before a destination file is created.
        Assert.Throws<FileNotFoundException>(() => worker.CopyWithProgress());
        Assert.False(File.Exists(source + ".never"));
    }

    [Fact]
    public void SettingsAreKeptInTheirFile()
    {
        var path = TestFiles.TempPath("app.settings");
        var settings = new AppSettingsStore(path);
        Assert.Equal(1, settings.GetUpdateCheckMode());
        Assert.Equal(80, settings.GetPossibilityThreshold());
        Assert.Equal(DateTime.MinValue, settings.GetLastUpdateCheck());
        Assert.Equal(System.Globalization.CultureInfo.CurrentUICulture.LCID, settings.GetLanguageId());

        var checkedAt = new DateTime(2026, 12, 14, 8, 30, 0, DateTimeKind.Local);
        settings.SetLastUpdateCheck(checkedAt);
        // Appending raw key=value lines after SetLastUpdateCheck shows that a new store rereads
        // the file and picks up both the saved timestamp and the edited values.
        File.AppendAllText(path, "UpdateCheckMode=2\nPossibilityThreshold=90\n");

        var reloaded = new AppSettingsStore(path);
        Assert.Equal(checkedAt, reloaded.GetLastUpdateCheck());
        Assert.Equal(2, reloaded.GetUpdateCheckMode());
        Assert.Equal(90, reloaded.GetPossibilityThreshold());
    }

    /// <summary>
    /// Derives from WorkerBase only so that the test can reach ExtractFile.
    /// </summary>
    class Extractor : WorkerBase
    {
        public static void Extract(byte[] content, string path)
        {
            ExtractFile(content, path);
        }
    }

    [Fact]
    public void ExtractFileWritesTheDecompressedBytes()
    {
        // The cast to byte wraps i * 7 around 256, so the 10000 bytes cycle through values instead
        // of overflowing.
        var data = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
        var packed = new MemoryStream();
        // The GZipStream must be disposed before ToArray so that the compressed data is fully
        // flushed to the memory stream.
        using (var gz = new GZipStream(packed, CompressionMode.Compress))
        {
            gz.Write(data, 0, data.Length);
        }
        var path = TestFiles.TempPath("program.exe");

        Extractor.Extract(packed.ToArray(), path);

        Assert.Equal(data, File.ReadAllBytes(path));
    }
}
