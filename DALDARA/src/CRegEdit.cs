using System;
using Microsoft.Win32;

namespace Программатор_DALDARA
{
    /// <summary>
    /// Keeps the FTDI adapter found for a port and sets its latency timer in the registry to the
    /// program's DelayTime.
    /// </summary>
    class CRegEdit
    {
        private TypeProgramm m_User;
        private string m_strDeviceID;
        private string m_strPortName;

        public CRegEdit(TypeProgramm User)
        {
            m_User = User;
        }

        public void SetNameDevice(string strDeviceID, string strPortName)
        {
            m_strDeviceID = strDeviceID;
            m_strPortName = strPortName;
        }

        /// <summary>
        /// Writes LatencyTimer under the adapter's "Device Parameters" key, only when the settings ask
        /// for it and an adapter was found.
        /// </summary>
        public void UpdateTimeDelay()
        {
            if (!CSettingProgramm.bSetDelayTime || string.IsNullOrEmpty(m_strDeviceID))
                return;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Enum\\" + m_strDeviceID + "\\Device Parameters"))
                {
                    key.SetValue("LatencyTimer", Convert.ToInt32(CSettingProgramm.strDelayTime), RegistryValueKind.DWord);
                }
                if (m_User == TypeProgramm.m_Developer)
                    CError.WriteProtocolFile("LatencyTimer " + CSettingProgramm.strDelayTime + " " + m_strDeviceID + " " + m_strPortName);
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
            }
        }
    }//class CRegEdit
}
