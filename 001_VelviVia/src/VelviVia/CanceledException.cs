using System;

namespace ZalnoLio.FODD
{
    /// <summary>
    /// Thrown by FODMCallback when the host reports that the user cancelled the progress.
    /// </summary>
    public class CanceledException : Exception
    {
        public CanceledException() : base("The operation was canceled by the user.")
        {
        }
    }
}
