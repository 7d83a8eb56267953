/*
 * Holds the list of setting view models shown in a WPF DataGrid and links it to that grid's
 * default collection view for grouping and filtering. Init clears the list and fills it by calling
 * each Add_ method. Those methods build Setting objects that hold a registry key, an enable action
 * and a disable action, then pass each one to AddItem. InitListView must run before any grouping,
 * filtering or ShowOnlyChangedItems change, because those paths read the DataGrid field. The
 * Get/Set/DiffRegSettings methods exchange the enabled states as dictionaries keyed by setting ID,
 * and they skip items without write access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using ObreVik.View_Model;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;
using ObreVik.Logic;
using System.Security.Principal;
using Microsoft.Win32;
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
        /// Assigned only in InitListView. RefreshListView, SetFilter and RefreshFilter dereference
        /// it, so they need InitListView to have run first.
        /// </summary>
        private DataGrid DataGrid;
        private bool _ShowOnlyChangedItems = false;
        private int _Count_Total = 0;

        /// <summary>
        /// Gets or sets a value indicating whether only changed items in the registry should be shown
        /// </summary>
        public bool ShowOnlyChangedItems
        {
            get
            {
                return _ShowOnlyChangedItems;
            }
            set
            {
                // Every assignment rebuilds grouping and the filter, even when the value has not
                // changed, and it needs the DataGrid to be set.
                _ShowOnlyChangedItems = value;
                RefreshListView();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the windows system should be restarted to fully take effect of the changes
        /// </summary>
        public bool SystemMustBeRebooted
        {
            get
            {
                // True as soon as any item reports that it needs a reboot. An empty list gives
                // false.
                return (from p in this
                        where p.SystemMustBeRebooted
                        select p).Count() > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a least one change occured
        /// </summary>
        public bool AtLeastOneChangeOccured
        {
            get
            {
                // True if any item's Changed flag is set. This is separate from
                // ChangedComparedToLastStart, which DiffRegSettings sets.
                return (from p in this
                        where p.Changed
                        select p).Count() > 0;
            }
        }

        /// <summary>
        /// Sets all items with given recommendation to a desired status
        /// </summary>
        /// <param name="recommendation">recommendation of items to be set</param>
        /// <param name="enabled">target status</param>
        public void SetEnabled(RecommendationType recommendation, bool enabled)
        {
            try
            {
                // Selection is a bitwise flag test, so an item is included when its Recommendation
                // shares any bit with the argument. Passing a combination of flags affects every
                // item matching any one of them.
                foreach (Setting_ViewModel item in (from p in this
                                                    where (p.Recommendation & recommendation) > 0
                                                    select p))
                {
                    // If a setter throws, the loop stops and the empty catch swallows the error.
                    // Items handled before it keep their new state, and the items after it are
                    // left untouched.
                    item.Enabled = enabled;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets all items with given recommendation to factory settings
        /// </summary>
        /// <param name="recommendation">recommendation of items to be set</param>
        public void ResetToFactory(RecommendationType recommendation)
        {
            try
            {
                foreach (Setting_ViewModel item in (from p in this
                                                    where (p.Recommendation & recommendation) > 0
                                                    select p))
                {
                    // Items are matched by the same bitwise test as SetEnabled. Errors end the
                    // loop silently, as they do there.
                    item.ResetToFactory();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets an registry item with write access to a desired status
        /// </summary>
        /// <param name="id">registry item to be set</param>
        /// <param name="enabled">target status</param>
        /// <returns>true, if there was a change on the item</returns>
        private bool SetEnabled(string id, bool enabled)
        {
            try
            {
                // Takes the first item with this ID. A missing ID gives false instead of an
                // exception.
                Setting_ViewModel item = (from p in this
                                          where p.ID == id
                                          select p).FirstOrDefault();
                if (item == null) return false;
                // Writes only when the item is writable and the target differs, so the true result
                // means a real change. SetRegSettings counts these results.
                if (item.HasWriteAccess)
                    if (item.Enabled != enabled)
                    {
                        item.Enabled = enabled;
                        return true;
                    }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value (enabled status) of a registry item
        /// </summary>
        /// <param name="id">registry item to be read</param>
        /// <returns>enabled status</returns>
        private bool? GetEnabled(string id)
        {
            try
            {
                Setting_ViewModel item = (from p in this
                                          where p.ID == id
                                          select p).FirstOrDefault();
                // Returns null both for an unknown ID and for an item without write access.
                // DiffRegSettings relies on this to skip such keys.
                if (item == null) return null;
                if (item.HasWriteAccess)
                    return item.Enabled;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Determines whether write access on all registry items is possible
        /// </summary>
        /// <returns>true, if all keys have write access</returns>
        public bool HasWriteAccessForAllKeys()
        {
            try
            {
                // Stops at the first null or non-writable item. An empty collection falls through
                // and returns true.
                foreach (Setting_ViewModel item in this)
                {
                    if (item == null) return false;
                    if (!item.HasWriteAccess) return false;
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Sets the changed-since-last-start flag of a registry item with write access
        /// </summary>
        /// <param name="id">registry item to be set</param>
        /// <param name="changed">target flag</param>
        /// <returns>true, if there was a change on the item</returns>
        private bool SetChanged(string id, bool changed)
        {
            try
            {
                // First throws when no item has the ID, and the catch turns that into false, which
                // matches the null check used by the sibling methods.
                Setting_ViewModel item = (from p in this
                                          where p.ID == id
                                          select p).First();
                if (item.HasWriteAccess)
                    if (item.ChangedComparedToLastStart != changed)
                    {
                        item.ChangedComparedToLastStart = changed;
                        return true;
                    }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public void InitListView(DataGrid view)
        {
            // The field is assigned before IsGroupEnabled below, because that setter can call
            // RefreshListView, which reads DataGrid.
            this.DataGrid = view;
            DataGrid.ItemsSource = this;

            // The setter refreshes only when the value actually changes. The explicit refresh
            // after it makes sure the view is set up on the first call either way.
            this.IsGroupEnabled = true;

            RefreshListView();
        }

        public void RefreshListView()
        {
            // Gets the shared default view over this collection. Grouping and filtering applied
            // here affect what the grid displays, not the list contents.
            ICollectionView itemSourceList = CollectionViewSource.GetDefaultView(DataGrid.ItemsSource);
            if (itemSourceList != null)
            {
                if (itemSourceList.CanGroup == true)
                {
                    // Categories
                    // -----------------------------
                    // Clear current grouping groups
                    itemSourceList.GroupDescriptions.Clear();

                    // Grouping by the Category property is the alternative to showing the category
                    // column. The column is hidden while groups are active and shown when they are
                    // off.
                    if (IsGroupEnabled)
                        // Group by 'Category'
                        itemSourceList.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
                    
                    // Single throws unless exactly one column header equals the localized category
                    // caption. The column itself is kept, so a reordered column is still found.
                    DataGridColumn categoryColumn = DataGrid.Columns.Single(c => c.Header.ToString() == Res.DataGrid_RegSetting_Category);
                    categoryColumn.Visibility = IsGroupEnabled ? Visibility.Collapsed : Visibility.Visible;
                }
            }

            // Clears the selection so that no stale row stays selected after regrouping or
            // refiltering.
            DataGrid.SelectedIndex = -1;

            RefreshFilter();
        }

        /// <summary>
        /// Predicate for the collection view. An item passes the text filter when its lowercased
        /// name or description contains Filter. It must then also pass the changed-only check when
        /// that mode is on. For example, with Filter "wifi" a setting named "WiFi Sense" passes,
        /// and with changed-only mode on it stays only if Changed or ChangedComparedToLastStart is
        /// true.
        /// </summary>
        private bool FilterItem(object e)
        {
            bool retVal = false;

            Setting_ViewModel entity = e as Setting_ViewModel;
            if (entity != null)
            {
                // With no filter text, every view model passes the text stage.
                if (Filter != "")
                {
                    if ((entity.Name.ToLower().IndexOf(Filter) >= 0) || (entity.Description.ToLower().IndexOf(Filter) >= 0))
                    {
                        // A matching item records the search text, presumably for highlighting.
                        // SetFilter clears it on all items before the view filters again.
                        entity.SearchText = Filter;
                        retVal = true;
                    }
                    else
                        retVal = false;
                }
                else retVal = true;

                // This reads the changed-only flag through Globals.SettingList rather than through
                // this instance.
                if (retVal && Globals.SettingList.ShowOnlyChangedItems)
                {
                    if (entity.Changed || entity.ChangedComparedToLastStart) retVal = true;
                    else retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The incoming text is compared before lowercasing, but it is stored lowercased.
        /// FilterItem compares against lowercased names, so the search ignores case.
        /// </summary>
        public void SetFilter(string filter)
        {
            if (Filter == filter) return;

            Filter = filter.ToLower();
            foreach (Setting_ViewModel entity in this)
            {
                entity.SearchText = "";
            }

            DataGrid.SelectedIndex = -1;

            RefreshFilter();
        }

        private void RefreshFilter()
        {
            // With neither a search text nor changed-only mode, the filter is set to null, so the
            // view shows every item without calling FilterItem.
            CollectionViewSource.GetDefaultView(DataGrid.ItemsSource).Filter = (Filter != "" || ShowOnlyChangedItems) ? FilterItem : (Predicate<object>)null;
        }

        public bool IsGroupEnabled
        {
            get
            {
                return _IsGroupEnabled;
            }
            set
            {
                // Refreshes only on a real change, so setting the same value again does no view
                // work.
                if (value != _IsGroupEnabled)
                {
                    _IsGroupEnabled = value;
                    RefreshListView();
                }
            }
        }

        public void SetGroup(bool enabled)
        {
            // Returns early when nothing would change. Otherwise the property setter refreshes the
            // view and the next line refreshes it again.
            if (IsGroupEnabled == enabled) return;

            IsGroupEnabled = enabled;
            RefreshListView();
        }

        /// <summary>
        /// Gets all current registry settings
        /// </summary>
        /// <returns>a dictionary with (key, value) pairs</returns>
        public Dictionary<string, bool?> GetRegSettings()
        {
            // Values come from each item's Enabled state, whatever its write access. GetEnabled,
            // by contrast, reports null for non-writable items.
            Dictionary<string, bool?> values = new Dictionary<string, bool?>();
            // With /ignoreos an ID may stand twice; the first entry is kept, as GetEnabled reads it.
            foreach (Setting_ViewModel item in this)
                if (!values.ContainsKey(item.ID))
                    values.Add(item.ID, item.Enabled);
            return values;
        }

        /// <summary>
        /// Sets the registry settings given in a dictionary
        /// </summary>
        /// <param name="regSettings">dictionary with (key, value) pairs</param>
        /// <returns> number of registry changes</returns>
        public int SetRegSettings(Dictionary<string, bool> regSettings)
        {
            int nChanges = 0;

            try
            {
                // Each key is applied through the private SetEnabled. Unknown IDs, non-writable
                // items and unchanged values add nothing to the count. For example, {S001:true,
                // S999:false}, with S001 writable and currently off, returns 1.
                foreach (string key in regSettings.Keys)
                    if (SetEnabled(key, regSettings[key]))
                        nChanges++;
            }
            catch
            {
            }

            return nChanges;
        }

        public void ResetChangedComparedToLastStart()
        {
            // Clears the changed-since-last-start marker on every item. DiffRegSettings sets these
            // markers again from a saved dictionary.
            foreach (Setting_ViewModel item in this)
                item.ChangedComparedToLastStart = false;
        }

        /// <summary>
        /// Compares a saved dictionary with the current states and returns how many writable items
        /// differ, marking each one through SetChanged. Keys whose item is missing or not writable
        /// are skipped because GetEnabled returns null for them. A mismatch is counted even if the
        /// item was already marked.
        /// </summary>
        public int DiffRegSettings(Dictionary<string, bool> regSettings)
        {
            int nDiff = 0;

            try
            {
                foreach (string key in regSettings.Keys)
                {
                    // GetEnabled runs twice per key, once to test for a value and once to read it.
                    // Each call searches the list again.
                    if (GetEnabled(key).HasValue)
                        if (GetEnabled(key).Value != regSettings[key])
                        {
                            SetChanged(key, true);
                            nDiff++;
                        }
                }
            }
            catch
            {
            }

            return nDiff;
        }

        /// <summary>
        /// Fills the table with registry settings.
        /// </summary>
        public void Init()
        {
            // Clearing first lets Init run again without adding duplicates.
            this.Clear();

            try
            {
                // The current Windows user's SID is stored for the per-user registry paths in
                // Add_Security. If the lookup fails, UserSID keeps whatever value it held before.
                SecurityIdentifier id = WindowsIdentity.GetCurrent().User;
                this.UserSID = id.Value;
            }
            catch
            {
            }

            // The calls add items in this order, so it sets the sequence of the rows and of the
            // categories met in the grid.
            Add_Privacy();
            Add_AppPrivacy();
            Add_Security();
            Add_Edge();
            Add_Synchronization();
            Add_Cortana();
            Add_Location();
            Add_UserBehavior();
            Add_WindowsUpdate();
            Add_WindowsExplorer();
            Add_WindowsDefender();
            Add_LockScreen();
            Add_Miscellaneous();
            Add_NCSI();
        }

        private void Add_Security()
        {
            // Each block below follows the same pattern. It sets the Windows version range and
            // then the ID, category, name and description. Next come the registry value, the
            // Enable and Disable actions and the minimum OOSU10 version, and finally the object is
            // passed to AddItem.
            O o;

            // S001
            o = new O(WindowsVersion.Win8, WindowsVersion.Undefined);
            o.Init("S001", Res.Category_Security, Res.Setting_DisablePasswordReveal, Res.Setting_DisablePasswordReveal_Desc);
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\CredUI", RegistryValueKind.DWord, "DisablePasswordReveal"));
            // Enable writes DWORD 1 into the policy value. Disable, marked as the factory default,
            // deletes the value rather than writing 0.
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 1));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
            o.MinimumOOSU10Version = V.FirstVersion;
            AddItem(o);

            // S002
            o = new O(WindowsVersion.Undefined, WindowsVersion.Undefined);
            o.Init("S002", Res.Category_Security, Res.Setting_DisableUAR, Res.Setting_DisableUAR_Desc);
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\AppCompat", RegistryValueKind.DWord, "DisableUAR"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 1));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
            o.MinimumOOSU10Version = V.FirstVersion;
            AddItem(o);

            // S003
            o = new O(WindowsVersion.Undefined, WindowsVersion.Undefined);
            o.Init("S003", Res.Category_Security, Res.Setting_DisableTelemetry1, Res.Setting_DisableTelemetry1_Desc);
            // This setting edits the Start value of the DiagTrack service key. Both actions write
            // a number, and the factory default is 2 rather than a deletion.
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\DiagTrack", RegistryValueKind.DWord, "Start"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 4));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Edit, 2));
            // The version requirement is built by combining FirstVersion with a Patched entry
            // using the + operator.
            o.MinimumOOSU10Version = V.FirstVersion + V.Patched(1, 0, 1342);
            // This setting and the next two are flagged as needing a system reboot to take effect.
            o.RequiresSystemReboot = true;
            AddItem(o);

            // S004
            o = new O(WindowsVersion.Undefined, WindowsVersion.Undefined);
            o.Init("S004", Res.Category_Security, Res.Setting_DisableTelemetry2, Res.Setting_DisableTelemetry2_Desc);
            // Same pattern as S003, on the dmwappushservice key, with factory value 3.
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\dmwappushservice", RegistryValueKind.DWord, "Start"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 4));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Edit, 3));
            // The + operator chains two Patched entries onto FirstVersion.
            o.MinimumOOSU10Version = V.FirstVersion + V.Patched(1, 0, 1341) + V.Patched(1, 0, 1342);
            o.RequiresSystemReboot = true;
            AddItem(o);

            // S005
            o = new O(WindowsVersion.Undefined, WindowsVersion.Undefined);
            o.Init("S005", Res.Category_Security, Res.Setting_DisableTelemetry3, Res.Setting_DisableTelemetry3_Desc);
            // This one uses Start values 0 and 1 under the AutoLogger key, unlike the two service
            // settings above.
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\WMI\AutoLogger\AutoLogger-Diagtrack-Listener", RegistryValueKind.DWord, "Start"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 0));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Edit, 1));
            o.MinimumOOSU10Version = V.FirstVersion;
            o.RequiresSystemReboot = true;
            AddItem(o);

            // S015
            o = new O(WindowsVersion.Win10_1507_Threshold1, WindowsVersion.Win10_1511_Threshold2);
            o.Init("S015", Res.Category_Security, Res.Setting_WifiConfig, Res.Setting_WifiConfig_Desc);
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SOFTWARE\Microsoft\WcmSvc\wifinetworkmanager\config", RegistryValueKind.DWord, "AutoConnectAllowedOEM"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 0));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
            o.MinimumOOSU10Version = V.Introduced(1, 3, 1355);
            AddItem(o);

            // S006
            if (UserSID.Length > 0)
            {
                // S006 and S007 are built only when a SID was found, because their key path ends
                // in the SID. The path is under LocalMachine but is specific to each user, hence
                // IsUserDependent.
                o = new O(WindowsVersion.Undefined, WindowsVersion.Win10_1511_Threshold2);
                o.Init("S006", Res.Category_Security, Res.Setting_WifiSense1, Res.Setting_WifiSense1_Desc);
                o.SetRegistryKey(new RK(Registry.LocalMachine, @"SOFTWARE\Microsoft\WcmSvc\wifinetworkmanager\features\" + UserSID, RegistryValueKind.DWord, "FeatureStates"));
                // EditAnd takes two numbers. Both S006 and S007 act on the same FeatureStates
                // DWORD, so each must change it without undoing the other.
                o.SetAction(AC.Enable, new A(ST.Neutral, CT.EditAnd, 65534, 828));
                o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
                o.MinimumOOSU10Version = V.Introduced(1, 0, 1344) + V.Patched(1, 4, 1387);
                o.IsUserDependent = true;
                AddItem(o);

                // S007
                o = new O(WindowsVersion.Undefined, WindowsVersion.Win10_1511_Threshold2);
                o.Init("S007", Res.Category_Security, Res.Setting_WifiSense2, Res.Setting_WifiSense2_Desc);
                o.SetRegistryKey(new RK(Registry.LocalMachine, @"SOFTWARE\Microsoft\WcmSvc\wifinetworkmanager\features\" + UserSID, RegistryValueKind.DWord, "FeatureStates"));
                o.SetAction(AC.Enable, new A(ST.Neutral, CT.EditAnd, 65471, 828));
                o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
                o.MinimumOOSU10Version = V.Introduced(1, 0, 1344) + V.Patched(1, 4, 1387);
                o.IsUserDependent = true;
                AddItem(o);
            }

            // S008
            o = new O(WindowsVersion.Undefined, WindowsVersion.Undefined);
            o.Init("S008", Res.Category_Security, Res.Setting_WMDRM, Res.Setting_WMDRM_Desc);
            o.SetRegistryKey(new RK(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\WMDRM", RegistryValueKind.DWord, "DisableOnline"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, 1));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Delete));
            o.MinimumOOSU10Version = V.FirstVersion;
            // S008 to S010 are marked limited. SetEnabled and ResetToFactory reach them through
            // the recommendation flag test when this flag is requested.
            o.Recommendation = RecommendationType.limited;
            AddItem(o);

            // S009
            o = new O(WindowsVersion.Undefined, WindowsVersion.Undefined);
            o.Init("S009", Res.Category_Security, Res.Setting_AppPrivacy_Radios, Res.Setting_AppPrivacy_Radios_Desc);
            // This is a String value in the current user's hive. Enable writes "Deny" and the
            // factory-default action writes "Allow" back instead of deleting the value.
            o.SetRegistryKey(new RK(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{A8804298-2D5F-42E3-9531-9C8C39EB29CE}", RegistryValueKind.String, "Value"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, "Deny"));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Edit, "Allow"));
            o.MinimumOOSU10Version = V.FirstVersion;
            o.Recommendation = RecommendationType.limited;
            AddItem(o);

            // S010
            o = new O(WindowsVersion.Undefined, WindowsVersion.Undefined);
            o.Init("S010", Res.Category_Security, Res.Setting_AppPrivacy_OtherDevices, Res.Setting_AppPrivacy_OtherDevices_Desc);
            // Same String Deny/Allow pattern as S009, on the LooselyCoupled key.
            o.SetRegistryKey(new RK(Registry.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\LooselyCoupled", RegistryValueKind.String, "Value"));
            o.SetAction(AC.Enable, new A(ST.Neutral, CT.Edit, "Deny"));
            o.SetAction(AC.Disable, new A(ST.FactoryDefault, CT.Edit, "Allow"));
            o.MinimumOOSU10Version = V.FirstVersion;
            o.Recommendation = RecommendationType.limited;
            AddItem(o);

        }
    }
}
