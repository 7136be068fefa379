using System;
using System.Threading;
using System.Windows.Forms;
using PassportEditControl;

namespace Программатор_DALDARA
{
    /// <summary>
    /// Form1's requests to the device (panel settings and keys, the SMS module, the event log and
    /// the clock) and the frame exchange over the serial port.
    /// </summary>
    public partial class Form1
    {
        #region Настройки прибора
        /// <summary>
        /// The Touch Memory keys are read after the settings, in the same read.
        /// </summary>
        private bool m_bLoadKeyTM;

        /// <summary>
        /// Text and step of the progress dialog, while it is open.
        /// </summary>
        private void ShowProgress(string strValue, TypWindows Typ)
        {
            if (ReadConfig == null || ReadConfig.IsDisposed)
                return;
            if (strValue != null)
                Data.UpdateText(ReadConfig.label1, strValue, Typ);
            Data.UpdateProgressBar(ReadConfig.progressBar1, m_lShowRecord);
        }

        /// <summary>
        /// The end of a read or a write: the dialog says so and its button closes it.
        /// </summary>
        private void EndProgress(TypWindows Typ)
        {
            if (ReadConfig == null || ReadConfig.IsDisposed)
                return;
            ReadConfig.progressBar1.Value = ReadConfig.progressBar1.Maximum;
            Data.UpdateText(ReadConfig.label1, "", Typ);
            DialogForm(ReadConfig, StatusDialog.eShowButton, "", ReadConfig.button1, null, null);
        }

        /// <summary>
        /// Read: settings 0 .. loops-1 and 32 .. 47 as Data's cursor walks them, then the Touch
        /// Memory keys of every loop and position.
        /// </summary>
        private byte[] GetLoadConfigCommand()
        {
            if (!m_bLoadKeyTM && m_sNumberSh > 47)
            {
                m_bLoadKeyTM = true;
                m_sNumberSh = 1;
                m_sNumberImemTM = 1;
                for (int i = 0; i < 8; i++)
                {
                    for (int j = 0; j < (int)ConstProgram.CountSH; j++)
                    {
                        dataGridView7.Rows[i].Cells[j].Value = null;
                        Data.SetKeyTM(i, j, null);
                    }
                }
            }
            if (m_bLoadKeyTM)
            {
                if (m_sNumberSh > CountShDevise.GetCountSHDevice())
                {
                    bLoadConfig = false;
                    m_bLoadKeyTM = false;
                    EndProgress(TypWindows.eLoadEnd);
                    return null;
                }
                ShowProgress(m_lShowRecord.ToString(), TypWindows.eLoadKeyTm);
                return MakeCommand(MSG.MSG_TM_GET, (byte)m_sNumberSh, (byte)m_sNumberImemTM);
            }
            ShowProgress(m_sNumberSh.ToString(), TypWindows.eSetingSH);
            return MakeCommand(MSG.MSG_CONFIG_LOAD, (byte)m_sNumberSh);
        }

        /// <summary>
        /// Записать: the grids go to the device, settings then keys, and the device is reset. A key
        /// entered twice or not complete stops the write before anything is sent.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            if (!serialPort1.IsOpen || CountShDevise.GetTypeDevice() != (int)TypeDevice.DALDARA)
                return;
            EndEditDataGride();

