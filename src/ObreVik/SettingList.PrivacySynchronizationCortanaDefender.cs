using System.Collections.ObjectModel;
using Microsoft.Win32;
using ObreVik.View_Model;
using ObreVik.Logic;
using Res = ObreVik.Properties.Resources;
using static ObreVik.SystemInfo;
using O = ObreVik.Logic.Setting;
using RK = ObreVik.Logic.Setting.RegKey;
using A = ObreVik.Logic.Setting.Action;
using AC = ObreVik.Logic.Setting.ActionType;
using CT = ObreVik.Logic.Setting.CommandType;
using ST = ObreVik.Logic.Setting.SettingType;
using V = ObreVik.ProductVersion;

namespace ObreVik
{
    public partial class SettingList : ObservableCollection<Setting_ViewModel>
    {
        /// <summary>
        /// Adds one setting whose Enable action writes a value and whose Disable action (the
        /// factory default) writes the Windows default back, or deletes the value when there is
        /// none.
        /// </summary>
        private void AddValue(string id, string category, string name, string description, WindowsVersion minimum, RegistryKey key, string subKey, string valueName, int value, int? factoryValue = null, RecommendationType recommendation = RecommendationType.recommended)
        {
            O o = new O(minimum, WindowsVersion.Undefined);
            o.Init(id, category, name, description);
            o.SetRegistryKey(new RK(key, subKey, RegistryValueKind.DWord, valueName));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, value));
            o.SetAction(AC.Disable, factoryValue.HasValue ? new A(ST.FactoryDefault, CT.Edit, factoryValue.Value) : new A(ST.FactoryDefault, CT.Delete));
            o.MinimumOOSU10Version = V.FirstVersion;
            o.Recommendation = recommendation;
            AddItem(o);
        }

        private void Add_Privacy()
        {
            string c = Res.Category_Privacy;
            RegistryKey HKLM = Registry.LocalMachine, HKCU = Registry.CurrentUser;

            AddValue("P001", c, Res.Setting_Privacy_AdvertisingInfo1, Res.Setting_Privacy_AdvertisingInfo1_Desc, WindowsVersion.Win10_1507_Threshold1, HKCU, @"SOFTWARE\Microsoft\Windows\CurrentVersion\AdvertisingInfo", "Enabled", 0, 1);
            AddValue("P002", c, Res.Setting_Privacy_AdvertisingInfo2, Res.Setting_Privacy_AdvertisingInfo2_Desc, WindowsVersion.Win10_1507_Threshold1, HKLM, @"SOFTWARE\Policies\Microsoft\Windows\AdvertisingInfo", "DisabledByGroupPolicy", 1);
            AddValue("P003", c, Res.Setting_Privacy_EnableWebContentEvaluation, Res.Setting_Privacy_EnableWebContentEvaluation_Desc, WindowsVersion.Win8, HKCU, @"SOFTWARE\Microsoft\Windows\CurrentVersion\AppHost", "EnableWebContentEvaluation", 0, 1, RecommendationType.critical);
            AddValue("P004", c, Res.Setting_Privacy_HttpAcceptLanguageOptOut, Res.Setting_Privacy_HttpAcceptLanguageOptOut_Desc, WindowsVersion.Win8, HKCU, @"Control Panel\International\User Profile", "HttpAcceptLanguageOptOut", 1);
            AddValue("P005", c, Res.Setting_Privacy_DisableSendingTypingInfo, Res.Setting_Privacy_DisableSendingTypingInfo_Desc, WindowsVersion.Win10_1507_Threshold1, HKCU, @"SOFTWARE\Microsoft\Input\TIPC", "Enabled", 0, 1);
            AddValue("P006", c, Res.Setting_Privacy_PreventHandwritingDataSharing, Res.Setting_Privacy_PreventHandwritingDataSharing_Desc, WindowsVersion.Undefined, HKLM, @"SOFTWARE\Policies\Microsoft\Windows\TabletPC", "PreventHandwritingDataSharing", 1);
            AddValue("P008", c, Res.Setting_Privacy_PreventHandwritingErrorReports, Res.Setting_Privacy_PreventHandwritingErrorReports_Desc, WindowsVersion.Undefined, HKLM, @"SOFTWARE\Policies\Microsoft\Windows\HandwritingErrorReports", "PreventHandwritingErrorReports", 1);
            AddValue("P009", c, Res.Setting_Privacy_DisableInventory, Res.Setting_Privacy_DisableInventory_Desc, WindowsVersion.Undefined, HKLM, @"SOFTWARE\Policies\Microsoft\Windows\AppCompat", "DisableInventory", 1);
            AddValue("P010", c, Res.Setting_Privacy_NoLockScreenCamera, Res.Setting_Privacy_NoLockScreenCamera_Desc, WindowsVersion.Win8, HKLM, @"SOFTWARE\Policies\Microsoft\Windows\Personalization", "NoLockScreenCamera", 1, null, RecommendationType.limited);
            AddValue("P015", c, Res.Setting_Privacy_CEIPEnable, Res.Setting_Privacy_CEIPEnable_Desc, WindowsVersion.Undefined, HKLM, @"SOFTWARE\Policies\Microsoft\SQMClient\Windows", "CEIPEnable", 0);
            AddValue("P016", c, Res.Setting_Privacy_AllowExperimentation, Res.Setting_Privacy_AllowExperimentation_Desc, WindowsVersion.Win10_1507_Threshold1, HKLM, @"SOFTWARE\Microsoft\PolicyManager\current\device\System", "AllowExperimentation", 0);
            AddValue("P017", c, Res.Setting_Privacy_BluetoothAllowAdvertising, Res.Setting_Privacy_BluetoothAllowAdvertising_Desc, WindowsVersion.Win10_1507_Threshold1, HKLM, @"SOFTWARE\Microsoft\PolicyManager\current\device\Bluetooth", "AllowAdvertising", 0, null, RecommendationType.limited);
            AddValue("P026", c, Res.Setting_Privacy_ToastEnabled, Res.Setting_Privacy_ToastEnabled_Desc, WindowsVersion.Win8, HKCU, @"SOFTWARE\Microsoft\Windows\CurrentVersion\PushNotifications", "ToastEnabled", 0, 1, RecommendationType.limited);
            AddValue("P027", c, Res.Setting_Privacy_Biometrics, Res.Setting_Privacy_Biometrics_Desc, WindowsVersion.Undefined, HKLM, @"SOFTWARE\Policies\Microsoft\Biometrics", "Enabled", 0, null, RecommendationType.limited);
            AddValue("P028", c, Res.Setting_Privacy_AllowMessageSync, Res.Setting_Privacy_AllowMessageSync_Desc, WindowsVersion.Win10_1607_Redstone1, HKLM, @"SOFTWARE\Policies\Microsoft\Windows\Messaging", "AllowMessageSync", 0);
        }

        private void Add_Synchronization()
        {
            string c = Res.Category_Synchronization;
            const string GROUPS = @"SOFTWARE\Microsoft\Windows\CurrentVersion\SettingSync\Groups\";

            // Y001: the policy that turns off all synchronization, and forbids users to turn it on
            O o = new O(WindowsVersion.Win8, WindowsVersion.Undefined);
            o.Init("Y001", c, Res.Setting_Sync_Enabled, Res.Setting_Sync_Enabled_Desc);
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\SettingSync", RegistryValueKind.DWord, "DisableSettingSync"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 2));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
            o.SetAdditionalRegistryKeysAndActions(new RK(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\SettingSync", RegistryValueKind.DWord, "DisableSettingSyncUserOverride"),
                new A(ST.Neutral, CT.Edit, 1),
                new A(ST.FactoryDefault, CT.Delete));
            o.MinimumOOSU10Version = V.FirstVersion;
            o.Recommendation = RecommendationType.limited;
            AddItem(o);

            // Y002-Y007: the user's own switches, one for each group of synchronized settings
            AddValue("Y002", c, Res.Setting_Sync_Design, Res.Setting_Sync_Design_Desc, WindowsVersion.Win8, Registry.CurrentUser, GROUPS + "Personalization", "Enabled", 0, 1, RecommendationType.limited);
            AddValue("Y003", c, Res.Setting_Sync_Browser, Res.Setting_Sync_Browser_Desc, WindowsVersion.Win8, Registry.CurrentUser, GROUPS + "BrowserSettings", "Enabled", 0, 1);
            AddValue("Y004", c, Res.Setting_Sync_Credentials, Res.Setting_Sync_Credentials_Desc, WindowsVersion.Win8, Registry.CurrentUser, GROUPS + "Credentials", "Enabled", 0, 1);
            AddValue("Y005", c, Res.Setting_Sync_Language, Res.Setting_Sync_Language_Desc, WindowsVersion.Win8, Registry.CurrentUser, GROUPS + "Language", "Enabled", 0, 1, RecommendationType.limited);
            AddValue("Y006", c, Res.Setting_Sync_Accessibility, Res.Setting_Sync_Accessibility_Desc, WindowsVersion.Win8, Registry.CurrentUser, GROUPS + "Accessibility", "Enabled", 0, 1, RecommendationType.limited);
            AddValue("Y007", c, Res.Setting_Sync_Windows, Res.Setting_Sync_Windows_Desc, WindowsVersion.Win8, Registry.CurrentUser, GROUPS + "Windows", "Enabled", 0, 1, RecommendationType.limited);
        }

        private void Add_Cortana()
        {
            string c = Res.Category_Cortana;
            const string SEARCH = @"SOFTWARE\Policies\Microsoft\Windows\Windows Search";
            const string INPUT = @"SOFTWARE\Microsoft\InputPersonalization";
            RegistryKey HKLM = Registry.LocalMachine, HKCU = Registry.CurrentUser;

            AddValue("C001", c, Res.Setting_Cortana_AllowCortana, Res.Setting_Cortana_AllowCortana_Desc, WindowsVersion.Win10_1507_Threshold1, HKLM, SEARCH, "AllowCortana", 0);
            AddValue("C002", c, Res.Setting_Cortana_AllowSearchToUseLocation, Res.Setting_Cortana_AllowSearchToUseLocation_Desc, WindowsVersion.Win10_1507_Threshold1, HKLM, SEARCH, "AllowSearchToUseLocation", 0);
            AddValue("C003", c, Res.Setting_Cortana_DisableWebSearch, Res.Setting_Cortana_DisableWebSearch_Desc, WindowsVersion.Win8, HKLM, SEARCH, "DisableWebSearch", 1);
            AddValue("C004", c, Res.Setting_Cortana_ConnectedSearchUseWeb, Res.Setting_Cortana_ConnectedSearchUseWeb_Desc, WindowsVersion.Win8, HKLM, SEARCH, "ConnectedSearchUseWeb", 0);
            AddValue("C005", c, Res.Setting_Cortana_AllowCloudSearch, Res.Setting_Cortana_AllowCloudSearch_Desc, WindowsVersion.Win10_1709_Redstone3, HKLM, SEARCH, "AllowCloudSearch", 0);
            AddValue("C006", c, Res.Setting_Cortana_DisableModelUpdates, Res.Setting_Cortana_DisableModelUpdates_Desc, WindowsVersion.Win10_1507_Threshold1, HKLM, @"SOFTWARE\Microsoft\Speech_OneCore\Preferences", "ModelDownloadAllowed", 0);
            AddValue("C007", c, Res.Setting_Cortana_InputPersonalization1, Res.Setting_Cortana_InputPersonalization1_Desc, WindowsVersion.Win10_1507_Threshold1, HKCU, INPUT, "RestrictImplicitInkCollection", 1, 0);
            AddValue("C008", c, Res.Setting_Cortana_InputPersonalization2, Res.Setting_Cortana_InputPersonalization2_Desc, WindowsVersion.Win10_1507_Threshold1, HKCU, INPUT, "RestrictImplicitTextCollection", 1, 0);
            AddValue("C009", c, Res.Setting_Cortana_InputPersonalization3, Res.Setting_Cortana_InputPersonalization3_Desc, WindowsVersion.Win10_1507_Threshold1, HKCU, INPUT + @"\TrainedDataStore", "HarvestContacts", 0, 1);
            AddValue("C010", c, Res.Setting_Cortana_InputPersonalization4, Res.Setting_Cortana_InputPersonalization4_Desc, WindowsVersion.Win10_1507_Threshold1, HKCU, @"SOFTWARE\Microsoft\Personalization\Settings", "AcceptedPrivacyPolicy", 0, 1);
            AddValue("C011", c, Res.Setting_SearchboxTaskbarMode, Res.Setting_SearchboxTaskbarMode_Desc, WindowsVersion.Win10_1507_Threshold1, HKCU, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Search", "SearchboxTaskbarMode", 0, 2, RecommendationType.limited);
        }

        private void Add_WindowsDefender()
        {
            string c = Res.Category_WindowsDefender;
            const string DEFENDER = @"SOFTWARE\Policies\Microsoft\Windows Defender";

            // D001 turns the whole virus protection off, which needs a restart
            O o = new O(WindowsVersion.Win8, WindowsVersion.Undefined);
            o.Init("D001", c, Res.Setting_WindowsDefender, Res.Setting_WindowsDefender_Desc);
            o.SetRegistryKey(new RK(Registry.LocalMachine, DEFENDER, RegistryValueKind.DWord, "DisableAntiSpyware"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 1));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
            o.MinimumOOSU10Version = V.FirstVersion;
            o.Recommendation = RecommendationType.critical;
            o.RequiresSystemReboot = true;
            AddItem(o);

            AddValue("D002", c, Res.Setting_WindowsDefender_SpyNetMembership, Res.Setting_WindowsDefender_SpyNetMembership_Desc, WindowsVersion.Win8, Registry.LocalMachine, DEFENDER + @"\Spynet", "SpynetReporting", 0, null, RecommendationType.limited);
            AddValue("D003", c, Res.Setting_WindowsDefender_SubmitSamplesConsent, Res.Setting_WindowsDefender_SubmitSamplesConsent_Desc, WindowsVersion.Win8, Registry.LocalMachine, DEFENDER + @"\Spynet", "SubmitSamplesConsent", 2, null, RecommendationType.limited);
            AddValue("D004", c, Res.Setting_WindowsDefender_DontReportInfectionInformation, Res.Setting_WindowsDefender_DontReportInfectionInformation_Desc, WindowsVersion.Undefined, Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\MRT", "DontReportInfectionInformation", 1);
        }
    }
}
