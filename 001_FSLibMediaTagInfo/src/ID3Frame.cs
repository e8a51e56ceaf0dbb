using System;
using System.Collections.Generic;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// An ID3 frame being read; errors that do not stop the reading are collected in Exceptions.
    /// </summary>
    public class ID3Frame
    {
        public ID3Frame()
        {
            Exceptions = new List<Exception>();
        }

        public List<Exception> Exceptions { get; private set; }
    }
}
