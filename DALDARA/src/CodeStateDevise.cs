/*
 * Stores three parallel tables whose equal length is fixed at construction: two string tables and
 * one table of flags, all addressed by the same index. The setters ignore an index at or past the
 * end, and the string setters also ignore null or empty text. Because of this, a string slot goes
 * back to null only through ClearRGS, ClearRGSU or ClearAll_RGSAndRGSU.
 */
#region using directives

using System;
using System.Windows.Forms;

#endregion

namespace Программатор_DALDARA
{
    public class CodeStateDevise
    {
        private String[] RGS;
        private String[] RGSU;
        private bool[] RGSChek;
        /// <summary>
        /// count sets the length of all three arrays. GetCount reads it from RGS alone, which is
        /// correct because the lengths never differ.
        /// </summary>
        public CodeStateDevise(Int32 count)
        {
            RGS = new String[count];
            RGSU = new String[count];
            RGSChek = new bool[count];
        }

        /// <summary>
        /// Example with count 4: SetRGS("x", 4) returns without change, and SetRGS("", 1) leaves
        /// slot 1 as it was. A negative index passes the bound check, and the exception it causes
        /// is written by CError.WriteErrorFile and shown in a message box instead of reaching the
        /// caller.
        /// </summary>
        public void SetRGS(String str,  Int32 index)
        {
            if (index >= RGS.Length)
                return;
            if (String.IsNullOrEmpty(str))
                return;
            try
            {
                RGS[index] = str;
            }
            catch(Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void SetRGSU(String str, Int32 index)
        {
            if (index >= RGSU.Length)
                return;
            if (String.IsNullOrEmpty(str))
                return;
            try
            {
                RGSU[index] = str;
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        public void SetRGSChek(bool bChecked, Int32 index)
        {
            if (index >= RGSChek.Length)
                return;
            try
            {
                RGSChek[index] = bChecked;
            }
            catch(Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns null both for an index past the end and for a slot never set or since cleared. A
        /// negative index throws to the caller, as there is no try block here.
        /// </summary>
        public String GetRgs(Int32 index)
        {
            if (index >= RGS.Length)
                return null;
            return RGS[index];
        }

        public String GetRgsU(Int32 index)
        {
            if (index >= RGSU.Length)
                return null;
            return RGSU[index];
        }

        /// <summary>
        /// An index past the end reads as false, the same value an unset flag has.
        /// </summary>
        public bool GetRGSChek(Int32 index)
        {
            if (index >= RGSChek.Length)
                return false;
            return RGSChek[index];
        }

        public Int32 GetCount()
        {
            return this.RGS.Length;
        }

        public void ClearRGS()
        {
            try
            {
                for (Int32 i = 0; i < RGS.Length; i++)
                {
                    RGS[i] = null;
                }
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ClearRGSU()
        {
            try
            {
                for (Int32 i = 0; i < RGSU.Length; i++)
                {
                    RGSU[i] = null;
                }
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ClearRGSChek()
        {
            try
            {
                for (Int32 i = 0; i < RGSChek.Length; i++)
                {
                    RGSChek[i] = false;
                }
            }
            catch (Exception Ex)
            {
                CError.WriteErrorFile(Ex);
                MessageBox.Show(Ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the strings to null and the flags to false, keeping the array lengths set at
        /// construction.
        /// </summary>
        public void ClearAll_RGSAndRGSU()
        {
            this.ClearRGS();
            this.ClearRGSU();
            this.ClearRGSChek();
        }
    }
}