            Data.ClearFindKeyTm();
            byte[] byKey = new byte[6];
            for (int i = 0; i < (int)ConstProgram.CountSH; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    string strKey = GetKeyText(j, i);
                    if (strKey == null)
                        continue;
                    if (!Data.KeyToInt(strKey, ref byKey))
                    {
                        MessageBox.Show("Ключ " + strKey + " (ШС" + (i + 1) + ", ТМ" + (j + 1) + ") введён не полностью.\r\nЗапись отменена.", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (Data.FindKeyTM(strKey, j, i))
                    {
                        MessageBox.Show("Ключ " + strKey + " (ШС" + (i + 1) + ", ТМ" + (j + 1) + ") введён дважды.\r\nЗапись отменена.", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }

            ReadConfig = new DialogMessage();
            m_lShowRecord = 0;
            ReadConfig.progressBar1.Maximum = CountShDevise.GetCountSHDevice() * 9 + 16;
            ReadConfig.TopMost = true;
            ReadConfig.Show();
            DialogForm(ReadConfig, StatusDialog.eSetText, "Запись настроек прибора", null, null, ReadConfig.label1);
            m_sNumberSh = 0;
            // In the regulation mode the device is not reset after the write.
            if (CSettingProgramm.GetTypeProgram() == TypeProgramm.m_Reg)
                bSaveConfigReg = true;
            else
                bSaveConfig = true;
        }

        /// <summary>
        /// The key text of position nPosition (0..7) of loop nLoop (0..23), or null when none.
        /// </summary>
        private string GetKeyText(int nPosition, int nLoop)
        {
            PassportEditControl.Passport key = dataGridView7.Rows[nPosition].Cells[nLoop].Value as PassportEditControl.Passport;
            if (key == null || string.IsNullOrEmpty(key.Number) || key.Number.Trim().Length == 0)
                return null;
            return key.Number;
        }

        /// <summary>
        /// "Удалить ключ" acts on the cell under the mouse: under Mono a right click selects it after
        /// CellMouseDown, and the cell it leaves sets m_RowIndex/m_ColumnIndex last. An open editor
        /// gives its text back first, so the cleared cell stays clear.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            EndEditDataGride();
            System.Drawing.Point point = dataGridView7.PointToClient(MousePosition);
            DataGridView.HitTestInfo hit = dataGridView7.HitTest(point.X, point.Y);
            if (hit.Type != DataGridViewHitTestType.Cell)
                return;
            m_RowIndex = hit.RowIndex;
            m_ColumnIndex = hit.ColumnIndex;
        }

        /// <summary>
        /// Write: each number's save frame, following the cursor Data advances on each reply, then
        /// the keys (bSaveKeyTM), then the reset that SetDefaultReset builds.
        /// </summary>
        private byte[] GetSaveConfigCommand()
        {
            if (m_sNumberSh > 47)
            {
                m_sNumberSh = 1;
                m_sNumberImemTM = 1;
                bSaveConfig = false;
                bSaveConfigReg = false;
                bSaveKeyTM = true;
                return GetSaveKeyCommand();
            }
            m_lShowRecord++;
            ShowProgress(null, TypWindows.eSetingSH);
            return GetSaveCommand(GetSaveRecord(m_sNumberSh));
        }

        /// <summary>
        /// The save frame of number m_sNumberSh with its 13 bytes. A number whose data is not to be
        /// written (byRecord null) is asked for instead, not overwritten: the reply moves the
        /// cursor all the same.
        /// </summary>
        private byte[] GetSaveCommand(byte[] byRecord)
        {
            if (byRecord == null)
                return MakeCommand(MSG.MSG_CONFIG_LOAD, (byte)m_sNumberSh);
            byte[] byData = new byte[14];
            byData[0] = (byte)m_sNumberSh;
            Array.Copy(byRecord, 0, byData, 1, 13);
            return MakeCommand(MSG.MSG_CONFIG_SAVE, byData);
        }

        private byte[] GetSaveKeyCommand()
        {
            if (m_sNumberSh > CountShDevise.GetCountSHDevice())
            {
                byte[] command = CSettingProgramm.GetTypeProgram() == TypeProgramm.m_Reg ? null : GetDefaultResetCommand();
                bSaveKeyTM = false;
                EndProgress(TypWindows.eSaveEnd);
                return command;
            }
            m_lShowRecord++;
            ShowProgress(null, TypWindows.eSaveEnd);
            string strKey = GetKeyText(m_sNumberImemTM - 1, m_sNumberSh - 1);
            byte[] byKey = new byte[6];
            if (strKey == null || !Data.KeyToInt(strKey, ref byKey))
                return MakeCommand(MSG.MSG_TM_DEL, (byte)m_sNumberSh, (byte)m_sNumberImemTM);

            // The device holds the key in [9..14] lowest byte first: the text shows it from [14].
            byte[] byData = new byte[9];
            byData[0] = (byte)m_sNumberSh;
            byData[1] = (byte)m_sNumberImemTM;
            for (int i = 0; i < 6; i++)
                byData[8 - i] = byKey[i];
            return MakeCommand(MSG.MSG_TM_ADD, byData);
        }

        private static byte ToByte(object value)
        {
            int nValue;
            if (!int.TryParse(Convert.ToString(value), out nValue))
                return 0;
            return (byte)Math.Max(0, Math.Min(255, nValue));
        }

        private static bool IsChecked(DataGridViewCell cell)
        {
            return cell.Value is bool && (bool)cell.Value;
        }

        /// <summary>
        /// Eight flag rows of a grid column as one byte, the first row in bit 0.
        /// </summary>
        private static byte GetMask(DataGridView grid, int nFirstRow, int nColumn)
        {
            int nMask = 0;
            for (int i = 0; i < 8; i++)
            {
                if (IsChecked(grid.Rows[nFirstRow + i].Cells[nColumn]))
                    nMask |= 1 << i;
            }
            return (byte)nMask;
        }

        /// <summary>
        /// Bytes [7..19] of the save frame for setting number nNumber, the inverse of Data's
        /// decoding of the load reply; null for a number the grids do not hold.
        /// </summary>
        internal byte[] GetSaveRecord(int nNumber)
        {
            byte[] byRecord = new byte[13];
            if (nNumber < (int)ConstProgram.CountSH)
            {
                string strType = Convert.ToString(dataGridView1.Rows[0].Cells[nNumber].Value);
                byRecord[0] = (byte)Data.NameShToInt(strType);
                if (strType == "Пожарный")
                    byRecord[2] = (byte)((IsChecked(dataGridView1.Rows[7].Cells[nNumber]) ? 0x40 : 0) | (IsChecked(dataGridView1.Rows[12].Cells[nNumber]) ? 1 : 0));
                else if (strType == "Технологический")
                    byRecord[2] = (byte)(IsChecked(dataGridView1.Rows[m_IndexHSfixation].Cells[nNumber]) ? 1 : 0);
                else
                    byRecord[2] = GetMask(dataGridView1, 1, nNumber);
                byRecord[3] = ToByte(dataGridView1.Rows[9].Cells[nNumber].Value);
                byRecord[4] = ToByte(dataGridView1.Rows[10].Cells[nNumber].Value);
                byRecord[5] = ToByte(ToInt(dataGridView1.Rows[11].Cells[nNumber].Value) / 10);
                byRecord[7] = (byte)Data.NameBeepToInt(Convert.ToString(dataGridView1.Rows[m_IndexHSOutBeep].Cells[nNumber].Value));
            }
            else if (nNumber == 32)
            {
                for (int i = 0; i < (int)ConstProgram.CountSH; i++)
                {
                    if (IsChecked(dataGridView1.Rows[m_IndexHSDryContact].Cells[i]))
                    {
                        byRecord[0] = (byte)(i + 1);
                        break;
                    }
                }
            }
            else if (nNumber == 33)
            {
                byRecord[0] = ToByte(ToInt(dataGridView8.Rows[0].Cells[0].Value) / 100);
                byRecord[1] = ToByte(ToInt(dataGridView8.Rows[0].Cells[1].Value) / 100);
            }
            else if (nNumber >= 34 && nNumber <= 37)
            {
                if (CountShDevise.GetProgrammSoft() <= 1)
                {
                    byRecord[0] = GetMask(dataGridView2, 0, nNumber - 34);
                }
                else
                {
                    byRecord[4] = GetMask(dataGridView2, 0, nNumber - 34);
                    byRecord[5] = GetMask(dataGridView2, 8, nNumber - 34);
                    byRecord[6] = GetMask(dataGridView2, 16, nNumber - 34);
                }
            }
            else if (nNumber >= 42 && nNumber <= 45)
            {
                byRecord[0] = (byte)Data.NameKeyToInt(Convert.ToString(dataGridView5.Rows[0].Cells[nNumber - 42].Value));
            }
            else if (nNumber == 46 || nNumber == 47)
            {
                int nColumn = nNumber - 46;
                byRecord[0] = (byte)Data.NameRelayToInt(Convert.ToString(dataGridView4.Rows[0].Cells[nColumn].Value), Convert.ToString(dataGridView4.Rows[3].Cells[nColumn].Value));
                byRecord[1] = ToByte(dataGridView4.Rows[1].Cells[nColumn].Value);
                byRecord[2] = ToByte(dataGridView4.Rows[2].Cells[nColumn].Value);
                byRecord[4] = GetMask(dataGridView4, 4, nColumn);
                byRecord[5] = GetMask(dataGridView4, 12, nColumn);
                byRecord[6] = GetMask(dataGridView4, 20, nColumn);
            }
            else
            {
                return null;
            }
            return byRecord;
        }

        private static int ToInt(object value)
        {
            int nValue;
            int.TryParse(Convert.ToString(value), out nValue);
            return nValue;
        }

        /// <summary>
        /// Заводские настройки прибора (0x92), after the user confirms.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Сбросить настройки прибора на заводские?", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK || !serialPort1.IsOpen)
                return;
            EndEditDataGride();
            Data.DefaultDevice(this);
            bDefaultConfig = true;
        }

        /// <summary>
        /// Перезагрузить прибор (0xA0), after the user confirms.
        /// </summary>
        private void перезагрузитьПриборToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Перезагрузить прибор?", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK || !serialPort1.IsOpen)
                return;
            bResstDevice = true;
        }
        #endregion

