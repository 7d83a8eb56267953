/*
 * Builds the Windows Update and Miscellaneous entries of SettingList, a partial class that is an
 * ObservableCollection of Setting_ViewModel. Each of the two private methods builds
 * ObreVik.Logic.Setting objects with one repeated pattern. A setting is constructed with two
 * Windows version values and initialised with an ID, a category and resource texts. It then gets a
 * registry target and an Enable and a Disable action, plus optional extra keys, a recommendation,
 * a reboot flag and a minimum OOSU10 version. Finally it is handed to AddItem. Each setting is a
 * separate local object, so the only state these calls touch in common is the collection that
 * AddItem feeds.
 */
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Security.Principal;
using System.Windows;
namespace ObreVik
{
    public partial class SettingList : ObservableCollection<View_Model.Setting_ViewModel>
    {
        /// <summary>
        /// Add Windows Update Settings
        /// </summary>
        private void Add_WindowsUpdate()
        {
            //Setting: allow download mode
            ObreVik.Logic.Setting settingW001 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            // W001 is constructed with Win10_1507_Threshold1 as its first version argument and
            // Undefined as its second. The second argument is Undefined for every setting in this
            // file. As with every setting here, Init runs right after construction and attaches
            // the ID, category, name and description before any key or action is set.
            settingW001.Init("W001", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_SystemSettingsDownloadMode1, Properties.Resources.Setting_SystemSettingsDownloadMode1_Desc);
            // Targets the DODownloadMode DWORD under the DeliveryOptimization\Config key in HKLM.
            // W002 uses the same value name under the Policies branch, so the two settings write
            // to different keys despite sharing a value name.
            settingW001.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeliveryOptimization\Config", RegistryValueKind.DWord, "DODownloadMode"));
            // Each Action is built from a SettingType, a CommandType, a value and a trailing null.
            // Across both methods, every Enable action uses SettingType.Neutral and every Disable
            // action uses SettingType.FactoryDefault. Here Enable edits the DWORD to 0.
            settingW001.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            // Disable here uses Edit with 3 rather than Delete, so the value stays present after
            // Disable. W002 and W003, which share the download-mode resources, delete their values
            // instead.
            settingW001.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 3, null));
            // The minimum OOSU10 version is composed with the + operator on ProductVersion values:
            // FirstVersion plus one Patched(1, 4, 1387) entry. Settings with no later change use
            // FirstVersion alone. Settings that arrived later use Introduced(...) instead of
            // FirstVersion.
            settingW001.MinimumOOSU10Version = ObreVik.ProductVersion.FirstVersion + ProductVersion.Patched(1, 4, 1387);
            this.AddItem(settingW001);

            //Setting: allow download mode
            ObreVik.Logic.Setting settingW002 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            // W002 shares the download-mode category with W001 and W003 but has its own resource
            // name and description, so the three appear as distinct entries.
            settingW002.Init("W002", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_SystemSettingsDownloadMode2, Properties.Resources.Setting_SystemSettingsDownloadMode2_Desc);
            // Points at the Policies branch of HKLM rather than the DeliveryOptimization\Config
            // key used by W001.
            settingW002.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\DeliveryOptimization", RegistryValueKind.DWord, "DODownloadMode"));
            settingW002.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            // A Delete action passes null as its value because nothing is written. Every Delete
            // action in this file follows that pattern.
            settingW002.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingW002.MinimumOOSU10Version = ObreVik.ProductVersion.FirstVersion;
            this.AddItem(settingW002);

            //Setting: allow download mode
            ObreVik.Logic.Setting settingW003 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            // W003 is the only download-mode setting that works on the current user's hive rather
            // than HKLM.
            settingW003.Init("W003", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_SystemSettingsDownloadMode3, Properties.Resources.Setting_SystemSettingsDownloadMode3_Desc);
            // Registry.CurrentUser resolves to the hive of the account running the process, so
            // this value is set per user. The value name here is SystemSettingsDownloadMode, not
            // DODownloadMode.
            settingW003.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeliveryOptimization", RegistryValueKind.DWord, "SystemSettingsDownloadMode"));
            settingW003.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingW003.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingW003.MinimumOOSU10Version = ObreVik.ProductVersion.FirstVersion;
            this.AddItem(settingW003);

