using System;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ObreVik.Tests
{
    /// <summary>
    /// A scratch key under HKCU for one test, deleted afterwards.
    /// </summary>
    public class RegistryFixture : IDisposable
    {
        /// <summary>
        /// Every test shares this one key, which is why parallel test runs are switched off for the
        /// whole assembly.
        /// </summary>
        public const string Key = @"SOFTWARE\ObreVikTests";

        public RegistryFixture()
        {
            SystemRestorePoint.Answered = true;
            // Clears whatever an earlier, aborted run left behind. False keeps a missing key from
            // throwing.
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }

        public object Read(string valueName, string subKey = Key)
        {
            return OORegistry.Read(Registry.CurrentUser, subKey, valueName);
        }

        public virtual void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }
    }
}
