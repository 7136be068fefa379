/*
 * Finds serial-port adapters on the computer and gives them display names. GetSystemNameCom
 * queries WMI for error-free Plug and Play devices whose caption contains "COM" and whose device
 * ID begins with "FTD", and stores them in InfoMassCom. SearchNameComPort then matches a system
 * port name against those entries, records each match in NameSearchPorts and in the registry
 * helper, and builds a label. GetNameComPort reads back from NameSearchPorts, or from the raw port
 * list when CSettingProgramm.bShowAllPort is set; in that mode the scan and the matching are
 * skipped. The scan must run before the search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.Linq;
using System.Management;

namespace Программатор_DALDARA
{
    class ConfigPort
    {
        private String[] m_NamePorts;
        public byte[] ArrayOk = new byte[6];
        /// <summary>
        /// Scratch entry reused by the scan, the search and GetSystemInfoPort. Its fields are
        /// overwritten on each use.
        /// </summary>
        private SysytemInfoCom InfoCom = new SysytemInfoCom();
        private List<SysytemInfoCom> InfoMassCom = new List<SysytemInfoCom>();
        private List<String> NameSearchPorts = new List<String>();
        private  CReadWriteFile FileNamePort;
        private  CRegEdit Register;
        
        private  TypeProgramm m_User;
        public ConfigPort(TypeProgramm User)
        {
            Register = new CRegEdit(User);
            m_NamePorts = SerialPort.GetPortNames();
            m_User = User;
            // In developer mode, diagnostic lines about found and added adapters are written
            // through this file helper.
            FileNamePort = new CReadWriteFile("FileFindAdapter.txt", m_User, false);
        }

        public Int32 CountPort()
        {
            return m_NamePorts.Length;
        }

        public Int32 CountPortPK() //то что мы нашли
        {
            return NameSearchPorts.Count;
        }

        public Int32 CountPortInfo()//Информация о портах компьюетра
        {
            return InfoMassCom.Count;
        }

        /// <summary>
        /// Joins five fields of one scan entry with "---". An index outside InfoMassCom throws from
        /// the list.
        /// </summary>
        public String GetSystemInfoPort(Int32 i = 0)
        {
            InfoCom = InfoMassCom[i];
            return InfoCom.strCaption + "---" + InfoCom.strDescription + "---" + InfoCom.strDeviceID + "---" + InfoCom.strName + "---" + InfoCom.strPNPDeviceID;
        }

        /// <summary>
        /// nIndex indexes the system port names. Example: port "COM3" matches an entry named "USB
        /// Serial Port (COM3)" with description "USB Serial Port". The description's length is cut
        /// off the front of the name, leaving "(COM3)", so Name becomes "Адаптер ПК(COM3)". With no
        /// match, or with an empty scan list, the method returns false and leaves Name unchanged.
        /// </summary>
        public bool SearchNameComPort(Int32 nIndex, ref String Name)//Поиск среди всех портов нужного адаптера
        {
            try
            {
                if (!CSettingProgramm.bShowAllPort)
                {
                    for (int i = 0; i < InfoMassCom.Count; i++)
                    {
                        InfoCom = InfoMassCom[i];
                        // The substring is taken before the match test. An entry whose Name is
                        // shorter than its Description therefore throws, and the catch below ends
                        // the search with false.
                        String strName = InfoCom.strName.Substring(InfoCom.strDescription.Length, InfoCom.strName.Length - InfoCom.strDescription.Length).Trim();
                        if (InfoCom.strName.Contains("(" + m_NamePorts[nIndex] + ")"))//Поиск соответствия 
                        {
                            if (m_User == TypeProgramm.m_Developer)
                            {
                                FileNamePort.WriteTextFile("Add Port in the ComboBox --- " + InfoCom.strName + " " +
                                                                                 InfoCom.strPNPDeviceID + " " +
                                                                                 InfoCom.strDeviceID + " " +
                                                                                 InfoCom.strDescription + " " +
                                                                                 InfoCom.strCaption + " " + m_NamePorts[nIndex]);
                            }
                            Register.SetNameDevice(InfoCom.strDeviceID, m_NamePorts[nIndex]);
                            Name = "Адаптер ПК" + strName;
                            // Found ports are appended in search order, so the index later passed
                            // to GetNameComPort counts matches, not system ports.
                            NameSearchPorts.Add(m_NamePorts[nIndex]);
                            Register.UpdateTimeDelay();
                            return true;
                        }
                    }
                }
                else
                {
                    Name = m_NamePorts[nIndex];
                    return true;
                }
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }




        /// <summary>
        /// In filtered mode nIndex must be below CountPortPK; when all ports are shown, it must be
        /// below CountPort.
        /// </summary>
        public String GetNameComPort(Int32 nIndex)
        {
            if (!CSettingProgramm.bShowAllPort)
                return NameSearchPorts[nIndex];
            else
                return m_NamePorts[nIndex];
        }

        public void GetSystemNameCom()
        {
            if (!CSettingProgramm.bShowAllPort)
            {
                try
                {
                    // Clear runs first, so a rescan replaces earlier results instead of adding to
                    // them.
                    Clear();
                    String strQuery = "SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0";//Только устройства без ошибок
                    using (ManagementObjectSearcher searchProcedure = new ManagementObjectSearcher(strQuery))
                    using (ManagementObjectCollection collection = searchProcedure.Get())
                    foreach (ManagementObject item in collection)
                    using (item)
                    {
                        // Only entries with "COM" in the caption are examined; an empty property
                        // reads as "".
                        if (Convert.ToString(item["Caption"]).Contains("COM"))
                        {
                            InfoCom.strCaption = Convert.ToString(item["Caption"]);
                            InfoCom.strDescription = Convert.ToString(item["Description"]);
                            InfoCom.strDeviceID = Convert.ToString(item["DeviceID"]);
                            InfoCom.strName = Convert.ToString(item["Name"]);
                            InfoCom.strPNPDeviceID = Convert.ToString(item["PNPDeviceID"]);
                            // A device ID shorter than three characters makes Substring throw.
                            // That ends the whole scan in the catch below, keeping the entries
                            // added so far.
                            if (InfoCom.strDeviceID.Substring(0, 3) == "FTD")
                            {
                                if (m_User == TypeProgramm.m_Developer)
                                {
                                    FileNamePort.WriteTextFile("Find Adpter  ---  " + InfoCom.strName + " " +
                                                                                      InfoCom.strPNPDeviceID + " " +
                                                                                      InfoCom.strDeviceID + " " +
                                                                                      InfoCom.strDescription + " " +
                                                                                      InfoCom.strCaption);
                                }
                                InfoMassCom.Add(InfoCom);
                            }
                        }//if (item["Caption"].ToString().Contains("COM"))
                    }//foreach (ManagementObject item in searchProcedure.Get())
                }
                catch (Exception Ex)
                {
                    CError.WriteErrorFile(Ex);
                    MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Also rereads SerialPort.GetPortNames, so port indices taken before this call may point
        /// to different ports afterwards.
        /// </summary>
        public void Clear()
        {
            InfoMassCom.Clear();
            NameSearchPorts.Clear();
            m_NamePorts = null;
            m_NamePorts = SerialPort.GetPortNames();
        }
    }//class ConfigPort
}
