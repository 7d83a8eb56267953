/*
 * Keeps a per-user record of settings in the current-user registry hive as a multi-string value of
 * lines of the form "id<TAB>+" or "id<TAB>-". The record has two value names: the initial state,
 * written only while it is absent, and the recent state, replaced on every save. Load parses those
 * lines back into a dictionary and returns the entry count, or -1 when the value is missing or
 * unreadable. Separately, single values from other keys can be copied into a Backup subkey and
 * copied back. Loads read only the current key, so data under the older key is seen only after
 * UpgradeRegistryKeyToCurrentVersion has renamed it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using Microsoft.Win32;

namespace ObreVik
{
    internal class RegSettingRegistry
    {
        /// <summary>
        /// Every saved state and every backup lives under this hive, whatever hive the caller
        /// passes.
        /// </summary>
        private RegistryKey REGISTRY_HIVE = Registry.CurrentUser;

        private const string MARKER_COMMENT = "#";
        private const string MARKER_DISABLED = "-";
        private const string MARKER_ENABLED = "+";
        //Key of the previous version, upgraded by UpgradeRegistryKeyToCurrentVersion:
        private const string REGISTRY_KEY_13 = @"SOFTWARE\O&O\O&O ShutUp10\1.3";
        private const string REGISTRY_KEY = @"SOFTWARE\O&O\O&O ShutUp10\1.4";
        private const string REGISTRY_VALUE_RECENTSTATE = @"Recent State";
        private const string REGISTRY_VALUE_INITIALSTATE = @"Initial State";
        /// <summary>
        /// The trailing backslash lets a subkey path be appended directly, so subKeyName
        /// "Software\X" is backed up under "...\Backup\Software\X".
        /// </summary>
        private const string REGISTRY_BACKUP_KEY = REGISTRY_KEY + @"\Backup\";

        /// <summary>
        /// The backup path is built from subKeyName only, so the same subkey name read from two
        /// different hives shares one backup slot.
        /// </summary>
        public bool BackupValue(RegistryKey rk, string subKeyName, string valueName)
        {
            var value = OORegistry.Read(rk, subKeyName, valueName);
            return OORegistry.Write(REGISTRY_HIVE, REGISTRY_BACKUP_KEY + subKeyName, valueName, value);
        }

        public bool RestoreValue(RegistryKey rk, string subKeyName, string valueName)
        {
            // When no backup exists, it returns false and leaves the target value untouched.
            if (!DoesBackupValueExist(rk, subKeyName, valueName))
            {
                return false;
            }

            var value = OORegistry.Read(REGISTRY_HIVE, REGISTRY_BACKUP_KEY + subKeyName, valueName);
            return OORegistry.Write(rk, subKeyName, valueName, value);
        }

        public bool DoesBackupValueExist(RegistryKey rk, string subKeyName, string valueName)
        {
            // rk is not used here; existence means a non-null read from the backup path.
            var value = OORegistry.Read(REGISTRY_HIVE, REGISTRY_BACKUP_KEY + subKeyName, valueName);
            return value != null;
        }

        public bool UpgradeRegistryKeyToCurrentVersion()
        {
            // The rename runs only when the old key exists and the new one does not, so existing
            // data under the new key is never replaced; in every other case there is nothing to do
            // and the method reports success.
            if (OORegistry.KeyExists(REGISTRY_HIVE, REGISTRY_KEY_13)
                && !OORegistry.KeyExists(REGISTRY_HIVE, REGISTRY_KEY))
            {
                return OORegistry.RenameKey(REGISTRY_HIVE, REGISTRY_KEY_13, REGISTRY_KEY);
            }

            return true;
        }

        public bool SaveInitialState(Dictionary<string, bool?> regSettingList)
        {
            // Because && short-circuits, once an initial state exists this returns false without
            // writing, so the first snapshot survives later calls.
            return OORegistry.Read(REGISTRY_HIVE, REGISTRY_KEY, REGISTRY_VALUE_INITIALSTATE) == null //Only save if none registry value exist
                   && Save(regSettingList, REGISTRY_VALUE_INITIALSTATE);
        }

        public bool SaveRecentState(Dictionary<string, bool?> regSettingList)
        {
            //replace recent state:
            return Save(regSettingList, REGISTRY_VALUE_RECENTSTATE);
        }

        private bool Save(Dictionary<string, bool?> regSettingList, string registryValue)
        {
            try
            {
                Log.Debug("Saving recent state to registry");

                List<string> items = new List<string>();

                // Entries whose state is null are left out, so they will be missing from the
                // dictionary after a load.
                foreach (string id in regSettingList.Keys.Where(p => regSettingList[p] != null))
                {
                    //"+" or "-" regSetting MARKERS to recognize whether it will be DoIt() or UndoIt() when loading last state config from registry
                    string state = regSettingList[id].Value ? MARKER_ENABLED : MARKER_DISABLED;

                    string item = "";
                    item += id;
                    item += '\t';
                    item += state;
                    //example: changeDefaultSavePath \t +
                    items.Add(item);
                }

                // Any exception from building or writing the list ends in the catch and yields
                // false.
                if (!OORegistry.Write(REGISTRY_HIVE, REGISTRY_KEY, registryValue, items.ToArray()))
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        public int LoadInitialState(ref Dictionary<string, bool> regSettingList)
        {
            return Load(ref regSettingList, REGISTRY_VALUE_INITIALSTATE);
        }

        public int LoadRecentState(ref Dictionary<string, bool> regSettingList)
        {
            return Load(ref regSettingList, REGISTRY_VALUE_RECENTSTATE);
        }

        /// <summary>
        /// The list is cleared first and filled line by line, so after a failure that returns -1 it
        /// may still hold the entries parsed before the error.
        /// </summary>
        private int Load(ref Dictionary<string, bool> regSettingList, string registryValue)
        {
            try
            {
                regSettingList.Clear();

                Log.Debug("Loading recent state from registry");

                // A value of another registry type makes this cast throw, which leads to -1.
                string[] states = (string[])OORegistry.Read(REGISTRY_HIVE, REGISTRY_KEY, registryValue);

                // if set to null, there is no previous config to load in registry
                if (states == null)
                {
                    return -1;
                }

                foreach (string _state in states)
                {
                    // Trim also strips tabs at the ends, so "id\t" becomes "id".
                    string state = _state.Trim();

                    // skip empty lines and comments
                    if (state.Length == 0 || state.Substring(0, 1) == MARKER_COMMENT)
                    {
                        continue;
                    }

                    // Tab or semicolon separates the fields, so "id;+" is accepted too. A line
                    // with no separator leaves items with one element, and items[1] then throws,
                    // so the whole load returns -1.
                    string[] items = state.Split('\t', ';');
                    string id = items[0];
                    string status = items[1];

                    bool v = false;
                    // Only the first character counts: "+x" gives true, and any character other
                    // than "+" gives false.
                    switch (status.Substring(0, 1))
                    {
                        case MARKER_DISABLED:
                            {
                                v = false;
                                break;
                            }
                        case MARKER_ENABLED:
                            {
                                v = true;
                                break;
                            }
                        default:
                            {
                                v = false;
                                break;
                            }
                    }

                    // A duplicate id makes Add throw, so the whole load returns -1.
                    regSettingList.Add(id, v);
                }
            }
            catch
            {
                return -1;
            }

            return regSettingList.Count;
        }
    }
}