            //Setting: Allow automatic updates for speech features
            ObreVik.Logic.Setting settingW011 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1703_Redstone2, SystemInfo.WindowsVersion.Undefined);
            // W011 is the only setting in this file whose first version argument is
            // Win10_1703_Redstone2. It is added between W003 and W004, so the AddItem calls do not
            // follow numeric ID order.
            settingW011.Init("W011", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_AllowSpeechModelUpdate, Properties.Resources.Setting_AllowSpeechModelUpdate_Desc);
            // Targets AllowSpeechModelUpdate in the Speech policy key. Enable writes 0 and Disable
            // removes the value.
            settingW011.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Speech", RegistryValueKind.DWord, "AllowSpeechModelUpdate"));
            settingW011.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingW011.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            // Introduced(1, 6, 1394) takes the place of the FirstVersion-based sum, because this
            // entry has no earlier release to patch.
            settingW011.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1394);
            this.AddItem(settingW011);

            //Setting: defer upgrade
            ObreVik.Logic.Setting settingW004 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            // W004 passes Undefined for both version arguments, as do W005 through W010 and M001
            // through M003.
            settingW004.Init("W004", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_DeferUpgrade, Properties.Resources.Setting_DeferUpgrade_Desc);
            settingW004.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", RegistryValueKind.DWord, "DeferUpgrade"));
            // W004 is the only setting in this file that uses CommandType.Create. All three of its
            // keys, primary and additional, use Create for Enable.
            settingW004.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Create, 1, null));
            settingW004.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            // SetAdditionalRegistryKeysAndActions takes a key and then two actions by position:
            // the Neutral one first, matching Enable, and the FactoryDefault one second, matching
            // Disable. W004 calls it twice, so it carries three DWORDs under the same
            // WindowsUpdate policy key, each with a Create action and a Delete action.
            settingW004.SetAdditionalRegistryKeysAndActions(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", RegistryValueKind.DWord, "DeferUpgradePeriod"),
                new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Create, 1, null),
                new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            // DeferUpdatePeriod gets 0 while DeferUpgrade and DeferUpgradePeriod get 1. Each
            // number belongs only to its own value, so changing one leaves the other two as they
            // are.
            settingW004.SetAdditionalRegistryKeysAndActions(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", RegistryValueKind.DWord, "DeferUpdatePeriod"),
                new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Create, 0, null),
                new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            // Recommendation is set only on some settings. W004, W005, W009 and W010 in this
            // method use limited.
            settingW004.Recommendation = ObreVik.Logic.RecommendationType.limited;
            // FirstVersion plus a single Patched(1, 3, 1356) entry. This is the same additive form
            // used by W001.
            settingW004.MinimumOOSU10Version = ObreVik.ProductVersion.FirstVersion + ObreVik.ProductVersion.Patched(1, 3, 1356);
            this.AddItem(settingW004);

            //Setting: Indexing of automatic driver metadata
            ObreVik.Logic.Setting settingW005 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            // W005 covers driver metadata indexing. Its key lies outside the Policies branch,
            // under CurrentVersion.
            settingW005.Init("W005", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_AutomaticDriverMetadata, Properties.Resources.Setting_AutomaticDriverMetadata_Desc);
            // The key path "Device Metadata" contains a space and must be written exactly as
            // shown. The value is PreventDeviceMetadataFromNetwork.
            settingW005.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Device Metadata", RegistryValueKind.DWord, "PreventDeviceMetadataFromNetwork"));
            // Unlike W001, Enable writes 1 and Disable writes 0, both through Edit. The Disable
            // action therefore leaves the value present.
            settingW005.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 1, null));
            settingW005.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingW005.Recommendation = ObreVik.Logic.RecommendationType.limited;
            // This is the longest version chain in the file: FirstVersion + Patched(1, 0, 1344) +
            // Patched(1, 5, 1389) + Patched(1, 6, 1391). The last term matches the Introduced(1,
            // 6, 1391) that W010 uses.
            settingW005.MinimumOOSU10Version = ObreVik.ProductVersion.FirstVersion + ProductVersion.Patched(1, 0, 1344) + ProductVersion.Patched(1, 5, 1389) + ProductVersion.Patched(1, 6, 1391);
            this.AddItem(settingW005);

            //Setting: Automatic driver updates
            ObreVik.Logic.Setting settingW010 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            settingW010.Init("W010", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_AutomaticDriverUpdates, Properties.Resources.Setting_AutomaticDriverUpdates_Desc);
            // ExcludeWUDriversInQualityUpdate lives under the same WindowsUpdate policy key as
            // W004's three values, but W010 treats it as a separate setting.
            settingW010.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", RegistryValueKind.DWord, "ExcludeWUDriversInQualityUpdate"));
            // Enable writes 1 and Disable writes 0 through Edit, the same pair as W005.
            settingW010.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 1, null));
            settingW010.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingW010.Recommendation = ObreVik.Logic.RecommendationType.limited;
            // Introduced(1, 6, 1391) is the same triple that appears as a Patched term in W005.
            settingW010.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1391);
            this.AddItem(settingW010);

            //Setting: Automatically download updates for apps inside Windows Store
            ObreVik.Logic.Setting settingW009 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            // W009 targets AutoDownload under WindowsStore\WindowsUpdate in HKLM, outside the
            // Policies branch.
            settingW009.Init("W009", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_AutomaticStoreUpdates, Properties.Resources.Setting_AutomaticStoreUpdates_Desc);
            settingW009.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsStore\WindowsUpdate", RegistryValueKind.DWord, "AutoDownload"));
            // Both actions use Edit, Enable with 2 and Disable with 4, so the value is never
            // removed by this setting.
            settingW009.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 2, null));
            settingW009.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 4, null));
            // W009 assigns MinimumOOSU10Version before Recommendation, while most settings here do
            // the reverse. Both are plain property assignments on the same object.
            settingW009.MinimumOOSU10Version = ProductVersion.Introduced(1, 1, 1347);
            settingW009.Recommendation = ObreVik.Logic.RecommendationType.limited;
            this.AddItem(settingW009);

            //Setting: Automatic Windows Updates 1
            ObreVik.Logic.Setting settingW006 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            // W006 targets NoAutoUpdate in the WindowsUpdate\AU policy subkey, one level below the
            // key W004 and W010 use.
            settingW006.Init("W006", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_AutomaticWindowsUpdates1, Properties.Resources.Setting_AutomaticWindowsUpdates1_Desc);
            settingW006.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate\AU", RegistryValueKind.DWord, "NoAutoUpdate"));
            // Enable writes 1 through Edit, and Disable removes the value.
            settingW006.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 1, null));
            settingW006.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingW006.MinimumOOSU10Version = ProductVersion.FirstVersion;
            // W006, W007 and W008 are the only settings in this file marked critical.
            settingW006.Recommendation = ObreVik.Logic.RecommendationType.critical;
            this.AddItem(settingW006);

            //Setting: Automatic Windows Updates 2
            ObreVik.Logic.Setting settingW007 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            settingW007.Init("W007", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_AutomaticWindowsUpdates2, Properties.Resources.Setting_AutomaticWindowsUpdates2_Desc);
            // W007 targets the Start value of the wuauserv service key under
            // SYSTEM\CurrentControlSet\Services, rather than a SOFTWARE path like the other
            // Windows Update settings.
            settingW007.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\wuauserv", RegistryValueKind.DWord, "Start"));
            // Both actions use Edit, Enable with 4 and Disable with 3, so the Start value is
            // always kept and only its number changes.
            settingW007.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 4, null));
            settingW007.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 3, null));
            settingW007.Recommendation = ObreVik.Logic.RecommendationType.critical;
            settingW007.MinimumOOSU10Version = ObreVik.ProductVersion.Introduced(1, 0, 1342);
            // RequiresSystemReboot is set to true only here and on M015 in this file.
            settingW007.RequiresSystemReboot = true;
            this.AddItem(settingW007);

            //Setting: Windows Update for other products
            ObreVik.Logic.Setting settingW008 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            settingW008.Init("W008", Properties.Resources.Category_WindowsUpdate, Properties.Resources.Setting_WindowsUpdate_OtherProducts, Properties.Resources.Setting_WindowsUpdate_OtherProducts_Desc);
            // The subkey name under WindowsUpdate\Services is a fixed GUID string. Any change to a
            // character makes the setting address a different key.
            settingW008.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Services\7971f918-a847-4430-9279-4a52d1efe18d", RegistryValueKind.DWord, "RegisteredWithAU"));
            // Enable writes 0 to RegisteredWithAU, and Disable deletes the value.
            settingW008.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingW008.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingW008.MinimumOOSU10Version = ProductVersion.FirstVersion;
            settingW008.Recommendation = ObreVik.Logic.RecommendationType.critical;
            this.AddItem(settingW008);
        }

        /// <summary>
        /// Add Miscellaneous Settings
        /// </summary>
        private void Add_Miscellaneous()
        {
            //Setting: Allow Windows to display the feedback popup
            ObreVik.Logic.Setting settingM001 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            // All nine settings added in this method use Category_Miscellaneous.
            settingM001.Init("M001", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_Privacy_FeedbackReminders1, Properties.Resources.Setting_Privacy_FeedbackReminders1_Desc);
            // M001 and M002 share the HKCU Siuf\Rules key: M001 targets NumberOfSIUFInPeriod, and
            // M002 targets PeriodInNanoSeconds.
            settingM001.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Siuf\Rules", RegistryValueKind.DWord, "NumberOfSIUFInPeriod"));
            settingM001.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingM001.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingM001.MinimumOOSU10Version = ProductVersion.FirstVersion;
            this.AddItem(settingM001);

            //Setting: Feedback popup frequency
            ObreVik.Logic.Setting settingM002 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            settingM002.Init("M002", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_Privacy_FeedbackReminders2, Properties.Resources.Setting_Privacy_FeedbackReminders2_Desc);
            // Same key as M001 with a different value name. Enable writes 0 and Disable deletes
            // it, the same action pair as M001.
            settingM002.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Siuf\Rules", RegistryValueKind.DWord, "PeriodInNanoSeconds"));
            settingM002.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingM002.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingM002.MinimumOOSU10Version = ProductVersion.FirstVersion;
            this.AddItem(settingM002);

            //Setting: Show online search results for Starter Menu (Bing)
            ObreVik.Logic.Setting settingM003 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
            // M003 uses the Bing search resources and works on the current user's hive.
            settingM003.Init("M003", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_BingSearchEnabled, Properties.Resources.Setting_BingSearchEnabled_Desc);
            settingM003.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Search", RegistryValueKind.DWord, "BingSearchEnabled"));
            // Enable writes 0 to a value named BingSearchEnabled, so this setting's Enable state
            // runs opposite to the sense of the registry value's name. M004, M005 and M015 follow
            // the same pattern.
            settingM003.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingM003.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingM003.MinimumOOSU10Version = ProductVersion.FirstVersion;
            this.AddItem(settingM003);

            //Setting: Silently installed Apps
            ObreVik.Logic.Setting settingM004 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            // M004 and M005 both pass Win10_1507_Threshold1 as the first version argument.
            settingM004.Init("M004", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_SilentInstalledAppsEnabled, Properties.Resources.Setting_SilentInstalledAppsEnabled_Desc);
            // M004 and M005 share the ContentDeliveryManager key in HKCU: M004 targets
            // SilentInstalledAppsEnabled and M005 targets SoftLandingEnabled.
            settingM004.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\ContentDeliveryManager", RegistryValueKind.DWord, "SilentInstalledAppsEnabled"));
            settingM004.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            // Disable writes 1 through Edit instead of deleting, so the value stays present in
            // both states.
            settingM004.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 1, null));
            // M004 and M005 both use Introduced(1, 4, 1386).
            settingM004.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1386);
            this.AddItem(settingM004);

            //Setting: Do not allow to suggest replacements for earlier versions of Windows
            ObreVik.Logic.Setting settingM005 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            // M005 mirrors M004: same key, same actions and same version, differing only in value
            // name and resource texts.
            settingM005.Init("M005", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_SoftLandingEnabled, Properties.Resources.Setting_SoftLandingEnabled_Desc);
            settingM005.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\ContentDeliveryManager", RegistryValueKind.DWord, "SoftLandingEnabled"));
            settingM005.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingM005.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 1, null));
            settingM005.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1386);
            this.AddItem(settingM005);

            //Setting: Do not send any license activation information to Microsoft
            ObreVik.Logic.Setting settingM012 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            // M012 targets NoGenTicket under the Windows NT Software Protection Platform policy
            // key in HKLM.
            settingM012.Init("M012", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_NoGenTicket, Properties.Resources.Setting_NoGenTicket_Desc);
            settingM012.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows NT\CurrentVersion\Software Protection Platform", RegistryValueKind.DWord, "NoGenTicket"));
            // Enable writes 1, and Disable deletes the value.
            settingM012.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 1, null));
            settingM012.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            // M012, M013 and M014 all use Introduced(1, 6, 1397) and the limited recommendation.
            settingM012.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1397);
            settingM012.Recommendation = ObreVik.Logic.RecommendationType.limited;
            this.AddItem(settingM012);

            //Setting: Allow automatic updates for the availability of updated offline maps data
            ObreVik.Logic.Setting settingM013 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            settingM013.Init("M013", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_AutoDownloadAndUpdateMapData, Properties.Resources.Setting_AutoDownloadAndUpdateMapData_Desc);
            // M013 and M014 share the Maps policy key in HKLM: M013 targets
            // AutoDownloadAndUpdateMapData and M014 targets
            // AllowUntriggeredNetworkTrafficOnSettingsPage.
            settingM013.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\Maps", RegistryValueKind.DWord, "AutoDownloadAndUpdateMapData"));
            // Enable writes 0, and Disable deletes the value, the same action pair as M014.
            settingM013.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingM013.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingM013.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1397);
            settingM013.Recommendation = ObreVik.Logic.RecommendationType.limited;
            this.AddItem(settingM013);

            //Setting: Allow Maps to automatically update maps
            ObreVik.Logic.Setting settingM014 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
            // The resource names for M014 repeat the registry value name
            // AllowUntriggeredNetworkTrafficOnSettingsPage.
            settingM014.Init("M014", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_AllowUntriggeredNetworkTrafficOnSettingsPage, Properties.Resources.Setting_AllowUntriggeredNetworkTrafficOnSettingsPage_Desc);
            settingM014.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\Maps", RegistryValueKind.DWord, "AllowUntriggeredNetworkTrafficOnSettingsPage"));
            settingM014.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            settingM014.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Delete, null, null));
            settingM014.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1397);
            settingM014.Recommendation = ObreVik.Logic.RecommendationType.limited;
            this.AddItem(settingM014);

            //Setting: People Search => Show Contacts Button to quickly mail or chat with needed persons from within search box
            ObreVik.Logic.Setting settingM015 = new ObreVik.Logic.Setting(SystemInfo.WindowsVersion.Win10_1709_Redstone3, SystemInfo.WindowsVersion.Undefined);
            // M015 is the only setting in this file whose first version argument is
            // Win10_1709_Redstone3.
            settingM015.Init("M015", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_PeopleBand, Properties.Resources.Setting_PeopleBand_Desc);
            // Targets PeopleBand under Explorer\Advanced\People in the current user's hive.
            settingM015.SetRegistryKey(new ObreVik.Logic.Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\People", RegistryValueKind.DWord, "PeopleBand"));
            settingM015.SetAction(ObreVik.Logic.Setting.ActionType.Enable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.Neutral, ObreVik.Logic.Setting.CommandType.Edit, 0, null));
            // Disable writes 1 through Edit, like M004 and M005, so the value is not removed.
            settingM015.SetAction(ObreVik.Logic.Setting.ActionType.Disable, new ObreVik.Logic.Setting.Action(ObreVik.Logic.Setting.SettingType.FactoryDefault, ObreVik.Logic.Setting.CommandType.Edit, 1, null));
            // Introduced(1, 6, 1400) is the only use of that triple in this file.
            settingM015.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1400);
            // M015 is the second setting in this file, after W007, that sets RequiresSystemReboot.
            settingM015.RequiresSystemReboot = true;
            settingM015.Recommendation = ObreVik.Logic.RecommendationType.limited;
            this.AddItem(settingM015);
        }
    }
}
