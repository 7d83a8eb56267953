/*
 * Models one system tweak as a primary registry value plus optional extra values. Each value has
 * an Enable and a Disable Action that either edits the registry or calls a custom function. The
 * caller runs Init, SetRegistryKey and SetAction for Enable and Disable, then LoadRegistryState.
 * LoadRegistryState reads the primary value, decides whether it matches the Enable action, and
 * stores the answer as both Enabled and the baseline. SetEnabled later applies the chosen action
 * to the primary value and then to the extra values, and Changed records whether the result
 * differs from the baseline. Version range, administrator rights and write access decide whether
 * the tweak can be offered on this system.
 */
using Microsoft.Win32;
using ObreVik.Logic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObreVik.Logic
{
    public enum RecommendationType
    {
        recommended = 1,
        limited = 2,
        critical = 4
    }

    public class Setting
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }


        public RecommendationType Recommendation { get; set; }
        public bool RequiresSystemReboot { get; set; }

        public bool SystemMustBeRebooted { get; set; }
        private RegKey RegistryKey;
        private bool? _HasWriteAccess;
        /// <summary>
        /// Combines the change made through SetEnabled in this session with
        /// ChangedComparedToLastStart, which here only Init touches, resetting it to false.
        /// </summary>
        public bool HasChanged { get { return Changed || ChangedComparedToLastStart; } }
        public bool HasWriteAccess
        {
            get
            {
                // The write-access check runs once, on first read, and is then cached.
                // SetRegistryKey must have been called first, because RegistryKey is dereferenced
                // here.
                if (!_HasWriteAccess.HasValue)
                {
                    _HasWriteAccess = OORegistry.CheckWriteAccess(RegistryKey.Key, RegistryKey.SubKey);
                }

                return _HasWriteAccess == true;
            }
        }

        /// <summary>
        /// A custom enabled function overrides all other checks. Otherwise only a LocalMachine key
        /// without administrator rights makes the setting inactive.
        /// </summary>
        public bool IsSettingActive
        {
            get
            {
                // check of there's a custom enabled function that handles the setting
                if (CustomEnabledFunction != null)
                    return CustomEnabledFunction();

                // check if HKLM key but no admin
                if (RegistryKey.Key == Registry.LocalMachine && !Helpers.IsAdministrator)
                    return false;


                // no problems found, so it's basically active
                return true;
            }
        }

        public string RecommendedText
        {
            get
            {
                return "";
            }
        }

        public string MinimumOOSU10Version { get; set; }
        public bool IsUserDependent { get; set; }

        public bool? Enabled { get; set; }



        /// <summary>
        /// Restores the state whose action is marked FactoryDefault, checking Enable first. If
        /// neither action is marked, nothing happens. Both actions must have been set, or the
        /// dictionary lookups throw KeyNotFoundException. The change goes through SetEnabled, so
        /// the restore point prompt can still cancel it.
        /// </summary>
        public void ResetToFactory()
        {
            Action enableAction = Actions[ActionType.Enable];
            Action disableAction = Actions[ActionType.Disable];

            // select the factory default setting
            if (enableAction.Setting == SettingType.FactoryDefault)
                SetEnabled(true);
            else if (disableAction.Setting == SettingType.FactoryDefault)
                SetEnabled(false);
        }

        //Custom enabled function
        public Func<bool> CustomEnabledFunction;

        // versions
        public SystemInfo.WindowsVersion MinimumWindowsVersion { get; set; }
        public SystemInfo.WindowsVersion MaximumWindowsVersion { get; set; }

        public bool IsValidOnThisWindows
        {
            get
            {
                if (Helpers.Parameters.IgnoreOS)
                    return true;

                // Undefined leaves that end of the range open. With both ends Undefined, as the
                // constructor defaults give, the setting is valid on every Windows version.
                bool minOK = MinimumWindowsVersion == SystemInfo.WindowsVersion.Undefined || SystemInfo.Version >= MinimumWindowsVersion;
                bool maxOK = MaximumWindowsVersion == SystemInfo.WindowsVersion.Undefined || SystemInfo.Version <= MaximumWindowsVersion;

                return minOK && maxOK;
            }
        }

        // changes
        bool _OriginalEnabled;
        public bool ChangedComparedToLastStart { get; set; }
        public bool Changed { get; set; }

        // commands
        private Dictionary<ActionType, Action> Actions = new Dictionary<ActionType, Action>();
        private Dictionary<RegKey, Dictionary<ActionType, Action>> AdditionalRegistryKeysAndActions = new Dictionary<RegKey, Dictionary<ActionType, Action>>();

        public Setting(SystemInfo.WindowsVersion minimum = SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion maximum = SystemInfo.WindowsVersion.Undefined)
        {
            MinimumWindowsVersion = minimum;
            MaximumWindowsVersion = maximum;
        }

        /// <summary>
        /// Resets the descriptive fields and flags to defaults. Actions, the registry key and the
        /// version range are left as they are.
        /// </summary>
        public void Init(string id, string category, string name, string description)
        {
            ID = id;
            Category = category;
            Name = name;
            Description = description;

            Recommendation = RecommendationType.recommended;
            RequiresSystemReboot = false;
            SystemMustBeRebooted = false;

            ChangedComparedToLastStart = false;
            MinimumOOSU10Version = "Unknown";
            IsUserDependent = false;
        }

        public void SetRegistryKey(RegKey regKey)
        {
            RegistryKey = regKey;
        }

        public void SetAction(ActionType type, Action action)
        {
            Actions[type] = action;
        }

        /// <summary>
        /// Only the Enable action is passed on, since state is always judged by whether the
        /// registry matches Enable. The indexer throws KeyNotFoundException if no Enable action was
        /// ever set; the null check only skips an Enable entry stored as null.
        /// </summary>
        public void LoadRegistryState()
        {
            // actions must be set before loading from registry
            if (Actions[ActionType.Enable] != null)
                LoadEnabledFromRegistry(Actions[ActionType.Enable]);

        }

        /// <summary>
        /// RegKey does not override Equals, so entries are keyed by instance. Calling this again
        /// with the same instance replaces its actions, while a different instance with the same
        /// path adds a second entry.
        /// </summary>
        public void SetAdditionalRegistryKeysAndActions(RegKey regKey, Action enable, Action disable)
        {
            AdditionalRegistryKeysAndActions[regKey] = new Dictionary<ActionType, Action>();
            AdditionalRegistryKeysAndActions[regKey][ActionType.Enable] = enable;
            AdditionalRegistryKeysAndActions[regKey][ActionType.Disable] = disable;
        }

        /// <summary>
        /// Sets both Enabled and _OriginalEnabled, the baseline that SetEnabled uses to compute
        /// Changed. Only the primary value is read; the extra keys are not consulted. A custom
        /// function decides on its own and receives LoadFromRegistry.
        /// </summary>
        public void LoadEnabledFromRegistry(Action action)
        {
            // use custom function to find setting state
            if (action.CustomActionFunction != null)
            {
                _OriginalEnabled = action.CustomActionFunction(ActionType.LoadFromRegistry);
                Enabled = _OriginalEnabled;
                return;
            }

            // compare registry value
            object value = OORegistry.Read(RegistryKey.Key, RegistryKey.SubKey, RegistryKey.ValueName);

            // exit if no edit on registry
            // exception: delete commands should not have any value
            if (value != null && action.Command != CommandType.Delete)
            {
                switch (action.Command)
                {
                    case CommandType.Create:
                    case CommandType.Edit:
                        // object.Equals is type-sensitive, so the Enable value must be boxed as
                        // the same type the read returns. For example, a boxed int 1 does not
                        // equal a boxed long 1.
                        if (Actions[ActionType.Enable].Value.Equals(value))
                        {
                            _OriginalEnabled = true;
                            Enabled = _OriginalEnabled;
                            return;
                        }
                        break;
                    case CommandType.EditAnd:
                        uint andValue = System.Convert.ToUInt32(value == null ? action.DefaultValue : value);
                        // Enabled when every bit set in the registry is also set in the Enable
                        // value. Example: Enable 0x6 with registry 0x4 gives 0x4, so enabled;
                        // registry 0x5 gives 0x4, not 0x5, so not enabled.
                        if ((System.Convert.ToUInt32(Actions[ActionType.Enable].Value) & andValue) == andValue)
                        {
                            _OriginalEnabled = true;
                            Enabled = _OriginalEnabled;
                            return;
                        }
                        break;
                    case CommandType.EditOr:
                        uint orValue = System.Convert.ToUInt32(value == null ? action.DefaultValue : value);
                        // Enabled when the registry value holds every bit of the Enable value.
                        // Example: Enable 0x5 and registry 0x15 give 0x5, so enabled.
                        // Registry 0x4 gives 0x4, so not enabled.
                        if ((System.Convert.ToUInt32(Actions[ActionType.Enable].Value) & orValue) == System.Convert.ToUInt32(Actions[ActionType.Enable].Value))
                        {
                            _OriginalEnabled = true;
                            Enabled = _OriginalEnabled;
                            return;
                        }
                        break;
                }
            }
            else if (value == null && action.Command == CommandType.Delete)
            {
                // For a delete action, a missing value is what Enable leaves behind, so it counts
                // as enabled.
                _OriginalEnabled = true;
                Enabled = _OriginalEnabled;
                return;
            }

            // Reached when the value is absent for a Create or Edit style action, present for a
            // Delete action, or not matching the Enable value.
            _OriginalEnabled = false;
            Enabled = false;
        }

        /// <summary>
        /// Applies one action to one key and returns the success reported by the custom function or
        /// the OORegistry call. A CustomFunction command with no function matches no case and
        /// returns false.
        /// </summary>
        private bool ApplyActionToRegistry(RegKey regkey, Action action, ActionType actionType)
        {
            bool changed = false;

            // use custom function to apply setting
            if (action.CustomActionFunction != null)
            {
                changed = action.CustomActionFunction(actionType);
            }
            else
            {
                switch (action.Command)
                {
                    case CommandType.Delete:
                        changed = OORegistry.DeleteKey(regkey.Key, regkey.SubKey, regkey.ValueName);
                        break;
                    case CommandType.Create:
                    case CommandType.Edit:
                        changed = OORegistry.Write(regkey.Key, regkey.SubKey, regkey.ValueName, action.Value);
                        break;
                    case CommandType.EditAnd:
                        {
                            object oldValue = OORegistry.Read(regkey.Key, regkey.SubKey, regkey.ValueName);
                            // A missing value starts from DefaultValue, and from 0 if that is null
                            // too, since Convert.ToUInt32 turns null into 0. Example: stored 0x7
                            // and action value 0x5 write 0x5.
                            uint newValue = System.Convert.ToUInt32(oldValue == null ? action.DefaultValue : oldValue);

                            newValue &= System.Convert.ToUInt32(action.Value);
                            changed = OORegistry.Write(regkey.Key, regkey.SubKey, regkey.ValueName, newValue);
                        }
                        break;
                    case CommandType.EditOr:
                        {
                            object oldValue = OORegistry.Read(regkey.Key, regkey.SubKey, regkey.ValueName);
                            // Sets the action's bits and keeps the rest. Example: stored 0x4 and
                            // action value 0x1 write 0x5; a missing value with no DefaultValue
                            // writes 0x1.
                            uint newValue = System.Convert.ToUInt32(oldValue == null ? action.DefaultValue : oldValue);

                            newValue |= System.Convert.ToUInt32(action.Value);
                            changed = OORegistry.Write(regkey.Key, regkey.SubKey, regkey.ValueName, newValue);
                        }
                        break;
                }
            }

            return changed;
        }

        /// <summary>
        /// A cancelled restore point prompt, or a failure on the primary value, leaves everything
        /// untouched, including Enabled and Changed. Once the primary value succeeds, the extra
        /// values are applied in the dictionary's enumeration order, and the new state is recorded
        /// even if one of them fails.
        /// </summary>
        public void SetEnabled(bool enable)
        {
            // ask to create SystemRestorePoint, exit on cancel
            if (!SystemRestorePoint.AskUserToCreateSystemRestorePoint(false))
                return;

            ActionType currentActionType = enable ? ActionType.Enable : ActionType.Disable;
            Action currentAction = Actions[currentActionType];

            // apply to this regkey setting
            if (!ApplyActionToRegistry(RegistryKey, currentAction, currentActionType))
                return;

            // apply to additional regkey settings
            foreach (RegKey regKey in AdditionalRegistryKeysAndActions.Keys)
            {
                Dictionary<ActionType, Action> actions = AdditionalRegistryKeysAndActions[regKey];

                // stop at the first key that could not be applied
                if (!ApplyActionToRegistry(regKey, actions[currentActionType], currentActionType))
                    break;
            }

            // remember that a reboot is required
            if (RequiresSystemReboot)
                SystemMustBeRebooted = true;


            // store change
            Enabled = enable;
            // Changed compares with the value read at load. Example: loaded false,
            // SetEnabled(true) gives Changed true, and a later SetEnabled(false) sets it back to
            // false. SystemMustBeRebooted is never cleared here once set.
            Changed = (Enabled != _OriginalEnabled);
        }

        /// <summary>
        /// One way to switch the setting: a registry command with its value, or a custom function
        /// that takes over the whole job.
        /// </summary>
        public class Action
        {
            public SettingType Setting { get; set; }
            public CommandType Command { get; set; }
            public object Value { get; set; }
            public object DefaultValue { get; set; }
            public Func<ActionType, bool> CustomActionFunction;

            public Action(SettingType setting, CommandType command, object value = null, object defaultvalue = null)
            {
                Setting = setting;
                Command = command;
                Value = value;
                DefaultValue = defaultvalue;
            }

            // custom function
            public Action(Func<ActionType, bool> customActionFunction)
            {
                // Setting stays at its default, Neutral, so ResetToFactory does not pick this
                // action unless Setting is assigned afterwards.
                CustomActionFunction = customActionFunction;

                // dummies
                Command = CommandType.CustomFunction;
                Value = null;
                DefaultValue = null;
            }
        }

        public enum SettingType
        {
            Neutral,
            FactoryDefault
        }

        /// <summary>
        /// EditOr and EditAnd treat the value as a 32-bit unsigned mask. CustomFunction marks
        /// actions built around a custom function.
        /// </summary>
        public enum CommandType
        {
            Create,
            Edit,
            EditOr,
            EditAnd,
            Delete,
            CustomFunction
        }

        /// <summary>
        /// LoadFromRegistry is only passed to custom functions when reading the current state.
        /// </summary>
        public enum ActionType
        {
            Enable,
            Disable,
            LoadFromRegistry
        }

        public class RegKey
        {
            public RegistryKey Key { get; set; }
            public string SubKey { get; set; }
            public RegistryValueKind Type { get; set; }
            public string ValueName { get; set; }

            public RegKey(RegistryKey key, string subKey, RegistryValueKind type, string valueName = "")
            {
                Key = key;
                SubKey = subKey;
                Type = type;
                ValueName = valueName;
            }
        }
    }
}
