/*
 * Shared constants, enumerations and plain data structures for the programmer application: Win32
 * device-change codes, bus addresses, command codes, device, key, relay and loop type codes, and
 * flag structs for which menu items are shown. Holds no logic; enum members with explicit values
 * carry fixed codes, so renumbering them changes the codes they stand for.
 */
using System;

namespace Программатор_DALDARA {
    /// <summary>
    /// Mode of the running program; CReadWriteFile writes only for m_Developer or when its
    /// developer flag is set.
    /// </summary>
    public enum TypeProgramm { m_User, m_Reg, m_Developer, m_Programmator }

    /// <summary>
    /// Standard Win32 window message and device broadcast codes; the trailing comments give each
    /// value in decimal.
    /// </summary>
    struct CodeMessageWMp {
        public const int WM_DEVICECHANGE = 0x0219; //537
        public const int WM_DISPLAYCHANGE = 0x007E; //126

        public const int DBT_DEVICEARRIVAL = 0x8000;//32768
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;//32772
        public const int DBT_DEVNODES_CHANGED = 0x0007;//7

        public const int DBT_DEVTYP_VOLUME_FTD = 0x0003;
        public const int DBT_DEVTYP_VOLUME_USB = 0x0002;
    }//CodeMessageWMp

    enum ConstProg {
        CountRowsLog = 1023,
        AdressMagistrator = 0,
        /// <summary>
        /// AdressDaldara 50 and AdressSmsModul 51 are the decimal forms of STRUCTCADR.TO_ADDR 0x32
        /// and TO_ADDRSMS 0x33.
        /// </summary>
        AdressSmsModul = 51,
        AdressDaldara = 50
    }//ConstProg

    enum DefaultResions {
        Low = 0x1A,
        High = 0x4E
    }//DefaultResions

    /// <summary>
    /// Command codes lie in 0x81 to 0xA0, so each fits in one byte with its top bit set.
    /// </summary>
    enum MSG {
        MSG_ERROR = 0x81,
        MSG_TIME_SET = 0x85,
        MSG_REGISTER_SET = 0x86,
        MSG_REGISTER_GET = 0x87,
        MSG_CONFIG_SAVE = 0x8C,
        MSG_CONFIG_LOAD = 0x8D,
        MSG_TM_ADD = 0x90,
        MSG_TM_DEL = 0x91,
        MSG_CONFIG_DEFAULT = 0x92,
        MSG_TM_GET = 0x9B,
        MSG_TM_SET = 0x9C,
        MSG_INFO_GET = 0x9F,
        MSG_RESET = 0xA0
    }//MSG

    enum STRUCTCADR {
        HEADER = 0xAA,
        TO_ADDR = 0x32,
        TO_ADDRSMS = 0x33,
        TO_ADDR_FF = 0xFF,
        FROM_ADDR = 0x00
    }//STRUCTCADR

    public struct InfoDevice {
        public Int32 nTypyDevice;
        public Int32 nCounterSh;

        public Int32 nNumberRevisionProgramSoft;
        public Int32 nNumberProgramSoft;


        public Int32 nNumberRevisionDevice;
        public Int32 nNumberRevisionHardware;
    }//InfoDevice

    /// <summary>
    /// SMS is pinned to 6, so DALDARA takes 0 and values 1 to 5 have no member.
    /// </summary>
    enum TypeDevice { DALDARA, SMS = 6 };

    enum TypString { eChoseTime, eChoseAdress, eChoseTimeDevice }

    enum EnabledWindows { eReadLog, eReadDaldara, eReadSms }

    public struct ItemsLog {
        public Int32 higt;
        public Int32 low;
    }

    public struct VisibleMenuProg {
        public bool bHelp;
    }//VisibleMenuProg

    public struct VisibleMenuLog {
        public bool bReadingLog;
        public bool bFund;
        public bool bExport;
        public bool bHelp;
    }//VisibleMenuLog

    public struct VisibleMenuSMS {
        public bool bMenuForProgram;
        public bool bCodeMessage;
        public bool bResetDefault;
        public bool bHelp;
    }//VisibleMenuSMS

    enum TypeTacticDataGrid {
        eAddTextHeader,
        eAddBool
    }//TypeTacticDataGrid

    enum TypeActionForControl {
        eAdd,
        eEnabled,
        eVisible,
        eClear,
        eIndexShowStringComboBox,
        eClosePort
    }//TypeActionForControl

    public struct SysytemInfoCom {
        public string strCaption;
        public string strDescription;
        public string strDeviceID;
        public string strName;
        public string strPNPDeviceID;
    }//SysytemInfoCom

    enum TypWindows {
        eLoadConfig, eLoadLog, eSaveLog,
        eLoadKeyTm, eLoadTel, eSaveConfigSms,
        eSaveEnd, eLoadEnd, eDefaultSetingDevice,
        eDefaultSetingSms, eDefaultReset,
        eFindAdapter, eSetingSH
    }//TypWindows

    enum NumberDataGride {
        eChoseTypeSh,
        eChoseTypeSHVerOld,
        eChoseGroup,
        eChoseKey,
        eChoseRelay
    }//NumberDataGride

    enum ConstProgram {
        CountSH = 24
    }//ConstProgram

    enum StatusDialog {
        eOpen, eClose, eShowButton, eVisibleProgress_NOT,
        eVisibleButton_NOT, eSetText
    }//StatusDialog

    /// <summary>
    /// Members are not in numeric order: TYPE_DEFECT is 0x09 while TYPE_ENGINEERING_SH is 0x0C, and
    /// 0x08, 0x0A and 0x0B have no member.
    /// </summary>
    enum TypKey {
        TYPE_NOT_USING = 0x00,
        TYPE_SYSTEM_NOTIFICATION = 0x01,
        TYPE_SIREN_FIVE_MIN = 0x02,
        TYPE_SIRENA_ON = 0x03,
        TYPE_EXIT_V1 = 0x04,
        TYPE_EXIT_V2 = 0x05,
        TYPE_BLOCK_VOICE_WARNING = 0x06,
        TYPE_BLOCK_VOICE_WARNING_FIVE_MIN = 0x07,
        TYPE_ENGINEERING_SH = 0x0C,
        TYPE_DEFECT = 0x09
    }

    /// <summary>
    /// Unnumbered members continue from the previous one: TYPE_ALARM is 0x09 and TYPE_TECHNOLOGIC
    /// 0x0A.
    /// </summary>
    enum TypRelay_Ver1 {
        TYPE_FIRE = 0x06,
        TYPE_SECURITY = 0x08,
        TYPE_ALARM,
        TYPE_TECHNOLOGIC
    }

    /// <summary>
    /// The same names carry other values than in TypRelay_Ver1: TYPE_FIRE is 0x08 instead of 0x06,
    /// then FAULT 0x09, SECURITY 0x0A, ALARM 0x0B, TECHNOLOGIC 0x0C, so a relay code must be read
    /// with the matching version.
    /// </summary>
    enum TypRelay_Ver2 {
        TYPE_NOT_USE = 0x00,
        TYPE_FIRE = 0x08,
        TYPE_FAULT,
        TYPE_SECURITY,
        TYPE_ALARM,
        TYPE_TECHNOLOGIC
    }

    /// <summary>
    /// TYPE_ALARM and TYPE_FIRE take 0 and 1 implicitly; TYPE_NONE 255 is the largest byte value.
    /// </summary>
    enum TypSh {
        TYPE_ALARM,
        TYPE_FIRE,
        TYPE_TECH = 12,
        TYPE_NONE = 255
    }//TypSh
}