        #region SMS модуль
        /// <summary>
        /// Read of the SMS module: its phones (8 or 16 numbers by firmware), 33, 34, 35, then the
        /// code-message texts from 36 on, as Data's cursor walks them.
        /// </summary>
        private byte[] GetLoadSmsCommand()
        {
            if (m_sNumberSh >= 36 + CodeDevise.GetCount())
            {
                bLoadSMSConfig = false;
                EndProgress(TypWindows.eLoadEnd);
                return null;
            }
            ShowProgress(m_lShowRecord.ToString(), TypWindows.eLoadTel);
            return MakeCommand(MSG.MSG_CONFIG_LOAD, (byte)m_sNumberSh);
        }

        /// <summary>
        /// Записать SMS: dataGridView6, the limit and the code messages go to the module, as the
        /// three menu toggles allow.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            if (!serialPort1.IsOpen || CountShDevise.GetTypeDevice() != (int)TypeDevice.SMS)
                return;
            EndEditDataGride();
            ReadConfig = new DialogMessage();
            m_lShowRecord = 0;
            ReadConfig.progressBar1.Maximum = 36 + CodeDevise.GetCount() - 18;
            ReadConfig.TopMost = true;
            ReadConfig.Show();
            m_sNumberSh = 0;
            bSaveConfigSMS = true;
        }

