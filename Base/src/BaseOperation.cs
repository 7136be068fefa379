/*
 * Holds the shared helpers for talking to devices over serial ports: a one-byte frame checksum,
 * static status flags that reply handling sets and other code polls, a dotted version parser, a
 * static store for the last device-information reply, readers for the settings INI file, and a
 * scanner that matches serial ports to FTDI adapters found through WMI. A checked reply goes from
 * ReadData.GetData to Data.DATA and then into InfoAboutDevice, where it stays until the next reply
 * overwrites it. CReadAndSaveConfig pushes settings into CSettingProgramm, and CConfigPort reads
 * bShowAllPort from there on each call, so port handling follows the last settings read.
 */
using System;
using Программатор_DALDARA;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;

namespace Base 
{
    // begin нет эффективности /////
    class CRC
    {
        /// <summary>
        /// Folds every byte except the last into crc, low bit first. When the low bits of data and
        /// crc differ, crc shifts right and takes 0x0C and bit 7; otherwise it only shifts. While
        /// crc stays below 256, as it does from the start value 0 the callers pass, the shift
        /// leaves bit 7 clear, so each step is an XOR with 0x8C, the Dallas/Maxim 1-Wire CRC-8.
        /// Example: data {0x01, any} gives 0x5E.
        /// </summary>
        public Int64 CRC_16(Int64 crc, byte[] pDat, int nBytes)
        {
            // The bound Length - 1 leaves out the final byte, which GetData compares against the
            // result; an empty array returns the start value masked to one byte.
            for (int i = 0; i < pDat.Length - 1; ++i)
            {
                Int64 dat = pDat[i];
                for (int j = 0; j < 8; ++j)
                {
                    if (((dat ^ crc) & 1) == 1)
                    {
                        crc >>= 1;
                        crc ^= 0x0C;
                        crc = crc | 0x80;
                    }
                    else
                        crc >>= 1;
                    dat >>= 1;
                }
            }

            return crc &= 0xff; // вернуть только один байт
        }
    };
    // end нет эффективности /////
    public struct State
    {
        public static bool bGetInfoSystem = false;// взвести только при запросе информации о блоке
        /// <summary>
        /// Raised by Data.DATA only when an information reply arrives while bGetInfoSystem is set,
        /// so unrequested replies leave it alone.
        /// </summary>
        public static bool bUpdateInfoOnForm = false;

        public static bool bClearCrc = false;
        public static bool bAesSet = false;
        public static bool bAesSetLoad = false;
        public static bool bFindDeviceAtClear = false;
        public static bool bActiveLoad = false;

        public static bool bStartLoad = false;

        public static bool bReset = false;

        /// <summary>
        /// Counts 0x82 replies received while bAesSetLoad is set; Data.DATA increments it and
        /// raises bAesSet together.
        /// </summary>
        public static int nIndexData = 0;
    };

    /// <summary>
    /// Splits a dotted four-part version into text parts, once for a file version and once for a
    /// program version; the integer getters convert the build and edition parts on demand.
    /// </summary>
    struct CVersionFileGM
    {
        private string MainNumberVersionProgram;
        private string MoreNumberVersionProgram;
        private string NumberBuidProgram;
        private string EditionProgram;

        private string MainNumberVersion;
        private string MoreNumberVersion;
        private string NumberBuid;
        private string Edition;

