using Microsoft.Win32;
using ObreVik.Logic;
using Xunit;
using static ObreVik.SystemInfo;

namespace ObreVik.Tests
{
    public class SystemInfoTests : System.IDisposable
    {
        private const string CurrentVersion = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        /// <summary>
        /// xUnit builds a new instance per test, so each test restores the real build number it
        /// found. Writing under HKLM needs administrator rights.
        /// </summary>
        private readonly object SavedBuild = OORegistry.Read(Registry.LocalMachine, CurrentVersion, "CurrentBuildNumber");

        public void Dispose()
        {
            // IgnoreOS is static and would otherwise leak into later tests.
            Helpers.Parameters.IgnoreOS = false;
            if (SavedBuild == null)
                OORegistry.DeleteKey(Registry.LocalMachine, CurrentVersion, "CurrentBuildNumber");
            else
                OORegistry.Write(Registry.LocalMachine, CurrentVersion, "CurrentBuildNumber", SavedBuild);
        }

        [Fact]
        public void IsValidOnThisWindows_FollowsTheBuildNumberInTheRegistry()
        {
            // Valid from 1607 through 1709 only.
            Setting s = new Setting(WindowsVersion.Win10_1607_Redstone1, WindowsVersion.Win10_1709_Redstone3);

            OORegistry.Write(Registry.LocalMachine, CurrentVersion, "CurrentBuildNumber", "16299");
            Assert.Equal(WindowsVersion.Win10_1709_Redstone3, Version);
            Assert.True(s.IsValidOnThisWindows);

            OORegistry.Write(Registry.LocalMachine, CurrentVersion, "CurrentBuildNumber", "17134");
            Assert.False(s.IsValidOnThisWindows);
            Assert.True(new Setting(WindowsVersion.Win10_1607_Redstone1).IsValidOnThisWindows);

            // 10586 is below the minimum, and /IgnoreOS skips the version check.
            OORegistry.Write(Registry.LocalMachine, CurrentVersion, "CurrentBuildNumber", "10586");
            Assert.False(s.IsValidOnThisWindows);
            Helpers.Parameters.Read(new[] { "/IgnoreOS" });
            Assert.True(s.IsValidOnThisWindows);
        }
    }
}
