using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestFiles
{
    public static string TempPath(string name)
    {
        var folder = Path.Combine(Path.GetTempPath(), "lav-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return Path.Combine(folder, name);
    }

    /// <summary>
    /// A 16-bit mono PCM WAV of the given length whose sample n holds n (wrapping).
    /// </summary>
    public static string Wav(string path, int seconds, int sampleRate = 8000)
    {
        int frames = seconds * sampleRate;
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(36 + frames * 2 + 10);
            w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(sampleRate);
            w.Write(sampleRate * 2);
            w.Write((short)2);
            w.Write((short)16);
            // A chunk that readers must skip.
            w.Write(Encoding.ASCII.GetBytes("LIST"));
            w.Write(2);
            w.Write((short)0);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(frames * 2);
            for (int n = 0; n < frames; n++)
            {
                w.Write((short)n);
            }
        }
        return path;
    }

    /// <summary>
    /// Runs the window messages of this thread until done() holds, for at most 30 seconds.
    /// </summary>
    public static void Pump(Func<bool> done)
    {
        var until = DateTime.Now.AddSeconds(30);
        while (!done())
        {
            Assert.True(DateTime.Now < until, "timed out");
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Application.DoEvents();
    }
}
