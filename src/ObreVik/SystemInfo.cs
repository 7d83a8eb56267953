using System;
using Microsoft.Win32;

namespace ObreVik
{
    /// <summary>
    /// The running Windows release, taken from the build number Windows records in the registry.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// Ordered by release, so versions can be compared with &lt; and &gt;.
        /// </summary>
        public enum WindowsVersion
        {
            Undefined,
            WinVista,
            Win8,
            Win10_1507_Threshold1,
            Win10_1511_Threshold2,
            Win10_1607_Redstone1,
            Win10_1703_Redstone2,
            Win10_1709_Redstone3,
            Win10_1803_Redstone4,
            Win10_1809_Redstone5
        }

        private const string CURRENTVERSION_KEY = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        // first build number of each release, newest first
        private static readonly Tuple<int, WindowsVersion>[] Builds =
        {
            Tuple.Create(17763, WindowsVersion.Win10_1809_Redstone5),
            Tuple.Create(17134, WindowsVersion.Win10_1803_Redstone4),
            Tuple.Create(16299, WindowsVersion.Win10_1709_Redstone3),
            Tuple.Create(15063, WindowsVersion.Win10_1703_Redstone2),
            Tuple.Create(14393, WindowsVersion.Win10_1607_Redstone1),
            Tuple.Create(10586, WindowsVersion.Win10_1511_Threshold2),
            Tuple.Create(10240, WindowsVersion.Win10_1507_Threshold1),
            Tuple.Create(9200, WindowsVersion.Win8),
            Tuple.Create(6000, WindowsVersion.WinVista)
        };

        /// <summary>
        /// Undefined when no build number can be read.
        /// </summary>
        public static WindowsVersion Version
        {
            get
            {
                int build;
                if (!int.TryParse(Convert.ToString(OORegistry.Read(Registry.LocalMachine, CURRENTVERSION_KEY, "CurrentBuildNumber")), out build))
                    return WindowsVersion.Undefined;

                foreach (var item in Builds)
                    if (build >= item.Item1)
                        return item.Item2;

                return WindowsVersion.Undefined;
            }
        }
    }
}
