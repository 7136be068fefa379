/*
 * Main window of a programmer for a DALDARA panel and its SMS module. It builds eight grids (loop
 * parameters, groups, log, relays, electronic keys, SMS phones, Touch Memory keys, technological
 * levels); the tree and the tab page pick which grid and tool buttons are shown. Cell handlers
 * keep the grids consistent: a changed loop type clears that loop's group and relay ticks, phone
 * numbers stay unique, and options need a phone. Reads, writes and resets only set flags and open
 * a progress dialog, and the static loops Interrogation and TikcProgress take the form as their
 * argument and change it across threads, the dialog through DialogForm. Device and SMS pages go to
 * and from INI files through CSaveConfig, after the program's own DALDARA.ini is read at start.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using PassportEditControl;

namespace Программатор_DALDARA
{
    public partial class Form1 : Form
    {
        #region Поля формы
        /// <summary>
        /// Frames, replies and tables of the device (ReadData's members are called through it).
        /// </summary>
        internal ReadData Data;
        /// <summary>
        /// Port.ArrayOk is the frame that Interrogation refreshes and writes to serialPort1;
        /// SetDefaultReset takes its byte 3 as the counter to step from.
        /// </summary>
        internal ConfigPort Port;
        /// <summary>
        /// Table of message codes for the SMS module, sized by Data.GetCountNameMessage(); it is
        /// passed by ref to the code dialog and to the SMS file reader, which may replace it.
        /// </summary>
        internal CodeStateDevise CodeDevise;
        internal InfoDevice DeviceInfo;
        internal PassportEditControl.Passport Passport;
        /// <summary>
        /// The one-byte command frame that SetDefaultReset fills: AA 00 32 counter 01 CMD 00 crc.
        /// </summary>
        internal byte[] DefaultConfig = new byte[8];
        /// <summary>
        /// Result of GetChekCountTyp, one count per loop type, kept between calls by the
        /// relay-default steps.
        /// </summary>
        internal int[] ConvertMassive = new int[4];
        /// <summary>
        /// Progress dialog of the running read or reset; TikcProgress reads its progress bar
        /// maximum and label from its own thread.
        /// </summary>
        internal DialogMessage ReadConfig;
        /// <summary>
        /// Thread of TikcProgress; toolStripButton10_Click aborts a live one before it starts the
        /// next.
        /// </summary>
        internal Thread Proces;
        internal CDescription Descrip = new CDescription();
        /// <summary>
        /// CSaveConfig is pointed at DALDARA.ini in the constructor and at the chosen file by
        /// UseFile, and keeps that last path.
        /// </summary>
        internal CSaveConfig Config = new CSaveConfig();
        /// <summary>
        /// The program's folder, with the separator at its end.
        /// </summary>
        internal string strPath_Direct = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// Flags that tell the rest of the program what to do next. bAccessSaveLimite,
        /// bAccessSaveTable and bSaveTelConfigSMS mirror menu checks; bDefaultConfigSMS and
        /// bLoadConfig/bLoadSMSConfig are set by the reset and read buttons; SetDefaultReset reads
        /// bDefaultConfig, bDefaultConfigSMS, bSaveConfig, bSaveKeyTM, bResstDevice and
        /// bGetInfoSystem to pick its command.
        /// </summary>
        internal bool bAccessSaveLimite;
        internal bool bAccessSaveTable;
        internal bool bDefaultConfig;
        internal bool bDefaultConfigSMS;
        internal bool bGetInfoSystem;
        internal bool bLoadConfig;
        internal bool bLoadSMSConfig;
        internal bool bResstDevice;
        internal bool bSaveConfig;
        internal bool bSaveConfigReg;
        internal bool bSaveConfigSMS;
        internal bool bSaveKeyTM;
        internal bool bSaveTelConfigSMS;
        internal bool bTransledLog;

        /// <summary>
        /// Cell last pressed or changed in any grid: one pair for all grids, so it holds the
        /// coordinates of whichever grid reported last, and -1 before any cell is touched. Handlers
        /// that read it check for -1 first.
        /// </summary>
        internal int m_ColumnIndex = -1;
        internal int m_RowIndex = -1;
        /// <summary>
        /// Rows of dataGridView1 (TypShDevice.NameSetingSH order).
        /// </summary>
        internal int m_IndexHSfixation = 13;
        internal int m_IndexHSDryContact = 14;
        internal int m_IndexHSOutBeep = 15;
        /// <summary>
        /// Step of the progress bar: set to 0 when a dialog opens, then raised by TikcProgress
        /// every 100 ms.
        /// </summary>
        internal long m_lShowRecord;
        internal long m_lAdrressRecord;
        internal int m_sNumberSh;
        internal int m_sNumberImemTM = 1;
        internal bool m_bReadLog;
        internal bool m_bMessageError;
        internal bool m_bOpenWindow;
        internal bool m_bGetKeyFromDevice;
        internal bool m_btMatches;
        internal bool m_bSetTimeDevice;
        /// <summary>
        /// When set, Interrogation restarts its count and clears this flag, which holds back its
        /// next write of ArrayOk.
        /// </summary>
        internal bool m_bCounterSms;
        /// <summary>
        /// Ticks of Interrogation since its last write; it writes once the count passes 10.
        /// </summary>
        internal int m_nCounterSms;
        #endregion

        public Form1()
        {
            // CreateGrids below must run after the designer's controls exist and before
            // Data.DefaultDevice, which fills the grids, and before the loop that reads row 0 of
            // dataGridView1.
            InitializeComponent();

            // Settings of the program, read before anything uses them.
            Config.PathIniFile(strPath_Direct + "DALDARA.ini");
            ReadSettingProgram();

            // Data, Port, CodeDevise and DeviceInfo are built after ReadSettingProgram; ConfigPort
            // gets its mode from CSettingProgramm.GetTypeProgram().
            Data = new ReadData();
            Port = new ConfigPort(CSettingProgramm.GetTypeProgram());
            CodeDevise = new CodeStateDevise(Data.GetCountNameMessage());
            DeviceInfo = new InfoDevice();

            CreateGrids();

            // Defaults of the panel pages, then of the SMS page (DefaultDevice resets the grids of
            // the selected page).
            Data.DefaultDevice(this);
            // Page 2 is the SMS page; selecting it makes the second DefaultDevice call reset the
            // SMS grids, and page 0 is selected again after it.
            tabControl1.SelectedIndex = 2;
            Data.DefaultDevice(this);
            tabControl1.SelectedIndex = 0;
            // The loop types as shown after the defaults are recorded in Data; the tree and
            // toolStripButton9 compare against them to tell a changed type, which clears that
            // loop's groups and relays.
            for (int i = 0; i < (int)ConstProgram.CountSH; i++)
                Data.SetTypeSH(i, dataGridView1.Rows[0].Cells[i].Value.ToString());

            // The node texts are the keys treeView1_KeyUp matches to pick the visible grid, so
            // both must change together.
            string[] strNode = { "Параметры ШС", "Разделы", "Параметры реле ПЦН", "Параметры эл. ключей", "Ключи Touch Memory", "Уровни сработки техн. ШС" };
            for (int i = 0; i < strNode.Length; i++)
                treeView1.Nodes.Add(strNode[i]);

            // Sets the tool buttons for page 0 now, since no click has happened yet; it reads
            // m_VisibleMenuLog, so ReadSettingProgram must have run.
            tabControl1_MouseClick(null, null);
            FillPortList();
        }

        /// <summary>
        /// Columns and rows of the grids, in the shapes Data and CSaveConfig address.
        /// </summary>
        private void CreateGrids()
        {
            // Sh gives the item lists of the combo cells: loop types, siren outputs, relay types
            // and logics, key names, and tooltips.
            TypShDevice Sh = new TypShDevice();
            string[] strSetingSH = { "Тип ШС", "Задержка на выход", "Задержка на выход (открытая дверь)", "Задержка на вход",
                                     "Автоперевзятие", "Повторное включение тревоги", "Тихая тревога", "Управление ключом ТМ",
                                     "Дистанционный сброс", "Время на выход, с", "Время на вход, с", "Время автоперевзятия, с",
                                     "Перезапрос пожарного ШС", "Фиксация ШС", "Сухой контакт", "Выход сирены" };

            // Параметры ШС: 24 columns (loops) x 16 rows
            for (int i = 0; i < (int)ConstProgram.CountSH; i++)
                dataGridView1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "ШС" + (i + 1), Width = 110, SortMode = DataGridViewColumnSortMode.NotSortable });
            // Row i of dataGridView1 is parameter i for all 24 loops: row 0 is the type combo, row
            // 15 (m_IndexHSOutBeep) the siren combo, rows 9 to 11 the three times as text, and all
            // other rows read-only check boxes that dataGridView1_CellMouseClick flips.
            for (int i = 0; i < 16; i++)
            {
                DataGridViewRow row = new DataGridViewRow();
                for (int j = 0; j < (int)ConstProgram.CountSH; j++)
                {
                    if (i == 0)
                        row.Cells.Add(CreateComboCell(Sh.Name));
                    else if (i == m_IndexHSOutBeep)
                        row.Cells.Add(CreateComboCell(TypShDevice.NameOutBeep));
                    else if (i > 8 && i < 12)
                        row.Cells.Add(new DataGridViewTextBoxCell());
                    else
                        row.Cells.Add(new DataGridViewCheckBoxCell() { ReadOnly = true });
                }
                row.HeaderCell.Value = strSetingSH[i];
                dataGridView1.Rows.Add(row);
            }

            // Разделы: 24 rows (loops) x 4 columns (groups)
            for (int i = 0; i < 4; i++)
                dataGridView2.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "Раздел " + (i + 1), Width = 90 });
            // One row per loop, in the order of dataGridView1's columns; the tree later writes "ШС
            // n" and the type into each row header.
            dataGridView2.Rows.Add((int)ConstProgram.CountSH);

            // Журнал
            string[] strLog = { "Дата", "Время", "Адрес", "Событие", "Тип события", "Округ" };
            for (int i = 0; i < strLog.Length; i++)
                dataGridView3.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = strLog[i], Width = i == 4 ? 330 : 110 });

            // Реле: 2 columns x 28 rows
            string[] strRelay = { "Тип реле", "Задержка включения, с", "Время работы, с", "Логика" };
            for (int i = 0; i < 2; i++)
                dataGridView4.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Реле " + (i + 1), Width = 200, SortMode = DataGridViewColumnSortMode.NotSortable });
            // Relay rows: 0 type combo, 1 and 2 delay and run time as text, 3 logic combo whose
            // first item is empty, and rows 4 to 27 one check box per loop (row 4+i is loop i+1),
            // which GetChekCountTyp reads.
            for (int i = 0; i < 28; i++)
            {
                DataGridViewRow row = new DataGridViewRow();
                for (int j = 0; j < 2; j++)
                {
                    if (i == 0)
                        row.Cells.Add(CreateComboCell(Sh.NameReley));
                    else if (i == 3)
                        row.Cells.Add(CreateComboCell(new string[] { "", Sh.NameLogicRelay[0], Sh.NameLogicRelay[1] }));
                    else if (i < 3)
                        row.Cells.Add(new DataGridViewTextBoxCell());
                    else
                        row.Cells.Add(new DataGridViewCheckBoxCell());
                }
                // Only the first four rows get fixed headers; the loop rows get theirs from the
                // tree and toolStripButton9.
                if (i < 4)
                    row.HeaderCell.Value = strRelay[i];
                dataGridView4.Rows.Add(row);
            }

            // Ключи: 1 row x 4 columns
            string[] strKey = { "Смена пароля на связь", "Взятие под охрану", "Снятие с охраны", "Заводской пароль" };
            // Each key column's combo lists the same key names from Sh.NameKey.
            for (int i = 0; i < 4; i++)
            {
                DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn() { HeaderText = strKey[i], Width = 220 };
                column.Items.AddRange(Sh.NameKey);
                dataGridView5.Columns.Add(column);
            }
            dataGridView5.Rows.Add(1);

            // Телефоны SMS модуля: 8 rows x 11 columns
            dataGridView6.Columns.Add(new TelefonEditControl.DataGridViewTelefonColumn() { HeaderText = "Телефон", Width = 150 });
            // Column 1 offers the numbers 1 to 8, one per phone row; cmbSms_DropDownClosed keeps
            // them unique within the column.
            DataGridViewComboBoxColumn number = new DataGridViewComboBoxColumn() { HeaderText = "Номер", Width = 60 };
            for (int i = 1; i < 9; i++)
                number.Items.Add(i.ToString());
            dataGridView6.Columns.Add(number);
            string[] strSms = { "Прием SMS", "", "Взятие/снятие", "Тревога", "Пожар", "Внимание", "Сервис", "Питание", "Цифровой формат" };
            // i runs over columns 2 to 10. Column 2 is "Прием SMS" with Description[0]; column 3
            // is the loop column with no tooltip; columns 4 to 10 take headers strSms[2..8] and
            // Description[1..7], so strSms[1] is never used. The phone handlers clear columns 2
            // and 4 to 10 as flags and column 3 as loops.
            for (int i = 2; i < 11; i++)
            {
                if (i == 3)
                {
                    dataGridView6.Columns.Add(new HSEditControl.DataGridViewHSColumn() { HeaderText = "Шлейфы", Width = 200 });
                    continue;
                }
                DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn() { HeaderText = strSms[i - 2], Width = 80 };
                column.ToolTipText = Sh.Description[i == 2 ? 0 : i - 3];
                dataGridView6.Columns.Add(column);
            }
            dataGridView6.Rows.Add(8);

            // Ключи Touch Memory: 8 rows (key positions) x 24 columns (loops)
            for (int i = 0; i < (int)ConstProgram.CountSH; i++)
                dataGridView7.Columns.Add(new PassportEditControl.DataGridViewPassportColumn() { HeaderText = "ШС" + (i + 1), Width = 140 });
            // Eight Touch Memory key positions per loop, headed ТМ1 to ТМ8.
            dataGridView7.Rows.Add(8);
            for (int i = 0; i < 8; i++)
                dataGridView7.Rows[i].HeaderCell.Value = "ТМ" + (i + 1);

            // Уровни сработки технологических ШС: 1 row x 2 columns
            dataGridView8.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "MIN", Width = 100 });
            dataGridView8.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "MAX", Width = 100 });
            dataGridView8.Rows.Add(1);
        }

        /// <summary>
        /// Combo cell with the given items; a cell's value must be one of them to be shown.
        /// </summary>
        private static DataGridViewComboBoxCell CreateComboCell(string[] strItems)
        {
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
            cell.Items.AddRange(strItems);
            return cell;
        }

        /// <summary>
        /// Shows the tool-strip buttons of the selected page: the panel's on pages 0 and 1, the SMS
        /// module's on page 2. Data calls it with null arguments after it selects a page.
        /// </summary>
        internal void tabControl1_MouseClick(object sender, MouseEventArgs e)
        {
            // Page 2 is the SMS module: its read, reset and codes buttons and the limit box show,
            // while the panel's hide; the log and codes buttons also need their flags from the
            // settings file.
            bool bSms = tabControl1.SelectedIndex == 2;
            toolStripButton8.Visible = !bSms;
            toolStripSplitButton1.Visible = !bSms;
            toolStripButton4.Visible = !bSms;
            toolStripButton9.Visible = !bSms;
            toolStripButton2.Visible = !bSms && m_VisibleMenuLog.bReadingLog;
            toolStripButton11.Visible = !bSms;
            toolStripButton7.Visible = bSms;
            toolStripButton5.Visible = bSms;
            toolStripButton10.Visible = bSms;
            toolStripButton6.Visible = bSms && m_VisibleMenuSMS.bCodeMessage;
            toolStripLabel1.Visible = bSms;
            toolStripTextBox1.Visible = bSms;
        }

        /// <summary>
        /// Mouse selection runs the same switch as the keys; e is null here and the switch does not
        /// use it.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeView1_KeyUp(sender, null);
        }

        /// <summary>
        /// Ends the edit of every grid, so the values typed in them are in their cells.
        /// </summary>
        internal void EndEditDataGride()
        {
            // All eight grids, so any pending edit is kept before a page switch, file save or
            // reset reads the cells.
            DataGridView[] grids = { dataGridView1, dataGridView2, dataGridView3, dataGridView4, dataGridView5, dataGridView6, dataGridView7, dataGridView8 };
            foreach (DataGridView grid in grids)
            {
                // CommitEdit first puts a dirty check box or combo value into its cell, then
                // EndEdit leaves edit mode.
                if (grid.IsCurrentCellDirty)
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                grid.EndEdit();
            }
        }

        /// <summary>
        /// Counts the loops switched on for relay column m_ColumnIndex, by loop type: [0] guard,
        /// [1] fire, [2] technological, [3] unused (TypShDevice.Name order).
        /// </summary>
        internal int[] GetChekCountTyp()
        {
            // m_ColumnIndex is the relay column (0 or 1) and must be set by the caller. Example:
            // relay 1 with loops 2 and 5 ticked, loop 2 of type Sh.Name[1] and loop 5 of type
            // Sh.Name[0], gives {1, 1, 0, 0}.
            int[] nCount = new int[4];
            TypShDevice Sh = new TypShDevice();
            for (int i = 0; i < (int)ConstProgram.CountSH; i++)
            {
                object value = dataGridView4.Rows[4 + i].Cells[m_ColumnIndex].Value;
                // An empty check cell counts as unticked.
                if (value == null || !(bool)value)
                    continue;
                // A type text not found in Sh.Name gives -1 and is not counted, so all-zero means
                // no ticked loop of a known type.
                int nType = Array.IndexOf(Sh.Name, Convert.ToString(dataGridView1.Rows[0].Cells[i].Value));
                if (nType >= 0)
                    nCount[nType]++;
            }
            return nCount;
        }

        private delegate void DialogFormDelegate(Form FormForChange, StatusDialog staty, string str, Button Button1, ProgressBar ProgressBar1, Label Text1);

        /// <summary>
        /// Changes a dialog from any thread (the pattern of BaseWinForm.Interface.DialogForm).
        /// </summary>
        internal void DialogForm(Form FormForChange, StatusDialog staty, string str, Button Button1, ProgressBar ProgressBar1, Label Text1)
        {
            // A dialog already closed or never made is left alone, so a late call from a worker
            // thread does nothing.
            if (FormForChange == null || FormForChange.IsDisposed)
            {
                return;
            }
            else if (FormForChange.InvokeRequired)
            {
                // Invoke re-runs this method on the form's thread and waits for it; controls may
                // only be changed there.
                FormForChange.Invoke(new DialogFormDelegate(DialogForm), new object[] { FormForChange, staty, str, Button1, ProgressBar1, Text1 });
            }
            else
            {
                // Only these two statuses change anything; ProgressBar1 is passed along but not
                // used on this path.
                if (staty == StatusDialog.eShowButton)
                    Button1.Visible = true;
                else if (staty == StatusDialog.eSetText)
                    Text1.Text = str;
            }
        }

        /// <summary>
        /// Fills DefaultConfig for the one command the flags ask for; the frame is built here, not
        /// sent.
        /// </summary>
        private void SetDefaultReset(ref byte[] massiv)
        {
            try
            {
                DefaultConfig[0] = (byte)STRUCTCADR.HEADER;
                // The addresses are written only for the panel's default reset and for the info
                // request.
                if (bDefaultConfig)
                {
                    DefaultConfig[1] = (byte)STRUCTCADR.FROM_ADDR;
                    DefaultConfig[2] = (byte)STRUCTCADR.TO_ADDR;
                }
                else if (bGetInfoSystem)
                {
                    DefaultConfig[1] = (byte)STRUCTCADR.FROM_ADDR;
                    DefaultConfig[2] = (byte)STRUCTCADR.TO_ADDR;
                }
                // Counter byte: Data.IncCounter steps the counter of the device's last
                // acknowledgement frame (Port.ArrayOk[3]).
                DefaultConfig[3] = (byte)Data.IncCounter(Port.ArrayOk[3]);
                DefaultConfig[4] = 1;
                // Priority when several flags are set: default configuration (panel or SMS), then
                // reset after a save of settings or keys or on request, then info request.
                if (bDefaultConfig || bDefaultConfigSMS)
                {
                    DefaultConfig[5] = (byte)MSG.MSG_CONFIG_DEFAULT;
                }
                else if (bSaveConfig || bSaveKeyTM || bResstDevice)
                {
                    DefaultConfig[5] = (byte)MSG.MSG_RESET;
                }
                else if (bGetInfoSystem)
                {
                    DefaultConfig[5] = (byte)MSG.MSG_INFO_GET;
                }
                DefaultConfig[6] = 0;
            }
            catch (Exception ex)
            {
                // An error is logged to the error file and shown; the frame keeps whatever bytes
                // were set before it.
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString());
            }
        }

        private void dataGridView6_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (m_RowIndex == -1 || m_ColumnIndex == -1)
                return;

            // Only column 1, the phone number combo, needs the close handler.
            if (m_ColumnIndex == 1)
            {
                ComboBox cmbSms = (ComboBox)e.Control;
                // The grid may reuse the same ComboBox, so the handler is taken off before it is
                // attached, and it runs once for one close.
                cmbSms.DropDownClosed -= new EventHandler(cmbSms_DropDownClosed);
                cmbSms.DropDownClosed += new EventHandler(cmbSms_DropDownClosed);
            }
        }

        private void cmbSms_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // Runs when the number list of row m_RowIndex closes and keeps numbers 1 to 8
                // unique in column 1.
                ComboBox cmbSms = (ComboBox)sender;
                if (m_RowIndex == -1 || m_ColumnIndex == -1)
                    return;

                // If no number from 1 to 8 is free, freeNumber stays 0.
                int freeNumber = 0;
                dataGridView6.Rows[m_RowIndex].Cells[m_ColumnIndex].Value = cmbSms.Text;

                bool bFound = false;
                // Smallest number from 1 to 8 that no row holds after the new choice. Example:
                // rows held 1 to 8 and row 0 picks 3: the column reads 3,2,3,4,5,6,7,8, so 1 is
                // free.
                for (int number = 1; number < 9; number++)
                {
                    bFound = false;
                    for (int row = 1; row < 9; row++)
                    {
                        if (dataGridView6.Rows[row - 1].Cells[m_ColumnIndex].Value.ToString() == Convert.ToString(number))
                            bFound = true;
                    }
                    if (!bFound)
                    {
                        freeNumber = number;
                        break;
                    }
                }

                // The first other row holding the chosen number gets the free one, so in the
                // example row 2 changes from 3 to 1 and the numbers are swapped.
                for (int row = 0; row < 8; row++)
                {
                    if (m_RowIndex != row && dataGridView6.Rows[row].Cells[m_ColumnIndex].Value.ToString() == cmbSms.Text)
                    {
                        dataGridView6.Rows[row].Cells[m_ColumnIndex].Value = Convert.ToString(freeNumber);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A cell with no value makes ToString throw; it ends here, logged and shown.
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString());
            }
        }

        private void dataGridView6_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Remembers the pressed cell, which the number combo and the phone menus act on.
            m_RowIndex = e.RowIndex;
            m_ColumnIndex = e.ColumnIndex;
        }

        private void информацияОСистемеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogInfo form = new DialogInfo();
            // The info comes from CountShDevise, not from the grids; the type picks the device
            // name shown, other types leave label7 as designed.
            DeviceInfo = CountShDevise.GetAllSHDevice();

            if (DeviceInfo.nTypyDevice == (int)TypeDevice.DALDARA)
                form.label7.Text = "M-Daldara";
            else if (DeviceInfo.nTypyDevice == (int)TypeDevice.SMS)
                form.label7.Text = "SMS-Daldara";

            form.label8.Text = DeviceInfo.nCounterSh.ToString();
            form.label9.Text = DeviceInfo.nNumberRevisionProgramSoft.ToString();
            form.label10.Text = DeviceInfo.nNumberProgramSoft.ToString();
            form.label11.Text = DeviceInfo.nNumberRevisionDevice.ToString();
            form.label12.Text = DeviceInfo.nNumberRevisionHardware.ToString();
            form.Show();
        }

        private void dataGridView8_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // A new KeyPress and KeyUp handler is attached each time the level editor opens.
            TextBox tbre = (TextBox)e.Control;
            tbre.KeyPress += new KeyPressEventHandler(tbre_KeyPress);
            TextBox tbreup = (TextBox)e.Control;
            tbreup.KeyUp += new KeyEventHandler(tbreup_KeyUp);
        }

        private void tbreup_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox tbreup = (TextBox)sender;
            // m_ColumnIndex is -1 until a cell of any grid has been touched.
            if (m_ColumnIndex == -1)
                return;

            if (tbreup.Text == "")
                return;

            // Levels are capped: typing 30000 turns the text into 25000. Only digits reach here
            // because of tbre_KeyPress.
            if (Convert.ToInt32(tbreup.Text) > 25000)
                tbreup.Text = "25000";
        }

        private void tbre_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and backspace pass; every other key is dropped.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
                e.Handled = true;
        }

        private void dataGridView8_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            m_RowIndex = e.RowIndex;
            m_ColumnIndex = e.ColumnIndex;
        }

        private void dataGridView7_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The cast checks that the editor of this grid is a PassportEdit.
            PassportEdit passportEdit = (PassportEdit)e.Control;
        }

        private void dataGridView7_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            m_RowIndex = e.RowIndex;
            m_ColumnIndex = e.ColumnIndex;
        }

        private void удалитьКлючToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            // Clears the Touch Memory key of the last cell pressed in dataGridView7.
            if (m_RowIndex == -1 || m_ColumnIndex == -1)
                return;

            dataGridView7.Rows[m_RowIndex].Cells[m_ColumnIndex].Value = null;
            // Redraws the cell so the cleared key shows at once.
            dataGridView7.UpdateCellValue(m_ColumnIndex, m_RowIndex);
        }

        private void удалитьНомерТелефонаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_RowIndex == -1 || m_ColumnIndex == -1)
                return;

            // Pending edits are ended first, or a committed edit could write back over the cleared
            // cells.
            EndEditDataGride();
            // The row loses its phone, the zero flag (column 2), its loops (column 3) and the
            // seven message flags (columns 4 to 10).
            dataGridView6.Rows[m_RowIndex].Cells[m_ColumnIndex].Value = null;
            dataGridView6.Rows[m_RowIndex].Cells[2].Value = false;
            dataGridView6.Rows[m_RowIndex].Cells[3].Value = null;
            for (int i = 0; i < 7; i++)
                dataGridView6.Rows[m_RowIndex].Cells[4 + i].Value = false;
            dataGridView6.UpdateCellValue(m_ColumnIndex, m_RowIndex);
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the code dialog is open.
            toolStripButton6.Enabled = false;
            DialogEvidence form = new DialogEvidence(ref CodeDevise, this);
            form.TopMost = true;

            // One row per message name, with the message index in cell 0; cells hold at most 10
            // characters.
            for (int i = 0; i < Data.GetCountNameMessage(); i++)
            {
                DataGridViewRow row = new DataGridViewRow();
                for (int j = 0; j < 3; j++)
                {
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.MaxInputLength = 10;
                    if (j == 0)
                        cell.Value = i;
                    row.Cells.Add(cell);
                }
                form.dataGridView1.Rows.Add(row);
                form.dataGridView1.Rows[i].HeaderCell.Value = Data.GetNameMessage(i);
            }

            // The index and the code read from the device are read-only; only the user column is
            // edited.
            for (int i = 0; i < Data.GetCountNameMessage(); i++)
            {
                form.dataGridView1.Rows[i].Cells[0].ReadOnly = true;
                form.dataGridView1.Rows[i].Cells[1].ReadOnly = true;
            }

            // Device codes, user codes and check marks come from CodeDevise, for as many rows as
            // it holds.
            for (int i = 0; i < CodeDevise.GetCount(); i++)
            {
                form.dataGridView1.Rows[i].Cells[1].Value = CodeDevise.GetRgs(i);
                form.dataGridView1.Rows[i].Cells[2].Value = CodeDevise.GetRgsU(i);
                form.dataGridView1.Rows[i].Cells[3].Value = CodeDevise.GetRGSChek(i);
            }

            for (int i = 0; i < Data.GetCountNameMessage(); i++)
            {
                // Twenty messages are hidden: 2, 17, 19 to 33, 37, 39 and 51.
                if (i == 2 || i == 17 || (i >= 19 && i < 34) || i == 37 || i == 39 || i == 51)
                    form.dataGridView1.Rows[i].Visible = false;
            }

            form.Show();
        }

        private void сохранятьТаблицуКодовСообщенийToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item flips its check on each click, and the flag keeps that state for the code
            // that saves the code table.
            if (сохранятьТаблицуКодовСообщенийToolStripMenuItem.Checked)
                сохранятьТаблицуКодовСообщенийToolStripMenuItem.Checked = false;
            else
                сохранятьТаблицуКодовСообщенийToolStripMenuItem.Checked = true;

            bAccessSaveTable = сохранятьТаблицуКодовСообщенийToolStripMenuItem.Checked;
        }

        private void сохранятьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same toggle for the limit; bAccessSaveLimite keeps the state.
            if (сохранятьToolStripMenuItem.Checked)
                сохранятьToolStripMenuItem.Checked = false;
            else
                сохранятьToolStripMenuItem.Checked = true;

            bAccessSaveLimite = сохранятьToolStripMenuItem.Checked;
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem1.Checked)
                toolStripMenuItem1.Checked = false;
            else
                toolStripMenuItem1.Checked = true;

            // Asks only when the item has just been checked; with OK and an open port the SMS page
            // and codes are reset and bDefaultConfigSMS is raised.
            if (toolStripMenuItem1.Checked &&
                MessageBox.Show("Сбросить конфигурацию SMS модуля на заводские настройки.\r\n При выборе данной настройки произойдет автоматически \r\nпри установленном соединении",
                    "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                // DefaultDevice resets the grids of the selected page, so this assumes the SMS
                // page is shown.
                if (serialPort1.IsOpen)
                {
                    EndEditDataGride();
                    Data.DefaultDevice(this);
                    CodeDevise.ClearAll_RGSAndRGSU();
                    // The flag takes the checked state before the item is unchecked, so it is true
                    // here.
                    bDefaultConfigSMS = toolStripMenuItem1.Checked;
                    toolStripMenuItem1.Checked = false;
                    return;
                }
                // With the port closed the reset is dropped and the item unchecked.
                toolStripMenuItem1.Checked = false;
            }
        }

        private void toolStripTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Limit box of the SMS page: digits and backspace only.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
                e.Handled = true;
        }

        private void сохранятьНастройкиДляТелефоновToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggle whose state bSaveTelConfigSMS keeps.
            if (сохранятьНастройкиДляТелефоновToolStripMenuItem.Checked)
                сохранятьНастройкиДляТелефоновToolStripMenuItem.Checked = false;
            else
                сохранятьНастройкиДляТелефоновToolStripMenuItem.Checked = true;

            bSaveTelConfigSMS = сохранятьНастройкиДляТелефоновToolStripMenuItem.Checked;
        }

        private void dataGridView6_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells give -1 and are ignored.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;

            // Clicking any option of a row without a phone clears the row's flags, so options
            // can't be set without a phone.
            if (e.ColumnIndex > 0 && dataGridView6.Rows[e.RowIndex].Cells[0].Value == null)
            {
                // Not for column 1, whose combo is still open and handled on close.
                if (m_ColumnIndex != 1)
                    EndEditDataGride();

                // Columns 1 and 3 hold a number and loops, not a check box, so false is not
                // written into them.
                if (m_ColumnIndex != 3 && m_ColumnIndex != 1)
                    dataGridView6.Rows[e.RowIndex].Cells[m_ColumnIndex].Value = false;

                dataGridView6.Rows[e.RowIndex].Cells[2].Value = false;
                for (int i = 0; i < 7; i++)
                    dataGridView6.Rows[e.RowIndex].Cells[4 + i].Value = false;
                return;
            }

            // Loops (column 3) may only be chosen when the zero flag of column 2 is ticked.
            if (e.ColumnIndex == 3 && !(bool)dataGridView6.Rows[e.RowIndex].Cells[2].Value)
            {
                MessageBox.Show("Не установлен нулевой признак");
                EndEditDataGride();
                return;
            }

            // The rest runs only when the mouse is released on the cell it was pressed on.
            if (e.RowIndex != m_RowIndex)
                return;

            if (e.ColumnIndex != m_ColumnIndex)
                return;

            // Context menu: item 0 clears the phone on column 0, item 1 the loops on column 3;
            // other columns get no menu.
            if (e.ColumnIndex == 0)
            {
                contextMenuStrip2.Items[0].Visible = true;
                contextMenuStrip2.Items[1].Visible = false;
            }
            else if (e.ColumnIndex == 3)
            {
                contextMenuStrip2.Items[0].Visible = false;
                contextMenuStrip2.Items[1].Visible = true;
            }
            else
            {
                contextMenuStrip2.Visible = false;
            }

            // The edit is ended first so the tick just made is in the cell before it is read.
            if (e.ColumnIndex == 2)
                EndEditDataGride();

            // Unticking the zero flag also clears the row's loops.
            if (e.ColumnIndex == 2 && !(bool)dataGridView6.Rows[e.RowIndex].Cells[2].Value)
                dataGridView6.Rows[e.RowIndex].Cells[3].Value = null;
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (m_RowIndex == -1 || m_ColumnIndex == -1)
                return;

            // Clears the pressed cell, here the loop list of the SMS page.
            dataGridView6.Rows[m_RowIndex].Cells[m_ColumnIndex].Value = null;
            dataGridView6.UpdateCellValue(m_ColumnIndex, m_RowIndex);
        }

        public void toolStripButton7_Click(object sender, EventArgs e)
        {
            // Start of reading the SMS module: a new progress dialog of 78 steps and cleared SMS
            // grids and codes. The method sends nothing; bLoadSMSConfig is what asks for the read.
            ReadConfig = new DialogMessage();
            m_lShowRecord = 0;
            ReadConfig.progressBar1.Maximum = 78;
            ReadConfig.progressBar1.Step = 1;
            ReadConfig.TopMost = true;
            ReadConfig.Show();
            Data.DefaultDevice(this);
            CodeDevise.ClearAll_RGSAndRGSU();
            m_sNumberSh = 0;
            bLoadSMSConfig = true;
        }

        public void toolStripButton8_Click(object sender, EventArgs e)
        {
            // Reading the panel: 85 steps and bLoadConfig; the panel grids are not reset before
            // the read.
            ReadConfig = new DialogMessage();
            m_lShowRecord = 0;
            ReadConfig.progressBar1.Maximum = 85;
            ReadConfig.progressBar1.Step = 1;
            ReadConfig.TopMost = true;
            ReadConfig.Show();
            m_sNumberSh = 0;
            bLoadConfig = true;
        }

        private void toolStripTextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            ToolStripTextBox textBox = (ToolStripTextBox)sender;
            if (textBox.Text == "")
                return;

            // The limit is capped: 12000 turns into 9990.
            if (Convert.ToInt32(textBox.Text) > 9990)
                textBox.Text = "9990";
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            try
            {
                // Row headers of the relay and group grids get "ШС n" and the current loop type.
                for (int i = 0; i < 24; i++)
                {
                    dataGridView4.Rows[4 + i].HeaderCell.Value =
                        "ШС" + Convert.ToString(i + 1) + " " + dataGridView1.Rows[0].Cells[i].Value;
                }

                for (int i = 0; i < 24; i++)
                {
                    dataGridView2.Rows[i].HeaderCell.Value =
                        "ШС" + Convert.ToString(i + 1) + " " + dataGridView1.Rows[0].Cells[i].Value;
                }

                for (int i = 0; i < 24; i++)
                {
                    // A loop whose type differs from the one recorded in Data loses its relay and
                    // group ticks, and the new type is recorded.
                    if (Data.GetTypeSH(i) != dataGridView1.Rows[0].Cells[i].Value.ToString())
                    {
                        for (int j = 0; j < 2; j++)
                            dataGridView4.Rows[4 + i].Cells[j].Value = false;

                        for (int j = 0; j < 4; j++)
                            dataGridView2.Rows[i].Cells[j].Value = false;

                        Data.SetTypeSH(i, dataGridView1.Rows[0].Cells[i].Value.ToString());

                        // Only when CountShDevise.GetProgrammSoft() is nonzero and below 2 do
                        // relays left with no loops go back to their default type.
                        if (CountShDevise.GetProgrammSoft() != 0 && CountShDevise.GetProgrammSoft() < 2)
                        {
                            // GetChekCountTyp reads m_ColumnIndex, so it is set to each relay
                            // column in turn and restored after.
                            int columnIndex = m_ColumnIndex;
                            for (int column = 0; column < 2; column++)
                            {
                                m_ColumnIndex = column;
                                ConvertMassive = GetChekCountTyp();
                                // All four counts zero means no ticked loop of a known type on
                                // this relay. Relay 1 then becomes "Пожар" with an empty,
                                // read-only logic; relay 2 becomes "Охрана с логикой Охрана" with
                                // logic "Охрана" that can be changed.
                                if (ConvertMassive[0] == 0 && ConvertMassive[1] == 0 && ConvertMassive[2] == 0 && ConvertMassive[3] == 0)
                                {
                                    if (m_ColumnIndex == 0)
                                    {
                                        dataGridView4.Rows[0].Cells[m_ColumnIndex].Value = "Пожар";
                                        dataGridView4.Rows[3].Cells[m_ColumnIndex].Value = "";
                                        dataGridView4.Rows[3].Cells[m_ColumnIndex].ReadOnly = true;
                                    }
                                    else
                                    {
                                        dataGridView4.Rows[0].Cells[m_ColumnIndex].Value = "Охрана с логикой Охрана";
                                        dataGridView4.Rows[3].Cells[m_ColumnIndex].Value = "Охрана";
                                        dataGridView4.Rows[3].Cells[m_ColumnIndex].ReadOnly = false;
                                    }
                                }
                            }
                            m_ColumnIndex = columnIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            // The factory reset needs OK, an open port and an SMS module reported as the device
            // type.
            if (MessageBox.Show("Сбросить конфигурацию SMS модуля на заводские настройки?", "",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK &&
                serialPort1.IsOpen && Data.GetInfoTypeDevise() == (int)TypeDevice.SMS)
            {
                ReadConfig = new DialogMessage();
                m_lShowRecord = 0;
                // Ten steps of 100 ms, stepped by TikcProgress alone.
                ReadConfig.progressBar1.Maximum = 10;
                ReadConfig.progressBar1.Step = 1;
                ReadConfig.TopMost = true;
                EndEditDataGride();
                Data.DefaultDevice(this);
                CodeDevise.ClearAll_RGSAndRGSU();
                bDefaultConfigSMS = true;
                ReadConfig.Text = "";
                ReadConfig.Show();

                // A progress thread still running is stopped first, so one thread steps
                // m_lShowRecord.
                if (Proces != null && Proces.IsAlive)
                    Proces.Abort();

                Proces = new Thread(new ParameterizedThreadStart(TikcProgress));
                Proces.Start(this);

                // The label text is set after the thread starts; the thread changes the dialog's
                // button later through DialogForm.
                Data.UpdateText(ReadConfig.label1, m_lShowRecord.ToString(), TypWindows.eDefaultSetingSms);
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // When Descrip.FindDescription finds "HH Parent", no second help process is started.
            if (Descrip.FindDescription("HH Parent", null))
                return;

            Process help = new Process();
            // Help is hh.exe with MDaldara.chm, both in Help under the program's folder.
            help.StartInfo.FileName = strPath_Direct + "Help\\hh.exe";
            help.StartInfo.Arguments = strPath_Direct + "Help\\MDaldara.chm";
            help.Start();
        }

        private void dataGridView1_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            // Each grid's cell change updates the one shared pair of coordinates.
            m_ColumnIndex = e.Cell.ColumnIndex;
            m_RowIndex = e.Cell.RowIndex;
        }

        private void dataGridView4_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            m_ColumnIndex = e.Cell.ColumnIndex;
            m_RowIndex = e.Cell.RowIndex;
        }

        private void dataGridView6_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            m_ColumnIndex = e.Cell.ColumnIndex;
            m_RowIndex = e.Cell.RowIndex;
        }

        private void dataGridView7_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            m_ColumnIndex = e.Cell.ColumnIndex;
            m_RowIndex = e.Cell.RowIndex;
        }

        private void dataGridView8_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            m_ColumnIndex = e.Cell.ColumnIndex;
            m_RowIndex = e.Cell.RowIndex;
        }

        private void dataGridView1_CellMouseDown_1(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A press in dataGridView1 sets the pair too, before the click handler runs.
            m_ColumnIndex = e.ColumnIndex;
            m_RowIndex = e.RowIndex;
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            // Same help start as the menu item.
            if (Descrip.FindDescription("HH Parent", null))
                return;

            Process help = new Process();
            help.StartInfo.FileName = strPath_Direct + "Help\\hh.exe";
            help.StartInfo.Arguments = strPath_Direct + "Help\\MDaldara.chm";
            help.Start();
        }

        private void treeView1_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs for keys in the tree and for mouse selection; the node text decides which grid
            // shows.
            string strNode = treeView1.SelectedNode.Text;
            try
            {
                if (strNode == "Параметры ШС")
                {
                    // Edits are ended before the grid is hidden so typed values stay in their
                    // cells.
                    EndEditDataGride();
                    dataGridView1.Visible = true;
                    dataGridView2.Visible = false;
                    dataGridView4.Visible = false;
                    dataGridView5.Visible = false;
                    dataGridView7.Visible = false;
                    dataGridView8.Visible = false;
                }
                else if (strNode == "Разделы")
                {
                    EndEditDataGride();
                    dataGridView1.Visible = false;
                    dataGridView2.Visible = true;
                    dataGridView4.Visible = false;
                    dataGridView5.Visible = false;
                    dataGridView7.Visible = false;
                    dataGridView8.Visible = false;

                    // The group page refreshes its row headers from the current loop types when it
                    // opens.
                    for (int i = 0; i < 24; i++)
                    {
                        dataGridView2.Rows[i].HeaderCell.Value =
                            "ШС" + Convert.ToString(i + 1) + " " + dataGridView1.Rows[0].Cells[i].Value;
                    }

                    // Same type check as toolStripButton9_Click: a loop with a new type loses its
                    // groups and relays, and empty relays may get their default type.
                    for (int i = 0; i < 24; i++)
                    {
                        if (Data.GetTypeSH(i) != dataGridView1.Rows[0].Cells[i].Value.ToString())
                        {
                            for (int j = 0; j < 4; j++)
                                dataGridView2.Rows[i].Cells[j].Value = false;

                            for (int j = 0; j < 2; j++)
                                dataGridView4.Rows[4 + i].Cells[j].Value = false;

                            Data.SetTypeSH(i, dataGridView1.Rows[0].Cells[i].Value.ToString());

                            if (CountShDevise.GetProgrammSoft() != 0 && CountShDevise.GetProgrammSoft() < 2)
                            {
                                // m_ColumnIndex is borrowed for GetChekCountTyp and restored
                                // after.
                                int columnIndex = m_ColumnIndex;
                                for (int column = 0; column < 2; column++)
                                {
                                    m_ColumnIndex = column;
                                    ConvertMassive = GetChekCountTyp();
                                    if (ConvertMassive[0] == 0 && ConvertMassive[1] == 0 && ConvertMassive[2] == 0 && ConvertMassive[3] == 0)
                                    {
                                        if (m_ColumnIndex == 0)
                                        {
                                            dataGridView4.Rows[0].Cells[m_ColumnIndex].Value = "Пожар";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].Value = "";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].ReadOnly = true;
                                        }
                                        else
                                        {
                                            dataGridView4.Rows[0].Cells[m_ColumnIndex].Value = "Охрана с логикой Охрана";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].Value = "Охрана";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].ReadOnly = false;
                                        }
                                    }
                                }
                                m_ColumnIndex = columnIndex;
                            }
                        }
                    }
                }
                else if (strNode == "Параметры реле ПЦН")
                {
                    EndEditDataGride();
                    dataGridView1.Visible = false;
                    dataGridView2.Visible = false;
                    dataGridView4.Visible = true;
                    dataGridView5.Visible = false;
                    dataGridView7.Visible = false;
                    dataGridView8.Visible = false;

                    // The relay page refreshes the headers of its loop rows (rows 4 to 27).
                    for (int i = 0; i < 24; i++)
                    {
                        dataGridView4.Rows[4 + i].HeaderCell.Value =
                            "ШС" + Convert.ToString(i + 1) + " " + dataGridView1.Rows[0].Cells[i].Value;
                    }

                    // The same type check, so the relay page never shows ticks from a loop's old
                    // type.
                    for (int i = 0; i < 24; i++)
                    {
                        if (Data.GetTypeSH(i) != dataGridView1.Rows[0].Cells[i].Value.ToString())
                        {
                            for (int j = 0; j < 2; j++)
                                dataGridView4.Rows[4 + i].Cells[j].Value = false;

                            for (int j = 0; j < 4; j++)
                                dataGridView2.Rows[i].Cells[j].Value = false;

                            Data.SetTypeSH(i, dataGridView1.Rows[0].Cells[i].Value.ToString());

                            if (CountShDevise.GetProgrammSoft() != 0 && CountShDevise.GetProgrammSoft() < 2)
                            {
                                // Same borrowing of m_ColumnIndex as on the group page.
                                int columnIndex = m_ColumnIndex;
                                for (int column = 0; column < 2; column++)
                                {
                                    m_ColumnIndex = column;
                                    ConvertMassive = GetChekCountTyp();
                                    if (ConvertMassive[0] == 0 && ConvertMassive[1] == 0 && ConvertMassive[2] == 0 && ConvertMassive[3] == 0)
                                    {
                                        if (m_ColumnIndex == 0)
                                        {
                                            dataGridView4.Rows[0].Cells[m_ColumnIndex].Value = "Пожар";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].Value = "";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].ReadOnly = true;
                                        }
                                        else
                                        {
                                            dataGridView4.Rows[0].Cells[m_ColumnIndex].Value = "Охрана с логикой Охрана";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].Value = "Охрана";
                                            dataGridView4.Rows[3].Cells[m_ColumnIndex].ReadOnly = false;
                                        }
                                    }
                                }
                                m_ColumnIndex = columnIndex;
                            }
                        }
                    }
                }
                else if (strNode == "Параметры эл. ключей")
                {
                    EndEditDataGride();
                    dataGridView1.Visible = false;
                    dataGridView2.Visible = false;
                    dataGridView4.Visible = false;
                    dataGridView5.Visible = true;
                    dataGridView7.Visible = false;
                    dataGridView8.Visible = false;
                }
                else if (strNode == "Ключи Touch Memory")
                {
                    EndEditDataGride();
                    dataGridView1.Visible = false;
                    dataGridView2.Visible = false;
                    dataGridView4.Visible = false;
                    dataGridView5.Visible = false;
                    dataGridView7.Visible = true;
                    dataGridView8.Visible = false;
                }
                else if (strNode == "Уровни сработки техн. ШС")
                {
                    EndEditDataGride();
                    dataGridView1.Visible = false;
                    dataGridView2.Visible = false;
                    dataGridView4.Visible = false;
                    dataGridView5.Visible = false;
                    dataGridView7.Visible = false;
                    dataGridView8.Visible = true;
                }
                else
                {
                    // Any other node hides all grids.
                    EndEditDataGride();
                    dataGridView1.Visible = false;
                    dataGridView2.Visible = false;
                    dataGridView4.Visible = false;
                    dataGridView5.Visible = false;
                    dataGridView7.Visible = false;
                    dataGridView8.Visible = false;
                }
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;

            try
            {
                // Rows 0, 9, 10, 11 and 15 are combos and text, edited in place; every other row
                // is a read-only check box flipped here on each click.
                if (e.RowIndex != 0 && e.RowIndex != 9 && e.RowIndex != 10 && e.RowIndex != 11 && e.RowIndex != m_IndexHSOutBeep)
                {
                    DataGridViewCell cell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    cell.Value = !(bool)dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    dataGridView1.UpdateCellValue(e.ColumnIndex, e.RowIndex);
                }
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void dataGridView2_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Endless loop on the form: each 100 ms it refreshes the CRC of Port.ArrayOk and counts a
        /// tick.
        /// </summary>
        private static void Interrogation(object form)
        {
            while (true)
            {
                Form1 mainForm = (Form1)form;
                mainForm.Data.CrcSMSOk(ref mainForm.Port.ArrayOk);
                mainForm.m_nCounterSms++;

                // With no hold-off the frame is written once the count reaches 11, about every 1.1
                // s, and the count restarts.
                if (mainForm.m_nCounterSms > 10 && !mainForm.m_bCounterSms)
                {
                    if (mainForm.serialPort1.IsOpen)
                        mainForm.serialPort1.Write(mainForm.Port.ArrayOk, 0, mainForm.Port.ArrayOk.Length);
                    mainForm.m_nCounterSms = 0;
                }
                else
                {
                    // m_bCounterSms set restarts the count, putting the next write off by another
                    // 11 ticks; the flag is then cleared.
                    if (mainForm.m_bCounterSms)
                        mainForm.m_nCounterSms = 0;
                    mainForm.m_bCounterSms = false;
                }

                if (mainForm.m_nCounterSms > 100)
                    mainForm.m_nCounterSms = 0;

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Steps the progress bar of ReadConfig each 100 ms until m_lShowRecord passes the bar's
        /// maximum, then sets the label and shows the dialog's button.
        /// </summary>
        private static void TikcProgress(object form)
        {
            bool bRun = true;
            Form1 mainForm = (Form1)form;

            while (bRun)
            {
                // With a maximum of 10 the loop ends on the pass where the value is 11, after that
                // value has been shown and stepped to 12.
                if (mainForm.m_lShowRecord > mainForm.ReadConfig.progressBar1.Maximum)
                    bRun = false;

                // Data.UpdateProgressBar is called from this thread, not from the form's.
                mainForm.Data.UpdateProgressBar(mainForm.ReadConfig.progressBar1, mainForm.m_lShowRecord);
                mainForm.m_lShowRecord++;
                Thread.Sleep(100);
            }

            mainForm.Data.UpdateText(mainForm.ReadConfig.label1, "", TypWindows.eDefaultReset);
            // DialogForm marshals the button change to the dialog's thread.
            mainForm.DialogForm(mainForm.ReadConfig, StatusDialog.eShowButton, "", mainForm.ReadConfig.button1, null, null);
        }

        #region Файлы и справка
        /// <summary>
        /// The program's version, from its assembly (DALDARA.csproj: 1.0.2.0). It goes into a saved
        /// file's [Version] and to CSaveConfig, whose old-file rules (build 1 or lower) it must be
        /// beyond, or a saved file would get Item names and keep 8 loops. Application.ProductVersion
        /// would carry the commit after a "+".
        /// </summary>
        private string m_strVersionProgram = typeof(Form1).Assembly.GetName().Version.ToString();
        /// <summary>
        /// The menus the settings file shows: [SMS], [LOG] and [PROG] (a missing key hides its item,
        /// but ReadingLog).
        /// </summary>
        internal VisibleMenuSMS m_VisibleMenuSMS;
        internal VisibleMenuLog m_VisibleMenuLog;
        internal VisibleMenuProg m_VisibleMenuProg;
        /// <summary>
        /// Files of the dialogs: settings files, *.ini.
        /// </summary>
        private const string m_strFilterIni = "Файлы настроек (*.ini)|*.ini|Все файлы (*.*)|*.*";

        /// <summary>
        /// Settings of the program from DALDARA.ini (Config already points at it): the mode and its
        /// caption in the title, [Setting], and the menus of [SMS], [LOG] and [PROG]. A value that is
        /// not true/false ends the reading of its part: [Setting] keeps the values read before it,
        /// a menu section shows none of its items (ReadingLog too). The error file and a message say
        /// so, and the program starts.
        /// </summary>
        private void ReadSettingProgram()
        {
            // Each part is read in its own try, so a bad part leaves the others to be read.
            try
            {
                Config.ReadTypeProgram();
            }
            catch (Exception ex)
            {
                ShowErrorSettingProgram(ex);
            }

            try
            {
                m_VisibleMenuSMS = Config.GetTypeProgramSMS();
            }
            catch (Exception ex)
            {
                ShowErrorSettingProgram(ex);
            }

            try
            {
                m_VisibleMenuLog = Config.GetTypeProgramLog();
            }
            catch (Exception ex)
            {
                ShowErrorSettingProgram(ex);
            }

            try
            {
                m_VisibleMenuProg = Config.GetTypeProgramProg();
            }
            catch (Exception ex)
            {
                ShowErrorSettingProgram(ex);
            }

            // Config gets the version only after the reads, for its later file reads and writes.
            Config.SetVersionProgram(m_strVersionProgram);

            // Режим Разработчика / Режим для Регулировки; the user mode has no caption.
            if (!string.IsNullOrEmpty(Config.GetTextProgram()))
                Text = Text + " - " + Config.GetTextProgram();

            // toolStripButton6 (code messages) and toolStripButton2 (read the log) are shown by
            // tabControl1_MouseClick on their pages, when bCodeMessage and bReadingLog allow them.
            // [LOG] Fund and Export have no items.
            смсToolStripMenuItem.Visible = m_VisibleMenuSMS.bMenuForProgram;
            // The SMS menu and its reset item follow [SMS]; the separator goes with the reset
            // item.
            toolStripMenuItem1.Visible = m_VisibleMenuSMS.bResetDefault;
            toolStripSeparator1.Visible = m_VisibleMenuSMS.bResetDefault;

            // One help for the three parts: shown when any of their sections allows it.
            bool bHelp = m_VisibleMenuSMS.bHelp || m_VisibleMenuLog.bHelp || m_VisibleMenuProg.bHelp;
            toolStripMenuItem2.Visible = bHelp;
            toolStripButton12.Visible = bHelp;
        }

        private void ShowErrorSettingProgram(Exception ex)
        {
            // The error is logged and shown with the file name, and the start goes on.
            CError.WriteErrorFile(ex);
            MessageBox.Show("DALDARA.ini: " + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void открытьНастройкиПрибораToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a panel settings file chosen by the user; cancel does nothing.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = m_strFilterIni;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                OpenFileDevice(dialog.FileName);
        }

        private void сохранитьНастройкиПрибораToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the panel settings; cancel does nothing.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = m_strFilterIni;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                SaveFileDevice(dialog.FileName);
        }

        private void открытьНастройкиSMSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens an SMS settings file.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = m_strFilterIni;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                OpenFileSms(dialog.FileName);
        }

        private void сохранитьНастройкиSMSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the SMS settings.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = m_strFilterIni;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                SaveFileSms(dialog.FileName);
        }

        /// <summary>
        /// Points Config at strFile and runs one save or open on it; an error is logged and shown.
        /// Keys already in the file and not written stay (the file is added to, as INI files are).
        /// </summary>
        private void UseFile(string strFile, Action action)
        {
            try
            {
                // Pending edits are ended first so a save writes what was typed.
                EndEditDataGride();
                // Config keeps pointing at strFile afterwards, not at DALDARA.ini.
                Config.PathIniFile(strFile);
                action();
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The panel's grids into strFile, with the program's version.
        /// </summary>
        internal void SaveFileDevice(string strFile)
        {
            UseFile(strFile, () =>
            {
                // The version is written before the data.
                Config.SaveIniFileVersion(m_strVersionProgram);
                Config.SaveIniFileConfigDevice(this);
            });
        }

        /// <summary>
        /// The panel's grids from strFile: its version first (an old file, 0.0.1.6 or lower, has Item
        /// names and 8 loops), then the loop types are kept in Data, so that the next switch of the
        /// tree does not clear the groups and relays just read.
        /// </summary>
        internal void OpenFileDevice(string strFile)
        {
            UseFile(strFile, () =>
            {
                // The version must be read first; it decides how the rest of the file is read.
                Config.ReadIniFileVersion();
                Config.ReadIniFileConfigDevice(this);
                // Reading the file changed the loop types, so they are recorded here.
                for (int i = 0; i < (int)ConstProgram.CountSH; i++)
                    Data.SetTypeSH(i, Convert.ToString(dataGridView1.Rows[0].Cells[i].Value));
            });
        }

        /// <summary>
        /// The SMS page (phones, code messages, limit) into strFile, with the program's version.
        /// </summary>
        internal void SaveFileSms(string strFile)
        {
            UseFile(strFile, () =>
            {
                // Codes go in through CodeDevise along with the phone grid.
                Config.SaveIniFileVersion(m_strVersionProgram);
                Config.SaveIniFileConfigSMS(this, CodeDevise);
            });
        }

        /// <summary>
        /// The SMS page from strFile.
        /// </summary>
        internal void OpenFileSms(string strFile)
        {
            UseFile(strFile, () =>
            {
                Config.ReadIniFileVersion();
                // The codes are read into CodeDevise by ref, and the read may replace the table.
                Config.ReadIniFileConfigSMS(this, ref CodeDevise);
            });
        }
        #endregion
    }
}
