using System;
using System.IO;
using System.Runtime.InteropServices;

namespace VelviVia
{
    /// <summary>
    /// Points the Windows DLL search at the plug-in's folder, so the shared native DLLs beside it
    /// are found whatever folder the host runs from. Elsewhere the loader needs no help.
    /// </summary>
    internal static class DLLHelper
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetDllDirectory(string path);

        public static void SetDirectory()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetDllDirectory(Path.GetDirectoryName(typeof(DLLHelper).Assembly.Location));
        }
    }
}
