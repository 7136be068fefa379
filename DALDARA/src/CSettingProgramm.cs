/*
 * Holds program-wide settings in static fields, so every part of the program reads and writes one
 * shared copy. The settings are the delay time as text, whether that delay is applied, whether all
 * serial ports are listed, and the program type.
 */
using System;
using System.Windows.Forms;

namespace Программатор_DALDARA
{
    class CSettingProgramm
    {
        /// <summary>
        /// Default delay is kept as the string "70" until a caller overwrites it through
        /// strDelayTime.
        /// </summary>
        private static String _strDelayTime = "70";
        private static Boolean _bSetDelayTime = true;
        private static TypeProgramm _eUser = TypeProgramm.m_User;
        private static Boolean _bShowAllPort = false;


        /// <summary>
        /// Each property is assigned from its own backing field, so creating an instance leaves the
        /// shared values as they were.
        /// </summary>
        public CSettingProgramm()
        {
            CSettingProgramm.strDelayTime = CSettingProgramm._strDelayTime;
            CSettingProgramm.bSetDelayTime = CSettingProgramm._bSetDelayTime;
            CSettingProgramm.bShowAllPort = CSettingProgramm._bShowAllPort;
            CSettingProgramm.User = CSettingProgramm._eUser;
        }

        public static string strDelayTime
        {
            get
            {
                return _strDelayTime;
            }
            set
            {
                _strDelayTime = value;
            }
        }

        public static Boolean bSetDelayTime
        {
            get
            {
                return _bSetDelayTime;
            }
            set
            {
                _bSetDelayTime = value;
            }
        }

        public static Boolean  bShowAllPort
        {
            get
            {
                return _bShowAllPort;
            }
            set
            {
                _bShowAllPort = value;
            }
        }

        /// <summary>
        /// Private, so outside code reaches the program type only through SetTypeProgram and
        /// GetTypeProgram.
        /// </summary>
        private static TypeProgramm User
        {
            get
            {
                return _eUser;
            }
            set
            {
                _eUser = value;
            }
        }

        public static void SetTypeProgram(TypeProgramm Typ)
        {
            User = Typ;
        }

        public static TypeProgramm GetTypeProgram()
        {
            return User;
        }

    }//class CSettingProgramm
}
