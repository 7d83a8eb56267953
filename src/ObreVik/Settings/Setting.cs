using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Reflection.Emit;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;
using ObreVik.WinSys;
using ObreVik.Win10;
using System.Windows.Markup;

using RecType = ObreVik.Settings.RecommendationType;

namespace ObreVik.Settings
{
    /// <summary>
    /// Each value is a distinct bit.
    /// </summary>
    public enum RecommendationType
    {
        recommended = 0x1,
        limited = 0x2,
        critical = 0x4,
    }

    /// <summary>
    /// Contains and handles all information and actions attached to a specific ALRITRA ShutUp setting.
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// Identifies the action type of the setting
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// Will be applied when the user chooses to enable the setting
            /// </summary>
            Enable,
            /// <summary>
            /// Will be applied when the user chooses to disable the setting
            /// </summary>
            Disable,
            /// <summary>
            /// Will be applied first when the setting is loaded
            /// </summary>
            LoadFromRegistry
        }

        /// <summary>
        /// Identifies the type of setting change the action represents
        /// </summary>
        public enum CommandType
        {
            /// <summary>
            /// The action will create or edit the registry value specified in RegistryKey
            /// </summary>
            Create,
            /// <summary>
            /// The action will create or edit the registry value specified in RegistryKey
            /// </summary>
            Edit,
            /// <summary>
            /// The action will create or edit the registry value specified in RegistryKey and compare and modify the value with an or operation. e.g. RegistryValue = RegistryValue | Value
            /// </summary>
            EditOr,
            /// <summary>
            /// The action will create or edit the registry value specified in RegistryKey and compare and modify the value with an and operation. e.g. RegistryValue = RegistryValue & Value        
            /// </summary>
            EditAnd,
            /// <summary>
            /// The action will delete the registry value specified in RegistryKey
            /// </summary>
            Delete,
            /// <summary>
            /// The action will call the function specified in CustomActionFunction
            /// </summary>
            CustomFunction
        }

        /// <summary>
        /// The state of the setting with this action
        /// </summary>
        public enum SettingType
        {
            /// <summary>
            /// Action neither sets nor resets
            /// </summary>
            Neutral,
            /// <summary>
            /// Action will set the setting to it's factory default
            /// </summary>
            FactoryDefault
        }

        /// <summary>
        /// Identifies a setting action. A setting can have one for enabling and one for disabling it.
        /// </summary>
        public class Action
        {
            /// <summary>
            /// The state of the setting with this action
            /// </summary>
            public SettingType Setting { get; set; }
            /// <summary>
            /// The change method of this action
            /// </summary>
            public CommandType Command { get; set; }
            /// <summary>
            /// The value data the setting will have after running this action
            /// </summary>
            public object Value { get; set; }
            /// <summary>
            /// The default value the setting will have when the registry value listed in RegistryKeys does not exist and we need to edit it
            /// </summary>
            public object DefaultValue { get; set; }
            /// <summary>
            /// A function which will be used to apply or load this action when CommandType is set to CustomFunction
            /// </summary>
            public Func<ActionType, bool> CustomActionFunction { get; set; }

            /// <param name="setting">The state of the setting with this action</param>
            /// <param name="command">The change method of this action</param>
            /// <param name="value">The value data the setting will have after running this action</param>
            /// <param name="defaultvalue">The default value the setting will have when the registry value listed in RegistryKeys does not exist and we need to edit it</param>
            public Action(SettingType setting, CommandType command, object value = null, object defaultvalue = null)
            {
                Setting = setting;
                Command = command;
                Value = value;
                DefaultValue = defaultvalue;
            }

            /// <summary>
            /// Creates a new action which uses a custom function to apply and load the setting settings
            /// </summary>
            /// <param name="customActionFunction">Will be called to apply and load the setting when CommandType is set to CustomFunction</param>
            public Action(Func<ActionType, bool> customActionFunction)
            {
                // Setting stays at its default, Neutral, so ResetToFactory never selects an action
                // built this way.
                CustomActionFunction = customActionFunction;
                Command = CommandType.CustomFunction;
                Value = null;
                DefaultValue = null;
            }
        }
        /// <summary>
        /// Represents a registry key / subkey / value attribute.
        /// </summary>
        public class RegKey
        {
            /// <summary>
            /// The registry key to use e.g. Registry.LocalMachine or Registry.CurrentUser
            /// </summary>
            public RegistryKey Key { get; set; }
            /// <summary>
            /// The path of the key inside the registry
            /// </summary>
            public string SubKey { get; set; }
            /// <summary>
            /// The data type of the registry key value
            /// </summary>
            public RegistryValueKind Type { get; set; }
            /// <summary>
            /// The name of the value in the registry
            /// </summary>
            public string ValueName { get; set; }

            /// <summary>
            /// Represents a registry key attribute.
            /// </summary>
            /// <param name="key">The registry key to use e.g. Registry.LocalMachine or Registry.CurrentUser</param>
            /// <param name="subKey">The path of the key inside the registry</param>
            /// <param name="type">The data type of the registry key value</param>
            /// <param name="valueName">The name of the value in the registry</param>
            public RegKey(RegistryKey key, string subKey, RegistryValueKind type, string valueName = "")
            {
                Key = key;
                SubKey = subKey;
                Type = type;
                ValueName = valueName;
            }
        }

        /// <summary>
        /// Defines a registry key associated with this setting
        /// </summary>
        RegKey RegistryKey = null;
        /// <summary>
        /// The action types (enable/disable/...) and what they'll do as a setting as well as the value they'll apply to the registry
        /// </summary>
        Dictionary<ActionType, Action> Actions = new Dictionary<ActionType, Action>();
        /// <summary>
        /// Apart from the main registry key used for the settings, some settings will have or will consist of multiple registry keys and values. Those will be stored and handled here.
        /// </summary>
        Dictionary<RegKey, Dictionary<ActionType, Action>> AdditionalRegistryKeysAndActions = new Dictionary<RegKey, Dictionary<ActionType, Action>>();
        /// <summary>
        /// If not null, indicated that this setting has write access to it's registry key
        /// </summary>
        bool? _HasWriteAccess = null;

        /// <summary>
        /// The unique ID of this setting
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// The name of this setting
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The description of this setting
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// The category for this setting
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// The recommendation status of this setting
        /// </summary>
        public RecommendationType Recommendation { get; set; }
        /// <summary>
        /// Determines if a system reboot will be forced when this setting is applied
        /// </summary>
        public bool RequiresSystemReboot { get; set; }
        /// <summary>
        /// Is true, when the system must rebooted after this setting was applied
        /// </summary>
        public bool SystemMustBeRebooted { get; private set; }
        /// <summary>
        /// True in case the state of the setting has changed after loading it
        /// </summary>
        public bool HasChanged { get { return Changed || ChangedComparedToLastStart; } }
        /// <summary>
        /// True in case the program has write access to the registry key of the setting
        /// </summary>
        public bool HasWriteAccess { get { if (_HasWriteAccess == null) _HasWriteAccess = DalroTro.CheckWriteAccess(RegistryKey.Key, RegistryKey.SubKey); return _HasWriteAccess == true; } }
        /// <summary>
        /// A custom function that indicates whether the setting can be applied in its current state. Might be null.
        /// </summary>
        public Func<bool> CustomEnabledFunction { get; set; }
        /// <summary>
        /// True in case the could be applied in its current state.
        /// </summary>
        public bool IsSettingActive
        {
            get
            {
                // When set, the custom function alone decides, and the hive check is skipped.
                if (CustomEnabledFunction != null) return CustomEnabledFunction();
                // Settings in HKEY_LOCAL_MACHINE need administrator rights; other hives are always
                // active. SetRegistryKey must have been called before this is read.
                return (RegistryKey.Key != Registry.LocalMachine || Helpers.IsAdministrator);
            }
        }

        /// <summary>
        /// Menu text for "recommended settings": The Yellow and Red suggestions are the recommended settings.
        /// </summary>
        public static String RecommendedText { get { return ""; } }


        /// <summary>
        /// The minimum version of ALRITRA ShutUp10 required to apply this setting. Per default "Unknown".
        /// </summary>
        public string MinimumOOSU10Version { get; set; }

        /// <summary>
        /// Indicates whether the setting can be changed by the current user only.
        /// </summary>
        public bool IsUserDependent { get; set; }

        /// <summary>
        /// Flag indicates whether the setting is currently set (true) or unset (false).
        /// </summary>
        public bool? Enabled { get; set; }

        /// <summary>
        /// Resets a setting to factory default using a factory default action if available
        /// </summary>
        public void ResetToFactory()
        {
            // Both Enable and Disable must be set, or the indexer throws KeyNotFoundException. If
            // both are marked FactoryDefault, Enable wins. If neither is, nothing happens.
            var ActionEnable = Actions[ActionType.Enable];
            var ActionDisable = Actions[ActionType.Disable];

            if (ActionEnable.Setting == SettingType.FactoryDefault)
            {
                // SetEnabled may still return without changes if the restore point prompt is
                // declined.
                SetEnabled(true);
                return;
            }

            if (ActionDisable.Setting == SettingType.FactoryDefault)
            {
                SetEnabled(false);
                return;
            }
        }

        /// <summary>
        /// Windows 10 version required for the setting to be applied
        /// </summary>
        public SystemInfo.WindowsVersion MinimumWindowsVersion { get; set; }


        /// <summary>
        /// Windows 10 version where the setting will be applied until
        /// </summary>
        public SystemInfo.WindowsVersion MaximumWindowsVersion { get; set; }

        /// <summary>
        /// Returns if the setting is valid for the current Windows version
        /// </summary>
        public bool IsValidOnThisWindows
        {
            get
            {
                // The IgnoreOS parameter makes every setting valid regardless of version.
                if (Helpers.Parameters.IgnoreOS) return true;
                // Undefined on either side leaves that side open, and both bounds are inclusive. A
                // minimum with an Undefined maximum is valid from that version on.
                return
                    ((MinimumWindowsVersion == SystemInfo.WindowsVersion.Undefined ||
                     SystemInfo.Version >= MinimumWindowsVersion) &&
                    (MaximumWindowsVersion == SystemInfo.WindowsVersion.Undefined ||
                     SystemInfo.Version <= MaximumWindowsVersion));
            }
        }

        /// <summary>
        /// Set by callers and combined with Changed in HasChanged.
        /// </summary>
        public bool ChangedComparedToLastStart { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="minimum">Minimum Windows version required for the setting to be applied</param>
        /// <param name="maximum">Maximum Windows version required for the setting to be applied</param>
        public Setting(WinSys.SystemInfo.WindowsVersion minimum = WinSys.SystemInfo.WindowsVersion.Undefined, WinSys.SystemInfo.WindowsVersion maximum = WinSys.SystemInfo.WindowsVersion.Undefined)
        {
            MinimumWindowsVersion = minimum;
            MaximumWindowsVersion = maximum;
        }

        /// <summary>
        /// Resets descriptive fields and flags only. The registry key, actions and Enabled are left
        /// as they are.
        /// </summary>
        public void Init(string id, string category, string name, string description)
        {
            ID = id;
            Category = category;
            Name = name;
            Description = description;
            Recommendation = RecType.recommended;
            RequiresSystemReboot = false;
            SystemMustBeRebooted = false;
            ChangedComparedToLastStart = false;
            MinimumOOSU10Version = "Unknown";
            IsUserDependent = false;
        }

        /// <summary>
        /// Sets the main registry key for a setting to query and target when loading, applying and resetting settings
        /// </summary>
        public void SetRegistryKey(RegKey regKey)
        {
            RegistryKey = regKey;
        }
        /// <summary>
        /// Sets the action to use for the given action type
        /// </summary>
        /// <param name="type">The action type</param>
        /// <param name="action">The action to apply</param>
        public void SetAction(ActionType type, Action action)
        {
            // Replaces any action already stored for this type.
            Actions[type] = action;
        }
        /// <summary>
        /// Loads the registry key state of a setting
        /// </summary>
        public void LoadRegistryState()
        {
            // Throws if no Enable action was ever set. The null check covers only an explicitly
            // stored null. State is always evaluated against the Enable action.
            if (Actions[ActionType.Enable] != null)
                LoadEnabledFromRegistry(Actions[ActionType.Enable]);
        }

        /// <summary>
        /// Sets an additional registry key for a setting to query and target when loading, applying and resetting settings
        /// </summary>
        /// <param name="regKey">The registry object to use</param>
        /// <param name="enable">The action to enable this object with</param>
        /// <param name="disable">The action to disable this object with</param>
        public void SetAdditionalRegistryKeysAndActions(RegKey regKey, Action enable, Action disable)
        {
            // RegKey does not override equality, so only the same instance replaces an entry. A
            // separate instance with the same path adds a second entry.
            AdditionalRegistryKeysAndActions[regKey] = new Dictionary<ActionType, Action>();
            AdditionalRegistryKeysAndActions[regKey][ActionType.Enable] = enable;
            AdditionalRegistryKeysAndActions[regKey][ActionType.Disable] = disable;
        }

        /// <summary>
        /// Loads the registry key state of a setting
        /// </summary>
        /// <param name="action">The actions to test the state with</param>
        public void LoadEnabledFromRegistry(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");

            // The custom function determines the state, and the registry is not read.
            if (action.CustomActionFunction != null)
            {
                Enabled = _OriginalEnabled = action.CustomActionFunction(ActionType.LoadFromRegistry);
                return;
            }

            // Only the main key decides the loaded state; additional keys are never checked.
            var regData = DalroTro.Read(RegistryKey.Key, RegistryKey.SubKey, RegistryKey.ValueName);

            // regData is never null inside this branch, so DefaultValue is not used while loading.
            if (regData != null && action.Command != CommandType.Delete)
            {
                switch (action.Command)
                {
                    case CommandType.Create:
                    case CommandType.Edit:
                        {
                            // Uses object.Equals on boxed values, so the types must match as well
                            // as the numbers: a boxed int 1 does not equal a boxed uint 1.
                            if (Actions[ActionType.Enable].Value.Equals(regData))
                            {
                                Enabled = _OriginalEnabled = true;

                                return;
                            }
                        }
                        break;
                    case CommandType.EditAnd:
                        {
                            // Convert.ToUInt32 throws OverflowException for a negative value, and
                            // nothing here catches it.
                            var oldValue = Convert.ToUInt32(regData ?? action.DefaultValue);

                            // Enabled when every bit of the stored value lies inside the Enable
                            // mask. With mask 0x0F, stored 0x05 counts as enabled, while 0x15 does
                            // not because 0x15 & 0x0F is 0x05.
                            if ((Convert.ToUInt32(Actions[ActionType.Enable].Value) & oldValue) == oldValue) { Enabled = _OriginalEnabled = true; return; }
                        }
                        break;
                    case CommandType.EditOr:
                        {
                            var oldValue = Convert.ToUInt32(regData ?? action.DefaultValue);

                            if ((Convert.ToUInt32(Actions[ActionType.Enable].Value) & oldValue) == Convert.ToUInt32(Actions[ActionType.Enable].Value)) { Enabled = _OriginalEnabled = true; return; }
                        }
                        break;
                }

            }
            else
            {
                // A Delete action counts as enabled exactly when the value is absent.
                if (regData == null && action.Command == CommandType.Delete) { Enabled = _OriginalEnabled = true; return; }
            }


            // Reached on any mismatch, on a missing value for a non-Delete command, and on a
            // present value for Delete.
            Enabled = _OriginalEnabled = false;
        }
        /// <summary>
        /// Applies a setting action to the main RegistryKey
        /// </summary>
        /// <param name="regkey">The registry setting</param>
        /// <param name="action">The action to apply</param>
        /// <param name="actionType">The type of the action used (Enable or Disable)</param>
        static bool ApplyActionToRegistry(RegKey regkey, Action action, ActionType actionType)
        {
            // A custom function takes precedence over Command. CustomFunction without a function
            // leaves the result false.
            bool res = false;

            if (action.CustomActionFunction != null)
            {
                res = action.CustomActionFunction(actionType);
            }
            else
            {
                switch (action.Command)
                {
                    case CommandType.Delete:
                        res = DalroTro.DeleteKey(regkey.Key, regkey.SubKey, regkey.ValueName);
                        break;

                    case CommandType.Create:
                    case CommandType.Edit:
                        res = DalroTro.Write(regkey.Key, regkey.SubKey, regkey.ValueName, action.Value);
                        break;

                    case CommandType.EditAnd:
                        // Read-modify-write. A missing value falls back to DefaultValue, and if
                        // both are null, Convert.ToUInt32 yields 0. Stored 0x07 with Value 0x05
                        // writes 0x05.
                        uint registryValueAnd = Convert.ToUInt32(DalroTro.Read(regkey.Key, regkey.SubKey, regkey.ValueName) ?? action.DefaultValue);
                        registryValueAnd &= Convert.ToUInt32(action.Value);
                        res = DalroTro.Write(regkey.Key, regkey.SubKey, regkey.ValueName, registryValueAnd);
                        break;

                    case CommandType.EditOr:
                        uint registryValueOr = Convert.ToUInt32(DalroTro.Read(regkey.Key, regkey.SubKey, regkey.ValueName) ?? action.DefaultValue);
                        // Stored 0x01 with Value 0x04 writes 0x05. If both the stored value and
                        // DefaultValue are null, the result is just Value.
                        registryValueOr |= Convert.ToUInt32(action.Value);
                        res = DalroTro.Write(regkey.Key, regkey.SubKey, regkey.ValueName, registryValueOr);
                        break;
                }
            }

            return res;
        }
        /// <summary>
        /// Will be set after the setting was loaded. This is the setting's status, enabled or disabled.
        /// </summary>
        bool _OriginalEnabled = false;

        /// <summary>
        /// Sets a setting to the specified state i.e. the associated registry value
        /// </summary>
        /// <param name="enable">The state for the setting</param>
        public void SetEnabled(bool enable)
        {
            // The prompt comes before any write. A false result aborts with no registry change and
            // no state update.
            if (SystemRestorePoint.AskUserToCreateSystemRestorePoint(false) == false) return;

            ActionType a = enable ? ActionType.Enable : ActionType.Disable;
            var action = Actions[a];

            // A failure on the main key stops the change before any additional key is touched, and
            // Enabled stays unchanged.
            if (!ApplyActionToRegistry(RegistryKey, action, a)) return;

            foreach (var addRegKey in AdditionalRegistryKeysAndActions.Keys)
            {
                var addActionList = AdditionalRegistryKeysAndActions[addRegKey];
                // The first failing additional key stops the remaining ones. Keys already written
                // stay written, and the state below is still updated.
                if (!ApplyActionToRegistry(addRegKey, addActionList[a], a)) break;
            }

            // Only ever set to true here; it is reset only by Init.
            if (RequiresSystemReboot)
                SystemMustBeRebooted = true;

            // Compared with the state recorded at load, so switching back to the loaded state
            // clears Changed. Before any load, the recorded state is false.
            Enabled = enable; Changed = (Enabled != _OriginalEnabled);
        }

        /// <summary>
        /// Will be set to true if the state of the setting differs from the state it had when it was loaded.
        /// </summary>
        public bool Changed { get; set; }
    }
}
