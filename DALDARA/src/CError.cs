using System;

namespace Программатор_DALDARA
{
    /// <summary>
    /// Writes errors and the exchange protocol to text files beside the program. Errors are always
    /// written; the protocol files only in the developer mode (see CReadWriteFile).
    /// </summary>
    static class CError
    {
        public static void WriteErrorFile(Exception Ex)
        {
            try
            {
                CReadWriteFile file = new CReadWriteFile(AppDomain.CurrentDomain.BaseDirectory + "ErrorDaldara.txt", CSettingProgramm.GetTypeProgram(), true);
                file.WriteTextFile(DateTime.Now.ToString() + " " + Ex.ToString());
            }
            catch (Exception)
            {
                // A log that cannot be written must not hide the error being reported.
            }
        }

        public static void WriteDebugeProtocolFile(string strText)
        {
            WriteFile("DebugeProtocolDaldara.txt", strText);
        }

        public static void WriteProtocolFile(string strText)
        {
            WriteFile("ProtocolDaldara.txt", strText);
        }

        private static void WriteFile(string strName, string strText)
        {
            try
            {
                CReadWriteFile file = new CReadWriteFile(AppDomain.CurrentDomain.BaseDirectory + strName, CSettingProgramm.GetTypeProgram());
                file.WriteTextFile(DateTime.Now.ToString() + " " + strText);
            }
            catch (Exception)
            {
            }
        }
    }//class CError
}
