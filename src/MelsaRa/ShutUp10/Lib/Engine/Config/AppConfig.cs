using ObreVik.File;

namespace MelsaRa.ShutUp10.Lib.Engine.Config
{
    public static class AppConfig
    {
        public static UserSettingsManager UserSettingsManager { get; } = new UserSettingsManager();
    }

    /// <summary>
    /// Keeps the user's choices in the program's INI file, read once at start.
    /// </summary>
    public class UserSettingsManager
    {
        private const string SECTION = "UserSettings";

        public UserSettings UserSettings { get; } = new UserSettings();

        public UserSettingsManager()
        {
            UserSettings.HideCurrentUserHint = IniFile.Read(SECTION, nameof(UserSettings.HideCurrentUserHint));
            UserSettings.HideLocalMachineHint = IniFile.Read(SECTION, nameof(UserSettings.HideLocalMachineHint));
            UserSettings.HideOOVelmetorHint = IniFile.Read(SECTION, nameof(UserSettings.HideOOVelmetorHint)) == bool.TrueString;
        }

        public bool Save()
        {
            return IniFile.Write(SECTION, nameof(UserSettings.HideCurrentUserHint), UserSettings.HideCurrentUserHint ?? "")
                && IniFile.Write(SECTION, nameof(UserSettings.HideLocalMachineHint), UserSettings.HideLocalMachineHint ?? "")
                && IniFile.Write(SECTION, nameof(UserSettings.HideOOVelmetorHint), UserSettings.HideOOVelmetorHint.ToString());
        }
    }

    public class UserSettings
    {
        public string HideCurrentUserHint { get; set; }
        public string HideLocalMachineHint { get; set; }
        public bool HideOOVelmetorHint { get; set; }
    }
}
