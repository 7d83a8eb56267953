namespace ObreVik
{
    /// <summary>
    /// Product texts, and the program versions that settings record with MinimumOOSU10Version.
    /// </summary>
    public static class ProductVersion
    {
        public const string ProductName = "ObreVik";
        public const string Copyright = "Copyright © ObreVik";
        public const string HomeURI = "https://www.obrevik.example/";

        public const string FirstVersion = "1.0";

        public static string Introduced(int major, int minor, int build)
        {
            return string.Format("{0}.{1}.{2}", major, minor, build);
        }

        public static string Patched(int major, int minor, int build)
        {
            return string.Format(", patched {0}.{1}.{2}", major, minor, build);
        }
    }
}
