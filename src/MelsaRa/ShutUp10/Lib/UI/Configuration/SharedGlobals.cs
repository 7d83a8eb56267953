namespace MelsaRa.ShutUp10.Lib.UI.Configuration
{
    public static class SharedGlobals
    {
        public const string ProductHintPageID = "producthint";
        public const string OOVelmetorPageID = "velmetor";
    }
}
