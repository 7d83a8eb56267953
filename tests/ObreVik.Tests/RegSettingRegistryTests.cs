using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;
using ObreVik.Logic;
using Xunit;

namespace ObreVik.Tests
{
    public class RegSettingRegistryTests : RegistryFixture
    {
        private static string Constant(string name)
        {
            return (string)typeof(RegSettingRegistry).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private static readonly string StateKey = Constant("REGISTRY_KEY");
        private static readonly string OldKey = Constant("REGISTRY_KEY_13");

        public RegSettingRegistryTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(StateKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(OldKey, false);
        }

        public override void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(StateKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(OldKey, false);
            base.Dispose();
        }

        [Fact]
        public void RecentState_RoundTrips_SkippingUnknownStates()
        {
            RegSettingRegistry registry = new RegSettingRegistry();
            Assert.True(registry.SaveRecentState(new Dictionary<string, bool?> { { "P001", true }, { "P002", false }, { "P003", null } }));

            Dictionary<string, bool> loaded = new Dictionary<string, bool>();
            Assert.Equal(2, registry.LoadRecentState(ref loaded));
            Assert.True(loaded["P001"]);
            Assert.False(loaded["P002"]);
        }

        [Fact]
        public void Load_SkipsComments_AcceptsBothSeparators_AndFailsOnABrokenLine()
        {
            RegSettingRegistry registry = new RegSettingRegistry();
            Dictionary<string, bool> loaded = new Dictionary<string, bool>();
            Assert.Equal(-1, registry.LoadRecentState(ref loaded));

            OORegistry.Write(Registry.CurrentUser, StateKey, "Recent State", new[] { "# comment", "  # indented", "A;+", "B\t-", "C\tx" });
            Assert.Equal(3, registry.LoadRecentState(ref loaded));
            Assert.True(loaded["A"]);
            Assert.False(loaded["B"]);
            Assert.False(loaded["C"]);

            OORegistry.Write(Registry.CurrentUser, StateKey, "Recent State", new[] { "A+" });
            Assert.Equal(-1, registry.LoadRecentState(ref loaded));
        }

        [Fact]
        public void InitialState_IsWrittenOnce()
        {
            RegSettingRegistry registry = new RegSettingRegistry();
            Assert.True(registry.SaveInitialState(new Dictionary<string, bool?> { { "P001", true } }));
            Assert.False(registry.SaveInitialState(new Dictionary<string, bool?> { { "P001", false } }));

            Dictionary<string, bool> loaded = new Dictionary<string, bool>();
            registry.LoadInitialState(ref loaded);
            Assert.True(loaded["P001"]);
        }

        [Fact]
        public void BackupAndRestore_OfOneValue()
        {
            RegSettingRegistry registry = new RegSettingRegistry();
            Assert.False(registry.RestoreValue(Registry.CurrentUser, Key, "V"));

            OORegistry.Write(Registry.CurrentUser, Key, "V", "original");
            Assert.True(registry.BackupValue(Registry.CurrentUser, Key, "V"));
            OORegistry.Write(Registry.CurrentUser, Key, "V", "changed");

            Assert.True(registry.RestoreValue(Registry.CurrentUser, Key, "V"));
            Assert.Equal("original", Read("V"));
        }

        [Fact]
        public void Upgrade_MovesTheOldKey_ButKeepsACurrentOne()
        {
            OORegistry.Write(Registry.CurrentUser, OldKey, "Recent State", new[] { "A\t+" });
            OORegistry.Write(Registry.CurrentUser, OldKey + @"\Backup\Sub", "V", 7);

            RegSettingRegistry registry = new RegSettingRegistry();
            Assert.True(registry.UpgradeRegistryKeyToCurrentVersion());
            Assert.False(OORegistry.KeyExists(Registry.CurrentUser, OldKey));
            Assert.Equal(7, OORegistry.Read(Registry.CurrentUser, StateKey + @"\Backup\Sub", "V"));

            OORegistry.Write(Registry.CurrentUser, OldKey, "Recent State", new[] { "A\t-" });
            Assert.True(registry.UpgradeRegistryKeyToCurrentVersion());
            Assert.True(OORegistry.KeyExists(Registry.CurrentUser, OldKey));
            Dictionary<string, bool> loaded = new Dictionary<string, bool>();
            registry.LoadRecentState(ref loaded);
            Assert.True(loaded["A"]);
        }

        [Fact]
        public void LockScreenTips_BackUpOnTheFirstChangedLoad_EnableWritesDefaults_DisableRestores()
        {
            string creative = Reg_LockScreen.LOCKSCREEN_TIPPS_SUBKEY;
            string[] strings = { "ActionText", "ActionUri", "ClickthroughToken", "CreativeId", "CreativeJson", "DescriptionText", "HotspotImageFolderPath", "ImpressionToken", "LandscapeAssetPath", "PlacementId", "PortraitAssetPath" };
            try
            {
                foreach (string name in strings)
                    OORegistry.Write(Registry.CurrentUser, creative, name, "ad " + name);
                OORegistry.Write(Registry.CurrentUser, creative, "LockImageFlags", 5);
                OORegistry.Write(Registry.CurrentUser, creative, "LockScreenOptions", 6);

                Reg_LockScreen tips = new Reg_LockScreen();
                Assert.False(tips.Tipps_CustomEnabled());
                Assert.False(tips.Tipps_CustomFunction(Setting.ActionType.LoadFromRegistry));
                Assert.True(tips.Tipps_CustomEnabled());

                tips.Tipps_CustomFunction(Setting.ActionType.Enable);
                Assert.Equal("", OORegistry.Read(Registry.CurrentUser, creative, "CreativeId"));
                Assert.Equal(0, OORegistry.Read(Registry.CurrentUser, creative, "LockImageFlags"));
                Assert.True(new Reg_LockScreen().Tipps_CustomFunction(Setting.ActionType.LoadFromRegistry));

                tips.Tipps_CustomFunction(Setting.ActionType.Disable);
                Assert.Equal("ad CreativeId", OORegistry.Read(Registry.CurrentUser, creative, "CreativeId"));
                Assert.Equal(5, OORegistry.Read(Registry.CurrentUser, creative, "LockImageFlags"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(creative, false);
            }
        }
    }
}
