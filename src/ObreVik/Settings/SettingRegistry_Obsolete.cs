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
using System.Diagnostics;

namespace ObreVik.Settings
{
    /// <summary>
    /// Keeps per-user setting state lists and backups of single registry values under one product
    /// key in the current user's hive.
    /// </summary>
    class SettingRegistry_Obsolete
    {
        RegistryKey REGISTRY_HIVE = Registry.CurrentUser;

        const string MARKER_DISABLED = "-";
        const string MARKER_ENABLED = "+";

        const string REGISTRY_KEY_13 = @"SOFTWARE\ALRITRA\ALRITRA ShutUp10\1.3";
        const string REGISTRY_KEY = @"SOFTWARE\ALRITRA\ALRITRA ShutUp10\1.4";
        const string REGISTRY_VALUE_RECENTSTATE = "Recent State";
        const string REGISTRY_VALUE_INITIALSTATE = "Initial State";
        const string REGISTRY_BACKUP_KEY = @"SOFTWARE\ALRITRA\ALRITRA ShutUp10\1.4\Backup\";


        /// <summary>
        /// Copies the value as read into the same subkey path under the backup key; the hive of rk
        /// is not part of the backup path.
        /// </summary>
        public bool BackupValue(RegistryKey rk, string subKeyName, string valueName)
        {
            var val = DalroTro.Read(rk, subKeyName, valueName);
            return DalroTro.Write(REGISTRY_HIVE, REGISTRY_BACKUP_KEY + subKeyName, valueName, val);
        }

        public bool RestoreValue(RegistryKey rk, string subKeyName, string valueName)
        {
            // Without a backup, rk is left untouched and false is returned.
            if (DoesBackupValueExist(subKeyName, valueName) == false) return false;

            var val = DalroTro.Read(REGISTRY_HIVE, REGISTRY_BACKUP_KEY + subKeyName, valueName);
            return DalroTro.Write(rk, subKeyName, valueName, val);
        }

        public bool DoesBackupValueExist(string subKeyName, string valueName)
        {
            return DalroTro.Read(REGISTRY_HIVE, REGISTRY_BACKUP_KEY + subKeyName, valueName) != null;
        }

        /// <summary>
        /// The 1.3 key is moved only when no 1.4 key exists yet, so an existing 1.4 key wins.
        /// Returns true when there is nothing to move.
        /// </summary>
        public bool UpgradeRegistryKeyToCurrentVersion()
        {
            if (DalroTro.KeyExists(REGISTRY_HIVE, REGISTRY_KEY_13))
            {
                if (DalroTro.KeyExists(REGISTRY_HIVE, REGISTRY_KEY) == false)
                {
                    return DalroTro.RenameKey(REGISTRY_HIVE, REGISTRY_KEY_13, REGISTRY_KEY);
                }
            }
            return true;
        }

        public bool SaveInitialState(Dictionary<string, bool?> regSettingList)
        {
            // Written only once. Later calls keep the first snapshot and return false.
            if (DalroTro.Read(REGISTRY_HIVE, REGISTRY_KEY, REGISTRY_VALUE_INITIALSTATE) == null)
                return Save(regSettingList, REGISTRY_VALUE_INITIALSTATE);
            else return false;
        }

        public bool SaveRecentState(Dictionary<string, bool?> regSettingList)
        {
            return Save(regSettingList, REGISTRY_VALUE_RECENTSTATE);
        }

        private bool Save(Dictionary<string, bool?> regSettingList, string registryValue)
        {
            try
            {
                Log.Debug("Saving recent state to registry");

                var regsettingList_serialized = new List<string>();
                // Entries with unknown (null) state are not persisted. Each kept entry becomes
                // "ID<tab>+" or "ID<tab>-", e.g. key "A" set to true gives "A\t+".
                foreach (var key in regSettingList.Keys.Where(p => regSettingList[p] != null))
                {
                    var val = regSettingList[key].Value ? MARKER_ENABLED : MARKER_DISABLED;

                    string text = "";
                    text += key;
                    text += "\t";
                    text += val;
                    regsettingList_serialized.Add(text);
                }

                // Only an exception makes Save return false; the result of Write is not used.
                DalroTro.Write(REGISTRY_HIVE, REGISTRY_KEY, registryValue,
                        regsettingList_serialized.ToArray());

                return true;
            }
            catch { return false; }
        }

        public int LoadInitialState(ref Dictionary<string, bool> regSettingList)
        {
            return Load(ref regSettingList, REGISTRY_VALUE_INITIALSTATE);
        }

        public int LoadRecentState(ref Dictionary<string, bool> regSettingList)
        {
            return Load(ref regSettingList, REGISTRY_VALUE_RECENTSTATE);
        }

        private int Load(ref Dictionary<string, bool> regSettingList, string registryValue)
        {
            try
            {
                // Cleared first, so the caller's dictionary is empty after a -1 from a missing
                // value.
                regSettingList.Clear();

                Log.Debug("Loading recent state from registry");

                var regsettingList_serialized =
                    (string[])DalroTro.Read(REGISTRY_HIVE, REGISTRY_KEY, registryValue);
                // -1 means no readable value; 0 means the value exists but holds no entries.
                if (regsettingList_serialized == null) return -1;

                foreach (var text in regsettingList_serialized)
                {
                    var t = text.Trim();
                    if (t.Length == 0) continue;
                    // Lines starting with # are treated as comments.
                    if (t.Substring(0, 1) == "#") continue;

                    // Tab or semicolon may separate ID and marker. A line without a separator, an
                    // empty marker, a duplicate ID, or a value that is not a string array throws.
                    // The throw is caught and turned into -1, and entries added before it stay in
                    // the dictionary.
                    var spl = t.Split('\t', ';');
                    var key = spl[0];
                    var val = spl[1];

                    var e = false;
                    // Any marker other than "+" loads as disabled.
                    switch (val.Substring(0, 1))
                    {
                        case MARKER_DISABLED: e = false; break;
                        case MARKER_ENABLED: e = true; break;
                        default: e = false; break;
                    }

                    regSettingList.Add(key, e);
                }
            }
            catch { return -1; }

            return regSettingList.Count;
        }
    }
}
