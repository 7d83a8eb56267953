using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Threading;
using ObreVik;
using MicroMVVM;
using ObreVik.Logic;

namespace ObreVik
{
    /// <summary>
    /// represents a setting in the registry
    /// </summary>
    public class RegSetting : ObservableObject
    {
        /// <summary>
        ///  one setting in the registry can have a lot of parameters, this is stored in a RegKey class
        /// </summary>
        public class RegKey
        {
            public RegistryKey Key { get; set; }
            public string SubKey { get; set; }
            public RegistryValueKind Type { get; set; }
            public string ValueName { get; set; }
            public RegKey(RegistryKey key, string subKey, RegistryValueKind type, string valueName)
            {
                this.Key = key;
                this.SubKey = subKey;
                this.Type = type;
                this.ValueName = valueName;
            }
        }

        /// <summary>
        /// a setting can be enabled, disabled, or read from the registry. We support two actions to read the registry. 
        /// LoadFromRegistry is the one that is called automatically at the beginning, and the one for user interaction.
        /// This is so that it's possible to behave different if the program is started vs. when the user presses a button
        /// (Example: Disable Automatic Logins: on startup, we want to read if automatic logins are active. However after 
        /// the user has pressed "disable automatic logins", we want to disable the login, so "Enabled" means that the login
        /// is disabled after the user's intervention, even though the registry says otherwise)
        /// </summary>
        public enum ActionType
        {
            Enable = 0,
            Disable = 1,
            LoadFromRegistry = 2
        }

        /// <summary>
        /// the setting type lets us define special behaviours of the setting - for example, a firewall-open-port can have an
        /// additional setting SettingType.FactoryDefault which returns it to being controlled by the firewall.
        /// </summary>
        public enum SettingType
        {
            Neutral = 0,
            FactoryDefault = 1
        }

        /// <summary>
        /// possible ways to change a value in the registry
        /// </summary>
        public enum CommandType
        {
            Create = 0,
            Edit = 1,
            EditOr = 2,
            EditAnd = 3,
            Delete = 4,
            CustomFunction = 5
        }
        /// <summary>
        /// One action contains a SettingType (Factory Default or not), a CommandType (How to change the registry), 
        /// and the value (what to set the registry to)
        /// </summary>
        public class Action
        {
            public SettingType Setting { get; set; }
            public CommandType Command { get; set; }
            public object Value { get; set; }
            public object DefaultValue { get; set; }
            public Action(SettingType setting, CommandType command, object value = null, object defaultvalue = null)
            {
                Setting = setting;
                Command = command;
                Value = value;
                DefaultValue = defaultvalue;
            }

            /// <summary>
            /// When this is set, it replaces the Command, Value and DefaultValue handling both for
            /// loading and for applying.
            /// </summary>
            public Func<ActionType, bool> CustomActionFunction = null;

            /// <summary>
            /// Setting keeps its default, Neutral, so a custom action is never treated as a factory
            /// default by ResetToFactory.
            /// </summary>
            public Action(Func<ActionType, bool> customActionFunction)
            {
                this.CustomActionFunction = customActionFunction;
                Command = CommandType.CustomFunction;
                Value = null;
                DefaultValue = null;
            }
        }

        /// <summary>
        /// register the ID of this setting so we can use it in per-user settings
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// the main registry key of this setting
        /// </summary>
        RegKey RegistryKey;

        /// <summary>
        /// has additional keys that need to be controlled
        /// </summary>
        Dictionary<RegKey, Dictionary<ActionType, Action>> AdditionalRegistryKeysAndActions = new Dictionary<RegKey, Dictionary<ActionType, Action>>();

        /// <summary>
        /// actions of the settings. This determines registry key / value reached when switched.
        /// </summary>
        Dictionary<ActionType, Action> Actions = new Dictionary<ActionType, Action>();

        /// <summary>
        /// the enabled state as it was read from the registry
        /// </summary>
        bool _OriginalEnabled;

