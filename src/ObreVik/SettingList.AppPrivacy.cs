/*
 * Builds the App Privacy group of a SettingList, which is an ObservableCollection of
 * Setting_ViewModel items. It does this by creating one Setting after another and passing each to
 * AddItem. Each entry names one registry value, gives what its Enable and Disable actions write
 * there, and carries Windows and product version bounds; most also carry a recommendation level.
 * Nine IDs appear twice. One entry of each pair uses a per-user DeviceAccess key capped by
 * MaximumWindowsVersion Win10_1709_Redstone3, and the other uses a machine-wide ConsentStore key
 * with MinimumWindowsVersion Win10_1803_Redstone4. The remaining eight IDs have a single entry
 * each. Entries are added in the order written.
 */
namespace ObreVik {
	using System;
	using System.Collections.ObjectModel;
	using Microsoft.Win32;

	using ObreVik.View_Model;
	using ObreVik.Logic;
	using ObreVik.Properties;
	
	
	public partial class SettingList : ObservableCollection<Setting_ViewModel> {
		
		/// <summary>
		/// Adds all 26 App Privacy entries in a single pass, reusing one local variable. It takes
		/// no input, returns nothing, and acts on the collection only through AddItem. Each block
		/// starts with a fresh Setting, so no field set for one entry carries into the next.
		/// </summary>
		private void Add_AppPrivacy() {
		// P: App Privacy
			Setting setting;
			
			//Let Windows apps access your user account information
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// Init comes right after construction and gives the entry its ID, category and display
			// texts from Resources. The next block repeats the same ID and texts, so the pair
			// shows one permission under two registry locations.
			setting.Init("P007", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_UserAccountInfo, Resources.Setting_AppPrivacy_UserAccountInfo_Desc);
			// This is a per-user key under HKEY_CURRENT_USER. The kind is String and the value
			// name is "Value", matching the string payloads written by the two actions below. The
			// GUID subkey is used exactly as written.
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{C1D23ACC-752B-43E5-8448-8D0E519CD6D6}", RegistryValueKind.String, "Value"));
			// Enable writes the string "Deny" and is marked Neutral. Disable writes "Allow" and is
			// marked FactoryDefault. Every string entry in this method follows the same Deny/Allow
			// split, and each passes null as the fourth argument.
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// FirstVersion means this entry has no later product-version floor. The ConsentStore
			// successor builds its own floor on top of this value.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion;
			// Only a maximum Windows bound is set here. The successor instead sets only a minimum
			// of Win10_1803_Redstone4 and moves the registry location to ConsentStore.
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			// AddItem is the last step of every block and follows all property assignments.
			// Keeping that order means no entry is changed after it has been handed to the
			// collection.
			AddItem(setting);
			// Let apps use my user account information  (permission is now located under Settings/App privacy/Account info)
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// Both constructor bounds are Undefined here, while the predecessor passed
			// Win10_1507_Threshold1 first. Among the pairs, only P007 differs like this between
			// its two constructors.
			setting.Init("P007", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_UserAccountInfo, Resources.Setting_AppPrivacy_UserAccountInfo_Desc);
			// The ConsentStore subkey sits under HKEY_LOCAL_MACHINE, so the value is machine-wide
			// rather than per user. Under the usual registry permissions, writing it needs an
			// elevated process.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\userAccountInformation", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// Each ConsentStore successor takes its predecessor's floor expression and appends
			// Patched(1, 6, 1398). Here that is FirstVersion plus that term.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 6, 1398);
			// This is the lower Windows bound that separates this entry from its per-user twin,
			// which is capped at Win10_1709_Redstone3.
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			AddItem(setting);
			
			//Let Windows track app launches (improves Start and search results)
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1703_Redstone2, SystemInfo.WindowsVersion.Undefined);
			// P025 stands alone: its constructor gets Win10_1703_Redstone2 and no Minimum or
			// MaximumWindowsVersion is set afterwards.
			setting.Init("P025", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_TrackAppStart, Resources.Setting_AppPrivacy_TrackAppStart_Desc);
			// Unlike the permission entries, the value is a DWord named Start_TrackProgs under
			// Explorer\Advanced in the current user's hive.
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced", RegistryValueKind.DWord, "Start_TrackProgs"));
			// Enable writes the integer 0, matching the DWord kind. Changing the kind without the
			// payload, or the payload without the kind, would leave them out of step.
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 0, null));
			// Disable deletes the value instead of writing one, so its payload is null. Here the
			// FactoryDefault state is the absence of Start_TrackProgs, not a stored number.
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Delete, null, null));
			// The floor is Introduced(1, 5, 1389), with no Patched term added.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			AddItem(setting);
			
			//Let apps use diagnostic information about other apps
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// P023 has only this per-user DeviceAccess entry. No maximum Windows bound is set, so
			// unlike the paired IDs it has no ConsentStore twin to hand over to.
			setting.Init("P023", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_AppDiagnostics, Resources.Setting_AppPrivacy_AppDiagnostics_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{2297E4E2-5DBE-466D-A12B-0F8286F0D9CA}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// No Recommendation is set on this entry, nor on P025 or either P007 entry. Those four
			// keep whatever value Setting starts with.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			AddItem(setting);
			
			//Let apps use my camera
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// The camera pair begins here. Both of its entries pass Undefined for both constructor
			// bounds and rely on the Minimum or MaximumWindowsVersion set below.
			setting.Init("P012", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Camera, Resources.Setting_AppPrivacy_Camera_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{E5323777-F976-4f5b-9B55-B94699C46E44}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion;
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			// Limited is the recommendation used by every entry from here on, except the last one
			// in the method.
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps use my camera  (permission is now located under Settings/App privacy/Camera)
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// This is the second P012 entry; it shares the ID and texts of the per-user entry
			// above.
			setting.Init("P012", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Camera, Resources.Setting_AppPrivacy_Camera_Desc);
			// The ConsentStore subkey is named webcam, not camera, so subkey names do not always
			// follow the display text.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\webcam", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// As with P007, the floor is the predecessor's FirstVersion with Patched(1, 6, 1398)
			// appended.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps use my microphone
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// The microphone pair has the same shape as the camera pair: the same version bounds,
			// the same recommendation and the same Deny/Allow actions.
			setting.Init("P013", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Microphone, Resources.Setting_AppPrivacy_Microphone_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{2EEF81BE-33FA-4800-9670-1CD474972C3F}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The per-user entry keeps the bare FirstVersion floor.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion;
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps use my microphone (permission is now located under Settings/App privacy/Microphone)
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			setting.Init("P013", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Microphone, Resources.Setting_AppPrivacy_Microphone_Desc);
			// The machine-wide twin writes to the ConsentStore subkey named microphone.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\microphone", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// Again, FirstVersion gets Patched(1, 6, 1398) appended for the ConsentStore
			// successor.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps use my notifications
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// P019 is a single per-user DeviceAccess entry without a maximum Windows bound, like
			// P023, but it does carry the limited recommendation.
			setting.Init("P019", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Notifications, Resources.Setting_AppPrivacy_Notifications_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{52079E78-A92B-413F-B213-E8FE35712E72}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// Notifications share the Introduced(1, 5, 1389) floor with P023, P025 and P024.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps access my contacts
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// The contacts pair passes Win10_1507_Threshold1 to both constructors. The successor
			// also sets MinimumWindowsVersion to Win10_1803_Redstone4, so it carries two differing
			// Windows values.
			setting.Init("P020", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Contacts, Resources.Setting_AppPrivacy_Contacts_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{7D7E8402-7C54-4821-A34E-AEEFD62DED93}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The per-user contacts entry starts at Introduced(1, 5, 1389).
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps access my contacts  (permission is now located under Settings/App privacy/Contacts)
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// This is the second P020 entry: same ID, same texts, new location.
			setting.Init("P020", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Contacts, Resources.Setting_AppPrivacy_Contacts_Desc);
			// The ConsentStore subkey for this pair is named contacts.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\contacts", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The successor's floor is the predecessor's Introduced(1, 5, 1389) plus Patched(1, 6,
			// 1398).
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389) + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps access my calendar
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// The calendar pair passes Undefined to both constructors.
			setting.Init("P011", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Calendar, Resources.Setting_AppPrivacy_Calendar_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{D89823BA-7180-4B81-B50C-7E471E6121A3}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The per-user calendar floor already carries one Patched term, (1, 0, 1343), on top
			// of FirstVersion.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 0, 1343);
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps use my calendar  (permission is now located under Settings/App privacy/Calendar)
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// This is the second P011 entry, for the ConsentStore location.
			setting.Init("P011", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Calendar, Resources.Setting_AppPrivacy_Calendar_Desc);
			// The subkey is appointments, not calendar. Searching by display name alone would miss
			// it.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\appointments", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// Following the pair rule, the successor keeps both earlier terms and adds Patched(1,
			// 6, 1398), giving three terms: FirstVersion, Patched(1, 0, 1343) and Patched(1, 6,
			// 1398).
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 0, 1343) + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps access my call history
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// The call history pair matches the contacts pair, with Win10_1507_Threshold1 in both
			// constructors.
			setting.Init("P018", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_CallHistory, Resources.Setting_AppPrivacy_CallHistory_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{8BC668CF-7728-45BD-93F8-CF2B3B41D7AB}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The per-user floor is Introduced(1, 5, 1389).
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps access my call history  (permission is now located under Settings/App privacy/Call history)
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			setting.Init("P018", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_CallHistory, Resources.Setting_AppPrivacy_CallHistory_Desc);
			// The subkey is named phoneCallHistory.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\phoneCallHistory", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The floor is Introduced(1, 5, 1389) plus Patched(1, 6, 1398), as for contacts.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389) + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps access my email
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// The email pair follows the same layout as call history: same constructor bounds,
			// floors and recommendation.
			setting.Init("P021", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Email, Resources.Setting_AppPrivacy_Email_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{9231CB4C-BF57-4AF3-8C55-FDA7BFCC04C5}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			// This is the per-user cap shared by all nine DeviceAccess predecessors.
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps access my email  (permission is now located under Settings/App privacy/Email)
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			setting.Init("P021", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Email, Resources.Setting_AppPrivacy_Email_Desc);
			// The subkey is named email.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\email", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The floor is the predecessor's Introduced(1, 5, 1389) with Patched(1, 6, 1398)
			// appended.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389) + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps access my tasks
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			// The tasks pair is laid out exactly like the email pair.
			setting.Init("P022", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Tasks, Resources.Setting_AppPrivacy_Tasks_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{E390DF20-07DF-446D-B962-F5C953062741}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The per-user tasks entry starts at Introduced(1, 5, 1389).
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps access my tasks  (permission is now located under Settings/App privacy/Tasks)
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1507_Threshold1, SystemInfo.WindowsVersion.Undefined);
			setting.Init("P022", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Tasks, Resources.Setting_AppPrivacy_Tasks_Desc);
			// The subkey is userDataTasks rather than tasks.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\userDataTasks", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The floor is again Introduced(1, 5, 1389) plus Patched(1, 6, 1398).
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389) + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps access and send messages
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// The messaging pair passes Undefined to both constructors, like camera, microphone
			// and calendar.
			setting.Init("P014", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Messages, Resources.Setting_AppPrivacy_Messages_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{992AFA70-6F47-4148-B3E9-3003349C1548}", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The per-user messaging entry keeps the bare FirstVersion floor.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion;
			setting.MaximumWindowsVersion = SystemInfo.WindowsVersion.Win10_1709_Redstone3;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			// Let apps access and send messages  (permission is now located under Settings/App privacy/Messaging)
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			setting.Init("P014", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Messages, Resources.Setting_AppPrivacy_Messages_Desc);
			// The ConsentStore subkey for messaging is named chat.
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\chat", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The floor is FirstVersion plus Patched(1, 6, 1398), completing the ninth and last
			// pair.
			setting.MinimumOOSU10Version = ProductVersion.FirstVersion + ProductVersion.Patched(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Documents library
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// P029 exists only as a ConsentStore entry and has no per-user predecessor. Its string
			// payloads and actions still follow the Deny/Allow pattern.
			setting.Init("P029", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Documents, Resources.Setting_AppPrivacy_Documents_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\documentsLibrary", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// Entries without a predecessor use Introduced(1, 6, 1398) rather than appending
			// Patched(1, 6, 1398). P030, P031 and P032 below do the same.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1398);
			// The only Windows bound here is the Win10_1803_Redstone4 minimum, which is the same
			// one used by the paired successors.
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Pictures library
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// P030 uses the picturesLibrary subkey, with the same bounds and recommendation as
			// P029.
			setting.Init("P030", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Pictures, Resources.Setting_AppPrivacy_Pictures_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\picturesLibrary", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The floor is Introduced(1, 6, 1398), matching the other library entries.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Videos library
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// P031 uses the videosLibrary subkey and otherwise copies P029.
			setting.Init("P031", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_Videos, Resources.Setting_AppPrivacy_Videos_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\videosLibrary", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The floor is Introduced(1, 6, 1398), as for the two entries above.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Broad file system access
			setting = new Setting(SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion.Undefined);
			// P032 uses the broadFileSystemAccess subkey and is the last ConsentStore entry in
			// this method.
			setting.Init("P032", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_FileSystem, Resources.Setting_AppPrivacy_FileSystem_Desc);
			setting.SetRegistryKey(new Setting.RegKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\broadFileSystemAccess", RegistryValueKind.String, "Value"));
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, "Deny", null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, "Allow", null));
			// The floor is Introduced(1, 6, 1398), shared by all four entries that have no twin.
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 6, 1398);
			setting.MinimumWindowsVersion = SystemInfo.WindowsVersion.Win10_1803_Redstone4;
			setting.Recommendation = RecommendationType.limited;
			AddItem(setting);
			
			//Let apps run in the background
			setting = new Setting(SystemInfo.WindowsVersion.Win10_1703_Redstone2, SystemInfo.WindowsVersion.Undefined);
			// P024 is a single DWord entry whose constructor gets Win10_1703_Redstone2, the same
			// as P025.
			setting.Init("P024", Resources.Category_AppPrivacy, Resources.Setting_AppPrivacy_BackgroundApps, Resources.Setting_AppPrivacy_BackgroundApps_Desc);
			// The value is named GlobalUserDisabled. The name describes a disabled state, so the
			// Enable action writes the larger number.
			setting.SetRegistryKey(new Setting.RegKey(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\BackgroundAccessApplications", RegistryValueKind.DWord, "GlobalUserDisabled"));
			// Enable writes 1 and Disable writes 0. Unlike Start_TrackProgs, the FactoryDefault
			// state is stored as an explicit 0 rather than by deleting the value.
			setting.SetAction(Setting.ActionType.Enable, new Setting.Action(Setting.SettingType.Neutral, Setting.CommandType.Edit, 1, null));
			setting.SetAction(Setting.ActionType.Disable, new Setting.Action(Setting.SettingType.FactoryDefault, Setting.CommandType.Edit, 0, null));
			setting.MinimumOOSU10Version = ProductVersion.Introduced(1, 5, 1389);
			// Critical is used only here in this method; every other entry with a recommendation
			// gets limited.
			setting.Recommendation = RecommendationType.critical;
			AddItem(setting);
			
		}
	}
}
