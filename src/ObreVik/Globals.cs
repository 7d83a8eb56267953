namespace ObreVik
{
    public static class Globals
    {
        /// <summary>
        /// The list the main window shows.
        /// </summary>
        public static SettingList SettingList;
    }
}
