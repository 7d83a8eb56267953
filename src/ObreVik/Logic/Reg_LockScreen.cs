/*
 * Keeps the current user's lock screen Creative registry values either blanked or restored from a
 * backup, and exposes them as one on/off state. The constructor fills a fixed table of thirteen
 * value names with their neutral values, then checks whether all of them are backed up.
 * Tipps_CustomFunction does the work. Enable writes every neutral value, and Disable restores the
 * backup. LoadFromRegistry reports on only when every stored value matches its neutral value, and
 * backs the values up the first time it finds them off. Tipps_CustomEnabled reports whether that
 * backup exists.
 */
using Microsoft.Win32;
using ObreVik.Logic;
using System;
using System.Collections.Generic;

namespace ObreVik.Logic
{
    class Reg_LockScreen
    {
        /// <summary>
        /// Hive and subkey used by every read, write, backup and restore in this class.
        /// </summary>
        public static RegistryKey LOCKSCREEN_TIPPS_KEY = Registry.CurrentUser;
        public static string LOCKSCREEN_TIPPS_SUBKEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Lock Screen\Creative";
        public static string LOCKSCREEN_TIPPS_CREATIVEID_NAME = "CreativeId";
        public static RegistryValueKind LOCKSCREEN_TIPPS_CREATIVEID_TYPE = RegistryValueKind.String;

        private class RegKey_Creative
        {
            public string ValueName { get; set; }
            public RegistryValueKind ValueKind { get; set; }
            public object DefaultValue { get; set; }

            /// <summary>
            /// Compares a value read from the registry with DefaultValue. A missing String value
            /// (null) never matches the empty default, because none of the branches accepts it. A
            /// missing DWord value matches 0, because Convert.ToInt32 turns null into 0.
            /// </summary>
            public bool HasSameValue(object value)
            {
                if (DefaultValue == null && value == null)
                    return true;

                if (ValueKind == RegistryValueKind.String && DefaultValue == null)
                    return value.ToString() == "";

                if (ValueKind == RegistryValueKind.DWord)
                    return System.Convert.ToInt32(value) == System.Convert.ToInt32(DefaultValue);

                // For other kinds, this compares contents, so equal strings match.
                return Equals(value, DefaultValue);
            }

            public RegKey_Creative(string valueName, RegistryValueKind valueKind = RegistryValueKind.String, object defaultValue = null)
            {
                ValueName = valueName;
                ValueKind = valueKind;

                // A String entry without an explicit default gets the empty string, so Enable
                // writes an empty string for it.
                if (ValueKind == RegistryValueKind.String && defaultValue == null)
                    DefaultValue = "";
                else
                    DefaultValue = defaultValue;
            }
        }

        private List<RegKey_Creative> regKey_Creative = new List<RegKey_Creative>();

        public Reg_LockScreen()
        {
            // Init must fill the table first. With an empty list, Tipps_DoesBackupExist would find
            // nothing missing and report a backup.
            Init();

            DoesBackupExist = Tipps_DoesBackupExist();
        }

        /// <summary>
        /// Eleven String values with empty defaults and two DWord values with default 0. Every
        /// other method walks this list in this order.
        /// </summary>
        private void Init()
        {
            regKey_Creative.Add(new RegKey_Creative("ActionText"));
            regKey_Creative.Add(new RegKey_Creative("ActionUri"));
            regKey_Creative.Add(new RegKey_Creative("ClickthroughToken"));
            regKey_Creative.Add(new RegKey_Creative("CreativeId"));
            regKey_Creative.Add(new RegKey_Creative("CreativeJson"));
            regKey_Creative.Add(new RegKey_Creative("DescriptionText"));
            regKey_Creative.Add(new RegKey_Creative("HotspotImageFolderPath"));
            regKey_Creative.Add(new RegKey_Creative("ImpressionToken"));
            regKey_Creative.Add(new RegKey_Creative("LandscapeAssetPath"));
            regKey_Creative.Add(new RegKey_Creative("LockImageFlags", RegistryValueKind.DWord, 0));
            regKey_Creative.Add(new RegKey_Creative("LockScreenOptions", RegistryValueKind.DWord, 0));
            regKey_Creative.Add(new RegKey_Creative("PlacementId"));
            regKey_Creative.Add(new RegKey_Creative("PortraitAssetPath"));
        }


        bool Enabled { get; set; }

        /// <summary>
        /// Applies or reads the setting for the given action and returns the resulting Enabled
        /// flag, so Disable always returns false.
        /// </summary>
        public bool Tipps_CustomFunction(Setting.ActionType actionType)
        {
            if (actionType == Setting.ActionType.Enable)
            {
                foreach (var item in regKey_Creative)
                    OORegistry.Write(LOCKSCREEN_TIPPS_KEY, LOCKSCREEN_TIPPS_SUBKEY, item.ValueName, item.DefaultValue, item.ValueKind);

                Enabled = true;
            }
            else if (actionType == Setting.ActionType.Disable)
            {
                Tipps_RestoreSettings();
                Enabled = false;
            }
            else if (actionType == Setting.ActionType.LoadFromRegistry)
            {
                Enabled = true;

                foreach (var item in regKey_Creative)
                {
                    // Stops at the first value that differs. For example, LockImageFlags read as 1
                    // against its default 0 ends the scan with Enabled false.
                    object value = OORegistry.Read(LOCKSCREEN_TIPPS_KEY, LOCKSCREEN_TIPPS_SUBKEY, item.ValueName);

                    if (!item.HasSameValue(value))
                    {
                        Enabled = false;
                        break;
                    }
                }

                // The first time the values are found off and no full backup exists yet, the
                // current values are saved so that a later Disable can restore them. A backup that
                // fails midway leaves DoesBackupExist false.
                if (!Enabled && !DoesBackupExist)
                    DoesBackupExist = Tipps_BackupSettings();
            }

            return Enabled;
        }

        bool DoesBackupExist { get; set; }

        public bool Tipps_CustomEnabled()
        {
            return DoesBackupExist;
        }

        /// <summary>
        /// Checks each listed value and gives up at the first one that has no backup.
        /// </summary>
        private bool Tipps_DoesBackupExist()
        {
            RegSettingRegistry regSetting = new RegSettingRegistry();

            foreach (var item in regKey_Creative)
                if (!regSetting.DoesBackupValueExist(LOCKSCREEN_TIPPS_KEY, LOCKSCREEN_TIPPS_SUBKEY, item.ValueName))
                    return false;

            return true;
        }

        /// <summary>
        /// Stops at the first value that cannot be backed up and returns false. Values saved before
        /// it stay saved.
        /// </summary>
        private bool Tipps_BackupSettings()
        {
            RegSettingRegistry regSetting = new RegSettingRegistry();

            foreach (var item in regKey_Creative)
                if (!regSetting.BackupValue(LOCKSCREEN_TIPPS_KEY, LOCKSCREEN_TIPPS_SUBKEY, item.ValueName))
                    return false;

            return true;
        }

        /// <summary>
        /// Restores every listed value without checking each result, and returns true once the loop
        /// finishes.
        /// </summary>
        private bool Tipps_RestoreSettings()
        {
            RegSettingRegistry regSetting = new RegSettingRegistry();

            foreach (var item in regKey_Creative)
                regSetting.RestoreValue(LOCKSCREEN_TIPPS_KEY, LOCKSCREEN_TIPPS_SUBKEY, item.ValueName);

            return true;
        }
    }
}