        /// <summary>
        /// Any parse failure leaves all eight fields null. This includes null or empty text, for
        /// which GetVersion first writes "0" parts but still returns false.
        /// </summary>
        public CVersionFileGM(string str)
        {
            MainNumberVersionProgram = null;
            MoreNumberVersionProgram = null;
            NumberBuidProgram = null;
            EditionProgram = null;
            MainNumberVersion = null;
            MoreNumberVersion = null;
            NumberBuid = null;
            Edition = null;
            if (!GetVersion(str))
            {
                MainNumberVersionProgram = null;
                MoreNumberVersionProgram = null;
                NumberBuidProgram = null;
                EditionProgram = null;
                MainNumberVersion = null;
                MoreNumberVersion = null;
                NumberBuid = null;
                Edition = null;
            }
        }
        public bool GetVersion(string str)
        {
            bool bParsed = false;
            if (String.IsNullOrEmpty(str))
            {
                MainNumberVersion = "0";
                MoreNumberVersion = "0";
                NumberBuid = "0";
                Edition = "0";
            }
            else
            {
                MainNumberVersion = str.Substring(0, str.IndexOf("."));
                if (!String.IsNullOrEmpty(MainNumberVersion))
                {
                    str = str.Remove(0, str.IndexOf(".") + 1);
                    MoreNumberVersion = str.Substring(0, str.IndexOf("."));
                    if (!String.IsNullOrEmpty(MoreNumberVersion))
                    {
                        str = str.Remove(0, str.IndexOf(".") + 1);
                        NumberBuid = str.Substring(0, str.IndexOf("."));
                        if (!String.IsNullOrEmpty(NumberBuid))
                        {
                            str = str.Remove(0, str.IndexOf(".") + 1);
                            Edition = str.Substring(0, str.Length);
                            if (!String.IsNullOrEmpty(Edition))
                            {
                                bParsed = true;
                            }
                        }
                    }

                }
            }
            return bParsed;
        }
        /// <summary>
        /// Same split as GetVersion, but into the program fields, with no empty-part checks and no
        /// result; null input or fewer than three dots throws.
        /// </summary>
        public void GetVersionProgram(string str)
        {
            MainNumberVersionProgram = str.Substring(0, str.IndexOf("."));
            str = str.Remove(0, str.IndexOf(".") + 1);
            MoreNumberVersionProgram = str.Substring(0, str.IndexOf("."));
            str = str.Remove(0, str.IndexOf(".") + 1);
            NumberBuidProgram = str.Substring(0, str.IndexOf("."));
            str = str.Remove(0, str.IndexOf(".") + 1);
            EditionProgram = str.Substring(0, str.Length);
        }
        /// <summary>
        /// Convert.ToInt32 with base 10 returns 0 for a null part, so the getters give 0 after a
        /// failed parse; text that is not a base-10 number throws.
        /// </summary>
        public int GetNumberBuidProgram()
        {
            return Convert.ToInt32(NumberBuidProgram, 10);
        }
        public int GetEditionProgram()
        {
            return Convert.ToInt32(EditionProgram, 10);
        }
        public int GetNumberBuid()
        {
            return Convert.ToInt32(NumberBuid, 10);
        }
        public int GetEdition()
        {
            return Convert.ToInt32(Edition, 10);
        }
    }

    // Информация о типе устройства
    public class DescriptionTypDevice
    {
        public string[] Name = { "Cистемный блок ГМ", "Cистемный блок ПУ", "Cистемный блок Магистратор", "", "", "", "Клавиатура ГМ", "Клавиатура ПУ", "Клавиатура Магистратор", "Блок реле", "Блок ключей", "Порт доступа", "", "Блок GSM" };
    };
    // Информация об устройстве
    public class InfoAboutDevice
    {//  Информация об устройстве 
        /// <summary>
        /// Low seven bits of the reported type byte; the top bit goes to m_nTypeHex, which changes
        /// with each SetInfoDevice call.
        /// </summary>
        private static int m_nTypyDevice;
        private static int m_nCounterSh;
        private static int m_nNumberRevisionProgramSoft;
        private static int m_nNumberProgramSoft;
        private static int m_nNumberRevisionDevice;
        private static int m_nNumberRevisionHardware;

        private static int m_nTypeHex;

