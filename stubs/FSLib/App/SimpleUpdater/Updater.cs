// Stand-in for the maker's update client. Its update server is not rebuilt and can't be reached
// from here, so every check ends in the Error event.
using System;

namespace FSLib.App.SimpleUpdater
{
    public class Updater
    {
        static readonly Updater instance = new Updater();

        public static Updater Instance
        {
            get { return instance; }
        }

#pragma warning disable 67 // raised by the real client when its server says there is nothing new
        public event EventHandler NoUpdatesFound;
#pragma warning restore 67

        public event EventHandler Error;

        public static void CheckUpdateSimple()
        {
            var handler = instance.Error;
            if (handler != null)
            {
                handler(instance, EventArgs.Empty);
            }
        }
    }
}
