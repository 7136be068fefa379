using System;
using System.Diagnostics;

namespace Программатор_DALDARA
{
    /// <summary>
    /// Tells whether the help viewer is already open. The Windows program looked for the viewer's
    /// window class ("HH Parent"); here the viewer is found by its process, hh.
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
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
            }
            return false;
        }
    }//class CDescription
}
