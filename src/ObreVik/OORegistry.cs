using System;
using Microsoft.Win32;

namespace ObreVik
{
    /// <summary>
    /// Registry access for the settings. Each call returns false (or null) instead of throwing
    /// when a key is missing or access is denied.
    /// </summary>
    public static class OORegistry
    {
        /// <summary>
        /// Returns null when the key or the value does not exist.
        /// </summary>
        public static object Read(RegistryKey key, string subKey, string valueName)
        {
            try
            {
                using (RegistryKey rk = key.OpenSubKey(subKey))
                    return rk?.GetValue(valueName);
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return null;
            }
        }

        /// <summary>
        /// The kind follows the value: int and uint as DWord, string[] as MultiString, anything
        /// else as String.
        /// </summary>
        public static bool Write(RegistryKey key, string subKey, string valueName, object value)
        {
            RegistryValueKind kind = value is int || value is uint ? RegistryValueKind.DWord
                : value is string[] ? RegistryValueKind.MultiString : RegistryValueKind.String;
            return Write(key, subKey, valueName, value, kind);
        }

        public static bool Write(RegistryKey key, string subKey, string valueName, object value, RegistryValueKind kind)
        {
            try
            {
                // a uint keeps its 32 bits in the DWord
                if (value is uint)
                    value = unchecked((int)(uint)value);

                using (RegistryKey rk = key.CreateSubKey(subKey))
                    rk.SetValue(valueName, value, kind);
                return true;
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }
        }

        /// <summary>
        /// Deletes the value. A value or key that is already gone counts as done.
        /// </summary>
        public static bool DeleteKey(RegistryKey key, string subKey, string valueName)
        {
            try
            {
                using (RegistryKey rk = key.OpenSubKey(subKey, true))
                    rk?.DeleteValue(valueName, false);
                return true;
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }
        }

        /// <summary>
        /// Tells whether the key could be written, without creating it: a missing key is judged
        /// by its nearest existing parent.
        /// </summary>
        public static bool CheckWriteAccess(RegistryKey key, string subKey)
        {
            try
            {
                string path = subKey;
                while (true)
                {
                    using (RegistryKey rk = key.OpenSubKey(path, true))
                        if (rk != null)
                            return true;

                    if (path == "")
                        return false;
                    int i = path.LastIndexOf('\\');
                    path = i < 0 ? "" : path.Substring(0, i);
                }
            }
            catch
            {
                return false;
            }
        }

        public static bool KeyExists(RegistryKey hive, string subKey)
        {
            try
            {
                using (RegistryKey rk = hive.OpenSubKey(subKey))
                    return rk != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the whole subtree to the new name, then deletes the old key.
        /// </summary>
        public static bool RenameKey(RegistryKey hive, string from, string to)
        {
            try
            {
                using (RegistryKey source = hive.OpenSubKey(from))
                using (RegistryKey target = hive.CreateSubKey(to))
                    CopyKey(source, target);
                hive.DeleteSubKeyTree(from);
                return true;
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }
        }

        private static void CopyKey(RegistryKey source, RegistryKey target)
        {
            foreach (string name in source.GetValueNames())
                target.SetValue(name, source.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames), source.GetValueKind(name));

            foreach (string name in source.GetSubKeyNames())
                using (RegistryKey s = source.OpenSubKey(name))
                using (RegistryKey t = target.CreateSubKey(name))
                    CopyKey(s, t);
        }
    }
}
