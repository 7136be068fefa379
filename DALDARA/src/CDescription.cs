using System;
using System.Diagnostics;
using System.IO;

namespace Программатор_DALDARA
{
    /// <summary>
    /// Tells whether the help viewer is already open. The Windows program looked for the viewer's
    /// window class ("HH Parent"); here the viewer is found by its process, hh. Under Mono the
    /// stand-in Help/hh.exe runs as a mono process (named mono-sgen), so a process is also the viewer
    /// when the first .exe on its command line (/proc/ID/cmdline) is hh.exe.
    /// </summary>
    class CDescription
    {
        public bool FindDescription(string strClassName, string strWindowName)
        {
            string strProcess = strClassName == "HH Parent" ? "hh" : strWindowName;
            if (string.IsNullOrEmpty(strProcess))
                return false;

            try
            {
                foreach (Process process in Process.GetProcessesByName(strProcess))
                {
                    if (!process.HasExited)
                        return true;
                }

                foreach (Process process in Process.GetProcesses())
                {
                    if (string.Equals(GetManagedProgram(process.Id), strProcess, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
            }
            return false;
        }

        /// <summary>
        /// The name (without .exe) of the managed program that process nId runs under Mono: the
        /// first argument of its command line that ends with .exe, in either kind of slash. Null
        /// when there is none or the process has gone (no /proc on Windows).
        /// </summary>
        private string GetManagedProgram(int nId)
        {
            try
            {
                string strFile = "/proc/" + nId.ToString() + "/cmdline";
                if (!File.Exists(strFile))
                    return null;

                string[] strArgs = File.ReadAllText(strFile).Split('\0');
                for (int i = 1; i < strArgs.Length; i++)
                {
                    string strArg = strArgs[i].Replace('\\', '/');
                    if (strArg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                        return Path.GetFileNameWithoutExtension(strArg);
                }
            }
            catch (IOException)
            {
            }
            return null;
        }
    }//class CDescription
}
