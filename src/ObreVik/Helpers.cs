using System;
using System.IO;
using System.Security.Principal;

namespace ObreVik
{
    public static class Helpers
    {
        public static bool IsAdministrator
        {
            get
            {
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// The folder of the program file.
        /// </summary>
        public static string GetStartupFolder
        {
            get
            {
                return Path.GetDirectoryName(typeof(Helpers).Assembly.Location);
            }
        }

        /// <summary>
        /// Switches given on the command line.
        /// </summary>
        public static class Parameters
        {
            public const string SWITCH_IGNOREOS = "/ignoreos";
            public const string SWITCH_RESTART = "/restart";

            /// <summary>
            /// Shows every setting, whatever the Windows version.
            /// </summary>
            public static bool IgnoreOS { get; set; }

            /// <summary>
            /// Set by App.RestartAsAdmin for the copy it starts.
            /// </summary>
            public static bool Restarted { get; set; }

            public static void Read(string[] args)
            {
                foreach (string arg in args)
                {
                    if (arg.Equals(SWITCH_IGNOREOS, StringComparison.OrdinalIgnoreCase))
                        IgnoreOS = true;
                    else if (arg.Equals(SWITCH_RESTART, StringComparison.OrdinalIgnoreCase))
                        Restarted = true;
                }
            }
        }
    }
}