        /// <summary>
        /// Copies a device-information reply into the static fields after splitting the type byte.
        /// The values stay until the next call and are seen by every caller.
        /// </summary>
        public static void SetInfoDevice(InfoDevice Dev)
        {
            try
            {
                m_nTypyDevice = GetMaskTypeDevice(Dev.nTypyDevice);
                m_nCounterSh = Dev.nCounterSh;
                m_nNumberRevisionProgramSoft = Dev.nNumberRevisionProgramSoft;
                m_nNumberProgramSoft = Dev.nNumberProgramSoft;
                m_nNumberRevisionDevice = Dev.nNumberRevisionDevice;
                m_nNumberRevisionHardware = Dev.nNumberRevisionHardware;
                
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// nTypyDevice comes back masked, not as the raw byte, so a reported 0x89 reads as 9.
        /// </summary>
        public static InfoDevice GetAllInfoAboutDevice()
        {
            InfoDevice TmpInfoDevice;
            TmpInfoDevice.nTypyDevice = m_nTypyDevice;
            TmpInfoDevice.nCounterSh = m_nCounterSh;
            TmpInfoDevice.nNumberRevisionProgramSoft = m_nNumberRevisionProgramSoft;
            TmpInfoDevice.nNumberProgramSoft = m_nNumberProgramSoft;
            TmpInfoDevice.nNumberRevisionDevice = m_nNumberRevisionDevice;
            TmpInfoDevice.nNumberRevisionHardware = m_nNumberRevisionHardware;
            return TmpInfoDevice;
        }
        public static int GetTypeDevice()
        {
            return m_nTypyDevice;
        }
        public static int GetProgrammSoft()
        {
            return m_nNumberProgramSoft;
        }
        public static int GetRevisionProgrammSoft()
        {
            return m_nNumberRevisionProgramSoft;
        }
        public static int GetTypeHex()
        {
            return m_nTypeHex;
        }
        /// <summary>
        /// Pads the binary text to at least eight digits, stores the first digit in m_nTypeHex and
        /// returns the rest as a number. Padding keeps a small type such as 5 ("101") from having
        /// its leading 1 taken as the top bit: it becomes "00000101", giving 0 and 5. Likewise
        /// 0x89, "10001001", gives 1 and 9.
        /// </summary>
        private static int GetMaskTypeDevice(int number)
        {
            string strTopBit = null;
            string strLowBits = null;
            int nLowBits = 0;
            string strBin = Convert.ToString(number, 2);
            if (strBin.Length < 8)
            {
                String strZero = null;
                for (int i = 0; i < (8 - strBin.Length); i++)
                {
                    strZero += "0";
                }
                strBin = strZero + strBin;
            }
            try
            {
                for (int i = 0; i < strBin.Length; i++)
                {
                    if (i < 1)
                    {
                        strTopBit += strBin[i].ToString();
                    }
                    else if (i > 0)
                    {
                        strLowBits += strBin[i].ToString();
                    }
                }
                m_nTypeHex = Convert.ToInt32(strTopBit, 2);
                nLowBits = Convert.ToInt32(strLowBits, 2);
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return nLowBits;
        }
    }

    /// <summary>
    /// Reads and writes the settings INI file through CIniFiles, starting from the name "123.ini"
    /// until PathIniFile changes the path; the read methods push modes and flags into
    /// CSettingProgramm or return them as menu-visibility structs.
    /// </summary>
    public class CReadAndSaveConfig
    {
        
        private CIniFiles ini = new CIniFiles("123.ini");
        private CVersionFileGM VersionFile = new CVersionFileGM("0.0.0.0");

        private string m_strText;
        public void SaveIniFileVersion(string str)
        {
            string Item = "Number";
            string Section = "Version";
            ini.WriteString(Section, Item, str);
        }
        /// <summary>
        /// Parses the stored Number entry into VersionFile. Empty text gives "0" parts; malformed
        /// text can leave parts half updated or throw from GetVersion.
        /// </summary>
        public void ReadIniFileVersion()
        {
            string strValue = null;
            string strDefault = null;
            string Item = "Number";
            string Section = "Version";
            strValue = ini.ReadString(Section, Item, strDefault);
            VersionFile.GetVersion(strValue);
        }
        public void SetVersionProgram(string str)
        {
            VersionFile.GetVersionProgram(str);
        }
        /// <summary>
        /// Maps the stored type to a mode. Empty text gives the user mode, "Reg" the adjustment
        /// mode with its caption, "Dev" the developer mode with its caption. Any other value, such
        /// as "dev", leaves the mode in CSettingProgramm unchanged and the caption empty. The user
        /// settings are read afterwards in every case.
        /// </summary>
        public void ReadTypeProgram()
        {
            string strValue = null;
            string strDefault = null;

            string Section = "Version";
            string Item = "Type";
            m_strText = String.Empty;
            strValue = ini.ReadString(Item, Section, strDefault);
            if (String.IsNullOrEmpty(strValue))
            {
                CSettingProgramm.SetTypeProgram(TypeProgramm.m_User);
            }
            else if (strValue == "Reg")
            {
                m_strText = "Режим для Регулировки";
                CSettingProgramm.SetTypeProgram(TypeProgramm.m_Reg);
            }
            else if (strValue == "Dev")
            {
                m_strText = "Режим Разработчика";
                CSettingProgramm.SetTypeProgram(TypeProgramm.m_Developer);
            }

            GetSettingUser();
        }
        /// <summary>
        /// DelayTime is copied as text when non-empty. Each flag changes only for the exact
        /// lowercase text "true" or "false", so "True", "1" or a missing key keep the current value
        /// in CSettingProgramm.
        /// </summary>
        private void GetSettingUser()
        {
            String strTmp = null;
            String Default = null;
            
            string Item;
            string Section = "Setting";
            
            // задержка
            Item = "DelayTime";
            strTmp = ini.ReadString(Section, Item, Default);
            if (!String.IsNullOrEmpty(strTmp))
            {
                CSettingProgramm.strDelayTime = strTmp;
            }
            //устанавливать или нет задержку
            Item = "SetDelayTime";
            strTmp = ini.ReadString(Section, Item, Default);
            if (!String.IsNullOrEmpty(strTmp))
            {
                if (strTmp == "false" || strTmp == "true")
                {
                    CSettingProgramm.bSetDelayTime = Convert.ToBoolean(strTmp);
                }
            }
            //показывать все порты или нет
            Item = "ShowAllPort";
            strTmp = ini.ReadString(Section, Item, Default);
            if (!String.IsNullOrEmpty(strTmp))
            {
                if (strTmp == "false" || strTmp == "true")
                {
                    CSettingProgramm.bShowAllPort = Convert.ToBoolean(strTmp);
                }
            }
            //Показывать список адаптеров или нет
            Item = "ShowListAdapter";
            strTmp = ini.ReadString(Section, Item, Default);
            if (!String.IsNullOrEmpty(strTmp))
            {
                if (strTmp == "false" || strTmp == "true")
                {
                    CSettingProgramm.bShowListAdapter = Convert.ToBoolean(strTmp);
                }
            }
        }
        /// <summary>
        /// A missing or empty key gives false. A present value goes through Convert.ToBoolean,
        /// which accepts "true" or "false" in any case and throws FormatException on other text;
        /// nothing here catches it, so one bad entry aborts the whole read.
        /// </summary>
        public VisibleMenuSMS GetTypeProgramSMS()
        {
            string strValue;
            string strDefault = null;
            string Section = "SMS";

            VisibleMenuSMS VisibleProgram;

            // отображать данное меню или нет
            strValue = ini.ReadString(Section, "MenuForProgram", strDefault);
            VisibleProgram.bMenuForProgram = false;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bMenuForProgram = Convert.ToBoolean(strValue);
            }

            strValue = ini.ReadString(Section, "CodeMessage", strDefault); // СМС кодом
            VisibleProgram.bCodeMessage = false;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bCodeMessage = Convert.ToBoolean(strValue);
            }

            strValue = ini.ReadString(Section, "ResetDefault", strDefault);// Перезагрузка СМС кодом
            VisibleProgram.bResetDefault = false;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bResetDefault = Convert.ToBoolean(strValue);
            }

            strValue = ini.ReadString(Section, "Help", strDefault); // Помощь
            VisibleProgram.bHelp = false;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bHelp = Convert.ToBoolean(strValue);
            }
            return VisibleProgram;
        }
        /// <summary>
        /// Same rules as GetTypeProgramSMS, except that ReadingLog defaults to true.
        /// </summary>
        public VisibleMenuLog GetTypeProgramLog()
        {
            string strValue;
            string strDefault = null;
            string Section = "LOG";

            VisibleMenuLog VisibleProgram;

            strValue = ini.ReadString(Section, "ReadingLog", strDefault); // ПРОЧИТАТЬ ЛОГ
            VisibleProgram.bReadingLog = true;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bReadingLog = Convert.ToBoolean(strValue);
            }

