/*
 * Keeps one device description in static fields. SetSHDevice copies the fields of an InfoDevice
 * in, GetAllSHDevice rebuilds one from them, and the remaining getters each read a single field.
 */
using System;
using System.Windows.Forms;

namespace Программатор_DALDARA
{
    class CountShDevise
    {
        /// <summary>
        /// Static, so all callers share one set of values, and each value is zero until SetSHDevice
        /// runs.
        /// </summary>
        private static int m_nTypyDevice;
        private static int m_nCounterSh;
        private static int m_nNumberRevisionProgramSoft;
        private static int m_nNumberProgramSoft;
        private static int m_nNumberRevisionDevice;
        private static int m_nNumberRevisionHardware;
        public static void SetSHDevice(InfoDevice Dev)//static
        {
            try
            {
                m_nTypyDevice = Dev.nTypyDevice;
                m_nCounterSh = Dev.nCounterSh;
                m_nNumberRevisionProgramSoft = Dev.nNumberRevisionProgramSoft;
                m_nNumberProgramSoft = Dev.nNumberProgramSoft;
                m_nNumberRevisionDevice = Dev.nNumberRevisionDevice;
                m_nNumberRevisionHardware = Dev.nNumberRevisionHardware;
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }//public static void SetSHDevice(InfoDevice Dev)//static

        /// <summary>
        /// Dev is a local that is assigned field by field and then returned. This compiles only
        /// because InfoDevice is a value type, so the caller gets its own copy.
        /// </summary>
        public static InfoDevice GetAllSHDevice()
        {
            InfoDevice Dev;
            Dev.nTypyDevice = m_nTypyDevice;
            Dev.nCounterSh = m_nCounterSh;
            Dev.nNumberRevisionProgramSoft = m_nNumberRevisionProgramSoft;
            Dev.nNumberProgramSoft = m_nNumberProgramSoft;
            Dev.nNumberRevisionDevice = m_nNumberRevisionDevice;
            Dev.nNumberRevisionHardware = m_nNumberRevisionHardware;
            return Dev;
        }

        /// <summary>
        /// A stored count of zero, including the state before any SetSHDevice call, is reported as
        /// ConstProgram.CountSH instead.
        /// </summary>
        public static int GetCountSHDevice()
        {
            if (m_nCounterSh == 0)
            {
                return (int)ConstProgram.CountSH;
            }
            return m_nCounterSh;
        }

        public static int GetTypeDevice()
        {
            return m_nTypyDevice;
        } 

        public static int GetProgrammSoft()
        {
            return m_nNumberProgramSoft;
        }
    }
}
