/*
 * Registers the entries for two categories in the collection: location and sensors, and user
 * behavior. Each entry is built the same way. A fresh Setting gets an identifier, a category and a
 * localized title and description through Init, then one registry value through SetRegistryKey, an
 * Enable and a Disable action, optional flags and a minimum version, and is then handed to
 * AddItem. Entries are added in the order shown, L001 to L008 and then U001 to U004. The two
 * methods share no state besides the collection that AddItem fills.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using ObreVik.Logic;
using ObreVik.Properties;
using ObreVik.View_Model;

namespace ObreVik
{
    public partial class SettingList : System.Collections.ObjectModel.ObservableCollection<ObreVik.View_Model.Setting_ViewModel>
    {
        /// <summary>
        /// Adds the eight location entries. Most target values under the LocationAndSensors policy
        /// key in LocalMachine, and L007 and L008 are the only ones written under CurrentUser.
        /// </summary>
        private void Add_Location()
        {
            //L001
            Setting tempSetting = new Setting();
            // Init takes the identifier first, then the category, title and description resources.
            // Each block carries its own identifier literal, here L001, so a copied block keeps
            // the old one until this argument is changed.
            tempSetting.Init("L001", Resources.Category_Location, Resources.Setting_DisableLocation1, Resources.Setting_DisableLocation1_Desc);
            // RegKey bundles the hive, the subkey path, the value kind and the value name; here it
            // is the DWord value DisableLocation under the machine-wide policy key.
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\LocationAndSensors", RegistryValueKind.DWord, "DisableLocation"));
            // Enable is paired with SettingType.Neutral and Edit with data 1, so enabling L001
            // writes DisableLocation = 1.
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 1));
            // Disable is paired with FactoryDefault and Delete with null data, so instead of
            // writing 0 it removes the value and leaves no policy value at all.
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            // FirstVersion stands alone here, with no Patched or Introduced term, as it also does
            // for L002, L003, U001 and U003.
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion;
            // The entry is complete before AddItem, and the next block assigns a new Setting to
            // tempSetting rather than changing the one just added.
            AddItem(tempSetting);

            //L002
            tempSetting = new Setting();
            tempSetting.Init("L002", Resources.Category_Location, Resources.Setting_DisableLocation2, Resources.Setting_DisableLocation2_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\LocationAndSensors", RegistryValueKind.DWord, "DisableWindowsLocationProvider"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 1));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion;
            AddItem(tempSetting);

            //L003
            tempSetting = new Setting();
            tempSetting.Init("L003", Resources.Category_Location, Resources.Setting_DisableLocationScripting, Resources.Setting_DisableLocationScripting_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\LocationAndSensors", RegistryValueKind.DWord, "DisableLocationScripting"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 1));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion;
            AddItem(tempSetting);

            //L004
            tempSetting = new Setting();
            tempSetting.Init("L004", Resources.Category_Location, Resources.Setting_DisableSensors, Resources.Setting_DisableSensors_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\LocationAndSensors", RegistryValueKind.DWord, "DisableSensors"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 1));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            // L004 is the first entry here to set Recommendation to limited and to flag
            // RequiresSystemReboot; L005 sets both as well, while L006 to L008 set only the
            // recommendation.
            tempSetting.Recommendation = RecommendationType.limited;
            tempSetting.RequiresSystemReboot = true;
            // The version combines FirstVersion with Patched(1,0,1346) through the + operator on
            // ProductVersion; L008 includes the same Patched term.
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1,0,1346);
            AddItem(tempSetting);

            //L005
            tempSetting = new Setting();
            tempSetting.Init("L005", Resources.Category_Location, Resources.Setting_DisableGeoLocationService1, Resources.Setting_DisableGeoLocationService1_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\lfsvc\Service\Configuration", RegistryValueKind.DWord, "Status"));
            // L005 inverts the usual pattern: Enable writes Status = 0 and Disable writes Status =
            // 1, both through Edit, so either action leaves a value in place rather than deleting
            // it.
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 0));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, 1));
            tempSetting.Recommendation = RecommendationType.limited;
            tempSetting.RequiresSystemReboot = true;
            // This version starts from Introduced(1, 0, 1345) rather than FirstVersion, and L006
            // adds Patched(1, 4, 1387) to the same starting point.
            tempSetting.MinimumOOSU10Version = ProductVersion.Introduced(1, 0, 1345);
            AddItem(tempSetting);

            //L006
            tempSetting = new Setting();
            tempSetting.Init("L006", Resources.Category_Location, Resources.Setting_DisableGeoLocationService2, Resources.Setting_DisableGeoLocationService2_Desc);
            // This uses the same 0 for Enable and 1 for Disable as L005, but on
            // SensorPermissionState under the Sensor Overrides key; L007 and L008 use the same
            // braced identifier in their paths.
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Sensor\Overrides\{BFA794E4-F964-4FDB-90F6-51056BFE4B44}", RegistryValueKind.DWord, "SensorPermissionState"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 0));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, 1));
            tempSetting.Recommendation = RecommendationType.limited;
            tempSetting.MinimumOOSU10Version = ProductVersion.Introduced(1, 0, 1345) + ProductVersion.Patched(1, 4, 1387);
            AddItem(tempSetting);

            //L007
            tempSetting = new Setting();
            tempSetting.Init("L007", Resources.Category_Location, Resources.Setting_Privacy_Location1, Resources.Setting_Privacy_Location1_Desc);
            // Unlike the rest of this method, the value kind is String, so the action data below
            // are strings rather than integers.
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{BFA794E4-F964-4FDB-90F6-51056BFE4B44}", RegistryValueKind.String, "Value"));
            // Enable writes "Deny" and Disable writes "Allow", both through Edit, so either action
            // leaves the value present.
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny"));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow"));
            // Three terms are combined here: FirstVersion and two Patched versions, one of which,
            // Patched(1,4,1387), also appears for L006 and U002.
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 0, 1344) + ProductVersion.Patched(1,4,1387);
            tempSetting.Recommendation = RecommendationType.limited;
            AddItem(tempSetting);

            //L008
            tempSetting = new Setting();
            tempSetting.Init("L008", Resources.Category_Location, Resources.Setting_Privacy_Location2, Resources.Setting_Privacy_Location2_Desc);
            // Like L006, this per-user SensorPermissionState is a DWORD, and Enable writes 0.
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Sensor\Permissions\{BFA794E4-F964-4FDB-90F6-51056BFE4B44}", RegistryValueKind.DWord, "SensorPermissionState"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 0));
            // Enable writes 0 with Edit, but Disable deletes the value instead of writing 1 as
            // L006 does on its machine-wide counterpart.
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 0, 1344) + ProductVersion.Patched(1, 0, 1346);
            tempSetting.Recommendation = RecommendationType.limited;
            AddItem(tempSetting);
        }

        /// <summary>
        /// Adds the four user-behavior entries. All of them use Create with data 0 for Enable
        /// rather than Edit, and all of them target LocalMachine.
        /// </summary>
        private void Add_UserBehavior()
        {
            //U001
            Setting tempSetting = new Setting();
            tempSetting.Init("U001", Resources.Category_UserBehavior, Resources.Setting_UserBehavior_AllowTelemetry1, Resources.Setting_UserBehavior_AllowTelemetry1_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\DataCollection", RegistryValueKind.DWord, "AllowTelemetry"));
            // Enabling U001 writes AllowTelemetry = 0 under the Policies DataCollection key, and
            // Disable then deletes that value.
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Create, 0));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion;
            AddItem(tempSetting);

            //U002
            tempSetting = new Setting();
            tempSetting.Init("U002", Resources.Category_UserBehavior, Resources.Setting_UserBehavior_AllowTelemetry2, Resources.Setting_UserBehavior_AllowTelemetry2_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\DataCollection", RegistryValueKind.DWord, "AllowTelemetry"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Create, 0));
            // U002 is the only entry in this method whose Disable writes a value, Edit with 3,
            // rather than deleting. Its key is the CurrentVersion Policies path, not the Policies
            // path used by U001.
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, 3));
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 4, 1387);
            AddItem(tempSetting);

            //U003
            tempSetting = new Setting();
            tempSetting.Init("U003", Resources.Category_UserBehavior, Resources.Setting_UserBehavior_AllowTelemetry3, Resources.Setting_UserBehavior_AllowTelemetry3_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\AppCompat", RegistryValueKind.DWord, "AITEnable"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Create, 0));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            tempSetting.MinimumOOSU10Version = ProductVersion.FirstVersion;
            AddItem(tempSetting);

            //U004
            tempSetting = new Setting(SystemInfo.WindowsVersion.Win10_1703_Redstone2);
            tempSetting.Init("U004", Resources.Category_UserBehavior, Resources.Setting_UserBehavior_TailoredExperiences, Resources.Setting_UserBehavior_TailoredExperiences_Desc);
            tempSetting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Privacy", RegistryValueKind.DWord, "TailoredExperiencesWithDiagnosticDataEnabled"));
            tempSetting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Create, 0));
            tempSetting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null));
            // This version starts at Introduced(1,5,1389), a numerically higher triple than any
            // other version term in this file.
            tempSetting.MinimumOOSU10Version = ProductVersion.Introduced(1,5,1389);
            AddItem(tempSetting);
        }
    }
}