        /// <summary>
        /// Write of the SMS module, following the cursor Data advances on each reply: phones, 33,
        /// 34, then 36 and up. A number the toggles do not allow to write (and 34, which the
        /// program does not hold) is asked for instead, so the device keeps it and the cursor moves.
        /// </summary>
        private byte[] GetSaveSmsCommand()
        {
            if (m_sNumberSh >= 36 + CodeDevise.GetCount())
            {
                bSaveConfigSMS = false;
                EndProgress(TypWindows.eSaveEnd);
                return null;
            }
            m_lShowRecord++;
            ShowProgress(m_lShowRecord.ToString(), TypWindows.eSaveConfigSms);
            return GetSaveCommand(GetSmsRecord(m_sNumberSh));
        }

        /// <summary>
        /// The grid row that holds phone nPhone (0..7): the row whose number (column 1) is nPhone + 1.
        /// </summary>
        private int GetSmsRow(int nPhone)
        {
            for (int i = 0; i < 8; i++)
            {
                if (Convert.ToString(dataGridView6.Rows[i].Cells[1].Value) == (nPhone + 1).ToString())
                    return i;
            }
            return nPhone;
        }

        /// <summary>
        /// Bytes [7..19] of the save frame for SMS number nNumber, the inverse of Data's decoding,
        /// or null when it is not to be written.
        /// </summary>
        internal byte[] GetSmsRecord(int nNumber)
        {
            byte[] byRecord = new byte[13];
            bool bNewFirmware = CountShDevise.GetProgrammSoft() > 1;
            int nPhones = bNewFirmware ? 16 : 8;
            if (nNumber < nPhones)
            {
                if (!bSaveTelConfigSMS)
                    return null;
                int nRow = GetSmsRow(nNumber % 8);
                if (!bNewFirmware || nNumber < 8)
                {
                    // The phone's 11 characters; '/' is a blank.
                    TelefonEditControl.Telefon telefon = dataGridView6.Rows[nRow].Cells[0].Value as TelefonEditControl.Telefon;
                    string strNumber = telefon == null || telefon.Number == null ? "" : telefon.Number;
                    int nStart = bNewFirmware ? 0 : 2;
                    for (int i = 0; i < 11; i++)
                        byRecord[nStart + i] = (byte)(i < strNumber.Length && strNumber[i] != ' ' ? strNumber[i] : '/');
                }
                if (!bNewFirmware || nNumber >= 8)
                {
                    // Flags: column 2 in bit 0, columns 4..10 in bits 1..7; then the loops by eights.
                    int nFlags = IsChecked(dataGridView6.Rows[nRow].Cells[2]) ? 1 : 0;
                    for (int i = 1; i < 8; i++)
                    {
                        if (IsChecked(dataGridView6.Rows[nRow].Cells[3 + i]))
                            nFlags |= 1 << i;
                    }
                    byRecord[0] = (byte)nFlags;
                    HSEditControl.HS loops = dataGridView6.Rows[nRow].Cells[3].Value as HSEditControl.HS;
                    if (loops != null)
                    {
                        string[] strLoops = { loops.Number, loops.Number1, loops.Number2, loops.Number3, loops.Number4, loops.Number5, loops.Number6, loops.Number7,
                                              loops.Number8, loops.Number9, loops.Number10, loops.Number11, loops.Number12, loops.Number13, loops.Number14, loops.Number15,
                                              loops.Number16, loops.Number17, loops.Number18, loops.Number19, loops.Number20, loops.Number21, loops.Number22, loops.Number23 };
                        for (int i = 0; i < (bNewFirmware ? (int)ConstProgram.CountSH : 8); i++)
                        {
                            if (string.Equals(strLoops[i], "true", StringComparison.OrdinalIgnoreCase))
                                byRecord[1 + i / 8] |= (byte)(1 << (i % 8));
                        }
                    }
                }
                return byRecord;
            }
            if (nNumber == 33)
            {
                if (!bAccessSaveLimite)
                    return null;
                // The limit is shown with a "0" appended: the device holds a tenth of it.
                int nLimit = ToInt(toolStripTextBox1.Text) / 10;
                byRecord[0] = (byte)(nLimit & 0xFF);
                byRecord[1] = (byte)(nLimit >> 8);
                return byRecord;
            }
            if (nNumber >= 36 && nNumber < 36 + CodeDevise.GetCount())
            {
                string strText = CodeDevise.GetRgsU(nNumber - 36);
                if (!bAccessSaveTable || string.IsNullOrEmpty(strText))
                    return null;
                byte[] byText = System.Text.Encoding.GetEncoding(1251).GetBytes(strText);
                Array.Copy(byText, byRecord, Math.Min(11, byText.Length));
                return byRecord;
            }
            return null;
        }
        #endregion

