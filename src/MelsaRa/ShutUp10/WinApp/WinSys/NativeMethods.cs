using System;
using System.Runtime.InteropServices;

namespace MelsaRa.ShutUp10.WinApp.WinSys
{
    public static class NativeMethods
    {
        /// <summary>
        /// Posted by a second copy of the program to tell the first one to show itself.
        /// </summary>
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME_{5171BDA4-CB47-4ECB-9309-73268D5A429F}");

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegisterWindowMessage(string message);
    }
}