        /// <summary>
        /// name (scope: this setting)
        /// </summary>
        string _Name = "";
        public string Name {
            get
            {
                if (SearchText.Length>0)
                {
                    var newText = HighlightText(_Name, SearchText);
                    // Same lowercase rule as in HighlightText. The hint is appended whenever the
                    // description contains the search text, whether or not the name matched.
                    if (_Description.ToLower().IndexOf(SearchText) >= 0)
                    {
                        newText += ObreVik.Properties.Resources.Search_SeeDescription;
                    }
                    return newText;
                }

                return _Name;
            }
            set { _Name = value; }
        }
            
        /// <summary>
        /// description (scope: this setting)
        /// </summary>
        string _Description = "";
        public string Description {
            get {
                if (SearchText.Length > 0)
                {
                    return HighlightText(_Description, SearchText);
                }

                return _Description;
            }
            set { _Description = value; }
        }

        /// <summary>
        /// category (scope: this setting)
        /// </summary>
        public string Category { get; set; }
        
        /// <summary>
        /// recommendation level: should/optional/unsure (color-coded)
        /// </summary>
        public RecommendationType Recommendation { get; set; }
        
        /// <summary>
        /// this setting will never become active until windows is restarted
        /// </summary>
        public bool RequiresSystemReboot { get; set; }

        /// <summary>
        /// this setting was changed and requires the system to be rebooted
        /// </summary>
        public bool SystemMustBeRebooted { get; set; }

        /// <summary>
        /// the bold setting of the description text
        /// </summary>
        string _FontWeight = "Normal";
        public string FontWeight { 
            get { return _FontWeight;  } 
            set 
            { 
                if (value != _FontWeight)
                {
                    _FontWeight = value;
                    RaisePropertyChanged("FontWeight");
                } 
            } 
        }

        /// <summary>
        /// caching of write access to the registry
        /// </summary>
        bool? _HasWriteAccess = null;

        /// <summary>
        /// Applied settings (but not saved interactively), must be shown in bold.
        /// </summary>
        bool _ChangedComparedToLastStart = false;
        /// <summary>
        /// The text is bold while either change flag is set, so clearing one flag keeps it bold as
        /// long as the other is set.
        /// </summary>
        public bool ChangedComparedToLastStart { get { return _ChangedComparedToLastStart; } set { if (value != _ChangedComparedToLastStart) { _ChangedComparedToLastStart = value; FontWeight = (_Changed || _ChangedComparedToLastStart) ? "Bold" : "Normal"; } } }

        /// <summary>
        ///  unsaved setting (that is, saving needed)
        /// </summary>
        bool _Changed = false;
        /// <summary>
        /// Uses the same bold rule as ChangedComparedToLastStart, so both setters must keep their
        /// formulas identical.
        /// </summary>
        public bool Changed { get { return _Changed; } set { if (value != _Changed) { _Changed = value; FontWeight = (_Changed || _ChangedComparedToLastStart) ? "Bold" : "Normal"; } } }

        // for search
        public string SearchText { get; set; }
        
        /// <summary>
        /// has been changed since last save/factory default.
        /// </summary>
        public bool HasChanged { get { return _Changed || _ChangedComparedToLastStart; } }

        /// <summary>
        /// check for write access to the registry. If no write access is there, UAC shield must show.
        /// </summary>
        public bool HasWriteAccess
        {
            get
            {
                if (!_HasWriteAccess.HasValue)
                {
                    // The result is cached on first use. SetRegistryKey must already have been
                    // called, or RegistryKey is null here.
                    _HasWriteAccess = (OORegistry.CheckWriteAccess(RegistryKey.Key, RegistryKey.SubKey));
                }
                return _HasWriteAccess.Value == true;
            }
        }

        /// <summary>
        /// should the UAC shield be visible?
        /// </summary>
        public bool UACIconVisibility
        {
            get
            {
                return !HasWriteAccess;
            }
        }

        /// <summary>
        /// the UAC shield image.
        /// </summary>
        public System.Windows.Media.ImageSource UACIcon
        {
            get
            {
                return StockIcons.GetUACShieldImage().Source;
            }
        }

        /// <summary>
        /// true if the setting can be modified.
        /// </summary>
        public bool IsControlActive
        {
            get
            {
                if (CustomEnabledFunction != null) return CustomEnabledFunction();
                // A custom function overrides this rule. Otherwise, keys under LocalMachine need
                // administrator rights.
                return (RegistryKey.Key != Registry.LocalMachine) || Helpers.IsAdministrator;
            }
        }

