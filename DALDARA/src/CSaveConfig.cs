/*
 * Moves device and SMS configuration between the form's DataGridView tables and sections of an INI
 * file through one shared CIniFiles object, and reads the program mode, user settings and menu
 * visibility flags from the same file. Each Save method walks a grid with nested loops, builds
 * section and key names from the loop indices (SH0, Group1, Relay0/TypSH0, KeyTm2/TM5 and so on)
 * and writes cell text, capping some numbers. Each Read method rebuilds the same names and turns
 * the text back into booleans, integers or editor objects (Passport, Telefon, HS). Key naming for
 * loop settings depends on version numbers held in VersionFile: saving checks the program version
 * set by SetVersionProgram, reading checks the file version that ReadIniFileVersion passes in, so
 * that call belongs before the device read. Until PathIniFile is called, the shared reader works
 * on the name 123.ini.
 */
namespace Программатор_DALDARA
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Printing;
    using System.IO;
    using System.IO.Ports;
    using System.Management;
    using System.Windows.Forms;
    using PassportEditControl;
    using HSEditControl;
    using TelefonEditControl;
    using BaseWinForm;


    /// <summary>
    /// Holds one INI reader/writer, one version holder and one name table for its lifetime. Most
    /// methods go through them, so a path set by PathIniFile applies to all later reads and writes
    /// of the same instance.
    /// </summary>
    internal class CSaveConfig
    {
        /// <summary>
        /// Label for the mode chosen by ReadTypeProgram. It is a Russian text for Reg or Dev and
        /// empty for user mode or an unknown value. GetTextProgram returns it.
        /// </summary>
        private string m_strText;

        /// <summary>
        /// Writes the device tables of the form into the INI file. In dataGridView1 the loop index
        /// iRow picks the grid column (one per loop) and iCol picks the grid row (one per setting),
        /// so Rows[iCol].Cells[iRow] is setting iCol of loop iRow. Any exception, such as a null
        /// cell value or non-numeric text reaching Convert.ToInt32, ends the whole save. Entries
        /// already written stay written, the rest are skipped, and the error is logged and shown.
        /// </summary>
        public void SaveIniFileConfigDevice(Form1 form)
        {
            try
            {
                int iRow = 0;
                int iCol;
                string strName;
                string strSection;
                string strText;


                ///ЗАПИСЬ ШС - НАСТРОЙКИ
                for (iRow = 0; iRow < (int)ConstProgram.CountSH; iRow++)
                {
                    // One section per loop: SH0, SH1 … up to CountSH-1.
                    strSection = "SH" + iRow.ToString();

                    for (iCol = 0; iCol < 16; iCol++)
                    {
                        // Old program builds (build ≤ 1 and edition ≤ 6) use the keys
                        // Item0–Item15. Later builds take the name for row iCol from
                        // Sh.NameSetingSH, so that table needs at least 16 entries. The read side
                        // makes the same choice from the file version instead.
                        if ((VersionFile.GetNumberBuidProgram() <= 1) && (VersionFile.GetEditionProgram() <= 6))
                        {
                            strName = "Item" + iCol.ToString();
                        }
                        else
                        {
                            strName = Sh.NameSetingSH[iCol];
                        }

                        // ToString is called on the cell value directly, so a null value raises
                        // NullReferenceException and lands in the catch below.
                        strText = form.dataGridView1.Rows[iCol].Cells[iRow].Value.ToString();

                        // An empty cell is stored as 0. For row 15 this is undone below, because
                        // that row re-reads the raw text.
                        if (string.IsNullOrEmpty(strText))
                        {
                            strText = "0";
                        }

                        // Rows 0–8 are written as they are. Of the rest, row 9 gets no extra
                        // handling, row 10 is capped at 250, row 11 at 2500, rows 12–14 are
                        // re-read with the same empty-to-0 rule, and row 15 is re-read raw.
                        if (iCol > 8)
                        {
                            // Only row 10 falls in this range. Example: 300 in the cell becomes
                            // 250 both in the grid and in the file, while 250 itself stays.
                            if ((iCol > 9) && (iCol < 11))
                            {
                                // Base-10 parsing throws FormatException on non-numeric text,
                                // which aborts the rest of the save through the catch.
                                if (Convert.ToInt32(strText, 10) > 250)
                                {
                                    // The grid is corrected as well, so what the user sees matches
                                    // what is saved.
                                    form.dataGridView1.Rows[iCol].Cells[iRow].Value = 250;
                                    strText = "250";
                                }
                            }
                            else if (iCol == 11)
                            {
                                // Row 11 has a cap ten times higher: 3000 becomes 2500 in the grid
                                // and the file.
                                if (Convert.ToInt32(strText, 10) > 2500)
                                {
                                    form.dataGridView1.Rows[iCol].Cells[iRow].Value = 2500;
                                    strText = "2500";
                                }
                            }
                            else if ((iCol >= 12) && (iCol <= 14))
                            {
                                strText = form.dataGridView1.Rows[iCol].Cells[iRow].Value.ToString();
                                if (string.IsNullOrEmpty(strText))
                                {
                                    strText = "0";
                                }
                            }
                            else if (iCol == 15)
                            {
                                // Reads the cell again without the empty-to-0 substitution, so an
                                // empty row 15 is saved as an empty value.
                                strText = form.dataGridView1.Rows[iCol].Cells[iRow].Value.ToString();
                            }
                        }

                        // The section/key pair written here is the same one
                        // ReadIniFileConfigDevice rebuilds for this cell.
                        ini.WriteString(strSection, strName, strText);
                    }
                }

                ///ЗАПИСЬ ШС - ГРУППЫ
                for (iRow = 0; iRow < 4; iRow++)
                {
                    // Sections Group0–Group3 each have one key SH<i> per loop. Unlike
                    // dataGridView1, here the grid row is the loop and the grid column is the
                    // group.
                    strSection = "Group" + iRow.ToString();
                    for (iCol = 0; iCol < (int)ConstProgram.CountSH; iCol++)
                    {
                        strName = "SH" + iCol.ToString();

                        // The cell text is stored as is. The reader converts it back with
                        // Convert.ToBoolean, so only True/False text reads back without an
                        // exception.
                        strText = form.dataGridView2.Rows[iCol].Cells[iRow].Value.ToString();
                        ini.WriteString(strSection, strName, strText);
                    }
                }

                ///ЗАПИСЬ ШС - РЕЛЕ
                for (iRow = 0; iRow < 2; iRow++)
                {
                    // Two relay sections, each covering the 28 rows of one dataGridView4 column.
                    strSection = "Relay" + iRow.ToString();
                    for (iCol = 0; iCol < 28; iCol++)
                    {
                        // Rows map to keys as follows: rows 0–2 become Item0–Item2, row 3 becomes
                        // TypSH0, and rows 4–27 become SH1–SH24 (row minus 3). Example: row 4 is
                        // SH1, which is the row ReadIniFileConfigDevice labels ШС1.
                        if (iCol < 3)
                        {
                            strName = "Item" + iCol.ToString();
                        }
                        else if (iCol == 3)
                        {
                            strName = "TypSH" + (iCol - 3).ToString();
                        }
                        else
                        {
                            strName = "SH" + (iCol - 3).ToString();
                        }

                        // A null cell writes no key at all for that row.
                        if (form.dataGridView4.Rows[iCol].Cells[iRow].Value != null)
                        {
                            strText = form.dataGridView4.Rows[iCol].Cells[iRow].Value.ToString();

                            // Rows 1 and 2 are numbers: empty becomes 0 and values above 250 are
                            // saved as 250. Unlike the settings table, the grid itself is left
                            // unchanged.
                            if (iCol > 0 && iCol < 3)
                            {
                                if (string.IsNullOrEmpty(strText))
                                {
                                    strText = "0";
                                }
                                if (Convert.ToInt32(strText, 10) > 250)
                                {
                                    strText = "250";
                                }
                            }

                            ini.WriteString(strSection, strName, strText);
                        }
                    }
                }

                ///ЗАПИСЬ ШС - КЛЮЧ
                for (iRow = 0; iRow < 4; iRow++)
                {
                    // Four sections Key0–Key3, each with the single entry Item0 taken from row 0,
                    // column iRow of dataGridView5.
                    strSection = "Key" + iRow.ToString();
                    strName = "Item0";

                    // The text stored is the name currently shown. On reading, an older name is
                    // translated to the current one through Sh.OldNameKey and Sh.NameKey.
                    strText = form.dataGridView5.Rows[0].Cells[iRow].Value.ToString();
                    ini.WriteString(strSection, strName, strText);
                }

                ///ЗАПИСЬ ШС - ТМ
                for (iRow = 0; iRow < (int)ConstProgram.CountSH; iRow++)
                {
                    // Sections KeyTm0 onward, one per loop, each holding TM0–TM7 from the eight
                    // rows of that loop's column in dataGridView7.
                    strSection = "KeyTm" + iRow.ToString();
                    for (iCol = 0; iCol < 8; iCol++)
                    {
                        strName = "TM" + iCol.ToString();
                        strText = string.Empty;

                        // The cell holds a Passport object rather than text, and only its Number
                        // is stored. A cell holding anything else, or nothing, is written as an
                        // empty string.
                        Passport passport = form.dataGridView7.Rows[iCol].Cells[iRow].Value as Passport;

                        if (passport == null)
                        {
                            strText = string.Empty;
                        }
                        else
                        {
                            strText = passport.Number;
                        }

                        ini.WriteString(strSection, strName, strText);
                    }
                }

                ///ЗАПИСЬ ШС - PD МИКРО

                for (iRow = 0; iRow < 1; iRow++)
                {
                    // The single section LimitTehSH0 gets MIN from column 0 and MAX from column 1
                    // of row 0 of dataGridView8.
                    strSection = "LimitTehSH" + iRow.ToString();

                    for (iCol = 0; iCol < 2; iCol++)
                    {
                        strName = iCol == 0 ? "MIN" : "MAX";

                        // Unlike the relay table, a null cell here writes 0 instead of being
                        // skipped.
                        if (form.dataGridView8.Rows[0].Cells[iCol].Value != null)
                        {
                            strText = form.dataGridView8.Rows[0].Cells[iCol].Value.ToString();
                        }
                        else
                        {
                            strText = "0";
                        }

                        if (string.IsNullOrEmpty(strText))
                        {
                            strText = "0";
                        }

                        // Both limits share the cap 25000: 30000 is saved as 25000, while the grid
                        // keeps 30000.
                        if (Convert.ToInt32(strText, 10) > 25000)
                        {
                            strText = "25000";
                        }


                        ini.WriteString(strSection, strName, strText);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and also shown in a message box. Nothing is rethrown, so
                // the caller cannot tell that the save stopped partway.
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Loads the sections written by SaveIniFileConfigDevice back into the grids and reverses
        /// its conversions. The number of loops read (iRowMax) and the key names depend on the file
        /// version held in VersionFile, not on the program version. ReadString is given null as the
        /// default, and each branch below turns an absent value into 0, false, null or an untouched
        /// cell. A FormatException from Convert stops the load with a logged error and a message
        /// box, leaving the grids partly filled.
        /// </summary>
        public void ReadIniFileConfigDevice(Form1 form)
        {
            int iRow, iCol;
            string strName, strSection;

            // Files from build ≤ 1 with edition below 14 hold 8 loops, newer ones CountSH.
            // Example: build 1, edition 13 gives 8, and edition 14 gives CountSH. The same bound
            // limits the group and relay loops below.
            int iRowMax = 0;
            ///ЕСЛИ СТАРАЯ ВЕРСИЯ
            if (VersionFile.GetNumberBuid() <= 1 && VersionFile.GetEdition() < 14)
            {
                iRowMax = 8;
            }
            else
            {
                ///ЕСЛИ НОВАЯ ВЕРСИЯ 
                iRowMax = (int)ConstProgram.CountSH;
            }
            try
            {
                ///ЧТЕНИЕ ШС - НАСТРОЙКИ
                for (iRow = 0; iRow < iRowMax; iRow++)
                {
                    strSection = "SH" + iRow.ToString();
                    for (iCol = 0; iCol < 16; iCol++)
                    {
                        // Same key-naming rule as the save side, but tested on the file's own
                        // version, so a file written by an old program is still read with Item<n>
                        // keys.
                        if ((VersionFile.GetNumberBuid() <= 1) && (VersionFile.GetEdition() <= 6))
                        {
                            strName = "Item" + iCol.ToString();
                        }
                        else
                        {
                            strName = Sh.NameSetingSH[iCol];
                        }

                        string strText = null;
                        string strDefault = null;


                        strText = ini.ReadString(strSection, strName, strDefault);

                        // Row 0 is the loop's name. Besides its own cell, it labels the loop's row
                        // in dataGridView2 and row 4+iRow of dataGridView4. Example: loop 0 named
                        // Hall gives the header ШС1 Hall in both. The offset 4 skips the relay
                        // rows Item0–Item2 and TypSH0.
                        if (iCol == 0)
                        {
                            form.dataGridView1.Rows[iCol].Cells[iRow].Value = strText;
                            ///ИМЕНА
                            form.dataGridView2.Rows[iRow].HeaderCell.Value = "ШС" + (iRow + 1).ToString() + " " + strText;
                            form.dataGridView4.Rows[4 + iRow].HeaderCell.Value = "ШС" + (iRow + 1).ToString() + " " + strText;
                        }

                        else if ((iCol > 0) && (iCol < 9))
                        {
                            // Rows 1–8 are flags. A missing or empty entry gives false, while text
                            // other than True/False (in any letter case) throws FormatException.
                            if (!string.IsNullOrEmpty(strText))
                            {
                                form.dataGridView1.Rows[iCol].Cells[iRow].Value = Convert.ToBoolean(strText);
                            }
                            else
                            {
                                form.dataGridView1.Rows[iCol].Cells[iRow].Value = false;
                            }

                        }
                        else if (iCol > 8 && iCol < 12)
                        {
                            // Rows 9–11 are integers, with empty or missing counted as 0.
                            if (string.IsNullOrEmpty(strText))
                            {
                                strText = "0";
                            }
                            form.dataGridView1.Rows[iCol].Cells[iRow].Value = Convert.ToInt32(strText);

                            // Values above the caps are replaced with the strings 250 or 2500.
                            // Such a cell ends up holding a string, while in-range cells hold an
                            // int. Example: 300 in row 10 shows as 250.
                            if ((iCol > 9) && (iCol < 11))
                            {
                                if (Convert.ToInt32(strText, 10) > 250)
                                {
                                    form.dataGridView1.Rows[iCol].Cells[iRow].Value = "250";
                                }
                            }
                            else if (iCol == 11)
                            {
                                if (Convert.ToInt32(strText, 10) > 2500)
                                {
                                    form.dataGridView1.Rows[iCol].Cells[iRow].Value = "2500";
                                }
                            }

                        }
                        else if ((iCol >= 12) && (iCol <= 14))
                        {
                            // Rows 12–14 are flags with the same false default as rows 1–8.
                            if (!string.IsNullOrEmpty(strText))
                            {
                                form.dataGridView1.Rows[iCol].Cells[iRow].Value = Convert.ToBoolean(strText);
                            }
                            else
                            {
                                form.dataGridView1.Rows[iCol].Cells[iRow].Value = false;
                            }
                        }
                        else if (iCol == 15)
                        {
                            // Row 15 is kept as raw text, or null when the key is absent.
                            form.dataGridView1.Rows[iCol].Cells[iRow].Value = strText;
                        }
                    }
                }

                ///ЧТЕНИЕ ШС - ГРУППЫ
                for (iRow = 0; iRow < 4; iRow++)
                {
                    // Group flags: grid rows are loops up to iRowMax, grid columns are the four
                    // groups, and empty or missing means false.
                    strSection = "Group" + iRow.ToString();
                    for (iCol = 0; iCol < iRowMax; iCol++)
                    {
                        strName = "SH" + iCol.ToString();
                        string strText = null;
                        string strDefault = null;
                        strText = ini.ReadString(strSection, strName, strDefault);
                        if (!string.IsNullOrEmpty(strText))
                        {
                            form.dataGridView2.Rows[iCol].Cells[iRow].Value = Convert.ToBoolean(strText);
                        }
                        else
                        {
                            form.dataGridView2.Rows[iCol].Cells[iRow].Value = false;
                        }
                    }
                }

                ///ЧТЕНИЕ ШС - РЕЛЕ
                for (iRow = 0; iRow < 2; iRow++)
                {
                    strSection = "Relay" + iRow.ToString();
                    // Reads rows 0 to 3+iRowMax, that is Item0–Item2, TypSH0 and SH1 up to
                    // SH<iRowMax>. With 8 loops that is rows 0–11.
                    for (iCol = 0; iCol < 4 + iRowMax; iCol++)
                    {
                        if (iCol < 3)
                        {
                            strName = "Item" + iCol.ToString();
                        }
                        else if (iCol == 3)
                        {
                            strName = "TypSH" + (iCol - 3).ToString();
                        }
                        else
                        {
                            strName = "SH" + (iCol - 3).ToString();
                        }

                        string strText = null;
                        string strDefault = null;

                        strText = ini.ReadString(strSection, strName, strDefault);


                        // Rows 1 and 2 become ints with the same 250 cap as on saving, but here
                        // the cap is applied to the grid.
                        if (iCol > 0 && iCol < 3)
                        {
                            if (string.IsNullOrEmpty(strText))
                            {
                                strText = "0";
                            }
                            form.dataGridView4.Rows[iCol].Cells[iRow].Value = Convert.ToInt32(strText);
                            if (Convert.ToInt32(strText) > 250)
                            {
                                form.dataGridView4.Rows[iCol].Cells[iRow].Value = 250;
                            }
                        }
                        else if (iCol == 0 || iCol == 3)
                        {
                            // Rows 0 and 3 are text in which 0 stands for nothing, so 0 is shown
                            // as empty.
                            if (strText == "0") strText = "";

                            form.dataGridView4.Rows[iCol].Cells[iRow].Value = strText;

                            // Row 3 left empty, or row 0 or 3 with no entry at all, is made
                            // read-only. Within this class the flag is only ever set, so a cell
                            // locked on one load stays locked on later loads.
                            if ((iCol == 3 && strText == "") || strText == null)
                            {
                                form.dataGridView4.Rows[iCol].Cells[iRow].ReadOnly = true;
                            }

                        }
                        else
                        {
                            // SH rows are flags, false when empty or missing.
                            if (!string.IsNullOrEmpty(strText))
                            {
                                form.dataGridView4.Rows[iCol].Cells[iRow].Value = Convert.ToBoolean(strText);
                            }
                            else
                            {
                                form.dataGridView4.Rows[iCol].Cells[iRow].Value = false;
                            }
                        }
                    }
                }

                ///ЧТЕНИЕ ШС - КЛЮЧ
                for (iRow = 0; iRow < 4; iRow++)
                {
                    strSection = "Key" + iRow.ToString();
                    strName = "Item0";

                    string strText = null;
                    string strDefault = null;

                    strText = ini.ReadString(strSection, strName, strDefault);
                    // The name read is looked up among the first eight entries of Sh.OldNameKey.
                    // On a match it is replaced by the entry at the same index of Sh.NameKey, so
                    // files with older names load with current ones. Unmatched text is stored
                    // unchanged.
                    for (int i = 0; i < 8; ++i)
                    {
                        if (Sh.OldNameKey[i] == strText)
                        {
                            strText = Sh.NameKey[i];
                            break;
                        }
                    }
                    form.dataGridView5.Rows[0].Cells[iRow].Value = strText;
                }

                ///ЧТЕНИЕ ШС - ТМ
                for (iRow = 0; iRow < (int)ConstProgram.CountSH; iRow++)
                {
                    // TM entries are read for all CountSH loops, regardless of iRowMax.
                    strSection = "KeyTm" + iRow.ToString(); ;
                    for (iCol = 0; iCol < 8; iCol++)
                    {
                        strName = "TM" + iCol.ToString();
                        string strText = null;
                        string strDefault = null;
                        strText = ini.ReadString(strSection, strName, strDefault);

                        // An empty or missing entry leaves the cell as it was instead of clearing
                        // it.
                        if (!string.IsNullOrEmpty(strText))
                        {
                            // The grid's active editor is used if a cell is being edited, else a
                            // new one. It serves only to reshape the number, not to show anything.
                            PassportEditControl.PassportEdit edit = form.dataGridView7.EditingControl as PassportEditControl.PassportEdit;

                            if (edit == null)
                            {
                                edit = new PassportEditControl.PassportEdit();
                            }

                            PassportEditControl.Passport passport = form.dataGridView7.Rows[iCol].Cells[iRow].Value as Passport;

                            // An existing Passport object in the cell is updated in place with the
                            // new text, which then goes through SetupControls and GetUpdateText.
                            if (passport == null)
                            {
                                passport = new PassportEditControl.Passport(strText);
                            }
                            else
                            {
                                passport.Number = strText;
                            }

                            edit.SetupControls(passport);

                            passport.Number = edit.GetUpdateText();

                            form.dataGridView7.Rows[iCol].Cells[iRow].Value = passport;
                            // UpdateCellValue takes the column index first. Here the column is
                            // iRow and the row is iCol, matching Rows[iCol].Cells[iRow], so the
                            // grid redraws that cell.
                            form.dataGridView7.UpdateCellValue(iRow, iCol);
                        }
                    }
                }

                ///ЧТЕНИЕ ШС - PD МИКРО

                for (iRow = 0; iRow < 1; iRow++)
                {
                    // MIN and MAX come from LimitTehSH0 and go into row 0 of dataGridView8.
                    strSection = "LimitTehSH" + iRow.ToString();

                    for (iCol = 0; iCol < 2; iCol++)
                    {
                        strName = iCol == 0 ? "MIN" : "MAX";
                        string strText = null;
                        string strDefault = null;
                        strText = ini.ReadString(strSection, strName, strDefault);

                        // Only an empty string becomes 0. An absent key leaves null, which
                        // Convert.ToInt32 treats as 0, so no cap applies and the cell receives
                        // null.
                        if (strText == "")
                        {
                            strText = "0";
                        }

                        form.dataGridView8.Rows[0].Cells[iCol].Value = strText;
                        // A value over 25000 is replaced by the int 25000, while other values stay
                        // as text.
                        if (Convert.ToInt32(strText, 10) > 25000)
                        {
                            form.dataGridView8.Rows[0].Cells[iCol].Value = 25000;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the eight phone rows of dataGridView6, the arm/disarm codes held by Code, and the
        /// limit text. In this grid rows are records and columns are fields, the reverse of
        /// dataGridView1. There is no try/catch here, so an exception such as a null cell in the
        /// plain columns reaches the caller with the file partly written.
        /// </summary>
        public void SaveIniFileConfigSMS(Form1 form, CodeStateDevise Code)
        {
            int iRow = 0;
            int iCol;
            string strName;
            string strSection;

            ///ЗАПИСЬ ТЕЛЕФОНЫ
            for (iRow = 0; iRow < 8; iRow++)
            {
                // Sections are Tel0–Tel7, with keys ItemPriz0–ItemPriz10 for the eleven columns.
                // Column 3 uses its own keys instead.
                strSection = "Tel" + iRow.ToString();

                for (iCol = 0; iCol < 11; iCol++)
                {
                    strName = "ItemPriz" + iCol.ToString();
                    string strText = null;

                    if (iCol == 0)
                    {
                        // Column 0 holds a Telefon object, and only its Number is stored. An empty
                        // string is stored when the cell holds anything else.
                        Telefon telefon = form.dataGridView6.Rows[iRow].Cells[iCol].Value as Telefon;

                        if (telefon == null)
                        {
                            strText = "";
                        }
                        else
                        {
                            strText = telefon.Number;
                        }
                    }
                    else if (iCol > 0 && iCol != 3)
                    {
                        strText = form.dataGridView6.Rows[iRow].Cells[iCol].Value.ToString();
                    }
                    else if (iCol == 3)
                    {
                        // Column 3 holds an HS object whose 24 values (Number, Number1 … Number23)
                        // each get their own key. Without an HS object, every key is written as
                        // False.
                        HS itemHS = form.dataGridView6.Rows[iRow].Cells[iCol].Value as HS;
                        for (int i = 0; i < (int)ConstProgram.CountSH; ++i)
                        {
                            // Key names use two digits: i from 0 to 9 gives
                            // ItemHSPriz00–ItemHSPriz09, and i ≥ 10 gives ItemHSPriz10 and up, the
                            // names ReadIniFileConfigSMS reads back.
                            strName = "ItemHSPriz0" + i.ToString();
                            if (i > 9)
                            {
                                strName = "ItemHSPriz" + i.ToString();
                            }

                            if (itemHS == null)
                            {
                                ini.WriteString(strSection, strName, "False");
                            }
                            else
                            {
                                // Index 0 selects Number and index i selects Number<i>. An index
                                // above 23 matches no branch and writes nothing.
                                if (i == 0) ini.WriteString(strSection, strName, itemHS.Number);
                                else if (i == 1) ini.WriteString(strSection, strName, itemHS.Number1);
                                else if (i == 2) ini.WriteString(strSection, strName, itemHS.Number2);
                                else if (i == 3) ini.WriteString(strSection, strName, itemHS.Number3);
                                else if (i == 4) ini.WriteString(strSection, strName, itemHS.Number4);
                                else if (i == 5) ini.WriteString(strSection, strName, itemHS.Number5);
                                else if (i == 6) ini.WriteString(strSection, strName, itemHS.Number6);
                                else if (i == 7) ini.WriteString(strSection, strName, itemHS.Number7);
                                else if (i == 8) ini.WriteString(strSection, strName, itemHS.Number8);
                                else if (i == 9) ini.WriteString(strSection, strName, itemHS.Number9);
                                else if (i == 10) ini.WriteString(strSection, strName, itemHS.Number10);
                                else if (i == 11) ini.WriteString(strSection, strName, itemHS.Number11);
                                else if (i == 12) ini.WriteString(strSection, strName, itemHS.Number12);
                                else if (i == 13) ini.WriteString(strSection, strName, itemHS.Number13);
                                else if (i == 14) ini.WriteString(strSection, strName, itemHS.Number14);
                                else if (i == 15) ini.WriteString(strSection, strName, itemHS.Number15);
                                else if (i == 16) ini.WriteString(strSection, strName, itemHS.Number16);
                                else if (i == 17) ini.WriteString(strSection, strName, itemHS.Number17);
                                else if (i == 18) ini.WriteString(strSection, strName, itemHS.Number18);
                                else if (i == 19) ini.WriteString(strSection, strName, itemHS.Number19);
                                else if (i == 20) ini.WriteString(strSection, strName, itemHS.Number20);
                                else if (i == 21) ini.WriteString(strSection, strName, itemHS.Number21);
                                else if (i == 22) ini.WriteString(strSection, strName, itemHS.Number22);
                                else if (i == 23) ini.WriteString(strSection, strName, itemHS.Number23);
                            }
                        }
                    }
                    // Column 3 is skipped here because its inner loop already wrote its keys,
                    // leaving strName set to the last ItemHSPriz key and strText null.
                    if (iCol != 3) ini.WriteString(strSection, strName, strText);
                }
            }
            ///ЗАПИСЬ КОМАНД ПОСТАНОВКИ/СНЯТИЯ
            for (iRow = 0; iRow < Code.GetCount(); iRow++)
            {
                // Each code index n stores its state code under StateRGS/CodeState<n> and its U
                // variant under StateRGSU/CodeStateU<n>. The count comes from Code, so the reader
                // recovers all entries only when given a Code with the same count.
                strName = "CodeState" + iRow.ToString();
                ini.WriteString("StateRGS", strName, Code.GetRgs(iRow));
                strName = "CodeStateU" + iRow.ToString();
                ini.WriteString("StateRGSU", strName, Code.GetRgsU(iRow));
            }

            ///ЗАПИСЬ ЛИМИТА
            strSection = "Limit";

            strName = "Item";
            // The limit is saved as the raw toolbar text, with no conversion.
            ini.WriteString(strSection, strName, form.toolStripTextBox1.Text);

        }

        /// <summary>
        /// Loads the phone table, codes and limit written by SaveIniFileConfigSMS. Empty or missing
        /// phone numbers and all-false HS entries leave their cells untouched, while flag columns
        /// become false. Code is changed only for entries present in the file. As on the save side
        /// there is no try/catch, so Convert failures go to the caller.
        /// </summary>
        public void ReadIniFileConfigSMS(Form1 form, ref CodeStateDevise Code)
        {
            int iRow = 0;
            int iCol;
            string strName, strSection;
            string strText, strDefault;

            ///ЧТЕНИЕ ТЕЛЕФОНЫ
            for (iRow = 0; iRow < 8; iRow++)
            {
                strSection = "Tel" + iRow.ToString();

                for (iCol = 0; iCol < 11; iCol++)
                {
                    strName = "ItemPriz" + iCol.ToString();
                    strText = null;
                    strDefault = null;

                    if (iCol == 0)
                    {
                        strText = ini.ReadString(strSection, strName, strDefault);

                        // Only a non-empty number creates or updates the Telefon. It is reshaped
                        // the same way as TM entries: SetupControls on the editor, then
                        // GetUpdateText becomes the Number.
                        if (!string.IsNullOrEmpty(strText))
                        {
                            TelefonEditControl.TelefontEdit edit = form.dataGridView6.EditingControl as TelefonEditControl.TelefontEdit;

                            if (edit == null)
                            {
                                edit = new TelefonEditControl.TelefontEdit();
                            }

                            Telefon telefon = form.dataGridView6.Rows[iRow].Cells[iCol].Value as Telefon;

                            if (telefon == null)
                            {
                                telefon = new Telefon(strText);
                            }
                            else
                            {
                                telefon.Number = strText;
                            }

                            edit.SetupControls(telefon);

                            telefon.Number = edit.GetUpdateText();

                            form.dataGridView6.Rows[iRow].Cells[iCol].Value = telefon;
                            // Here the column is iCol and the row is iRow, so the (column, row)
                            // order matches Rows[iRow].Cells[iCol].
                            form.dataGridView6.UpdateCellValue(iCol, iRow);
                        }
                    }
                    else if (iCol == 1)
                    {
                        // Column 1 is kept as text, or null when absent.
                        strText = ini.ReadString(strSection, strName, strDefault);
                        form.dataGridView6.Rows[iRow].Cells[iCol].Value = strText;
                        form.dataGridView6.UpdateCellValue(iCol, iRow);
                    }
                    else if (iCol > 0 && iCol != 3)
                    {
                        // Columns 2 and 4–10 are flags. Convert.ToBoolean turns an absent (null)
                        // entry into false and throws on text other than True/False.
                        strText = ini.ReadString(strSection, strName, strDefault);
                        form.dataGridView6.Rows[iRow].Cells[iCol].Value = Convert.ToBoolean(strText);
                    }
                    else if (iCol == 3)
                    {
                        // Column 3 is rebuilt from the 24 keys ItemHSPriz00–ItemHSPriz23, each
                        // missing or empty one counting as false.
                        strName = "ItemHSPriz00";
                        string str00 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str00))
                        {
                            str00 = "false";
                        }

                        strName = "ItemHSPriz01";
                        string str01 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str01))
                        {
                            str01 = "false";
                        }

                        strName = "ItemHSPriz02";
                        string str02 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str02))
                        {
                            str02 = "false";
                        }

                        strName = "ItemHSPriz03";
                        string str03 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str03))
                        {
                            str03 = "false";
                        }

                        strName = "ItemHSPriz04";
                        string str04 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str04))
                        {
                            str04 = "false";
                        }

                        strName = "ItemHSPriz05";
                        string str05 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str05))
                        {
                            str05 = "false";
                        }

                        strName = "ItemHSPriz06";
                        string str06 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str06))
                        {
                            str06 = "false";
                        }

                        strName = "ItemHSPriz07";
                        string str07 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str07))
                        {
                            str07 = "false";
                        }

                        strName = "ItemHSPriz08";
                        string str08 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str08))
                        {
                            str08 = "false";
                        }

                        strName = "ItemHSPriz09";
                        string str09 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str09))
                        {
                            str09 = "false";
                        }

                        strName = "ItemHSPriz10";
                        string str10 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str10))
                        {
                            str10 = "false";
                        }

                        strName = "ItemHSPriz11";
                        string str11 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str11))
                        {
                            str11 = "false";
                        }

                        strName = "ItemHSPriz12";
                        string str12 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str12))
                        {
                            str12 = "false";
                        }

                        strName = "ItemHSPriz13";
                        string str13 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str13))
                        {
                            str13 = "false";
                        }

                        strName = "ItemHSPriz14";
                        string str14 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str14))
                        {
                            str14 = "false";
                        }

                        strName = "ItemHSPriz15";
                        string str15 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str15))
                        {
                            str15 = "false";
                        }

                        strName = "ItemHSPriz16";
                        string str16 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str16))
                        {
                            str16 = "false";
                        }

                        strName = "ItemHSPriz17";
                        string str17 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str17))
                        {
                            str17 = "false";
                        }

                        strName = "ItemHSPriz18";
                        string str18 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str18))
                        {
                            str18 = "false";
                        }

                        strName = "ItemHSPriz19";
                        string str19 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str19))
                        {
                            str19 = "false";
                        }

                        strName = "ItemHSPriz20";
                        string str20 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str20))
                        {
                            str20 = "false";
                        }

                        strName = "ItemHSPriz21";
                        string str21 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str21))
                        {
                            str21 = "false";
                        }

                        strName = "ItemHSPriz22";
                        string str22 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str22))
                        {
                            str22 = "false";
                        }

                        strName = "ItemHSPriz23";
                        string str23 = ini.ReadString(strSection, strName, strDefault);
                        if (string.IsNullOrEmpty(str23))
                        {
                            str23 = "false";
                        }

                        // As for phones, the active HS editor is reused if there is one, else a
                        // new one is made. SetupControls is applied before the HS object goes into
                        // the cell.
                        HsEdit edit = form.dataGridView6.EditingControl as HSEditControl.HsEdit;

                        if (edit == null)
                        {
                            edit = new HSEditControl.HsEdit();
                        }

                        HS itemHS = form.dataGridView6.Rows[iRow].Cells[iCol].Value as HS;

                        // An HS object is set only if at least one value differs from false,
                        // ignoring case. With all 24 false, the cell keeps whatever it held
                        // before. Example: only ItemHSPriz05 = True makes the condition hold.
                        if (str00.ToLower() != "false" || str01.ToLower() != "false" || str02.ToLower() != "false" || str03.ToLower() != "false" || str04.ToLower() != "false" || str05.ToLower() != "false"
                            || str06.ToLower() != "false" || str07.ToLower() != "false" || str08.ToLower() != "false" || str09.ToLower() != "false" || str10.ToLower() != "false"
                            || str11.ToLower() != "false" || str12.ToLower() != "false" || str13.ToLower() != "false" || str14.ToLower() != "false" || str15.ToLower() != "false"
                            || str16.ToLower() != "false" || str17.ToLower() != "false" || str18.ToLower() != "false" || str19.ToLower() != "false" || str20.ToLower() != "false"
                            || str21.ToLower() != "false" || str22.ToLower() != "false" || str23.ToLower() != "false")
                        {
                            // A new HS receives lower-cased values (True becomes true), while an
                            // existing one gets the text as read, case unchanged.
                            if (itemHS == null)
                            {
                                itemHS = new HS(str00.ToLower(), str01.ToLower(), str02.ToLower(),
                                                str03.ToLower(), str04.ToLower(), str05.ToLower(),
                                                str06.ToLower(), str07.ToLower(), str08.ToLower(),
                                                str09.ToLower(), str10.ToLower(), str11.ToLower(),
                                                str12.ToLower(), str13.ToLower(), str14.ToLower(),
                                                str15.ToLower(), str16.ToLower(), str17.ToLower(),
                                                str18.ToLower(), str19.ToLower(), str20.ToLower(),
                                                str21.ToLower(), str22.ToLower(), str23.ToLower());
                            }
                            else
                            {
                                itemHS.Number = str00;
                                itemHS.Number1 = str01;
                                itemHS.Number2 = str02;
                                itemHS.Number3 = str03;
                                itemHS.Number4 = str04;
                                itemHS.Number5 = str05;
                                itemHS.Number6 = str06;
                                itemHS.Number7 = str07;
                                itemHS.Number8 = str08;
                                itemHS.Number9 = str09;
                                itemHS.Number10 = str10;
                                itemHS.Number11 = str11;
                                itemHS.Number12 = str12;
                                itemHS.Number13 = str13;
                                itemHS.Number14 = str14;
                                itemHS.Number15 = str15;
                                itemHS.Number16 = str16;
                                itemHS.Number17 = str17;
                                itemHS.Number18 = str18;
                                itemHS.Number19 = str19;
                                itemHS.Number20 = str20;
                                itemHS.Number21 = str21;
                                itemHS.Number22 = str22;
                                itemHS.Number23 = str23;
                            }

                            edit.SetupControls(itemHS);
                            form.dataGridView6.Rows[iRow].Cells[iCol].Value = itemHS;
                            form.dataGridView6.UpdateCellValue(iCol, iRow);
                        }
                    }
                }
            }
            ///ЧТЕНИЕ КОМАНД ПОСТАНОВКИ/СНЯТИЯ
            for (iRow = 0; iRow < Code.GetCount(); iRow++)
            {
                strText = null;
                strDefault = null;
                strName = "CodeState" + iRow.ToString();
                strText = ini.ReadString("StateRGS", strName, strDefault);
                // Absent entries keep the value Code already has for that index.
                if (strText != null)
                {
                    Code.SetRGS(strText, iRow);
                }

                strText = null;
                strDefault = null;
                strName = "CodeStateU" + iRow.ToString();
                strText = ini.ReadString("StateRGSU", strName, strDefault);
                if (strText != null)
                {
                    Code.SetRGSU(strText, iRow);
                }
            }

            ///ЧТЕНИЕ ЛИМИТ
            string strLimit = null;
            string strLimitDefault = null;
            strSection = "Limit";

            strName = "Item";
            strLimit = ini.ReadString(strSection, strName, strLimitDefault);

            // The toolbar text is replaced even when the key is absent, in which case it gets the
            // default null.
            form.toolStripTextBox1.Text = strLimit;

        }
        /// <summary>
        /// Stores the version string as Version/Number, the entry ReadIniFileVersion reads back.
        /// </summary>
        public void SaveIniFileVersion(string strVersion)
        {
            string strName = "Number";
            string strSection = "Version";

            ini.WriteString(strSection, strName, strVersion);
        }

        /// <summary>
        /// Passes the stored version to VersionFile.GetVersion. ReadIniFileConfigDevice later takes
        /// build and edition from VersionFile to pick its key layout and loop count, so this call
        /// belongs before it.
        /// </summary>
        public void ReadIniFileVersion()
        {
            string strVersion = null;
            string strDefault = null;
            string strName = "Number";
            string strSection = "Version";
            strVersion = ini.ReadString(strSection, strName, strDefault);
            VersionFile.GetVersion(strVersion);
        }

        /// <summary>
        /// Passes the program's own version to VersionFile. SaveIniFileConfigDevice chooses its key
        /// names from this value.
        /// </summary>
        public void SetVersionProgram(string strVersion)
        {
            VersionFile.GetVersionProgram(strVersion);
        }

        /// <summary>
        /// Sets the program mode from Type/Version: no entry gives user mode, Reg gives adjustment
        /// mode and Dev gives developer mode, the last two with a label in m_strText. Any other
        /// text keeps whatever mode CSettingProgramm already had and leaves the label empty. The
        /// comparison is case-sensitive, so reg is not recognised. User settings are then read in
        /// every case.
        /// </summary>
        public void ReadTypeProgram()
        {
            string strType = null;
            string strDefault = null;
            string strName = "Version";
            string strSection = "Type";
            // Cleared first so a repeated call never keeps an earlier label.
            m_strText = string.Empty;

            strType = ini.ReadString(strSection, strName, strDefault);

            if (string.IsNullOrEmpty(strType))
            {
                CSettingProgramm.SetTypeProgram(TypeProgramm.m_User);
            }
            else
            {
                if (strType == "Reg")
                {
                    m_strText = "Режим для Регулировки";
                    CSettingProgramm.SetTypeProgram(TypeProgramm.m_Reg);
                }
                else if (strType == "Dev")
                {
                    m_strText = "Режим Разработчика";
                    CSettingProgramm.SetTypeProgram(TypeProgramm.m_Developer);
                }
            }

            GetSettingUser();
        }

        /// <summary>
        /// Reads Setting/DelayTime, SetDelayTime and ShowAllPort into CSettingProgramm. Each value
        /// is overwritten only when its key has text, so missing keys keep the current values. Text
        /// other than True/False in the last two throws FormatException, which is not caught here.
        /// </summary>
        private void GetSettingUser()
        {
            string strText = null;
            string strDefault = null;
            string strName;
            string strSection = "Setting";

            strName = "DelayTime";
            strText = ini.ReadString(strSection, strName, strDefault);
            if (!string.IsNullOrEmpty(strText))
            {
                CSettingProgramm.strDelayTime = strText;
            }

            strName = "SetDelayTime";
            strText = ini.ReadString(strSection, strName, strDefault);
            if (!string.IsNullOrEmpty(strText))
            {
                CSettingProgramm.bSetDelayTime = Convert.ToBoolean(strText);
            }

            strName = "ShowAllPort";
            strText = ini.ReadString(strSection, strName, strDefault);
            if (!string.IsNullOrEmpty(strText))
            {
                CSettingProgramm.bShowAllPort = Convert.ToBoolean(strText);
            }
        }

        /// <summary>
        /// Builds the SMS menu visibility from section SMS. Each flag is false unless its key has
        /// text, and Convert.ToBoolean throws on text other than True/False.
        /// </summary>
        public VisibleMenuSMS GetTypeProgramSMS()
        {
            string str = null;
            string strDefault = null;

            string strSection = "SMS";

            // Declared without new, so C# requires each field to be assigned before the struct is
            // returned. That is why every flag gets its default before its key is read.
            VisibleMenuSMS VisibleMenu;

            str = ini.ReadString(strSection, "MenuForProgram", strDefault);
            VisibleMenu.bMenuForProgram = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bMenuForProgram = Convert.ToBoolean(str);
            }

            str = ini.ReadString(strSection, "CodeMessage", strDefault);
            VisibleMenu.bCodeMessage = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bCodeMessage = Convert.ToBoolean(str);
            }

            str = ini.ReadString(strSection, "ResetDefault", strDefault);
            VisibleMenu.bResetDefault = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bResetDefault = Convert.ToBoolean(str);
            }

            str = ini.ReadString(strSection, "Help", strDefault);
            VisibleMenu.bHelp = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bHelp = Convert.ToBoolean(str);
            }

            return VisibleMenu;
        }

        /// <summary>
        /// Same pattern for section LOG, except that ReadingLog defaults to true, so log reading
        /// stays enabled when the key is absent.
        /// </summary>
        public VisibleMenuLog GetTypeProgramLog()
        {
            string str = null;
            string strDefault = null;

            string strSection = "LOG";

            VisibleMenuLog VisibleMenu;

            str = ini.ReadString(strSection, "ReadingLog", strDefault);
            VisibleMenu.bReadingLog = true;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bReadingLog = Convert.ToBoolean(str);
            }

            str = ini.ReadString(strSection, "Fund", strDefault);
            VisibleMenu.bFund = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bFund = Convert.ToBoolean(str);
            }

            str = ini.ReadString(strSection, "Export", strDefault);
            VisibleMenu.bExport = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bExport = Convert.ToBoolean(str);
            }

            str = ini.ReadString(strSection, "Help", strDefault);
            VisibleMenu.bHelp = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bHelp = Convert.ToBoolean(str);
            }

            return VisibleMenu;
        }

        /// <summary>
        /// Reads only the Help flag of section PROG, false by default.
        /// </summary>
        public VisibleMenuProg GetTypeProgramProg()
        {
            string str = null;
            string strDefault = null;

            string strSection = "PROG";

            VisibleMenuProg VisibleMenu;

            str = ini.ReadString(strSection, "Help", strDefault);
            VisibleMenu.bHelp = false;
            if (!string.IsNullOrEmpty(str))
            {
                VisibleMenu.bHelp = Convert.ToBoolean(str);
            }

            return VisibleMenu;
        }

        /// <summary>
        /// Returns the mode last set by ReadTypeProgram, or CSettingProgramm's own value if that
        /// method has not run.
        /// </summary>
        public TypeProgramm GetTypeProgram()
        {
            return CSettingProgramm.GetTypeProgram();
        }

        public string GetTextProgram()
        {
            return m_strText;
        }

        /// <summary>
        /// Redirects the shared reader to another file, which affects every later read and write of
        /// this object.
        /// </summary>
        public void PathIniFile(string Path)
        {
            ini.SetPathCIniFiles(Path);
        }
        /// <summary>
        /// Initial file name, used until PathIniFile is called.
        /// </summary>
        private CIniFiles ini = new CIniFiles("123.ini");
        /// <summary>
        /// Version holder used for both the program version (SetVersionProgram) and the file
        /// version (ReadIniFileVersion).
        /// </summary>
        private CVersionFileDaldara VersionFile = new CVersionFileDaldara("0.0.0.0");
        /// <summary>
        /// Name tables: NameSetingSH for setting keys, and OldNameKey with NameKey for translating
        /// key names.
        /// </summary>
        private TypShDevice Sh = new TypShDevice();
    }
}
