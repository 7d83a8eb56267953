using System;
using System.Diagnostics;
using ObreVik;

namespace MelsaRa.Shared.Lib.Base.Online
{
    public static class GoID
    {
        /// <summary>
        /// Opens the web page with the given id in the default browser.
        /// </summary>
        public static void OpenGoID(string id)
        {
            try
            {
                Process.Start(ProductVersion.HomeURI + "goid/" + Uri.EscapeDataString(id));
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }
    }
}
