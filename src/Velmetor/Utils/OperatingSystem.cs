/*
 * Reports facts about the running Windows installation, mostly read from the WMI
 * Win32_OperatingSystem class. GetOSInfo fills an OSVERSIONINFOEX from the first WMI row and falls
 * back to GetVersionEx when the query throws, and IsServer builds on it. Two methods read the boot
 * time from the same class and differ in what they return on failure, while portability comes from
 * a registry value.
 */
using System;
using System.Runtime.InteropServices;
using ObreVik;

//The information presented in this file is available at https://msdn.microsoft.com/de-de/library/windows/desktop/ms724429(v=vs.85).aspx
namespace Velmetor.Utils
{
    public static class OperatingSystem
    {
        [DllImport("Kernel32.dll")]
        public static extern bool GetProductInfo(
            int osMajorVersion,
            int osMinorVersion,
            int spMajorVersion,
            int spMinorVersion,
            out int edition);

        /// <summary>
        /// With no WMI rows the structure comes back with only its size set; if both WMI and
        /// GetVersionEx fail it may be partly filled.
        /// </summary>
        public static NativeMethods.OSVERSIONINFOEX GetOSInfo()
        {
            // The size field must hold the structure's byte size before GetVersionEx can fill it.
            var osInfo = new NativeMethods.OSVERSIONINFOEX { dwOSVersionInfoSize = Marshal.SizeOf(typeof(NativeMethods.OSVERSIONINFOEX)) };
            try
            {
                using (var Wmi_OS = new System.Management.ManagementObjectSearcher("Select * from Win32_OperatingSystem"))
                using (var Wmi_Rows = Wmi_OS.Get())
                foreach (var Wmi_Win in Wmi_Rows)
                {
                    // WMI gives the version as a dotted string; its first three parts become
                    // major, minor and build.
                    var version = new Version(Wmi_Win["Version"].ToString());
                    osInfo.dwMajorVersion = version.Major;
                    osInfo.dwMinorVersion = version.Minor;
                    osInfo.dwBuildNumber = version.Build;

                    osInfo.dwPlatformId = 2; //VER_PLATFORM_WIN32_NT 

                    osInfo.szCSDVersion = Wmi_Win["CSDVersion"] != null ? Wmi_Win["CSDVersion"].ToString() : string.Empty;
                    osInfo.wServicePackMajor = Wmi_Win["ServicePackMajorVersion"] != null
                        ? Convert.ToInt16(Wmi_Win["ServicePackMajorVersion"])
                        : Convert.ToInt16(0);
                    osInfo.wServicePackMinor = Wmi_Win["ServicePackMinorVersion"] != null
                        ? Convert.ToInt16(Wmi_Win["ServicePackMinorVersion"])
                        : Convert.ToInt16(0);
                    // SuiteMask arrives as an unsigned 32-bit number; the unchecked cast keeps its
                    // low 16 bits, so 0x10110 becomes 0x0110 rather than overflowing.
                    osInfo.wSuiteMask = Wmi_Win["SuiteMask"] != null
                        ? unchecked((short)Convert.ToUInt32(Wmi_Win["SuiteMask"]))
                        : Convert.ToInt16(0);
                    osInfo.wProductType = Wmi_Win["ProductType"] != null
                        ? Convert.ToByte(Wmi_Win["ProductType"])
                        : Convert.ToByte(0);

                    // Only the first row is used.
                    return osInfo;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
                // Whether GetVersionEx succeeds or not, the same structure is returned.
                if (NativeMethods.GetVersionEx(ref osInfo))
                {
                    return osInfo;
                }
            }
            return osInfo;
        }

        public static bool IsServer()
        {
            var info = GetOSInfo();
            // Any product type other than 1 counts as a server, including the 0 set when WMI has
            // no ProductType.
            return info.wProductType != 1; //VER_NT_WORKSTATION
        }

        public static TimeSpan GetTimeSinceBootUp()
        {
            // Starting from now makes the result about zero when the query fails or returns
            // nothing.
            var lastBootUp = DateTime.Now;
            try
            {
                using (var searcher = new System.Management.ManagementObjectSearcher("SELECT LastBootUpTime FROM Win32_OperatingSystem"))
                {
                    foreach (var mo in searcher.Get())
                    {
                        lastBootUp = System.Management.ManagementDateTimeConverter.ToDateTime(mo["LastBootUpTime"].ToString());
                        break; //We need only the first one, because there is only one Win32_OperatingSystem
                    }
                }
            }
            catch (Exception err)
            {
                Log.Error(err);
            }

            // Both times are converted to UTC before the subtraction.
            return DateTime.Now.ToUniversalTime() - lastBootUp.ToUniversalTime();
        }

        /// <summary>
        /// Returns a bool dependent on rather the operating system is 64 Bit or not
        /// </summary>
        /// <returns></returns>
        public static bool Is64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Returns true if the operating system is in a portable environment (f.e. Windows To go)
        /// </summary>
        /// <returns></returns>
        public static bool IsPortable()
        {
            object regValue;
            using (var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control"))
                regValue = regKey.GetValue("portableOperatingSystem");

            // A missing value gives false; a present one must unbox to int.
            return (regValue != null && (int) regValue == 1);
        }

        public static DateTime LastBootUpTime()
        {
            try
            {
                using (var Wmi_OS = new System.Management.ManagementObjectSearcher("Select * from Win32_OperatingSystem"))
                using (var Wmi_Rows = Wmi_OS.Get())
                foreach (var Wmi_Win in Wmi_Rows)
                {
                    return System.Management.ManagementDateTimeConverter.ToDateTime(Wmi_Win["LastBootUpTime"].ToString());
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
                // Failure and an empty result both give DateTime.MinValue, unlike
                // GetTimeSinceBootUp, which falls back to the current time.
                return new DateTime();
            }
            return new DateTime();
        }
    }
}
