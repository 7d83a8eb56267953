using System;
using System.Diagnostics;

namespace ObreVik
{
    public static class Log
    {
        public static void Debug(string message)
        {
            Trace.WriteLine(message);
        }

        public static void Warning(Exception e)
        {
            Trace.TraceWarning(e.ToString());
        }

        public static void Error(Exception e)
        {
            Trace.TraceError(e.ToString());
        }
    }
}