        /// <summary>
        /// the tooltip which will mark a control as recommended
        /// </summary>
        public string RecommendedText
        {
            get
            {
                return "";
            }
        }
        
        /// <summary>
        /// minimum program version for this setting
        /// </summary>
        public string MinimumOOSU10Version { get; set; }

        /// <summary>
        /// security: user profil dependent - you need to be logged in with this account
        /// </summary>
        public bool IsUserDependent { get; set; }

        /// <summary>
        /// the .Enabled getter/setter caches the registry - we don't want software to read the registry directly if it
        /// also works with this item (which is read).
        /// </summary>
        bool? _Enabled = false;

        /// <summary>
        /// set/get the enabled flag - this triggers the write into the registry.
        /// </summary>

        public bool? Enabled
        {
            set
            {
                // Without write access the assignment is ignored. Assigning null with write access
                // reaches value.Value, which throws.
                if (HasWriteAccess && (_Enabled != value))
                {
                    SetEnabled(value.Value);
                    RaisePropertyChanged("Enabled");
                }
            }
            get
            {
                // Null here signals that there is no write access, separate from true and false.
                if (!HasWriteAccess)
                {
                    return null;
                }
                return _Enabled;
            }
        }

        public bool IsChecked
        {
            set
            {
                // When Enabled is null, any bool differs from it, so the assignment is attempted.
                // The Enabled setter then ignores it because there is no write access.
                if (value != Enabled)
                {
                    Enabled = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
            get
            {
                return (Enabled == true);
            }
        }

        /// <summary>
        /// returns this setting to its defaults. Needed for loading administrator settings.
        /// </summary>
        public void ResetToFactory()
        {
            // The indexer throws KeyNotFoundException unless both Enable and Disable were set
            // through SetAction.
            Action a_enable = Actions[ActionType.Enable];
            Action a_disable = Actions[ActionType.Disable];

            // Enable is checked first, so if both actions are marked FactoryDefault, enabling
            // wins. If the setting is already in that state, the Enabled setter does nothing.
            if (a_enable.Setting == SettingType.FactoryDefault)
            {
                // Enabled setting is at factory default value, enable to set to factory value
                Enabled = true;
            }
            else
                if (a_disable.Setting == SettingType.FactoryDefault)
            {
                // Disabled setting is at factory default value, disable to set to factory default
                Enabled = false;
            }

            // all other cases we don't have a factory default setting
        }

        // helper function to highlight search text
        private string HighlightText(string text, string search)
        {
            string res = "";
            int found = 0;
            // Only the text is lowercased, so the search string must already be lowercase to
            // match. For example, "Foo bar foo" searched with "foo" gives "<hl>Foo</hl> bar
            // <hl>foo</hl>", keeping the original casing of each match. Name and Description call
            // this only with a non-empty search.
            while ((found = text.ToLower().IndexOf(search)) != -1)
            {
                // add part before
                res += text.Substring(0, found);
                // add word found
                res += "<hl>";
                res += text.Substring(found, search.Length);
                res += "</hl>";

                text = text.Substring(found + search.Length);
            }

            // add rest
            res += text;

            return res;
        }
        
        public SystemInfo.WindowsVersion MinimumWindowsVersion { get; set; }
        public SystemInfo.WindowsVersion MaximumWindowsVersion { get; set; }

        /// <summary>
        /// This function will determine if our current OS should see this setting.
        /// Called once at start, not updated later.
        /// </summary>
        public bool IsValidOnThisWindows {
            get{
                if (Helpers.Parameters.IgnoreOS)
                    return true;
                // Undefined on either bound means there is no limit on that side. The IgnoreOS
                // parameter shows the setting on every version.
                return
                    ((MinimumWindowsVersion == SystemInfo.WindowsVersion.Undefined) || (SystemInfo.Version >= MinimumWindowsVersion)) && 
                    ((MaximumWindowsVersion == SystemInfo.WindowsVersion.Undefined) || (SystemInfo.Version <= MaximumWindowsVersion));
            }
        }

        public RegSetting(SystemInfo.WindowsVersion minimum = SystemInfo.WindowsVersion.Undefined, SystemInfo.WindowsVersion maximum = SystemInfo.WindowsVersion.Undefined)
        {
            this.MinimumWindowsVersion = minimum;
            this.MaximumWindowsVersion = maximum;
        }

        public Func<bool> CustomEnabledFunction = null;

        public void Init(string id, string category, string name, string description)
        {
            this.ID = id;
            this.Category = category;
            this.Name = name;
            this.Description = description;
            // Init must run before Name or Description is read, because SearchText starts as null
            // and their getters read its Length.
            Recommendation = RecommendationType.recommended;
            RequiresSystemReboot = false;
            SystemMustBeRebooted = false;
            ChangedComparedToLastStart = false;
            SearchText = "";
            MinimumOOSU10Version = "Unknown";
            IsUserDependent = false;
        }

        /// <summary>
        /// set the registry key and subkey (which is modified)
        /// </summary>
        /// <param name="regKey"></param>
        public void SetRegistryKey(RegKey regKey)
        {
            this.RegistryKey = regKey;
        }

        /// <summary>
        /// sets the action to perform for the given action type
        /// </summary>
        public void SetAction(ActionType type, Action action)
        {
            this.Actions[type] = action;
        }

        public void LoadRegistryState()
        {
            // The indexer throws if Enable was never set. This check only covers an Enable action
            // that was explicitly set to null.
            if (Actions[ActionType.Enable] != null)
            {
                LoadEnabledFromRegistry(Actions[ActionType.Enable]);
            }
        }

        public void SetAdditionalRegistryKeysAndActions(RegKey regKey, Action enable, Action disable)
        {
            // This replaces any earlier actions stored for the same RegKey. RegKey does not
            // override equality, so keys are matched by reference and two separately built
            // instances with equal fields become two entries.
            this.AdditionalRegistryKeysAndActions[regKey] = new Dictionary<ActionType, Action>();
            this.AdditionalRegistryKeysAndActions[regKey][ActionType.Enable] = enable;
            this.AdditionalRegistryKeysAndActions[regKey][ActionType.Disable] = disable;
        }

        public void LoadEnabledFromRegistry(Action action)
        {
            if (action.CustomActionFunction != null)
            {
                // The custom function is called with LoadFromRegistry, and its result becomes both
                // the current and the original state.
                _Enabled = _OriginalEnabled = action.CustomActionFunction(ActionType.LoadFromRegistry);
                return;
            }

            object regValue = OORegistry.Read(RegistryKey.Key, RegistryKey.SubKey, RegistryKey.ValueName);
            // For a Delete action, a missing value means enabled. For every other command, a
            // missing value falls through to disabled.
            if ((regValue != null) && (action.Command != CommandType.Delete))
            {
                switch (action.Command)
                {
                    case CommandType.Create:
                    case CommandType.Edit:
                        // Create and Edit count as enabled only when the stored value equals the
                        // Enable action's value. Equals on boxed values also compares the type, so
                        // a boxed int 1 does not match a boxed uint 1.
                        if (Actions[ActionType.Enable].Value.Equals(regValue))
                        {
                            _Enabled = _OriginalEnabled = true;
                            return;
                        }
                        break;
                    case CommandType.EditAnd:
                        uint andValue = Convert.ToUInt32((regValue == null) ? action.DefaultValue : regValue);
                        // EditAnd counts as enabled when every bit set in the stored value is also
                        // set in the Enable value. For example, with Enable 0x0F, a stored 0x05
                        // gives 0x05 and is enabled, while a stored 0x15 gives 0x05, which differs
                        // from 0x15, so it is disabled.
                        if ((Convert.ToUInt32(Actions[ActionType.Enable].Value) & andValue) == andValue)
                        {
                            _Enabled = _OriginalEnabled = true;
                            return;
                        }
                        break;
                    case CommandType.EditOr:
                        uint orValue = Convert.ToUInt32((regValue == null) ? action.DefaultValue : regValue);
                        // EditOr counts as enabled when the stored value holds every bit of the
                        // Enable value. For example, with Enable 0x06, a stored 0x0E gives 0x06
                        // and is enabled, while a stored 0x02 gives 0x02 and is disabled.
                        if ((Convert.ToUInt32(Actions[ActionType.Enable].Value) & orValue) == Convert.ToUInt32(Actions[ActionType.Enable].Value))
                        {
                            _Enabled = _OriginalEnabled = true;
                            return;
                        }
                        break;
                }
            }
            else if ((regValue == null) && (action.Command == CommandType.Delete))
            {
                _Enabled = _OriginalEnabled = true;
                return;
            }
            // Any case that does not match ends as disabled. The current and original states are
            // always set together, so Changed reads false right after loading.
            _Enabled = _OriginalEnabled = false;
        }

        /// <summary>
        /// apply the given action
        /// </summary>
        private bool ApplyActionToRegistry(RegKey regkey, Action action, ActionType actionType)
        {
            bool success = false;
            if (action.CustomActionFunction != null)
            {
                success = action.CustomActionFunction(actionType);
            }
            else
            {
                switch (action.Command)
                {
                    case CommandType.Delete:
                        success = OORegistry.DeleteKey(regkey.Key, regkey.SubKey, regkey.ValueName);
                        break;

                    case CommandType.Create:
                    case CommandType.Edit:
                        success = OORegistry.Write(regkey.Key, regkey.SubKey, regkey.ValueName, action.Value);
                        break;

                    case CommandType.EditAnd:
                        {
                            object regValue = OORegistry.Read(regkey.Key, regkey.SubKey, regkey.ValueName);
                            // When the value is missing, DefaultValue is used as the base before
                            // masking. Convert.ToUInt32 turns a null object into 0. For example, a
                            // stored 0x0F AND-ed with a Value of 0x03 writes 0x03 as a uint.
                            uint andValue = Convert.ToUInt32((regValue == null) ? action.DefaultValue : regValue);
                            andValue &= Convert.ToUInt32(action.Value);
                            success = OORegistry.Write(regkey.Key, regkey.SubKey, regkey.ValueName, andValue);
                            break;
                        }

                    case CommandType.EditOr:
                        {
                            object regValue = OORegistry.Read(regkey.Key, regkey.SubKey, regkey.ValueName);
                            // When the value is missing, DefaultValue is used as the base. For
                            // example, a stored 0x04 OR-ed with a Value of 0x01 writes 0x05 as a
                            // uint.
                            uint orValue = Convert.ToUInt32((regValue == null) ? action.DefaultValue : regValue);
                            orValue |= Convert.ToUInt32(action.Value);
                            success = OORegistry.Write(regkey.Key, regkey.SubKey, regkey.ValueName, orValue);
                            break;
                        }
                }
            }
            return success;
        }

        /// <summary>
        /// executes the .Enabled setter
        /// </summary>
        /// <param name="enable"></param>
        private void SetEnabled(bool enable)
        {
            // If the restore-point prompt returns false, nothing is written and _Enabled keeps its
            // old value.
            if (!SystemRestorePoint.AskUserToCreateSystemRestorePoint(false))
                  return;
            ActionType type = (enable == true) ? ActionType.Enable : ActionType.Disable;

            Action action = Actions[type];
            // The main key is applied first, and the additional keys are touched only if it
            // succeeds.
            bool success = ApplyActionToRegistry(RegistryKey, action, type);

            if (success)
            {
                foreach (RegKey regKey in this.AdditionalRegistryKeysAndActions.Keys)
                {
                    Dictionary<ActionType, Action> actionDictionary = this.AdditionalRegistryKeysAndActions[regKey];
                    // Additional keys are applied in dictionary order, and the loop stops at the
                    // first failure. Keys written before that failure keep their new values. Each
                    // additional key needs both an Enable and a Disable entry, which
                    // SetAdditionalRegistryKeysAndActions always provides.
                    success = ApplyActionToRegistry(regKey, actionDictionary[type], type);
                    if (!success)
                    {
                        break;
                    }
                }

                // The reboot flag and the new state depend only on the main key's success, so they
                // are set even when an additional key failed.
                if (RequiresSystemReboot)
                {
                    SystemMustBeRebooted = true;
                }
                _Enabled = enable;
                // The state is compared with the one read at load time, so switching back to the
                // original state clears Changed and the bold font.
                Changed = _Enabled != _OriginalEnabled;
            }
        }
    }
}
