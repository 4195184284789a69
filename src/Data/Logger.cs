/*
 * Appends one line per call to a text file in the temp folder, prefixed with the local time and
 * date; the file is opened and closed on each write.
 */
using System;
using System.IO;

namespace Autodesk.Consulting.C3D.Aquaplaning.Data
{
    public static class Logger
    {
        public static string LogFile = Path.GetTempPath() + "\\DripLog.txt";

        public static void LogText(string message)
        {
            using (StreamWriter w = File.AppendText(LogFile))
            {
                w.WriteLine($"{DateTime.Now.ToLongTimeString()},{DateTime.Now.ToLongDateString()}: {message}");
            }
        }
    }
}
