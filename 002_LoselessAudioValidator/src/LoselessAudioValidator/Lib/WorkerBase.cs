/*
 * Shared base for worker classes: it supplies progress, completion and error events, each raised
 * through a protected virtual On method, plus a success flag that only derived classes can set and
 * a public error text. It also offers helpers to unpack gzip-compressed bytes into a file and to
 * stop a running thread.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;

namespace LoselessAudioValidator.Lib
{
    /// <summary>
    /// 工作类的基类。
    /// </summary>
    public class WorkerBase
    {
        /// <summary>
        /// 读取嵌入文件。
        /// </summary>
        /// <param name="content">嵌入资源。</param>
        /// <param name="path">将写入的文件路径。</param>
        protected static void ExtractFile(byte[] content, string path)
        {
            // FileMode.Create creates the target or truncates it, so an existing file at path is
            // replaced by the decompressed output.
            using (var stream = new FileStream(path, FileMode.Create))
            {
                using (var ms = new MemoryStream())
                {
                    ms.Write(content, 0, content.Length);
                    // Rewinds after writing; otherwise the GZipStream would start reading at the
                    // end of the stream and write nothing.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (var gz = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        var buffer = new byte[4096];
                        int count;
                        while ((count = gz.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            stream.Write(buffer, 0, count);
                        }
                        gz.Close();
                    }
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// 在不立即杀死的情况下终止线程。
        /// </summary>
        protected void KillThread(Thread thread)
        {
            // A null or already finished thread is left alone.
            if (thread != null && thread.IsAlive)
            {
                // Gives the thread up to 5000 ms to end on its own; Abort runs only if it is still
                // alive after that wait.
                thread.Join(5000);
                if (!thread.IsAlive)
                {
                    return;
                }
                thread.Abort();
            }
        }

        /// <summary>
        /// 引发 ProgressChaged 事件。
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;

        /// <summary>
        /// 引发事件 <see cref="ProgressChanged"/>。
        /// </summary>
        /// <param name="_pe">事件参数</param>
        protected virtual void OnProgressChanged(ProgressEventArgs _pe)
        {
            // With no subscribers the event field is null, so raising is skipped instead of
            // throwing.
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, _pe);
            }
        }

        /// <summary>
        /// 引发 RunCompleted 事件。
        /// </summary>
        public event EventHandler RunCompleted;

        /// <summary>
        /// 引发事件 <see cref="RunCompleted"/>。
        /// </summary>
        protected virtual void OnRunCompleted()
        {
            if (this.RunCompleted != null)
            {
                this.RunCompleted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 引发 RunError 事件。
        /// </summary>
        public event EventHandler RunError;

        /// <summary>
        /// 引发事件 <see cref="RunError"/>。
        /// </summary>
        protected virtual void OnRunError()
        {
            if (this.RunError != null)
            {
                this.RunError(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts false and changes only through the protected setter of Success.
        /// </summary>
        private bool success = false;

        /// <summary>
        /// 获取或设置一个值，指示线程的工作是否成功完成。
        /// </summary>
        public bool Success
        {
            get
            {
                return success;
            }
            protected set
            {
                success = value;
            }
        }

        /// <summary>
        /// Null until something assigns it; unlike Success, its setter is public.
        /// </summary>
        private string errorInfo = null;

        /// <summary>
        /// 获取或设置一个错误报告文本。
        /// </summary>
        public string ErrorInfo
        {
            get
            {
                return errorInfo;
            }
            set
            {
                errorInfo = value;
            }
        }
    }
}
