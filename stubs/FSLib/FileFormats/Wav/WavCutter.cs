// Stand-in for the maker's FSLib WAV cutter: writes the sample frames from start to end of a WAV
// file into a new WAV file on a background thread. Its events are raised on the synchronisation
// context of the thread that called CutAsync, as the event-based asynchronous pattern does.
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;

namespace FSLib.FileFormats.Wav
{
    public class CutProgressChangedEventArgs : EventArgs
    {
        public CutProgressChangedEventArgs(int percentage)
        {
            Percentage = percentage;
        }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        public int Percentage { get; private set; }
    }

    public class CutProcessErrorEventArgs : EventArgs
    {
        public CutProcessErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class WavCutter
    {
        readonly string sourcePath;
        readonly string destinationPath;
        readonly TimeSpan start;
        readonly TimeSpan end;

        public WavCutter(string sourcePath, string destinationPath, TimeSpan start, TimeSpan end)
        {
            this.sourcePath = sourcePath;
            this.destinationPath = destinationPath;
            this.start = start;
            this.end = end;
        }

        public event EventHandler<CutProgressChangedEventArgs> CutProgressChanged;

        public event EventHandler CutProcessFinished;

        public event EventHandler<CutProcessErrorEventArgs> CutProcessError;

        public void CutAsync()
        {
            var operation = AsyncOperationManager.CreateOperation(null);
            var thread = new Thread(() =>
            {
                try
                {
                    Cut(operation);
                    operation.PostOperationCompleted(o => CutProcessFinished?.Invoke(this, EventArgs.Empty), null);
                }
                catch (Exception e)
                {
                    operation.PostOperationCompleted(o => CutProcessError?.Invoke(this, new CutProcessErrorEventArgs(e.Message)), null);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        static long ToFrame(TimeSpan time, int sampleRate)
        {
            return (long)Math.Round(time.Ticks * (double)sampleRate / TimeSpan.TicksPerSecond);
        }

        void Cut(AsyncOperation operation)
        {
            var wav = new WavFile(sourcePath, OpenMode.ReadOnly);
            var format = wav.WaveFormat;
            long first = ToFrame(start, format.WaveFormat.SampleRate);
            long last = ToFrame(end, format.WaveFormat.SampleRate);
            if (first < 0 || first >= last)
            {
                throw new ArgumentException("The start (" + start + ") must come before the end (" + end + ").");
            }
            if (last > wav.SampleCount)
            {
                throw new ArgumentException("The end (" + end + ") is past the end of the data (" + wav.Time + ").");
            }
            long length = (last - first) * format.BlockAlign;
            using (var input = File.OpenRead(sourcePath))
            using (var output = new BinaryWriter(File.Create(destinationPath)))
            {
                output.Write(Encoding.ASCII.GetBytes("RIFF"));
                output.Write((uint)(4 + 8 + format.Data.Length + 8 + length));
                output.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                output.Write(format.Data.Length);
                output.Write(format.Data);
                output.Write(Encoding.ASCII.GetBytes("data"));
                output.Write((uint)length);

                input.Position = wav.DataOffset + first * format.BlockAlign;
                var buffer = new byte[65536];
                long done = 0;
                int reported = -1;
                while (done < length)
                {
                    int count = input.Read(buffer, 0, (int)Math.Min(buffer.Length, length - done));
                    if (count == 0)
                    {
                        throw new EndOfStreamException(sourcePath + " ends inside its data.");
                    }
                    output.Write(buffer, 0, count);
                    done += count;
                    int percentage = (int)(done * 100 / length);
                    if (percentage != reported)
                    {
                        reported = percentage;
                        operation.Post(o => CutProgressChanged?.Invoke(this, new CutProgressChangedEventArgs((int)o)), percentage);
                    }
                }
            }
        }
    }
}
