using System;
using MelsaRa.ShutUp10.Lib.Engine.Config;
using MelsaRa.ShutUp10.WinApp.Accessibility;
using ObreVik.File;
using ObreVik.UI_Elements;
using Xunit;

namespace ObreVik.Tests
{
    public class ConfigTests : IDisposable
    {
        public ConfigTests()
        {
            System.IO.File.Delete(IniFile.FileName);
        }

        public void Dispose()
        {
            System.IO.File.Delete(IniFile.FileName);
        }

        [Fact]
        public void LanguageCode_IsSavedInTheIniFile()
        {
            Assert.Equal("", UICulture.ReadLangCodeFromConfig());
            Assert.True(UICulture.WriteLangCodeToConfig("de"));
            Assert.True(IniFile.Write("Other", "Culture", "fr"));
            Assert.True(UICulture.WriteLangCodeToConfig("it"));

            Assert.Equal("it", UICulture.ReadLangCodeFromConfig());
            Assert.Equal("fr", IniFile.Read("Other", "Culture"));
            Assert.Equal("", IniFile.Read("Other", "Missing"));
        }

        [Fact]
        public void HintSettings_AreReadBackAtTheNextStart()
        {
            UserSettingsManager manager = new UserSettingsManager();
            Assert.False(manager.UserSettings.HideOOVelmetorHint);
            manager.UserSettings.HideCurrentUserHint = "1.4.0.0";
            manager.UserSettings.HideOOVelmetorHint = true;
            Assert.True(manager.Save());

            UserSettings loaded = new UserSettingsManager().UserSettings;
            Assert.Equal("1.4.0.0", loaded.HideCurrentUserHint);
            Assert.Equal("", loaded.HideLocalMachineHint);
            Assert.True(loaded.HideOOVelmetorHint);
        }

        [Fact]
        public void AutomationIds_JoinTheirSegments()
        {
            Assert.Equal("Main.SettingsList.SettingItem.P001.Toggle", AutomationIdHelper.ForSettingToggle("P001"));
            Assert.Equal("Main.SettingsList.SettingItem.", AutomationIdHelper.ForSettingItem(null));
            Assert.Throws<ArgumentException>(() => AutomationIdHelper.Build());
        }
    }
}
