/*
 * Builds the observable list of setting view models for Windows Explorer, NCSI, lock screen and
 * Edge entries; each entry describes one registry value and the two writes that switch it. Each
 * Add_ method builds a Logic.Setting, gives it a Windows version, an ID and resource strings
 * through Init, a registry target through SetRegistryKey, one Enable and one Disable action, a
 * minimum product version and optionally a recommendation, then hands it to AddItem. AddItem is
 * where items enter the collection. Only items whose IsValidOnThisWindows is true get their
 * registry state loaded and are wrapped in a Setting_ViewModel, while _Count_Total is raised for
 * every item passed in. Count_Total and Count_Added therefore differ by the number of settings
 * skipped on the running system.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Microsoft.Win32;
using ObreVik.View_Model;

namespace ObreVik
{
    public partial class SettingList: ObservableCollection<Setting_ViewModel>
    {
        // add all windows explorer related settings to list, will only add setting items that are compatible with current Windows version
        private void Add_WindowsExplorer()
        {

            // Every entry follows the same sequence: construct with a WindowsVersion, call Init,
            // call SetRegistryKey, make two SetAction calls, set MinimumOOSU10Version, optionally
            // set Recommendation, then call AddItem. AddItem comes last so that the object it
            // checks, loads and wraps is already fully configured.
            Logic.Setting settingM006 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            // Init takes the ID first, then the category, display name and description, the last
            // three from resource strings. The ID is a literal and is not derived from the
            // variable name, so renaming a variable does not change it.
            settingM006.Init("M006", Properties.Resources.Category_WindowsExplorer, Properties.Resources.Setting_SystemPaneSuggestionsEnabled, Properties.Resources.Setting_SystemPaneSuggestionsEnabled_Desc);
            // Because the value is under Registry.CurrentUser, it applies only to the account
            // running the program. The LocalMachine entries further down, such as O003, O001, N001
            // and E007, target machine-wide keys instead.
            settingM006.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\ContentDeliveryManager", Microsoft.Win32.RegistryValueKind.DWord, "SystemPaneSuggestionsEnabled"));
            // Polarity is inverted relative to the value name: Enable writes 0 to
            // SystemPaneSuggestionsEnabled and Disable writes 1. Switching this setting on in the
            // list therefore turns the registry flag off.
            settingM006.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            // The Disable action is tagged SettingType.FactoryDefault and writes 1 with an Edit
            // command. Many later entries instead pair FactoryDefault with CommandType.Delete and
            // a null value.
            settingM006.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Edit, 1));
            // Set from ProductVersion.Introduced(1, 4, 1386); other entries combine several
            // ProductVersion values with that type's + operator.
            settingM006.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1386);
            AddItem(settingM006);

            Logic.Setting settingM011 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            settingM011.Init("M011", Properties.Resources.Category_WindowsExplorer, Properties.Resources.Setting_Start_TrackDocs, Properties.Resources.Setting_Start_TrackDocs_Desc);
            settingM011.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced", Microsoft.Win32.RegistryValueKind.DWord, "Start_TrackDocs"));
            settingM011.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            settingM011.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Edit, 1));
            settingM011.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1391);
            // Unlike settingM006 above, which keeps the default recommendation, this entry is marked
            // limited.
            settingM011.Recommendation = Logic.RecommendationType.limited;
            AddItem(settingM011);

            Logic.Setting settingM010 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            settingM010.Init("M010", Properties.Resources.Category_WindowsExplorer, Properties.Resources.Setting_ShowSyncProviderNotifications, Properties.Resources.Setting_ShowSyncProviderNotifications_Desc);
            // Same Explorer\Advanced key as M011, but a different value name, so the two entries
            // act on separate values of one key. Both also share the minimum version (1, 6, 1391)
            // and the limited recommendation.
            settingM010.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced", Microsoft.Win32.RegistryValueKind.DWord, "ShowSyncProviderNotifications"));
            settingM010.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            settingM010.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Edit, 1));
            settingM010.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1391);
            settingM010.Recommendation = Logic.RecommendationType.limited;
            AddItem(settingM010);

            // O003 is gated on Win10_1709_Redstone3, a later release than the entries above it.
            // Whenever IsValidOnThisWindows is false for it, it still counts toward Count_Total
            // but never reaches the collection.
            Logic.Setting settingO003 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1709_Redstone3);
            settingO003.Init("O003", Properties.Resources.Category_WindowsExplorer, Properties.Resources.Setting_PreventNetworkTrafficPreUserSignIn, Properties.Resources.Setting_PreventNetworkTrafficPreUserSignIn_Desc);
            settingO003.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\OneDrive", Microsoft.Win32.RegistryValueKind.DWord, "PreventNetworkTrafficPreUserSignIn"));
            // Here the polarity matches the value name: Enable writes 1 to
            // PreventNetworkTrafficPreUserSignIn and Disable writes 0, the reverse of the Explorer
            // entries above. The key is under LocalMachine, so a write affects the whole machine
            // rather than one user.
            settingO003.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 1));
            settingO003.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Edit, 0));
            settingO003.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1394);
            settingO003.Recommendation = Logic.RecommendationType.limited;
            AddItem(settingO003);


            // O001 is the only entry in this file built with WindowsVersion.Undefined instead of a
            // named Windows release.
            Logic.Setting settingO001 = new Logic.Setting(SystemInfo.WindowsVersion.Undefined);
            settingO001.Init("O001", Properties.Resources.Category_WindowsExplorer, Properties.Resources.Setting_DisableOneDrive, Properties.Resources.Setting_DisableOneDrive_Desc);
            settingO001.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\OneDrive", Microsoft.Win32.RegistryValueKind.DWord, "DisableFileSyncNGSC"));
            settingO001.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 1));
            // Enable writes 1 to DisableFileSyncNGSC, but Disable issues CommandType.Delete with a
            // null value instead of writing 0. The two actions are therefore not mirror-image Edit
            // calls.
            settingO001.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            // Unlike every other entry, the minimum version starts from
            // ProductVersion.FirstVersion and adds Patched(1, 3, 1359) to it, rather than starting
            // from Introduced.
            settingO001.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 3, 1359);
            // One of only two entries marked critical in this file; the other is E006.
            settingO001.Recommendation = Logic.RecommendationType.critical;
            AddItem(settingO001);
        }


        // add all NCSI related settings to list, will only add setting items that are compatible with current Windows version
        private void Add_NCSI()
        {
            // N001 is the only entry gated on WinVista. It is filed under Category_Miscellaneous
            // even though Add_NCSI is what adds it.
            Logic.Setting s001 = new Logic.Setting(SystemInfo.WindowsVersion.WinVista);
            s001.Init("N001", Properties.Resources.Category_Miscellaneous, Properties.Resources.Setting_DisableNCSI, Properties.Resources.Setting_DisableNCSI_Desc);
            // The value sits in the SYSTEM\CurrentControlSet services tree of LocalMachine. Enable
            // writes 0 to EnableActiveProbing and Disable writes 1, again inverted relative to the
            // value name.
            s001.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\NlaSvc\Parameters\Internet", Microsoft.Win32.RegistryValueKind.DWord, "EnableActiveProbing"));
            s001.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s001.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Edit, 1));
            s001.MinimumOOSU10Version = ProductVersion.Introduced(1,3,1355);
            s001.Recommendation = Logic.RecommendationType.limited;
            AddItem(s001);

        }


        // add all lock screen related settings to list, will only add setting items that are compatible with current Windows version
        private void Add_LockScreen()
        {
            // K001 and K002 target two values in the same ContentDeliveryManager key that M006
            // uses. In each, Enable writes 0 and Disable writes 1.
            Logic.Setting s001 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s001.Init("K001", Properties.Resources.Category_LockScreen, Properties.Resources.Setting_LockScreen_DisableWindowsSpotlight, Properties.Resources.Setting_LockScreen_DisableWindowsSpotlight_Desc);
            s001.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\ContentDeliveryManager", Microsoft.Win32.RegistryValueKind.DWord, "RotatingLockScreenEnabled"));
            s001.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s001.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Edit, 1));
            s001.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1384);
            // The three lock screen entries are the only ones in this file marked recommended.
            s001.Recommendation = Logic.RecommendationType.recommended;
            AddItem(s001);

            Logic.Setting s002 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s002.Init("K002", Properties.Resources.Category_LockScreen, Properties.Resources.Setting_LockScreen_DisableTipsAndTricksOnLockScreen, Properties.Resources.Setting_LockScreen_DisableTipsAndTricksOnLockScreen_Desc);
            s002.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\ContentDeliveryManager", Microsoft.Win32.RegistryValueKind.DWord, "RotatingLockScreenOverlayEnabled"));
            s002.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s002.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Edit, 1));
            s002.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1384);
            s002.Recommendation = Logic.RecommendationType.recommended;
            AddItem(s002);


            // K005 is gated on Win10_1607_Redstone1. Unlike K001 and K002, its Disable action uses
            // CommandType.Delete with a null payload instead of writing a number.
            Logic.Setting s005 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1607_Redstone1);
            s005.Init("K005", Properties.Resources.Category_LockScreen, Properties.Resources.Setting_LockScreen_DisableToastsAboveLockScreen, Properties.Resources.Setting_LockScreen_DisableToastsAboveLockScreen_Desc);
            s005.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Notifications\Settings", Microsoft.Win32.RegistryValueKind.DWord, "NOC_GLOBAL_SETTING_ALLOW_TOASTS_ABOVE_LOCK"));
            s005.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s005.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s005.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1400);
            s005.Recommendation = Logic.RecommendationType.recommended;
            AddItem(s005);

        }


        // add all Edge related settings to list, will only add setting items that are compatible with current Windows version
        private void Add_Edge()
        {
            // Every Edge entry except E007 writes under the Edge AppContainer storage key in the
            // current user hive. In every Edge entry, Disable uses CommandType.Delete with a null
            // value.
            Logic.Setting s001 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s001.Init("E001", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_DisableTracking, Properties.Resources.Setting_Edge_DisableTracking_Desc);
            s001.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\Main", Microsoft.Win32.RegistryValueKind.DWord, "DoNotTrack"));
            // E001 is the only Edge entry whose Enable writes 1, here to DoNotTrack. The others
            // write 0, or the string "no" in the case of E009.
            s001.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 1));
            s001.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            // The minimum version is Introduced(1, 4, 1385) plus Patched(1, 4, 1387), combined by
            // ProductVersion's + operator. E002, E004, E005 and E006 use the same pair.
            s001.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1385) + ProductVersion.Patched(1, 4, 1387);
            AddItem(s001);

            Logic.Setting s002 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s002.Init("E002", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_DisableFlipAhead, Properties.Resources.Setting_Edge_DisableFlipAhead_Desc);
            s002.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\FlipAhead", Microsoft.Win32.RegistryValueKind.DWord, "FPEnabled"));
            s002.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s002.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s002.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1385) + ProductVersion.Patched(1, 4, 1387);
            AddItem(s002);

            Logic.Setting s003 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s003.Init("E003", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_DisableSearchSuggestions, Properties.Resources.Setting_Edge_DisableSearchSuggestions_Desc);
            s003.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\Main", Microsoft.Win32.RegistryValueKind.DWord, "ShowSearchSuggestionsGlobal"));
            s003.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s003.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            // E003 chains a third term, Patched(1, 6, 1400), onto that same pair, giving the
            // longest version expression in the file.
            s003.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1385) + ProductVersion.Patched(1, 4, 1387) + ProductVersion.Patched(1, 6, 1400);
            AddItem(s003);

            // E008 is added before E007, and E010 before E009. The collection keeps call order,
            // not the numeric order of the IDs.
            Logic.Setting s008 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1809_Redstone5);
            s008.Init("E008", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_DisableCortanaInEdge, Properties.Resources.Setting_Edge_DisableCortanaInEdge_Desc);
            s008.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\ServiceUI", Microsoft.Win32.RegistryValueKind.DWord, "EnableCortana"));
            s008.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s008.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s008.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1400);
            AddItem(s008);

            Logic.Setting s007 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1703_Redstone2);
            s007.Init("E007", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_AllowAddressBarDropdown, Properties.Resources.Setting_Edge_AllowAddressBarDropdown_Desc);
            // E007 is the one Edge entry under LocalMachine, in a PolicyManager Browser key, and
            // it is gated on Win10_1703_Redstone2.
            s007.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\PolicyManager\current\device\Browser", Microsoft.Win32.RegistryValueKind.DWord, "AllowAddressBarDropdown"));
            s007.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s007.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s007.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
            AddItem(s007);

            Logic.Setting s010 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s010.Init("E010", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_ShowSearchHistory, Properties.Resources.Setting_Edge_ShowSearchHistory_Desc);
            // For E010, ShowSearchHistory is the last segment of the key path, and the value name
            // argument is an empty string rather than a named value.
            s010.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\ServiceUI\ShowSearchHistory", Microsoft.Win32.RegistryValueKind.DWord, ""));
            s010.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s010.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s010.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1400);
            AddItem(s010);

            Logic.Setting s009 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s009.Init("E009", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_UseFormSuggest, Properties.Resources.Setting_Edge_UseFormSuggest_Desc);
            // E009 is the only entry with RegistryValueKind.String. Its Enable action therefore
            // carries the string "no" instead of an integer, to go with that kind.
            s009.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\Main", Microsoft.Win32.RegistryValueKind.String, "Use FormSuggest"));
            s009.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, "no"));
            s009.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s009.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1400);
            s009.Recommendation = Logic.RecommendationType.limited;
            AddItem(s009);

            // E004 and E005 are marked limited and E006 critical. The earlier Edge entries other
            // than E009 set no Recommendation and keep whatever default Logic.Setting has.
            Logic.Setting s004 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s004.Init("E004", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_DisableEncryptedMediaExtensions, Properties.Resources.Setting_Edge_DisableEncryptedMediaExtensions_Desc);
            s004.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\Privacy", Microsoft.Win32.RegistryValueKind.DWord, "EnableEncryptedMediaExtensions"));
            s004.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s004.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete,null));
            s004.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1385) + ProductVersion.Patched(1, 4, 1387);
            s004.Recommendation = Logic.RecommendationType.limited;
            AddItem(s004);

            Logic.Setting s005 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s005.Init("E005", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_DoNotOptimizeWindowsSearchResultsForScreenReaders, Properties.Resources.Setting_Edge_DoNotOptimizeWindowsSearchResultsForScreenReaders_Desc);
            s005.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\Main", Microsoft.Win32.RegistryValueKind.DWord, "OptimizeWindowsSearchResultsForScreenReaders"));
            s005.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s005.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s005.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1385) + ProductVersion.Patched(1, 4, 1387);
            s005.Recommendation = Logic.RecommendationType.limited;
            AddItem(s005);

            Logic.Setting s006 = new Logic.Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1);
            s006.Init("E006", Properties.Resources.Category_Edge, Properties.Resources.Setting_Edge_DisableSmartScreenFilter, Properties.Resources.Setting_Edge_DisableSmartScreenFilter_Desc);
            s006.SetRegistryKey(new Logic.Setting.RegKey(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\PhishingFilter", Microsoft.Win32.RegistryValueKind.DWord, "EnabledV9"));
            s006.SetAction(Logic.Setting.ActionType.Enable, new Logic.Setting.Action(Logic.Setting.SettingType.Neutral, Logic.Setting.CommandType.Edit, 0));
            s006.SetAction(Logic.Setting.ActionType.Disable, new Logic.Setting.Action(Logic.Setting.SettingType.FactoryDefault, Logic.Setting.CommandType.Delete, null));
            s006.MinimumOOSU10Version = ProductVersion.Introduced(1, 4, 1385) + ProductVersion.Patched(1, 4, 1387);
            s006.Recommendation = Logic.RecommendationType.critical;
            AddItem(s006);


        }

        // return the number of items in the total list
        public int Count_Total
        {
            // Counts every Setting passed to AddItem, compatible or not. AddItem does no duplicate
            // check, so running an Add_ method twice would count, and possibly add, its settings
            // again.
            get { return _Count_Total; }
        }

        // return the number of items added to the list (that are compatible with current Windows version)
        public int Count_Added
        {
            // Returns the collection's own Count, which covers only items AddItem actually added.
            // While nothing else removes items, Count_Total minus this value is the number of
            // skipped settings.
            get { return this.Count; }
        }


        /// <summary>
        /// Only runs the base constructor, so a new list starts empty and fills only as the Add_
        /// methods run.
        /// </summary>
        public SettingList() : base()
        {
            
        }

        // add a specific Setting item to the list
        private void AddItem(Logic.Setting item)
        {
            // When the check fails, nothing is loaded and nothing is added, but the total below is
            // still incremented.
            if (item.IsValidOnThisWindows)
            {
                // Registry state is read before the view model is built, so Setting_ViewModel
                // receives a setting whose current state is already known. Skipped items never
                // touch the registry here.
                item.LoadRegistryState();
                Add(new Setting_ViewModel(item));
            }

            // This line sits outside the if, so every call counts. For example, if two of the five
            // settings from Add_WindowsExplorer fail the check, Count_Total rises by 5 and
            // Count_Added by 3.
            _Count_Total += 1;
        }

        private string Filter = "", UserSID = "";
        private bool _IsGroupEnabled = true;

    }
}