            strValue = ini.ReadString(Section, "Fund", strDefault); // ИНКАССАЦИЯ
            VisibleProgram.bFund = false;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bFund = Convert.ToBoolean(strValue);
            }

            strValue = ini.ReadString(Section, "Export", strDefault); // ЭКСПОРТ
            VisibleProgram.bExport = false;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bExport = Convert.ToBoolean(strValue);
            }

            strValue = ini.ReadString(Section, "Help", strDefault); // Помощь
            VisibleProgram.bHelp = false;
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bHelp = Convert.ToBoolean(strValue);
            }
            return VisibleProgram;
        }
        public VisibleMenuProg GetTypeProgramProg()
        {
            string strValue;
            string strDefault = null;
            string Section = "PROG";

            VisibleMenuProg VisibleProgram;

            strValue = ini.ReadString(Section, "Help", strDefault); // Помощь
            VisibleProgram.bHelp = false; 
            if (!String.IsNullOrEmpty(strValue))
            {
                VisibleProgram.bHelp = Convert.ToBoolean(strValue);
            }
            return VisibleProgram;
        }
        public TypeProgramm GetTypeProgram()
        {
            return CSettingProgramm.GetTypeProgram();
        }
        public string GetTextProgram()
        {
            return m_strText;
        }
        public void PathIniFile(string Path)
        {
            ini.SetPathCIniFiles(Path);
        }
    }

    //////////   Class CConfigPort    ///////////
    // выполняет поиск устройств FTDI, 
    //////////   Class CConfigPort    ///////////

    public class CConfigPort
    {
        /// <summary>
        /// Port names read at construction and again by Clear; the nIndex argument of
        /// SearchNameComPort indexes this array.
        /// </summary>
        private string[] m_NamePorts;

        private CReadWriteFile FileNamePort;

        private CRegEdit Register;

        public byte[] ArrayOk = new byte[6];

        private TypeProgramm m_User;

        private SysytemInfoCom InfoCom = new SysytemInfoCom();

        private List<SysytemInfoCom> InfoMassCom = new List<SysytemInfoCom>();

        /// <summary>
        /// Ports accepted by SearchNameComPort in acceptance order, so in filtered mode its indices
        /// differ from those of m_NamePorts.
        /// </summary>
        private List<string> NameSearchPorts = new List<string>();

        public CConfigPort(TypeProgramm User)
        {
            Register = new CRegEdit(User);
            m_NamePorts = SerialPort.GetPortNames();
            m_User = User;
            FileNamePort = new CReadWriteFile("FileFindAdapter.txt", m_User, false);
        }
        public int CountPort()
        {
            return m_NamePorts.Length;
        }
        public int CountPortPK()
        {
            return NameSearchPorts.Count;
        }
        public int CountPortInfo()
        {
            return InfoMassCom.Count;
        }
        /// <summary>
        /// Joins five WMI fields of the chosen entry with "---"; the default index 0 throws when no
        /// adapter was found.
        /// </summary>
        public string GetSystemInfoPort(int i = 0)
        {
            InfoCom = InfoMassCom[i];
            return InfoCom.strCaption + "---" + InfoCom.strDescription + "---" + InfoCom.strDeviceID + "---" + InfoCom.strName + "---" + InfoCom.strPNPDeviceID;
        }
        /// <summary>
        /// In filtered mode, looks for an FTDI entry whose name contains the port in parentheses,
        /// so COM1 does not match "(COM10)". On a match it passes the device ID and port to
        /// Register, sets Name to the adapter label plus the name suffix, records the port and
        /// returns true. GetSystemNameCom must fill the list first, or filtered mode returns false
        /// with Name unchanged. With bShowAllPort set, Name is the plain port name and nothing is
        /// recorded.
        /// </summary>
        public bool SearchNameComPort(int nIndex, ref string Name)
        {
            string strSuffix;
            int i;
            try
            {
                if (CSettingProgramm.bShowAllPort == false)
                {
                    for (i = 0; i < InfoMassCom.Count; i++)
                    {
                        InfoCom = InfoMassCom[i];
                        // The suffix is the name after the description, e.g. "(COM5)" from "USB
                        // Serial Port (COM5)" with description "USB Serial Port". It is cut for
                        // each entry before the match test, so a name shorter than its description
                        // throws, and the catch ends the search with false.
                        strSuffix = InfoCom.strName.Substring(InfoCom.strDescription.Length, InfoCom.strName.Length - InfoCom.strDescription.Length).Trim();
                        if (InfoCom.strName.Contains("(" + m_NamePorts[nIndex] + ")"))
                        {
                            if (m_User == TypeProgramm.m_Developer)
                            {
                                FileNamePort.WriteTextFile("Add Port in the ComboBox --- " + InfoCom.strName + " " + InfoCom.strPNPDeviceID + " " + InfoCom.strDeviceID + " " + InfoCom.strDescription + " " + InfoCom.strCaption + " " + m_NamePorts[nIndex]);
                            }
                            Register.SetNameDevice(InfoCom.strDeviceID, m_NamePorts[nIndex]);
                            Name = "Адаптер ПК" + strSuffix;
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
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
        /// <summary>
        /// nIndex depends on the mode: a position in the accepted list when filtered, a position in
        /// m_NamePorts otherwise, so bShowAllPort must not change between filling and reading.
        /// </summary>
        public string GetNameComPort(int nIndex)
        {
            if (CSettingProgramm.bShowAllPort == false)
            {
                return NameSearchPorts[nIndex];
            }
            return m_NamePorts[nIndex];
        }
        /// <summary>
        /// Does nothing when all ports are shown. Otherwise it keeps Plug and Play devices without
        /// a configuration error whose caption contains "COM" and whose device ID starts with
        /// "FTD". A failure is logged and shown, and it ends the scan with the entries found so
        /// far.
        /// </summary>
        public void GetSystemNameCom()
        {
            if (CSettingProgramm.bShowAllPort == true)
            {
                return;
            }
            try
            {
                // Clear also re-reads the port names, so later SearchNameComPort indices refer to
                // the ports present at this scan.
                Clear();

                string Query = "SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0";

                using (ManagementObjectSearcher Searching = new ManagementObjectSearcher(Query))
                using (ManagementObjectCollection Collection = Searching.Get())
                foreach (ManagementObject ManagementObj in Collection)
                using (ManagementObj)
                {
                    if (Convert.ToString(ManagementObj["Caption"]).Contains("COM"))
                    {
                        InfoCom.strCaption = Convert.ToString(ManagementObj["Caption"]);
                        InfoCom.strDescription = Convert.ToString(ManagementObj["Description"]);
                        InfoCom.strDeviceID = Convert.ToString(ManagementObj["DeviceID"]);
                        InfoCom.strName = Convert.ToString(ManagementObj["Name"]);
                        InfoCom.strPNPDeviceID = Convert.ToString(ManagementObj["PNPDeviceID"]);

                        // Convert.ToString turns a missing property into an empty string, so
                        // Substring(0, 3) throws for a device ID shorter than three characters.
                        if (InfoCom.strDeviceID.Substring(0, 3) == "FTD")
                        {
                            if(m_User == TypeProgramm.m_Developer)
                            {
                                FileNamePort.WriteTextFile("Find Adpter  ---  " + InfoCom.strName + " " + InfoCom.strPNPDeviceID + " " + InfoCom.strDeviceID + " " + InfoCom.strDescription + " " + InfoCom.strCaption);
                            }
                            InfoMassCom.Add(InfoCom);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void Clear()
        {
            InfoMassCom.Clear();
            NameSearchPorts.Clear();
            m_NamePorts = null;
            m_NamePorts = SerialPort.GetPortNames();
        }
    }
}
