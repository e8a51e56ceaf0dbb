using System;

namespace LoselessAudioValidator.Lib
{
    /// <summary>
    /// Progress of a worker: what it is doing, and how far it is as a percentage.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public string ActionMessage { get; set; }

        public int CurrentCount { get; set; }
    }
}