        #region Журнал событий и часы
        /// <summary>
        /// A log read is in progress: each record is followed by the request for the address Data
        /// counts down to.
        /// </summary>
        private bool m_bLoadLog;

        /// <summary>
        /// Прочитать журнал: the whole event log, newest first.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (!serialPort1.IsOpen || CountShDevise.GetTypeDevice() != (int)TypeDevice.DALDARA)
                return;
            ReadConfig = new DialogMessage();
            ReadConfig.progressBar1.Maximum = (int)ConstProg.CountRowsLog;
            ReadConfig.TopMost = true;
            ReadConfig.Show();
            dataGridView3.Rows.Clear();
            m_lAdrressRecord = 0;
            m_lShowRecord = 0;
            m_bMessageError = false;
            m_bReadLog = true;
            m_bLoadLog = true;
        }

        /// <summary>
        /// The request for record m_lAdrressRecord (0: the newest).
        /// </summary>
        private byte[] GetLoadLogCommand()
        {
            ShowProgress(m_lShowRecord.ToString(), TypWindows.eLoadLog);
            return MakeCommand(MSG.MSG_REGISTER_GET, (byte)(m_lAdrressRecord & 0xFF), (byte)(m_lAdrressRecord >> 8));
        }

        /// <summary>
        /// After a log record: the read ends on a short record (no more records) or when every
        /// address has been read.
        /// </summary>
        private void CheckEndLog(byte[] frame)
        {
            if (frame.Length >= 16 && m_lShowRecord < (long)ConstProg.CountRowsLog)
                return;
            EndLog(m_lShowRecord == 0 ? "Журнал пуст" : null);
        }

        private void EndLog(string strMessage)
        {
            m_bLoadLog = false;
            m_bReadLog = bTransledLog;
            Data.Sort(dataGridView3);
            EndProgress(TypWindows.eLoadLog);
            if (ReadConfig != null && !ReadConfig.IsDisposed)
                ReadConfig.label1.Text = "Прочитано " + m_lShowRecord + " из " + (int)ConstProg.CountRowsLog;
            if (strMessage != null)
                MessageBox.Show(strMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Трансляция событий: while it is on, the records the device sends are added as Data adds
        /// them.
        /// </summary>
        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            bTransledLog = toolStripButton11.Checked;
            if (!m_bLoadLog)
                m_bReadLog = bTransledLog;
        }

        /// <summary>
        /// Установить время: the PC's time goes to the device (0x85); Data clears m_bSetTimeDevice
        /// when the device logs the clock event.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (serialPort1.IsOpen)
                m_bSetTimeDevice = true;
        }

        private byte[] GetSetTimeCommand()
        {
            byte[] frame = MakeCommand(MSG.MSG_TIME_SET, 0, 0, 0, 0);
            Data.SetDateTime(ref frame);
            frame[frame.Length - 1] = (byte)Data.GetCrc(frame);
            // The SMS module keeps no log, so no clock event will clear the flag.
            if (CountShDevise.GetTypeDevice() == (int)TypeDevice.SMS)
                m_bSetTimeDevice = false;
            return frame;
        }
        #endregion

        #region Обмен с прибором
        /// <summary>
        /// Frames follow the protocol fixed at the top of the device stand-in (stubs/DeviceStub):
        /// [4] is the number of data bytes after the code byte [5], so a frame is 6 bytes without data
        /// and 7 + [4] with data. The device speaks first; every good frame from it is answered with
        /// the next pending command or with the acknowledgement.
        /// </summary>
        private Thread m_ReadThread;
        private Thread m_Interrogation;
        private bool m_bWaitReply;
        private DateTime m_dtCommand;

        internal void FillPortList()
        {
            string strChosen = Convert.ToString(toolStripComboBox1.SelectedItem);
            toolStripComboBox1.Items.Clear();
            Port.GetSystemNameCom();
            for (int i = 0; i < Port.CountPort(); i++)
            {
                string strName = null;
                if (Port.SearchNameComPort(i, ref strName))
                    toolStripComboBox1.Items.Add(strName);
            }
            // The chosen port stays chosen while it is still listed.
            if (toolStripComboBox1.Items.Count > 0)
                toolStripComboBox1.SelectedIndex = Math.Max(0, toolStripComboBox1.Items.IndexOf(strChosen));
        }

        private void toolStripComboBox1_DropDown(object sender, EventArgs e)
        {
            if (serialPort1.IsOpen)
                return;
            Port.Clear();
            FillPortList();
        }

        /// <summary>
        /// Подключить / Отключить: opens the chosen port and asks the device for its info first.
        /// </summary>
        internal void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (serialPort1.IsOpen)
            {
                ClosePort();
                return;
            }
            if (toolStripComboBox1.SelectedIndex < 0)
            {
                MessageBox.Show("Не выбран порт", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                serialPort1.PortName = Port.GetNameComPort(toolStripComboBox1.SelectedIndex);
                serialPort1.Open();
                serialPort1.DiscardInBuffer();
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show("Не удалось открыть порт " + serialPort1.PortName + "\r\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // A device met before may have hidden loops that this one has, and the SMS module
            // disables writing and factory settings (Data.SetTextToolStrip).
            toolStripButton4.Enabled = true;
            toolStripSplitButton1.Enabled = true;
            for (int i = 0; i < (int)ConstProgram.CountSH; i++)
            {
                dataGridView1.Columns[i].Visible = true;
                dataGridView7.Columns[i].Visible = true;
                dataGridView2.Rows[i].Visible = true;
                dataGridView4.Rows[4 + i].Visible = true;
            }
            for (int i = 13; i < 16; i++)
                dataGridView1.Rows[i].Visible = true;

            m_bOpenWindow = false;
            m_bWaitReply = false;
            Port.ArrayOk[3] = 0;
            bGetInfoSystem = true;
            toolStripButton1.Text = "Отключить";
            toolStripComboBox1.Enabled = false;
            statusStrip1.Items[0].Text = "Порт " + serialPort1.PortName + " открыт";
            m_ReadThread = new Thread(new ParameterizedThreadStart(ReadPort));
            m_ReadThread.IsBackground = true;
            m_ReadThread.Start(this);
        }

        internal void ClosePort()
        {
            if (m_Interrogation != null && m_Interrogation.IsAlive)
                m_Interrogation.Abort();
            m_Interrogation = null;
            try
            {
                serialPort1.Close();
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
            }
            bGetInfoSystem = false;
            toolStripButton1.Text = "Подключить";
            toolStripComboBox1.Enabled = true;
            statusStrip1.Items[0].Text = "Порт закрыт";
            statusStrip1.Items[3].Text = "";
            statusStrip1.Items[4].Visible = false;
            statusStrip1.Items[5].Text = "";
        }

        /// <summary>
        /// Reads the port on its own thread, cuts the bytes into frames and hands each frame to the
        /// UI thread. A frame not finished within DelayTime of silence is dropped.
        /// </summary>
        private static void ReadPort(object form)
        {
            Form1 mainForm = (Form1)form;
            System.Collections.Generic.List<byte> buffer = new System.Collections.Generic.List<byte>();
            DateTime dtLast = DateTime.Now;
            int nDelay = Convert.ToInt32(CSettingProgramm.strDelayTime);

            while (mainForm.serialPort1.IsOpen)
            {
                int nCount = 0;
                try
                {
                    nCount = mainForm.serialPort1.BytesToRead;
                    if (nCount > 0)
                    {
                        byte[] byData = new byte[nCount];
                        nCount = mainForm.serialPort1.Read(byData, 0, nCount);
                        for (int i = 0; i < nCount; i++)
                            buffer.Add(byData[i]);
                        dtLast = DateTime.Now;
                    }
                }
                catch (Exception)
                {
                    // The port was closed under the reader.
                    break;
                }

                if (nCount == 0 && buffer.Count > 0 && (DateTime.Now - dtLast).TotalMilliseconds > nDelay)
                    buffer.Clear();

                while (true)
                {
                    while (buffer.Count > 0 && buffer[0] != (byte)STRUCTCADR.HEADER)
                        buffer.RemoveAt(0);
                    if (buffer.Count < 6)
                        break;
                    int nLength = buffer[4] == 0 ? 6 : 7 + buffer[4];
                    if (buffer.Count < nLength)
                        break;
                    byte[] frame = buffer.GetRange(0, nLength).ToArray();
                    buffer.RemoveRange(0, nLength);
                    try
                    {
                        mainForm.BeginInvoke(new ProcessFrameDelegate(mainForm.ProcessFrame), new object[] { frame });
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                if (nCount == 0)
                    Thread.Sleep(5);
            }
        }

        private delegate void ProcessFrameDelegate(byte[] frame);

        /// <summary>
        /// One frame from the device, on the UI thread: decoded by Data, then answered.
        /// </summary>
        internal void ProcessFrame(byte[] frame)
        {
            if (!serialPort1.IsOpen)
                return;
            m_bCounterSms = true;
            if (CSettingProgramm.GetTypeProgram() == TypeProgramm.m_Developer)
                CError.WriteProtocolFile("<< " + BitConverter.ToString(frame));

            // A frame with a wrong checksum is not answered.
            if (!Data.GetData(frame, this, ref Passport, ref CodeDevise))
                return;
            Port.ArrayOk[3] = frame[3];
            if (m_bMessageError)
                StopOnError();
            if (m_bLoadLog && frame[4] != 0 && frame[5] == (byte)MSG.MSG_REGISTER_SET)
                CheckEndLog(frame);

            byte byCode = frame[4] != 0 ? frame[5] : (byte)0;
            if (byCode == (byte)MSG.MSG_TIME_SET && frame.Length >= 11)
                Data.GetTime(statusStrip1, frame);
            if (byCode == (byte)MSG.MSG_INFO_GET)
            {
                if (CountShDevise.GetTypeDevice() == (int)TypeDevice.SMS && m_Interrogation == null)
                {
                    m_Interrogation = new Thread(new ParameterizedThreadStart(Interrogation));
                    m_Interrogation.IsBackground = true;
                    m_Interrogation.Start(this);
                }
            }

            // While a command waits for its reply, the idle frames only get the acknowledgement.
            bool bIdle = byCode == 0 || byCode == (byte)MSG.MSG_TIME_SET;
            if (m_bWaitReply && bIdle && (DateTime.Now - m_dtCommand).TotalMilliseconds < 1000)
            {
                SendFrame(GetAcknowledgement());
                return;
            }
            m_bWaitReply = false;

            byte[] command = GetNextCommand();
            if (command != null)
            {
                m_bWaitReply = true;
                m_dtCommand = DateTime.Now;
                SendFrame(command);
            }
            else
            {
                SendFrame(GetAcknowledgement());
            }
        }

        /// <summary>
        /// The device refused a request (0x81, 0x87): what waited for it stops, and the user is told.
        /// </summary>
        private void StopOnError()
        {
            m_bMessageError = false;
            if (m_bLoadLog)
            {
                EndLog("Ошибка чтения журнала");
                return;
            }
            if (!(bLoadConfig || bSaveConfig || bSaveConfigReg || bSaveKeyTM || bLoadSMSConfig || bSaveConfigSMS))
                return;
            bLoadConfig = bSaveConfig = bSaveConfigReg = bSaveKeyTM = bLoadSMSConfig = bSaveConfigSMS = false;
            m_bLoadKeyTM = false;
            if (ReadConfig != null && !ReadConfig.IsDisposed)
                ReadConfig.Close();
            MessageBox.Show("Прибор отклонил запрос", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private byte[] GetAcknowledgement()
        {
            if (CountShDevise.GetTypeDevice() == (int)TypeDevice.SMS)
                Data.CrcSMSOk(ref Port.ArrayOk);
            else
                Data.CrcOk(ref Port.ArrayOk);
            return Port.ArrayOk;
        }

        private void SendFrame(byte[] frame)
        {
            try
            {
                if (CSettingProgramm.GetTypeProgram() == TypeProgramm.m_Developer)
                    CError.WriteProtocolFile(">> " + BitConverter.ToString(frame));
                serialPort1.Write(frame, 0, frame.Length);
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
            }
        }

        /// <summary>
        /// A command to the connected device: AA, its addresses, the counter after the one last
        /// acknowledged, the data count, the code, the data and the checksum.
        /// </summary>
        internal byte[] MakeCommand(MSG Code, params byte[] byData)
        {
            byte[] frame = new byte[7 + byData.Length];
            frame[0] = (byte)STRUCTCADR.HEADER;
            if (CountShDevise.GetTypeDevice() == (int)TypeDevice.SMS)
            {
                frame[1] = (byte)STRUCTCADR.TO_ADDRSMS;
                frame[2] = (byte)STRUCTCADR.FROM_ADDR;
            }
            else
            {
                frame[1] = (byte)STRUCTCADR.FROM_ADDR;
                frame[2] = (byte)STRUCTCADR.TO_ADDR;
            }
            frame[3] = (byte)Data.IncCounter(Port.ArrayOk[3]);
            frame[4] = (byte)byData.Length;
            frame[5] = (byte)Code;
            Array.Copy(byData, 0, frame, 6, byData.Length);
            frame[frame.Length - 1] = (byte)Data.GetCrc(frame);
            return frame;
        }

        /// <summary>
        /// The one-byte command SetDefaultReset builds in DefaultConfig, with its checksum.
        /// </summary>
        private byte[] GetDefaultResetCommand()
        {
            // SetDefaultReset writes the addresses only for factory settings and info: the SMS
            // module's must already be there.
            if (CountShDevise.GetTypeDevice() == (int)TypeDevice.SMS)
            {
                DefaultConfig[1] = (byte)STRUCTCADR.TO_ADDRSMS;
                DefaultConfig[2] = (byte)STRUCTCADR.FROM_ADDR;
            }
            SetDefaultReset(ref DefaultConfig);
            DefaultConfig[7] = (byte)Data.GetCrc(DefaultConfig);
            return (byte[])DefaultConfig.Clone();
        }

        /// <summary>
        /// The command that the raised flags ask for, or null when nothing is pending.
        /// </summary>
        private byte[] GetNextCommand()
        {
            if (bGetInfoSystem)
                return GetDefaultResetCommand();
            if (bLoadConfig)
                return GetLoadConfigCommand();
            if (bSaveConfig || bSaveConfigReg)
                return GetSaveConfigCommand();
            if (bSaveKeyTM)
                return GetSaveKeyCommand();
            if (bLoadSMSConfig)
                return GetLoadSmsCommand();
            if (bSaveConfigSMS)
                return GetSaveSmsCommand();
            if (m_bLoadLog)
                return GetLoadLogCommand();
            if (m_bSetTimeDevice)
                return GetSetTimeCommand();
            if (bDefaultConfig || bDefaultConfigSMS || bResstDevice)
            {
                byte[] command = GetDefaultResetCommand();
                bDefaultConfig = false;
                bDefaultConfigSMS = false;
                bResstDevice = false;
                return command;
            }
            return null;
        }
        #endregion
    }
}
