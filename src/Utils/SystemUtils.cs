using System.Diagnostics;

namespace Autodesk.Consulting.C3D.Aquaplaning.Utils
{
    using Process = System.Diagnostics.Process;

    public static class SystemUtils
    {
        /// <summary>
        /// Returns true when another process with the same executable name is running. Since every
        /// process of that host counts, for a hosted add-in this means any other session of the
        /// host.
        /// </summary>
        public static bool CheckForExistingInstance()
        {
            //This code checks to see if you're starting up a second instance of the application
            //If the application is already running, return true.
            string name = Process.GetCurrentProcess().ProcessName;
            Process[] processes = Process.GetProcesses();
            Process[] processesByName = Process.GetProcessesByName(name);
            if (processesByName.Length > 1)
            {
                return true;
            }
            return false;
        }
    }
}
