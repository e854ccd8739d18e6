// Stand-in for the recording server's CommonLib assembly: only the members that SystemControl calls.
using System;

namespace CommonLib.Control
{
    public static class NVRUtil
    {
        /// <summary>
        /// Debug trace: one line on standard output with the sender's type name and the text.
        /// </summary>
        public static void OutputDebugString(int level, object sender, string text)
        {
            Console.WriteLine("{0}: {1}", sender.GetType().Name, text);
        }
    }
}

namespace CommonLib.IManager
{
    /// <summary>
    /// Base class of the recording server's managers.
    /// </summary>
    public abstract class BaseMan
    {
        public abstract void StopService();
    }
}
