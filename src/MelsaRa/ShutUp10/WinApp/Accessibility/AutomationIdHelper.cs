/*
 * Builds dot-joined AutomationId strings from fixed root names plus per-item segments, so a UI
 * element's identifier reads as root, kind and item key. Each For* helper puts a Main.* root in
 * front and passes the result through Build, which rejects a missing or empty segment list. Null
 * item keys become empty strings before joining.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using MelsaRa.ShutUp10.Lib.Engine;

namespace MelsaRa.ShutUp10.WinApp.Accessibility
{
    /// <summary>
    /// Central helper for building stable AutomationIds.
    /// </summary>
    public static class AutomationIdHelper
    {
        private const string Separator = ".";

        // Static UI roots
        public const string MainWindow = "MainWindow";
        public const string SettingsDialog = "SettingsDialog";
        public const string ShortGuideDialog = "ShortGuideDialog";
        public const string RebootDialog = "RebootDialog";
        public const string AppCloseHintDialog = "AppCloseHintDialog";
        public const string WhyBiggerDialog = "WhyBiggerDialog";

        // Main dynamic roots/controls
        public const string MainMenu = "Main.Menu";
        public const string MainSettingsList = "Main.SettingsList";
        public const string MainTabs = "Main.Tabs";
        public const string MainStatusBar = "Main.StatusBar";
        public const string MainFilter = "Main.Filter";

        public static string Build(params string[] segments)
        {
            // A null or zero-length params array has nothing to join. A single segment is returned
            // unchanged.
            if (segments == null || segments.Length == 0)
            {
                throw new ArgumentException("At least one segment is required.", nameof(segments));
            }

            // Roots that already contain dots are joined as they are, so Build("Main.Menu",
            // "File") gives "Main.Menu.File".
            return string.Join(Separator, segments);
        }

        public static string ForSettingItem(string settingId)
        {
            // An item and its toggle share this prefix. For example, "abc" gives
            // Main.SettingsList.SettingItem.abc, and ForSettingToggle appends .Toggle.
            return Build(MainSettingsList, "SettingItem", settingId ?? string.Empty);
        }

        public static string ForSettingToggle(string settingId)
        {
            // A null id becomes an empty segment, which yields
            // Main.SettingsList.SettingItem..Toggle.
            return Build(MainSettingsList, "SettingItem", settingId ?? string.Empty, "Toggle");
        }

        public static string ForMenuItem(string menuPath)
        {
            return Build(MainMenu, menuPath ?? string.Empty);
        }

        public static string ForTab(string tabName)
        {
            return Build(MainTabs, tabName ?? string.Empty);
        }
    }
}
