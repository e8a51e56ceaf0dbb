/*
 * Copies one file to another while reporting percentage progress through the events inherited from
 * WorkerBase. Callers set both paths with the setters before calling CopyWithProgress, which
 * raises ProgressChanged once per chunk read and RunCompleted after both streams close.
 */
using System;
using System.IO;
using LoselessAudioValidator.Lib;
using ResourceStrings;

namespace Conversion
{
    /// <summary>
    /// 带进度报告的文件复制工作类。
    /// </summary>
    internal class FileCopyWorker : WorkerBase
    {
        private string sourcePath;
        private string destinationPath;

        /// <summary>
        /// 获取源文件路径。
        /// </summary>
        public string GetSourcePath()
        {
            return sourcePath;
        }

        /// <summary>
        /// 设置源文件路径。
        /// </summary>
        public void SetSourcePath(string path)
        {
            sourcePath = path;
        }

        /// <summary>
        /// 获取目标文件路径。
        /// </summary>
        public string GetDestinationPath()
        {
            return destinationPath;
        }

        /// <summary>
        /// 设置目标文件路径。
        /// </summary>
        public void SetDestinationPath(string path)
        {
            destinationPath = path;
        }

        /// <summary>
        /// 复制文件，并以百分比报告进度。
        /// </summary>
        public void CopyWithProgress()
        {
            var pe = new ProgressEventArgs();
            pe.ActionMessage = StringResources.LocalizedText09();

            // The source is opened with FileMode.Open, so a missing source throws before the
            // destination is created; it is only read.
            using (var source = new FileStream(GetSourcePath(), FileMode.Open, FileAccess.Read))
            {
                using (var destination = new FileStream(GetDestinationPath(), FileMode.Create))
                {
                    var buffer = new byte[1048576];
                    int count = 0;
                    // An empty source makes the first Read return 0, so the loop body and its
                    // division by length never run.
                    long length = source.Length;
                    long copied = 0L;
                    while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        copied += count;
                        // Rounds up, so a 2.5 MiB file reports 40, 80, then 100; one event object
                        // is reused for every report, and it is raised before that chunk is
                        // written.
                        pe.CurrentCount = (int)Math.Ceiling(copied * 100d / length);
                        OnProgressChanged(pe);
                        destination.Write(buffer, 0, count);
                    }
                    destination.Close();
                    source.Close();
                }
            }

            // Reached only if no exception left the using blocks, so a failed copy raises no
            // completion event.
            OnRunCompleted();
        }
    }
}
