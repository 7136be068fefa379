/*
 * Turns reply packets from a connected device into the contents of the main form's grids, tool
 * strip and status strip, and turns form values back into the codes the device uses. DATA is the
 * entry point: it checks that byte 4 is nonzero and switches on the reply code in byte 5. It then
 * reads an item number from byte 6 and hands the payload to helpers that decode bit masks,
 * name-table indexes, phone digits and little-endian numbers. Between packets it keeps device
 * info, TM keys with a slot table for spotting repeated keys, loop types and the log events
 * already shown. It also advances the form's counters (m_sNumberSh, m_sNumberImemTM,
 * m_lAdrressRecord, m_lShowRecord) that say which item comes next, and the device-info reply has
 * to come first because it stores the firmware level that many later branches read.
 */
namespace Программатор_DALDARA {
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// State lives in this object across calls to DATA, so one instance has to see every packet of
    /// a read: the log repeat check, the TM key tables and the loop types all sit in its fields.
    /// The public name lookups turn table positions into device codes, and pairs such as
    /// CorectIndex and NameShToInt are inverses for the codes they handle.
    /// </summary>
    internal class Data {
        // Объявляем делегат...
        private delegate void OnTextChange(TextBox labelForChange, string moreText);

        // Объявляем делегат...
        private delegate void OnTextDataGrid(DataGridView View, string str, byte[] byArray, TypeTacticDataGrid TypeTactic = TypeTacticDataGrid.eAddTextHeader, bool bAction = false);

        // Объявляем делегат...
        private delegate void OnComboBoxChange(DataGridViewComboBoxCell ComboBoxCellForChange, string moreText);

        // Объявляем делегат...
        private delegate void OnToolStrip(ToolStrip TexForChange, string moreText, Form1 form, int nIndex);

        // Объявляем делегат...
        private delegate void OnVisibleTab(TabPage TexForChange, Form1 form, EnabledWindows state, bool bEnable);

        //... Объявляем делегат...
        private delegate void OnSetVisibleRows(DataGridView DataForChange, NumberDataGride DataGride, int SetPoint);

        //... Объявляем делегат...
        private delegate void OnAddRowDataGrid(DataGridView DataForChange, byte[] byArray, bool bType);

        //... Объявляем делегат...
        private delegate void OnGetTime(StatusStrip DataForChange, byte[] byArray);

        //... Объявляем делегат...
        private delegate void OnSetTextToolStripStatus(StatusStrip DataForChange, string moreText);

        //... Объявляем делегат...
        private delegate void OnSort(DataGridView DataForChange);

        /// <summary>
        /// Name tables that DATA and AddRow index directly with packet bytes, for example
        /// NameStateDaldara with the event code in byte 7; a byte past the end of a table raises
        /// IndexOutOfRangeException, which the surrounding catch logs and shows.
        /// </summary>
        private TypShDevice Sh;					// описание TShDevice

        /// <summary>
        /// Filled from bytes 6 to 11 of the device-info reply; nTypyDevice is read back by
        /// GetInfoTypeDevise, and nNumberRevisionProgramSoft decides whether SMS save replies
        /// advance the counters on level-1 firmware.
        /// </summary>
        private InfoDevice DeviceInfo;

        private byte[] byArraySearch;

        /// <summary>
        /// TM key text per position, indexed [position - 1, loop - 1] with 8 positions and
        /// ConstProgram.CountSH loops, the same layout as the rows and columns of dataGridView7.
        /// DATA writes it when a key is read; GetKeyTM and SetKeyTM expose it.
        /// </summary>
        private string[, ] ArrayKeyTm;

        /// <summary>
        /// For each [position, loop], the decimal slot number that FindKeyTM gave the key in
        /// ArrayRepitionKeyTm, or null when the position has no slot; DATA reads it back to free
        /// the slot when the device reports an empty position.
        /// </summary>
        private string[, ] ArrayKeyTmIndex;

        /// <summary>
        /// Flat list of up to 192 keys, used to detect the same key entered twice. FindKeyTM fills
        /// the first null slot.
        /// </summary>
        private string[] ArrayRepitionKeyTm;

        /// <summary>
        /// Loop type name per loop column, copied from row 0 of dataGridView1 each time
        /// SetTactisInDataGrid decodes a loop, and reachable through GetTypeSH and SetTypeSH.
        /// </summary>
        private string[] ArrayTypeSh;

        /// <summary>
        /// Keys of log records already shown during the current read. Each key is the event code,
        /// the address and the four timestamp bytes joined by spaces, so bytes 6 and 9 take no part
        /// in the comparison.
        /// </summary>
        private List<string> EventKeys;

        /// <summary>
        /// Set for the current 0x86 packet when its event key was already in EventKeys. The row is
        /// then skipped, but the address countdown still runs.
        /// </summary>
        private bool bNotWrite;

        //***************
        //**************************************************************************************
        // Конструктор
        //**************************************************************************************
        public Data() {
            // The array sizes below fix the limits used everywhere else: 8 key positions by 24
            // loops, 192 distinct keys (one a position) and 24 loop types.
            Sh = new TypShDevice();

            // Информация об устроиствае
            DeviceInfo = new InfoDevice();

            // Данные, для поиска
            byArraySearch = new byte[4];

            // Ключи тм
            ArrayKeyTm = new string[8, (int)ConstProgram.CountSH];

            // Ключи, для поиска
            ArrayKeyTmIndex = new string[8, (int)ConstProgram.CountSH];

            // Ключи, для поиска
            ArrayRepitionKeyTm = new string[192];

            // Тип шлейфа
            ArrayTypeSh = new string[(int)ConstProgram.CountSH];
            // EventKeys starts empty here, and DATA empties it again whenever both log counters on
            // the form are zero, which marks the first packet of a read.
            EventKeys = new List<string>();
            bNotWrite = false;
        }

        //**************************************************************************************
        // Деструктор
        //**************************************************************************************
        ~Data() {
            // Finalizer: it drops only this object's own references and touches neither the form
            // nor CountShDevise.
            Sh = null;
            byArraySearch = null;
            ArrayKeyTm = null;
            ArrayRepitionKeyTm = null;
            ArrayKeyTmIndex = null;
            ArrayTypeSh = null;
            // EventKeys is the only field cleared rather than dropped. It is never null here,
            // because the constructor always creates it.
            EventKeys.Clear();
            bNotWrite = false;
        }

        //
        //**************************************************************************************
        // Получение данных
        //**************************************************************************************
        public void DATA(byte[] byArray, Form1 form, ref PassportEditControl.Passport pas, ref CodeStateDevise CodeDevise) {
            // Handles one reply packet. Byte 4 nonzero means a device answered and byte 5 is the
            // reply code; a zero byte 4 leaves every field and form value unchanged. Any
            // exception, including an index past the end of a short packet or a grid row that does
            // not exist, stops the packet, is written to the error file and is shown in a message
            // box. Of the ref parameters only CodeDevise is used, for the SMS group texts.
            try {
                // Если устройство найдено
                if (byArray[4] != 0) {
                    // strKey collects the TM key as upper-case hex, two digits a byte; strEventKey
                    // holds the log repeat key and strSmsLimit the binary text of the SMS limit.
                    string strKey;
                    string strHexByte; string strZeros;
                    string strEventKey;
                    int nZeroBytes;
                    int nByte;
                    string strSmsLimit;
                    int nPad;
                    int nPhoneCount;

                    // Код данных
                    // Reply codes not listed here are ignored without any change to the form's
                    // state.
                    switch (byArray[5]) {
                        // An error reply sets both flags; with m_bReadLog set, the following log
                        // packets take the branch that counts addresses down and append their rows
                        // at the bottom of the grid.
                        case (byte)MSG.MSG_ERROR: // Код ошибки
                            form.m_bMessageError = true;
                            form.m_bReadLog = true;
                            CError.WriteDebugeProtocolFile(form.m_lShowRecord.ToString() + " Error ");
                            break;

                        // A log record. bNotWrite is reset for every packet so that only this
                        // packet's repeat test decides whether its row is added.
                        case (byte)MSG.MSG_REGISTER_SET: // Чтение журнала
                            bNotWrite = false;
                            // Сброс показателей, при чтении журнала
                            if ((form.m_lAdrressRecord == 0) && (form.m_lShowRecord == 0)) {
                                // Both counters are zero only before the first record of a read,
                                // so this forgets the keys of any earlier read; without it a
                                // second read would mark every record as a repeat.
                                EventKeys.Clear();
                            }
                            // Пришел пакет
                            if (byArray.Length < 16) {
                                // A packet shorter than 16 bytes cannot hold the timestamp (bytes
                                // 10 to 13) and the address (bytes 14 and 15), so no row is added
                                // and the counters do not move; only m_bReadLog is raised.
                                form.m_bReadLog = true;
                                break;
                            }
                            // Проверка на повторения события
                            strEventKey = byArray[7].ToString() + " " + byArray[8].ToString() + " " + byArray[10].ToString() + " " + byArray[11].ToString() + " " + byArray[12].ToString() + " " + byArray[13].ToString();

                            // Example: event 5 at address 3 with bytes 10 to 13 equal to 1, 2, 3
                            // and 4 gives the key "5 3 1 2 3 4"; a record that differs only in
                            // byte 6 or byte 9 produces the same key and counts as a repeat.
                            if (!EventKeys.Contains(strEventKey)) {
                                EventKeys.Add(strEventKey);
                            }
                            else {
                                bNotWrite = true;
                            }

                            // bTransledLog forces m_bReadLog on before AddRow reads it, so these
                            // reads append rows at the bottom and also run the address countdown
                            // below.
                            if (form.bTransledLog) {
                                form.m_bReadLog = true;
                            }

                            if (!bNotWrite) {
                                // bType is m_bReadLog: true appends the row at the bottom of
                                // dataGridView3, false inserts it at the top.
                                AddRow(form.dataGridView3, byArray, form.m_bReadLog);

                                // Синхронизация часов с устройством
                                if (Sh.NameStateDaldara[byArray[7]] == "ЧАСЫ") {
                                    // When the event name for the code in byte 7 is the clock
                                    // text, m_bSetTimeDevice is cleared; a repeated record never
                                    // reaches this test.
                                    form.m_bSetTimeDevice = false;
                                }
                            }
                            // Чтение журнала сообщений
                            if (form.m_bReadLog) {
                                // On the first record the next address comes from bytes 14 and 15,
                                // little-endian; 0x10 and 0x01 give 0x0110 = 272, and the
                                // decrement below makes it 271.
                                if ((form.m_lAdrressRecord == 0) && (form.m_lShowRecord == 0)) {
                                    form.m_lAdrressRecord = HiLowToNumber(byArray, TypString.eChoseTime);
                                }
                                form.m_lAdrressRecord -= 1;

                                // Zero or below wraps to ConstProg.CountRowsLog, so an address of
                                // 1 counts down to 0 and the next request starts from the top
                                // count again.
                                if ((form.m_lAdrressRecord == 0) || (form.m_lAdrressRecord < 0)) {
                                    form.m_lAdrressRecord = (int)ConstProg.CountRowsLog;
                                }

                                // m_lShowRecord counts every log packet handled here, repeats
                                // included, and its value goes to the debug protocol file.
                                form.m_lShowRecord += 1;
                                CError.WriteDebugeProtocolFile(form.m_lShowRecord.ToString());
                            }
                            break;

                        // A failed log request raises the same two flags as an error reply but
                        // writes nothing to the debug protocol.
                        case (byte)MSG.MSG_REGISTER_GET: //Ошибка Запрос журнала
                            form.m_bMessageError = true;
                            form.m_bReadLog = true;
                            break;

                        // Device description: byte 6 type, byte 7 loop count, bytes 8 and 9
                        // program revision and number, bytes 10 and 11 device and hardware
                        // revision.
                        case (byte)MSG.MSG_INFO_GET: // Запрос состояния устройства (тип, количество ШС)
                            DeviceInfo.nTypyDevice = byArray[6];
                            DeviceInfo.nCounterSh = byArray[7];
                            DeviceInfo.nNumberRevisionProgramSoft = byArray[8];
                            DeviceInfo.nNumberProgramSoft = byArray[9];
                            DeviceInfo.nNumberRevisionDevice = byArray[10];
                            DeviceInfo.nNumberRevisionHardware = byArray[11];
                            // CountShDevise keeps this info for the rest of the code;
                            // GetProgrammSoft and GetCountSHDevice, read in the configuration
                            // branches below and in several helpers, return what is stored here,
                            // so this reply must be handled before any configuration packet.
                            CountShDevise.SetSHDevice(DeviceInfo);
                            // Stays null when byte 6 names neither known device type, and the
                            // status item then receives null.
                            string strDeviceLabel = null;
                            // Данные по типу устройства «Гранд МАГИСТР Арс»
                            if (byArray[6] == (int)TypeDevice.DALDARA) {
                                // Firmware above level 1 uses the current loop-type layout; level
                                // 1 or lower uses the old one, for which SetRows also hides rows
                                // 13 to 15.
                                if (CountShDevise.GetProgrammSoft() > 1) {
                                    // Hides every loop from nCounterSh up to ConstProgram.CountSH
                                    // - 1; with 8 loops, loop indexes 8 to 23 vanish from each of
                                    // the four grids.
                                    SetRows(form.dataGridView1, NumberDataGride.eChoseTypeSh, DeviceInfo.nCounterSh);
                                }
                                else {
                                    SetRows(form.dataGridView1, NumberDataGride.eChoseTypeSHVerOld, DeviceInfo.nCounterSh);
                                }
                                SetRows(form.dataGridView2, NumberDataGride.eChoseGroup, DeviceInfo.nCounterSh);
                                SetRows(form.dataGridView4, NumberDataGride.eChoseRelay, DeviceInfo.nCounterSh);
                                SetRows(form.dataGridView7, NumberDataGride.eChoseKey, DeviceInfo.nCounterSh);
                                strDeviceLabel = "    Тип: «Гранд МАГИСТР Арс» Шлейфов: " + DeviceInfo.nCounterSh;
                            }
                            // Данные по типу устройства "Модуль SMS"
                            if (DeviceInfo.nTypyDevice == (int)TypeDevice.SMS) {
                                // For the SMS module the log and panel tabs are disabled and the
                                // SMS tab is enabled last; enabling it also selects it and runs
                                // the form's tab click handler.
                                SetVisibleTab(form.tabPage1, form, EnabledWindows.eReadLog, false);
                                SetVisibleTab(form.tabPage3, form, EnabledWindows.eReadDaldara, false);
                                SetVisibleTab(form.tabPage2, form, EnabledWindows.eReadSms, true);

                                // Index 1 disables the factory-settings button and the program
                                // split button.
                                SetTextToolStrip(form.toolStrip1, "", form, 1);

                                // SMS
                                if (CSettingProgramm.GetTypeProgram() == TypeProgramm.m_Programmator) {
                                    // When the program type is m_Programmator, index 2 runs
                                    // toolStripButton7's click handler once; m_bOpenWindow stops a
                                    // later info reply from running it again.
                                    SetTextToolStrip(form.toolStrip1, "", form, 2);
                                }
                                strDeviceLabel = "    Тип: Модуль SMS";
                            }
                            else {
                                // АПС
                                SetVisibleTab(form.tabPage2, form, EnabledWindows.eReadSms, false);
                                // Every type other than the SMS module lands here, including a
                                // type that matched neither check above.
                                SetVisibleTab(form.tabPage1, form, EnabledWindows.eReadLog, true);
                                // Enabling this tab selects tabPage1, not tabPage3, and runs the
                                // tab click handler.
                                SetVisibleTab(form.tabPage3, form, EnabledWindows.eReadDaldara, true);

                                if (CSettingProgramm.GetTypeProgram() == TypeProgramm.m_Programmator) {
                                    // Index 3 runs toolStripButton8's click handler once, guarded
                                    // by the same m_bOpenWindow flag as index 2.
                                    SetTextToolStrip(form.toolStrip1, "", form, 3);
                                }
                            }

                            // Информация в StrinStatus
                            SetTextToolStripStatus(form.statusStrip1, strDeviceLabel);

                            // Чтение информации об устройстве сделано
                            // флаг, что информацию об устройстве уже прочитали
                            form.bGetInfoSystem = false;
                            break;

                        // One TM key position. Byte 6 is the loop and byte 7 the position, both
                        // 1-based, and the packet is used only when they match the position the
                        // form asked for in m_sNumberSh and m_sNumberImemTM.
                        case (byte)MSG.MSG_TM_SET: // Чтение ключа ТМ
                            if ((form.m_sNumberSh == byArray[6]) && (form.m_sNumberImemTM == byArray[7])) {
                                strKey = null;
                                nZeroBytes = 0;
                                // Bytes 14 down to 9 give the key, last byte first, two hex digits
                                // each; bytes 9 to 14 of 01 02 03 04 05 0A give "0A0504030201".
                                for (nByte = 6; nByte > 0; nByte--) {
                                    strHexByte = Convert.ToString(byArray[8 + nByte], 16).ToUpper();
                                    // Only a zero byte converts to the single digit "0", so this
                                    // counts zero bytes; six of them mean the position holds no
                                    // key.
                                    if (strHexByte == "0")
                                        nZeroBytes++;

                                    if (strHexByte.Length < 2)
                                        strHexByte = "0" + strHexByte;

                                    strKey += strHexByte;
                                }
                                if (nZeroBytes != 6) {
                                    // When the program type is m_Developer each non-empty key is
                                    // logged with its loop and position.
                                    if (CSettingProgramm.GetTypeProgram() == TypeProgramm.m_Developer) {
                                        CError.WriteProtocolFile(" Чтение ключа ТМ " + strKey + " ШС" + byArray[6] + " ТМ" + byArray[7]);
                                    }

                                    // DataGrid для ключа
                                    PassportEditControl.PassportEdit passportEdit = form.dataGridView7.EditingControl as PassportEditControl.PassportEdit;
                                    // The grid's active editor is reused when it is a
                                    // PassportEdit, otherwise a new one is made. Either way it
                                    // only reformats the key: SetupControls loads the Passport and
                                    // GetUpdateText returns the text that is stored.
                                    if (passportEdit == null)
                                        passportEdit = new PassportEditControl.PassportEdit();

                                    // Row is position - 1 and column loop - 1, so byte 6 = 3 and
                                    // byte 7 = 2 select Rows[1].Cells[2]. An existing Passport is
                                    // updated in place; an empty cell gets a new one.
                                    PassportEditControl.Passport pt = form.dataGridView7.Rows[byArray[7] - 1].Cells[byArray[6] - 1].Value as PassportEditControl.Passport;
                                    if (pt == null)
                                        pt = new PassportEditControl.Passport(strKey);
                                    else
                                        pt.Number = strKey;

                                    passportEdit.SetupControls(pt);
                                    pt.Number = passportEdit.GetUpdateText();
                                    // ArrayKeyTm gets the reformatted text, so it matches what the
                                    // grid shows.
                                    this.ArrayKeyTm[byArray[7] - 1, byArray[6] - 1] = pt.Number;
                                    form.dataGridView7.Rows[byArray[7] - 1].Cells[byArray[6] - 1].Value = pt;

                                    // Перерисовать ячейку
                                    form.dataGridView7.UpdateCellValue(byArray[6] - 1, byArray[7] - 1);

                                }
                                else {
                                    // Если ключ есть в списке, то удалить его
                                    if (form.m_bGetKeyFromDevice && (this.ArrayRepitionKeyTm[Convert.ToInt32(this.ArrayKeyTmIndex[byArray[7] - 1, byArray[6] - 1])] != "00-00-00-00-00-00")) {
                                        // An empty position reported while m_bGetKeyFromDevice is
                                        // set erases the key: its text and slot number are
                                        // cleared, bSaveKeyTM is raised and the return skips the
                                        // position advance below.
                                        this.ArrayKeyTm[byArray[7] - 1, byArray[6] - 1] = null;
                                        // A position that never had a slot frees none.
                                        if (this.ArrayKeyTmIndex[byArray[7] - 1, byArray[6] - 1] != null)
                                            this.ArrayRepitionKeyTm[Convert.ToInt32(this.ArrayKeyTmIndex[byArray[7] - 1, byArray[6] - 1])] = null;
                                        this.ArrayKeyTmIndex[byArray[7] - 1, byArray[6] - 1] = null;
                                        form.bSaveKeyTM = true;
                                        form.m_bGetKeyFromDevice = false;
                                        return;
                                    }
                                }

                                // Position runs from 1 to 8, then wraps to 1 and moves on to the
                                // next loop; position 8 on loop 3 becomes position 1 on loop 4.
                                form.m_sNumberImemTM++;

                                if (form.m_sNumberImemTM > 8) {
                                    form.m_sNumberImemTM = 1;
                                    form.m_sNumberSh++;
                                }

                                // Загрузка ключей
                                if (!form.m_bGetKeyFromDevice) {
                                    // During a bulk read only the progress count grows; a single
                                    // fetch (m_bGetKeyFromDevice) ends here by raising bSaveKeyTM
                                    // and clearing its own flag.
                                    form.m_lShowRecord++;
                                }
                                else {
                                    form.bSaveKeyTM = true;
                                    form.m_bGetKeyFromDevice = false;
                                }

                            }
                            else {
                                // A reply for another position is not stored; m_btMatches is
                                // cleared and neither counter moves.
                                form.m_btMatches = false;
                            }
                            break;

                        // Configuration item reply. Byte 6 is the item number and must equal
                        // m_sNumberSh, else the packet is dropped with no counter change. The
                        // branch is picked by the form's mode flags in this order: bLoadConfig,
                        // bLoadSMSConfig, bSaveConfig or bSaveConfigReg, then bSaveConfigSMS.
                        case (byte)MSG.MSG_CONFIG_LOAD: //Запись состояния устройства
                            // если не совпадает, то вернуть
                            if (form.m_sNumberSh != byArray[6]) {
                                break;
                            }
                            // Загрузка устройства из файла
                            if (form.bLoadConfig) {
                                // A load reply shorter than 20 bytes is dropped before the
                                // counters advance, so m_sNumberSh still names this item.
                                if (byArray.Length < 20) {
                                    break;
                                }
                                // ШС 1
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 0) {
                                    // Items 0 to 23 are loops. Each of these 24 branches does the
                                    // same thing, passing the packet to SetTactisInDataGrid, which
                                    // uses byte 6 itself as the 0-based loop column.
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 2
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 1) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 3
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 2) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 4
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 3) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 5
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 4) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 6
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 5) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 7
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 6) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 8
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 7) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 9
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 8) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 10
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 9) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 11
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 10) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 12
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 11) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 13
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 12) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 14
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 13) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 15
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 14) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 16
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 15) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // XС 17
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 16) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // XС 18
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 17) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // XС 19
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 18) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 20
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 19) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 21
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 20) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 22
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 21) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 23
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 22) {
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // ШС 24
                                // Получаем ТАКТИКА ШС-ОП
                                if (byArray[6] == 23) {
                                    // Item 23 is the last loop column that reaches
                                    // SetTactisInDataGrid from here.
                                    SetTactisInDataGrid(byArray, form);
                                }

                                // Тактика ГЗ
                                if (byArray[6] == 32) {
                                    // Если есть ШС
                                    if (byArray[7] > 0) {
                                        // Item 32: byte 7 is a 1-based loop number, and that
                                        // loop's cell in row m_IndexHSDryContact is set to true;
                                        // byte 7 = 5 ticks column 4. Byte 7 = 0 changes nothing,
                                        // and no cell is set to false here.
                                        form.dataGridView1.Rows[form.m_IndexHSDryContact].Cells[byArray[7] - 1].Value = (byArray[7] != 0 ? 1 : 0) != 0;
                                    }
                                }

                                //ТЕО
                                if (byArray[6] == 33) {
                                    // Item 33: two values scaled by 100 go to columns 0 and 1 of
                                    // dataGridView8; bytes 26 and 78 give 2600 and 7800, the same
                                    // numbers DefaultDevice writes as text.
                                    form.dataGridView8.Rows[0].Cells[byArray[6] - 33].Value = byArray[7] * 100;
                                    form.dataGridView8.Rows[0].Cells[byArray[6] - 32].Value = byArray[8] * 100;
                                }

                                // ГШС 1
                                if (byArray[6] == 34) {
                                    // Items 34 to 37 are four groups, written to columns 0 to 3 of
                                    // dataGridView2.
                                    SetGroupSHInDataGrid(byArray, form);
                                }

                                // ГШС 2
                                if (byArray[6] == 35) {
                                    SetGroupSHInDataGrid(byArray, form);
                                }

                                // ГШС 3
                                if (byArray[6] == 36) {
                                    SetGroupSHInDataGrid(byArray, form);
                                }

                                // ГШС 4
                                if (byArray[6] == 37) {
                                    SetGroupSHInDataGrid(byArray, form);
                                }

                                if (byArray[6] == 42) {
                                    // Смена пароля на связь
                                    for (int i = 0; i < 1; i++) {
                                        // Items 42 to 45 fill columns 0 to 3 of row 0 in
                                        // dataGridView5 (item - 42), and the loop runs once. Code
                                        // 12 picks NameKey[8] and any other code is the index
                                        // itself, the reverse of NameKeyToInt, which turns
                                        // NameKey[8] into 12.
                                        form.dataGridView5.Rows[i].Cells[byArray[6] - 42].Value = Sh.NameKey[byArray[7] == 12 ? 8 : byArray[7]];
                                    }
                                }

                                if (byArray[6] == 43) {
                                    // Cмена пароля на взятие под охрану
                                    for (int i = 0; i < 1; i++) {
                                        form.dataGridView5.Rows[i].Cells[byArray[6] - 42].Value = Sh.NameKey[byArray[7] == 12 ? 8 : byArray[7]];
                                    }
                                }

                                if (byArray[6] == 44) {
                                    //  Смена пароля на снятие с охраны
                                    for (int i = 0; i < 1; i++) {
                                        form.dataGridView5.Rows[i].Cells[byArray[6] - 42].Value = Sh.NameKey[byArray[7] == 12 ? 8 : byArray[7]];
                                    }
                                }

                                if (byArray[6] == 45) {
                                    //  Смена Заводского пароля
                                    for (int i = 0; i < 1; i++) {
                                        // Item 45 lands in column 3, the last key column that
                                        // DefaultDevice fills.
                                        form.dataGridView5.Rows[i].Cells[byArray[6] - 42].Value = Sh.NameKey[byArray[7] == 12 ? 8 : byArray[7]];
                                    }
                                }

                                // Настройка Реле охраны-тревоги
                                // Настройка Реле охраны 1 но может быть и тревоги
                                if (byArray[6] == 46) {
                                    // Items 46 and 47 are the two relays, columns 0 and 1 of
                                    // dataGridView4, both decoded by SetSettingSHFelay.
                                    SetSettingSHFelay(byArray, form);
                                }

                                // Настройка Реле тревоги 2 но может быть и охраны
                                if (byArray[6] == 47) {
                                    SetSettingSHFelay(byArray, form);
                                }

                                // Every accepted load reply moves on to the next item, including
                                // items that matched no branch above, such as 38 to 41, which are
                                // only counted.
                                form.m_sNumberSh++;
                                form.m_lShowRecord++;

                                // Счетчик ШС
                                if (CountShDevise.GetCountSHDevice() <= 8) {
                                    // Группы
                                    if (form.m_sNumberSh == 8) {
                                        // With at most 8 loops, item 8 jumps to 32, so loop
                                        // columns 8 to 23 are never loaded: after loop 7 the
                                        // counter goes 8, then 32.
                                        form.m_sNumberSh = 32;
                                    }
                                }
                                else {
                                    // Группы
                                    if ((CountShDevise.GetCountSHDevice() > 8) &&
                                        (form.m_sNumberSh == (int)ConstProgram.CountSH)) {
                                        // With more than 8 loops the jump happens only at
                                        // ConstProgram.CountSH, so every loop column up to 23 is
                                        // loaded even when the device has fewer loops.
                                        form.m_sNumberSh = 32;
                                    }
                                }
                            }
                            else {
                                // Загрузка из файла sms
                                if (form.bLoadSMSConfig) {
                                    // Телофн 1
                                    if (byArray[6] == 0) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            // Items 0 to 7 are phones. Firmware above level 1
                                            // sends only the number here and the settings as items
                                            // 8 to 15; level 1 packs tactic and loop mask into the
                                            // same packet.
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Телефон 2
                                    if (byArray[6] == 1) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Телефон 3
                                    if (byArray[6] == 2) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Телефон 4
                                    if (byArray[6] == 3) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Телефон 5
                                    if (byArray[6] == 4) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Телефон 6
                                    if (byArray[6] == 5) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Телефон 7
                                    if (byArray[6] == 6) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Телефон 8
                                    if (byArray[6] == 7) {
                                        //  проверка версии программы и передача в методы Data
                                        if (CountShDevise.GetProgrammSoft() > 1) {
                                            SetDataForSms_Ver2_TEL(byArray, form);
                                        }
                                        else {
                                            SetDataForSms_Ver1(byArray, form);
                                        }
                                    }

                                    // Текст sms для опреденных событий
                                    if (byArray[6] == 8) {
                                        // Items 8 to 15 carry the tactic and loop masks for phones
                                        // 1 to 8, in row item - 8.
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    if (byArray[6] == 9) {
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    if (byArray[6] == 10) {
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    if (byArray[6] == 11) {
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    if (byArray[6] == 12) {
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    if (byArray[6] == 13) {
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    if (byArray[6] == 14) {
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    if (byArray[6] == 15) {
                                        SetDataForSms_Ver2_Setting(byArray, form);
                                    }

                                    // Настройки
                                    if (byArray[6] == 33) {
                                        // Item 33: the SMS limit is built as binary text from byte
                                        // 8 (high) and byte 7 (low); byte 7 is padded to eight
                                        // digits so it stays the low byte.
                                        strSmsLimit = null;
                                        strZeros = null;
                                        if (byArray[8] != 0) {
                                            strSmsLimit += Convert.ToString(byArray[8], 2);
                                        }

                                        if (byArray[7] == 0) {
                                            strSmsLimit += "00000000";
                                        }
                                        else {
                                            // Pads byte 7 to eight binary digits; for values of
                                            // 128 and up no zeros are needed and strZeros stays
                                            // null.
                                            for (nPad = 0; nPad < (8 - Convert.ToString(byArray[7], 2).Length); nPad++) {
                                                strZeros += "0";
                                            }
                                            if (strZeros == null) {
                                                strSmsLimit += Convert.ToString(byArray[7], 2);
                                            }
                                            else {
                                                strSmsLimit = strSmsLimit + strZeros + Convert.ToString(byArray[7], 2);
                                            }
                                        }
                                        strZeros = null;

                                        // Both bytes zero give "0"; otherwise the value is shown
                                        // with a zero appended. Byte 8 = 1 and byte 7 = 4 give "1"
                                        // + "00000100" = 260, shown as "2600"; byte 8 = 0 and byte
                                        // 7 = 5 give "00000101" = 5, shown as "50".
                                        if ((byArray[8] == 0) && (byArray[7] == 0)) {
                                            strSmsLimit = "0";
                                        }
                                        else {
                                            strSmsLimit = Convert.ToInt32(strSmsLimit, 2).ToString() + "0";
                                        }
                                        // Index 0 puts the limit text into toolStripTextBox1.
                                        SetTextToolStrip(form.toolStrip1, strSmsLimit, form, 0);
                                    }
                                    // Only items 36 and above reach SetRGS, with the 11-character
                                    // text from byte 7 and the group index item - 36, so item 36
                                    // is group 0.
                                    if ((byArray[6] != 34) && (byArray[6] != 35)) {
                                        // группы
                                        if (byArray[6] >= 36) {
                                            CodeDevise.SetRGS(GetStrMessage(byArray), byArray[6] - 36);
                                        }
                                    }

                                    form.m_sNumberSh++;
                                    form.m_lShowRecord++;

                                    // Количество номеров зависит от версии прошивки
                                    nPhoneCount = CountShDevise.GetProgrammSoft() > 1 ? 16 : 8;

                                    // Firmware above level 1 has 16 phone items (numbers 0 to 7,
                                    // settings 8 to 15), level 1 has 8; after the last one the
                                    // counter jumps to 33, as in 15, 16, then 33.
                                    if (form.m_sNumberSh == nPhoneCount) {
                                        form.m_sNumberSh = 33;
                                    }
                                }
                                else {
                                    // Данные шлейфов (numbersh)
                                    // Сохранение конфигурации АПС
                                    if (form.bSaveConfig || form.bSaveConfigReg) {
                                        // Saving the panel configuration: the reply is only an
                                        // acknowledgement, so the counters advance, and at the
                                        // device's loop count the counter jumps to 32; an 8-loop
                                        // device goes 7, 8, then 32.
                                        form.m_sNumberSh++;
                                        form.m_lShowRecord++;

                                        if (form.m_sNumberSh == CountShDevise.GetCountSHDevice()) {
                                            form.m_sNumberSh = 32;
                                        }
                                    }
                                    else {
                                        // Сохранение конфигурации SMS
                                        // проверка версии программы
                                        if ((form.bSaveConfigSMS)) {

                                            // && binds tighter than ||, so this reads (level 1 and
                                            // revision above 6) or level above 1; level 1 with
                                            // revision 6 or lower never advances here.
                                            if ((CountShDevise.GetProgrammSoft() == 1)
                                                && (this.DeviceInfo.nNumberRevisionProgramSoft > 6)
                                                || (CountShDevise.GetProgrammSoft() > 1)) {


                                                form.m_sNumberSh++;
                                                form.m_lShowRecord++;

                                                // проверка версии программы и передача в уставку индекса, после которого идут настроки
                                                nPhoneCount = CountShDevise.GetProgrammSoft() > 1 ? 16 : 8;

                                                // уставка индекса, после которого идут настроки
                                                if (form.m_sNumberSh == nPhoneCount) {
                                                    form.m_sNumberSh = 33;
                                                }
                                                // уставка индекса, после которого идут настроки ГШС
                                                else {
                                                    if (form.m_sNumberSh == 34) {
                                                        // After item 33 comes 34, which jumps to 36, so
                                                        // items 34 and 35 are skipped: a device above level
                                                        // 1 runs 15, 33, 36, 37 and on.
                                                        form.m_sNumberSh = 36;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception exception) {
                // Logs the exception and shows it; nothing is rolled back, so counters and cells
                // already changed for this packet keep their new values.
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //
        //**************************************************************************************
        // Установка информации по ШС для DALDARA в DataGrid1
        //**************************************************************************************
        private void SetTactisInDataGrid(byte[] byArray, Form1 form) {
            // Decodes one loop. Byte 6 is the 0-based loop column, byte 7 the type code, byte 9
            // the flag bits, bytes 10 to 12 three numbers and byte 14 the siren output index; the
            // type name in row 0 decides which flag rows are written. Exceptions are logged and
            // shown, and rows already written stay as they are.
            try {
                // CorectIndex folds the type code into one of four names: 0 and 1 stay, 2 to 254
                // become 2 and 255 becomes 3, so code 12 selects Name[2].
                form.dataGridView1.Rows[0].Cells[byArray[6]].Value = Sh.Name[CorectIndex(byArray[7])];
                // The name read back from the cell is kept per loop for GetTypeSH.
                ArrayTypeSh[byArray[6]] = form.dataGridView1.Rows[0].Cells[byArray[6]].Value.ToString();

                string strFlags;
                int nRow, nByte;
                string strFireFlags;
                string strTechFlags;
                // Loops that are neither fire nor technological get all eight flag rows and the
                // three numbers.
                if ((Sh.Name[CorectIndex(byArray[7])] != "Пожарный") && (Sh.Name[CorectIndex(byArray[7])] != "Технологический")) {
                    strFlags = ByteToBits(byArray[9]);
                    for (nRow = 1; nRow < 9; nRow++) {
                        // Row n takes character 8 - n of the bit string, which is bit n - 1; byte
                        // 9 = 0x05 ("00000101") ticks rows 1 and 3.
                        form.dataGridView1.Rows[nRow].Cells[byArray[6]].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[8 - nRow].ToString()));
                    }

                    // удержание, пауза дозвона, попыток дозвона
                    for (nByte = 10; nByte < 13; nByte++) {
                        // Bytes 10 and 11 go to rows 9 and 10 unchanged; byte 12 goes to row 11
                        // times ten, so 3 shows as 30.
                        if (nByte == 12) {
                            form.dataGridView1.Rows[nByte - 1].Cells[byArray[6]].Value = byArray[nByte] * 10;
                        }
                        else {
                            form.dataGridView1.Rows[nByte - 1].Cells[byArray[6]].Value = byArray[nByte];
                        }
                    }
                }
                else if (Sh.Name[CorectIndex(byArray[7])] == "Пожарный") {
                    strFireFlags = ByteToBits(byArray[9]);
                    // Fire loops set only row 7 from bit 6 (character 1) and row 12 from bit 0
                    // (character 7); rows 1 to 6 and 8 to 11 keep what they held.
                    form.dataGridView1.Rows[7].Cells[byArray[6]].Value = Convert.ToBoolean(Convert.ToInt32(strFireFlags[1].ToString()));
                    form.dataGridView1.Rows[12].Cells[byArray[6]].Value = Convert.ToBoolean(Convert.ToInt32(strFireFlags[7].ToString()));
                }
                else if (Sh.Name[CorectIndex(byArray[7])] == "Технологический") {
                    strTechFlags = ByteToBits(byArray[9]);
                    // Technological loops set only the fixation row, from bit 0.
                    form.dataGridView1.Rows[form.m_IndexHSfixation].Cells[byArray[6]].Value = Convert.ToBoolean(Convert.ToInt32(strTechFlags[7].ToString()));
                }

                // Every type sets the siren output name from byte 14; NameBeepToInt turns the
                // three names back into 0 to 2.
                form.dataGridView1.Rows[form.m_IndexHSOutBeep].Cells[byArray[6]].Value = TypShDevice.NameOutBeep[byArray[14]];
                // Row byArray[6] of dataGridView2 gets a header of loop number (1-based) and type
                // name; SetDataGrid moves the write onto the grid's thread when needed.
                SetDataGrid(form.dataGridView2, "ШС" + (byArray[6] + 1) + " " + form.dataGridView1.Rows[0].Cells[byArray[6]].Value.ToString(), byArray, TypeTacticDataGrid.eAddTextHeader);
                // Relay rows start at 4, one per loop, so loop 0 labels row 4, the same layout
                // SetSettingSHFelay fills from bytes 11 to 13.
                form.dataGridView4.Rows[byArray[6] + 4].HeaderCell.Value = "ШС" + (byArray[6] + 1) + " " + form.dataGridView1.Rows[0].Cells[byArray[6]].Value;
            }
            catch (Exception exception) {
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //
        //**************************************************************************************
        // Установка информации по группам ШС в DataGrid2
        //**************************************************************************************
        private void SetGroupSHInDataGrid(byte[] byArray, Form1 form) {
            // Fills one group column (item - 34, so 0 to 3) of dataGridView2, one row per loop.
            // Level 1 firmware sends one mask in byte 7 for loops 0 to 7; above that, bytes 11, 12
            // and 13 cover loops 0 to 7, 8 to 15 and 16 to 23.
            try {
                string strFlags;
                int nLoop;
                // Проверка версии программы под которую спроектирован интерфейс
                if (CountShDevise.GetProgrammSoft() <= 1) {
                    strFlags = ByteToBits(byArray[7]);
                    for (nLoop = 0; nLoop < 8; nLoop++) {
                        // Row nLoop takes character 7 - nLoop, which is bit nLoop; byte 7 = 0x81
                        // ticks rows 0 and 7.
                        form.dataGridView2.Rows[nLoop].Cells[byArray[6] - 34].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[7 - nLoop].ToString()));
                    }

                    // Проверка версии программы под которую спроектирован интерфейс
                }
                else if (CountShDevise.GetProgrammSoft() > 1) {
                    strFlags = this.ByteToBits(byArray[11]);
                    for (nLoop = 0; nLoop < 8; nLoop++) {
                        form.dataGridView2.Rows[nLoop].Cells[byArray[6] - 34].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[7 - nLoop].ToString()));
                    }
                    strFlags = this.ByteToBits(byArray[12]);
                    for (nLoop = 8; nLoop < 16; nLoop++) {
                        // Same bit order shifted by 8: byte 12 = 0x01 ticks row 8 only.
                        form.dataGridView2.Rows[nLoop].Cells[byArray[6] - 34].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[15 - nLoop].ToString()));
                    }
                    strFlags = this.ByteToBits(byArray[13]);
                    for (nLoop = 16; nLoop < 24; nLoop++) {
                        form.dataGridView2.Rows[nLoop].Cells[byArray[6] - 34].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[23 - nLoop].ToString()));
                    }
                }
            }
            catch (Exception exception) {
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //
        //**************************************************************************************
        // Установка информации по реле в DataGrid4
        //**************************************************************************************
        private void SetSettingSHFelay(byte[] byArray, Form1 form) {
            try {
                // Decodes one relay column (item - 46, so 0 or 1). Byte 7 is the relay type code,
                // mapped by firmware level through CorectIndexReley; bytes 8 and 9 go to rows 1
                // and 2.
                form.dataGridView4.Rows[0].Cells[byArray[6] - 46].Value = Sh.NameReley[CorectIndexReley(byArray[7])];

                int num2;
                for (num2 = 1; num2 < 3; num2++) {
                    form.dataGridView4.Rows[num2].Cells[byArray[6] - 46].Value = byArray[7 + num2];
                }

                // The choice is made on the displayed name: the two logic relay names get a logic
                // name in row 3 and an editable cell, any other relay a blank read-only cell.
                if ((form.dataGridView4.Rows[0].Cells[byArray[6] - 46].Value.ToString() == "Охрана с логикой Охрана") || (form.dataGridView4.Rows[0].Cells[byArray[6] - 46].Value.ToString() == "Охрана с логикой Тревога")) {
                    // Реле с логикой
                    form.dataGridView4.Rows[3].Cells[byArray[6] - 46].Value = Sh.NameLogicRelay[CorectIndexLogicReley(byArray[7])];
                    // Row 3 reads the same byte 7 through CorectIndexLogicReley; SetDataGrid with
                    // eAddBool sets that cell's ReadOnly to its last argument, false here.
                    SetDataGrid(form.dataGridView4, "", byArray, TypeTacticDataGrid.eAddBool);
                }
                else {
                    // Реле без логики
                    form.dataGridView4.Rows[3].Cells[byArray[6] - 46].Value = "";
                    // Passing true makes row 3 read-only for relays without logic.
                    SetDataGrid(form.dataGridView4, "", byArray, TypeTacticDataGrid.eAddBool, true);
                }

                string strFlags;
                // байт Арм+Вкл ШС-оп
                strFlags = ByteToBits(byArray[11]);
                for (num2 = 1; num2 < 9; num2++) {
                    // Rows 4 to 11 take bits 0 to 7 of byte 11, rows 12 to 19 those of byte 12 and
                    // rows 20 to 27 those of byte 13, one row per loop; byte 11 = 0x02 ticks row 5
                    // only.
                    form.dataGridView4.Rows[3 + num2].Cells[byArray[6] - 46].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[8 - num2].ToString()));
                }

                // байт Вкл ШС-ГО
                strFlags = ByteToBits(byArray[12]);
                for (num2 = 1; num2 < 9; num2++) {
                    form.dataGridView4.Rows[11 + num2].Cells[byArray[6] - 46].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[8 - num2].ToString()));
                }

                // байт Вкл ТЕХ
                strFlags = ByteToBits(byArray[13]);
                for (num2 = 1; num2 < 9; num2++) {
                    form.dataGridView4.Rows[19 + num2].Cells[byArray[6] - 46].Value = Convert.ToBoolean(Convert.ToInt32(strFlags[8 - num2].ToString()));
                }
            }
            catch (Exception exception) {
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //
        //**************************************************************************************
        // Установка информации по sms для старой версии программы
        //**************************************************************************************
        private void SetDataForSms_Ver1(byte[] byArray, Form1 form) {
            // Номер
            form.dataGridView6.Rows[byArray[6]].Cells[1].Value = (byArray[6] + 1).ToString();

            // Телефон
            form.dataGridView6.Rows[byArray[6]].Cells[0].Value = GetNumberTelefon(byArray);
            // Level 1 layout: the number starts at byte 9, byte 7 is the tactic and byte 8 the
            // loop mask. Column 0 first gets the plain string; SetNumberTelefon then swaps in a
            // Telefon object unless the number is null (all blanks) or empty.
            SetNumberTelefon(GetNumberTelefon(byArray), form, byArray);
            // Тактика sms, выбранная тактика в сообщениях
            // Установка тактики
            var strTactic = ByteToBits(byArray[7]);
            // Column 2 takes bit 0 of the tactic and columns 4 to 10 bits 1 to 7; byte 7 = 0x03
            // ticks columns 2 and 4. Column 3 is left for the loop mask.
            form.dataGridView6.Rows[byArray[6]].Cells[2].Value = Convert.ToBoolean(Convert.ToInt32(strTactic[7].ToString()));
            for (int nBit = 1; nBit < 8; nBit++) {
                form.dataGridView6.Rows[byArray[6]].Cells[3 + nBit].Value = Convert.ToBoolean(Convert.ToInt32(strTactic[7 - nBit].ToString()));
            }

            // индекс шлейфов, которые будут отправляться в сообщениях
            if (byArray[8] > 0) {
                // A zero mask leaves the column 3 cell as it was.
                GetShSMS(ByteToBits(byArray[8]), form, byArray);
            }
        }

        //
        //**************************************************************************************
        // Установка телефона sms для новой версии программы
        //**************************************************************************************
        private void SetDataForSms_Ver2_TEL(byte[] byArray, Form1 form) {
            // Номер
            form.dataGridView6.Rows[byArray[6]].Cells[1].Value = (byArray[6] + 1).ToString();

            // Телефон
            string strTelefon = GetNumberTelefon(byArray);
            // Above level 1 the number starts at byte 7 and is the only content of this packet; it
            // is decoded once and used for both writes.
            form.dataGridView6.Rows[byArray[6]].Cells[0].Value = strTelefon;
            SetNumberTelefon(strTelefon, form, byArray);
        }

        //
        //**************************************************************************************
        // Установка настроек sms для новой версии программы
        //**************************************************************************************
        private void SetDataForSms_Ver2_Setting(byte[] byArray, Form1 form) {
            // Установка тактики
            string strTactic = ByteToBits(byArray[7]);
            // Row is item - 8, so items 8 to 15 map to phone rows 0 to 7; the tactic bits go to
            // columns 2 and 4 to 10 as in the level 1 layout.
            form.dataGridView6.Rows[byArray[6] - 8].Cells[2].Value = Convert.ToBoolean(Convert.ToInt32(strTactic[7].ToString()));
            for (int nBit = 1; nBit < 8; nBit++) {
                form.dataGridView6.Rows[byArray[6] - 8].Cells[3 + nBit].Value = Convert.ToBoolean(Convert.ToInt32(strTactic[7 - nBit].ToString()));
            }

            // Индекс шлейфов, которые будут отправляться в сообщениях
            for (int nMask = 0; nMask < 3; nMask++) {
                // Bytes 8, 9 and 10 are the masks for loops 1 to 8, 9 to 16 and 17 to 24, passed
                // with nMask 0, 1 and 2.
                GetShSMS(ByteToBits(byArray[8 + nMask]), form, byArray, nMask);
            }
        }

        //
        //**************************************************************************************
        // Коректировка индекса типа ШС в массиве Name(Type)[количество использумых имен]
        //**************************************************************************************
        private int CorectIndex(byte index) {
            // Maps the device type code onto the four-entry Name table: 0 and 1 stay, 2 to 254
            // become 2 and 255 becomes 3. NameShToInt goes back with 0, 1, 12 and 255.
            if (index > 1 && index < 255) {
                index = 2;
            }
            else if (index == 255) {
                index = 3;
            }
            return index;
        }

        //
        //**************************************************************************************
        // Коректировка индекса имени устройства в массиве
        //**************************************************************************************
        private int CorectIndexNameDev(byte index) {
            if (index == (int)ConstProg.AdressDaldara) {
                index = 1;
            }
            else if (index == (int)ConstProg.AdressSmsModul) {
                index = 2;
            }
            return index;
        }

        //
        //**************************************************************************************
        // Коректировка индекса реле в массиве ReleyName[количество использумых имен]
        //**************************************************************************************
        private int CorectIndexReley(byte index) {
            // Новая версия прошивки
            if (CountShDevise.GetProgrammSoft() > 1) {
                // Above level 1, codes 0, 8, 9, 10, 11 and 12 map to names 0, 3, 5, 1, 2 and 4,
                // the reverse of NameRelayToInt; any other code is returned unchanged and used as
                // the index as it is.
                if (index == 0) {
                    // Реле охраны
                    index = 0;
                }
                else if (index == 8) {
                    // Реле охраны-тревоги
                    index = 3;
                }
                else if (index == 9) {
                    // Реле Охрана с логикой
                    index = 5;
                }
                else if (index == 10) {
                    // Реле пожара
                    index = 1;
                }
                else if (index == 11) {
                    // Реле техническое
                    index = 2;
                }
                else if (index == 12) {
                    // Реле Пожар с логикой
                    index = 4;
                }
            }
            else {
                // Level 1 or lower: codes 6, 8, 9 and 10 map to names 3, 1, 2 and 4; other codes
                // pass through unchanged.
                if (index == 6) {
                    // Реле тревоги
                    index = 3;
                }
                else if (index == 8) {
                    // Реле охраны
                    index = 1;
                }
                else if (index == 9) {
                    // Реле охраны с логикой
                    index = 2;
                }
                else if (index == 10) {
                    // Реле пожара
                    index = 4;
                }
            }
            return index;
        }

        //
        //**************************************************************************************
        // Установка индекса логики реле если реле= охрана,охрана с логикой
        //**************************************************************************************
        private int CorectIndexLogicReley(byte index) {
            // Новая версия прошивки
            if (CountShDevise.GetProgrammSoft() > 1) {
                // Above level 1, codes 10 and 11 select the two logic names; level 1 uses 8 and 9.
                // Any other code is returned as it is.
                if (index == 10) {
                    // Или
                    index = 0;
                }
                else if (index == 11) {
                    // И
                    index = 1;
                }
            }
            else {
                if (index == 8) {
                    // Или
                    index = 0;
                }
                else if (index == 9) {
                    // И
                    index = 1;
                }
            }
            return index;
        }

        //
        //**************************************************************************************
        // Преобразование байт в двоичный код
        //**************************************************************************************
        private string ByteToBits(byte byValue) {
            // Returns exactly eight characters, most significant bit first, so character 7 is bit
            // 0 and character 0 is bit 7; callers read bit k as character 7 - k.
            string strDigits = null;
            string strPadded = null;
            string strBinary = Convert.ToString(byValue, 2);
            if (strBinary.Length == 0) {
                return "00000000";
            }

            // Example: 5 gives "101"; the loop copies the three digits and collects five zeros,
            // which are then put in front, giving "00000101".
            for (int i = 0; i < 8; i++) {
                if (i < strBinary.Length) {
                    strDigits = strDigits + strBinary[i].ToString();
                }
                else {
                    strPadded += "0";
                }
            }

            // An eight-digit value (128 and up) needs no padding and is returned as it is.
            if (strBinary.Length < 8) {
                strPadded += strDigits;
            }
            else {
                strPadded = strDigits;
            }

            return strPadded;
        }

        //
        //**************************************************************************************
        // Коректировка вывода информации sms пришедшей из АПС
        //**************************************************************************************
        private void GetShSMS(string str, Form1 form, byte[] byArray, int nIndex = 0) {
            // Stores one eight-loop mask in the HS object in column 3 of an SMS row. str is a
            // ByteToBits string, and nIndex 0, 1 or 2 picks loops 1 to 8, 9 to 16 or 17 to 24. The
            // row is byArray[6] - 8 above level 1 (settings items 8 to 15) and byArray[6] itself
            // on level 1 (phone items 0 to 7).
            try {
                // The grid's active editor is borrowed when it is an HsEdit, otherwise a new one
                // is made, only to run SetupControls on the value before it is stored.
                HSEditControl.HsEdit t = form.dataGridView6.EditingControl as HSEditControl.HsEdit;

                if (t == null) {
                    t = new HSEditControl.HsEdit();
                }

                int nRowOffset = 0;
                // В новой версии максимальное количество таблиц шлейфов 3 таблицы
                if (CountShDevise.GetProgrammSoft() > 1) {
                    nRowOffset = 8;
                }

                HSEditControl.HS st = form.dataGridView6.Rows[byArray[6] - nRowOffset].Cells[3].Value as HSEditControl.HS;

                if (st == null) {
                    // An empty cell gets a new HS with this mask in its first eight flags,
                    // whatever nIndex is; later masks for the same row then go into their own
                    // flags through the branches below.
                    st = new HSEditControl.HS((str[7].ToString() == "0" ? "false" : "true"), (str[6].ToString() == "0" ? "false" : "true"), (str[5].ToString() == "0" ? "false" : "true"), (str[4].ToString() == "0" ? "false" : "true"), (str[3].ToString() == "0" ? "false" : "true"), (str[2].ToString() == "0" ? "false" : "true"), (str[1].ToString() == "0" ? "false" : "true"), (str[0].ToString() == "0" ? "false" : "true"));
                }
                else {
                    if (nIndex == 0) {
                        // Number takes bit 0 (character 7) and so on up to Number7 with bit 7
                        // (character 0), each stored as the text "true" or "false".
                        st.Number = (str[7].ToString() == "0" ? "false" : "true");
                        st.Number1 = (str[6].ToString() == "0" ? "false" : "true");
                        st.Number2 = (str[5].ToString() == "0" ? "false" : "true");
                        st.Number3 = (str[4].ToString() == "0" ? "false" : "true");
                        st.Number4 = (str[3].ToString() == "0" ? "false" : "true");
                        st.Number5 = (str[2].ToString() == "0" ? "false" : "true");
                        st.Number6 = (str[1].ToString() == "0" ? "false" : "true");
                        st.Number7 = (str[0].ToString() == "0" ? "false" : "true");

                        // IsChanged is raised only when at least one of these loops is on; an
                        // all-zero mask leaves it as it was.
                        if (Convert.ToBoolean(st.Number) || Convert.ToBoolean(st.Number1) || Convert.ToBoolean(st.Number2) || Convert.ToBoolean(st.Number3) || Convert.ToBoolean(st.Number4) || Convert.ToBoolean(st.Number5) || Convert.ToBoolean(st.Number6) || Convert.ToBoolean(st.Number7)) {
                            st.IsChanged = true;
                        }
                    }

                    // Новая версия прошивки
                    if (CountShDevise.GetProgrammSoft() > 1) {
                        // byArray[nRowOffset + nIndex] is byte 9 or 10, the very byte this mask
                        // came from, so an all-zero second or third mask leaves Number8 to
                        // Number23 unchanged.
                        if ((nIndex == 1) && (byArray[nRowOffset + nIndex] > 0)) {
                            st.Number8 = (str[7].ToString() == "0" ? "false" : "true");
                            st.Number9 = (str[6].ToString() == "0" ? "false" : "true");
                            st.Number10 = (str[5].ToString() == "0" ? "false" : "true");
                            st.Number11 = (str[4].ToString() == "0" ? "false" : "true");
                            st.Number12 = (str[3].ToString() == "0" ? "false" : "true");
                            st.Number13 = (str[2].ToString() == "0" ? "false" : "true");
                            st.Number14 = (str[1].ToString() == "0" ? "false" : "true");
                            st.Number15 = (str[0].ToString() == "0" ? "false" : "true");

                            if (Convert.ToBoolean(st.Number8) || Convert.ToBoolean(st.Number9) || Convert.ToBoolean(st.Number10) || Convert.ToBoolean(st.Number11) || Convert.ToBoolean(st.Number12) || Convert.ToBoolean(st.Number13) || Convert.ToBoolean(st.Number14) || Convert.ToBoolean(st.Number15)) {
                                st.IsChanged = true;
                            }
                        }
                        else if ((nIndex == 2) && (byArray[nRowOffset + nIndex] > 0)) {
                            // Same mapping for loops 17 to 24, from byte 10.
                            st.Number16 = (str[7].ToString() == "0" ? "false" : "true");
                            st.Number17 = (str[6].ToString() == "0" ? "false" : "true");
                            st.Number18 = (str[5].ToString() == "0" ? "false" : "true");
                            st.Number19 = (str[4].ToString() == "0" ? "false" : "true");
                            st.Number20 = (str[3].ToString() == "0" ? "false" : "true");
                            st.Number21 = (str[2].ToString() == "0" ? "false" : "true");
                            st.Number22 = (str[1].ToString() == "0" ? "false" : "true");
                            st.Number23 = (str[0].ToString() == "0" ? "false" : "true");

                            if (Convert.ToBoolean(st.Number16) || Convert.ToBoolean(st.Number17) || Convert.ToBoolean(st.Number18) || Convert.ToBoolean(st.Number19) || Convert.ToBoolean(st.Number20) || Convert.ToBoolean(st.Number21) || Convert.ToBoolean(st.Number22) || Convert.ToBoolean(st.Number23)) {
                                st.IsChanged = true;
                            }
                        }
                    }
                }

                // SetupControls runs on the object before it goes into the cell; UpdateCellValue
                // then redraws column 3 of that row.
                t.SetupControls(st);
                form.dataGridView6.Rows[byArray[6] - nRowOffset].Cells[3].Value = st;

                // Перерисовать ячейку
                form.dataGridView6.UpdateCellValue(3, byArray[6] - nRowOffset);
            }
            catch (Exception exception) {
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //
        //**************************************************************************************
        // Коректировка вывода номера телфона
        //**************************************************************************************
        private string GetNumberTelefon(byte[] byArray) {
            // Reads 11 phone characters starting at byte 9 on level 1 or byte 7 above it. Each
            // byte becomes the char with the same code, and '/' and NUL become spaces. All 11
            // blank gives null; "12345" followed by six NUL bytes gives "12345" and six spaces.
            string strTelefon = null;
            string strChar = null;
            int nBlank = 0;
            int nStart = 9;
            //  проверка версии программы
            if (CountShDevise.GetProgrammSoft() > 1) {
                nStart = 7;
            }

            try {
                for (int i = 0; i < 11; i++) {
                    strChar = Convert.ToChar(byArray[nStart + i]).ToString();
                    // 11-номер телефона в ответе sms, перевод  строки
                    if (strChar == "/" || strChar == "\0") {
                        nBlank++;
                        strTelefon += " ";
                    }
                    else {
                        strTelefon += strChar;
                    }
                }
            }
            catch (Exception exception) {
                // A packet too short for 11 characters lands here; the characters read before the
                // error are still returned, or null if there were none.
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            if (nBlank == 11) {
                return null;
            }

            return strTelefon;
        }

        //
        //**************************************************************************************
        // Получение текста сообщения
        //**************************************************************************************
        private string GetStrMessage(byte[] byArray) {
            // Decodes 11 bytes from byte 7 with code page 1251, one character per byte, and
            // replaces each NUL with a space, so a long enough packet always yields 11 characters.
            string strMessage = null;
            string strText = null;
            strText = System.Text.Encoding.GetEncoding(1251).GetString(byArray, 7, 11);
            for (int i = 0; i < strText.Length; i++) {
                if (strText[i].ToString() == "\0") {
                    strMessage += " ";
                }
                else {
                    strMessage = strMessage + strText[i];
                }
            }
            return strMessage;
        }

        //
        //**************************************************************************************
        // Установка информации в DataGrid
        //**************************************************************************************
        private void SetDataGrid(DataGridView View, string strHeader, byte[] byArray, TypeTacticDataGrid TypeTactic, bool bAction = false) {
            // Создаём и привязываем наш делегат к вызовающему методу
            if (View.InvokeRequired == true) {
                // Re-enters itself on the grid's thread through Invoke when called off it.
                // eAddTextHeader writes strHeader to the header of row byArray[6]; eAddBool sets
                // the ReadOnly flag of row 3 in column byArray[6] - 46 to bAction and ignores
                // strHeader.
                OnTextDataGrid del = new OnTextDataGrid(SetDataGrid);
                // И вызываем его через наш контрол
                View.Invoke(del, new object[] { View, strHeader, byArray, TypeTactic, bAction });
            }
            else {
                if (TypeTactic == TypeTacticDataGrid.eAddTextHeader) {
                    View.Rows[byArray[6]].HeaderCell.Value = strHeader;
                }
                else if (TypeTactic == TypeTacticDataGrid.eAddBool) {
                    View.Rows[3].Cells[byArray[6] - 46].ReadOnly = bAction;
                }
            }
        }

        //
        //***************
        private void SetNumberTelefon(string strTelefon, Form1 form, byte[] byArray) {
            // Null or empty means no number was found, and column 0 keeps the plain value the
            // caller wrote.
            if (string.IsNullOrEmpty(strTelefon) == true) {
                return;
            }

            try {
                // DataGrid для ttelefon
                TelefonEditControl.TelefontEdit t = form.dataGridView7.EditingControl as TelefonEditControl.TelefontEdit;
                // The editor comes from dataGridView7's editing control when that is a
                // TelefontEdit, else a new one is made; it only reformats the number through
                // SetupControls and GetUpdateText.
                if (t == null) {
                    t = new TelefonEditControl.TelefontEdit();
                }

                // An existing Telefon in column 0 is updated in place; a plain string or empty
                // cell gets a new Telefon.
                TelefonEditControl.Telefon pt = form.dataGridView6.Rows[byArray[6]].Cells[0].Value as TelefonEditControl.Telefon;
                if (pt == null) {
                    pt = new TelefonEditControl.Telefon(strTelefon);
                }
                else {
                    pt.Number = strTelefon;
                }

                t.SetupControls(pt);
                pt.Number = t.GetUpdateText();
                form.dataGridView6.Rows[byArray[6]].Cells[0].Value = pt;

                // Перерисовать ячейку
                form.dataGridView6.UpdateCellValue(0, byArray[6]);
            }
            catch (Exception exception) {
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //
        //**************************************************************************************
        // Получение Ключа TM
        //**************************************************************************************
        public string GetKeyTM(int i, int j) {
            // i is the 0-based position (0 to 7) and j the 0-based loop, the same order DATA uses
            // when it stores a key read from the device.
            return this.ArrayKeyTm[i, j];
        }

        //
        //**************************************************************************************
        // Запись ключа TM
        //**************************************************************************************
        public void SetKeyTM(int i, int j, string str) {
            // Writes only the text table; the repeat slots in ArrayRepitionKeyTm are not touched,
            // so FindKeyTM does not see this key.
            this.ArrayKeyTm[i, j] = str;
        }

        //
        //**************************************************************************************
        // Очищаем ключи, для поиска
        //**************************************************************************************
        public void ClearFindKeyTm() {
            //  Ключи, для поиска
            for (int i = 0; i < 192; i++) {
                // Empties all 192 repeat slots and every position's slot number but keeps
                // ArrayKeyTm; it has to run before the keys are checked again with FindKeyTM, or
                // every key already recorded would be reported as a repeat.
                ArrayRepitionKeyTm[i] = null;
            }

            // Ключи, для поиска
            for (int i = 0; i < 8; i++) {
                for (int j = 0; j < (int)ConstProgram.CountSH; j++) {
                    ArrayKeyTmIndex[i, j] = null;
                }
            }
        }

        //
        //**************************************************************************************
        // Ищем повторяющиеся ключи ТМ
        //**************************************************************************************
        public bool FindKeyTM(string str, int sNumberImemTM, int sNumberSh) {

            // Returns true if str is already among the 192 stored keys. Otherwise the key is stored
            // in the first free slot and that slot is recorded for the given position and loop.
            int nComparison = 0;
            // nIndex stays -1 until the first null slot is seen; the scan runs to the end either
            // way, so a match in a later slot is still counted.
            int nIndex = -1;

            for (int i = 0; i < 192; i++) {
                // ключ уже есть
                if (ArrayRepitionKeyTm[i] == str && ArrayRepitionKeyTm[i] != null) {
                    nComparison += 1;
                }
                else if (ArrayRepitionKeyTm[i] == null && (nIndex == -1)) {
                    // найти первое пустое значение
                    nIndex = i;
                }
            }

            // если есть совпадения, то ключ повторяется
            if (nComparison > 0) {
                return true;
            }

            // если совпадений ноль, то записать его в массив
            if (nComparison == 0) {
                // Example: slots 0 and 1 hold "A" and "B" and slot 2 is empty; FindKeyTM("C", 2,
                // 5) stores "C" in slot 2, writes "2" to ArrayKeyTmIndex[2, 5] and returns false,
                // while FindKeyTM("A", 2, 5) returns true and changes nothing. Both indexes are
                // 0-based, position first.
                ArrayRepitionKeyTm[nIndex] = str;
                // Запись по индексу шлейфовой панели + 1 и позиции датчика
                ArrayKeyTmIndex[sNumberImemTM, sNumberSh] = Convert.ToString(nIndex);
            }

            return false;
        }

        //
        //**************************************************************************************
        // Поиск ключей по умолчанию
        //**************************************************************************************
        public string DEfaultKey(int nIndex) {
            // Raw index into Sh.DefaultKey; DefaultDevice reads entries 0 to 3 for the four key
            // columns.
            return Sh.DefaultKey[nIndex];
        }

        //
        //**************************************************************************************
        // Получение типа подлюченного устройства
        //**************************************************************************************
        public int GetInfoTypeDevise() {
            // Returns the type byte from the last device-info reply.
            return DeviceInfo.nTypyDevice;
        }

        //
        //**************************************************************************************
        // Получение описания датчика по индексу
        //**************************************************************************************
        public string Description(int nIndex) {
            // Plain lookup with no range check; an index outside the table throws
            // IndexOutOfRangeException to the caller.
            return Sh.Description[nIndex];
        }

        //
        //**************************************************************************************
        // Получение описания логики реле по индексу
        //**************************************************************************************
        public string NameLogicRelay(int nIndex) {
            // Indexes 0 and 1 are the two logic names that CorectIndexLogicReley produces.
            return Sh.NameLogicRelay[nIndex];
        }

        //
        //**************************************************************************************
        // Получение имени реле по индексу
        //**************************************************************************************
        public string NameReley(int nIndex) {
            // Indexes follow the table order that CorectIndexReley maps device codes into.
            return Sh.NameReley[nIndex];
        }

        public int GetCountNameReley() {
            return Sh.GetCountRelayName();
        }

        //
        //**************************************************************************************
        // Получение индекса ШС по его имени
        //**************************************************************************************
        public int NameShToInt(string name) {
            // Reverse of CorectIndex: Name[0] and Name[1] give 0 and 1, Name[2] gives code 12 (one
            // of the codes CorectIndex folds into 2) and Name[3] gives 255; an unknown name also
            // gives 255.
            if (Sh.Name[0] == name) {
                return 0;
            }

            if (Sh.Name[1] == name) {
                return 1;
            }

            if (Sh.Name[2] == name) {
                return 12;
            }

            if (Sh.Name[3] == name) {
                return byte.MaxValue;
            }

            return byte.MaxValue;
        }

        //
        //**************************************************************************************
        // Получение индекса Ключей по его имени
        //**************************************************************************************
        public int NameKeyToInt(string name) {
            // Returns the device code for a key name: indexes 0 to 7 and 9 are their own codes,
            // NameKey[8] becomes 12 to match DATA's mapping of 12 to index 8, and an unknown name
            // gives 0, the same as NameKey[0].
            if (Sh.NameKey[0] == name) {
                return 0;
            }

            if (Sh.NameKey[1] == name) {
                return 1;
            }

            if (Sh.NameKey[2] == name) {
                return 2;
            }

            if (Sh.NameKey[3] == name) {
                return 3;
            }

            if (Sh.NameKey[4] == name) {
                return 4;
            }

            if (Sh.NameKey[5] == name) {
                return 5;
            }

            if (Sh.NameKey[6] == name) {
                return 6;
            }

            if (Sh.NameKey[7] == name) {
                return 7;
            }

            if (Sh.NameKey[8] == name) {
                return 12;
            }

            if (Sh.NameKey[9] == name) {
                return 9;
            }

            return 0;
        }
        //
        //**************************************************************************************
        // Получение индекса Реле по его имени
        //**************************************************************************************
        public int NameRelayToInt(string name, string name1) {
            // Старая версия прошивки
            if (CountShDevise.GetProgrammSoft() < 2) {
                // Old firmware codes, the inverse of CorectIndexReley: relay name 3 gives 6, names 1
                // and 2 give 8 or 9 depending on the logic name, and name 4 gives 10. Every other
                // case gives 6.
                if (Sh.NameReley[3] == name) {
                    return 6;
                }

                if (Sh.NameReley[1] == name || Sh.NameReley[2] == name) {
                    if (Sh.NameLogicRelay[0] == name1) {
                        return 8;
                    }

                    if (Sh.NameLogicRelay[1] == name1) {
                        return 9;
                    }
                }
                else if (Sh.NameReley[4] == name) {
                    return 10;
                }
            }
            else {
                // Above level 1, names 0 to 5 give codes 0, 10, 11, 8, 12 and 9, the reverse of
                // CorectIndexReley; the logic name plays no part.
                if (Sh.NameReley[0] == name) {
                    return 0;
                }

                if (Sh.NameReley[1] == name) {
                    return 10;
                }

                if (Sh.NameReley[2] == name) {
                    return 11;
                }

                if (Sh.NameReley[3] == name) {
                    return 8;
                }

                if (Sh.NameReley[4] == name) {
                    return 12;
                }

                if (Sh.NameReley[5] == name) {
                    return 9;
                }
            }
            // An unknown name above level 1 also ends here and gives 6.
            return 6;
        }

        //
        //**************************************************************************************
        // Получить индекс выхода сирены по имени
        //**************************************************************************************
        public int NameBeepToInt(string name) {
            // Reverse of the byte 14 lookup in SetTactisInDataGrid; an unknown name gives 0, the
            // same as the first name.
            if (TypShDevice.NameOutBeep[0] == name) {
                return 0;
            }

            if (TypShDevice.NameOutBeep[1] == name) {
                return 1;
            }

            if (TypShDevice.NameOutBeep[2] == name) {
                return 2;
            }
            return 0;
        }

        //
        //**************************************************************************************
        // Получение типа ШС
        //**************************************************************************************
        public string GetTypeSH(int index) {
            // Null until SetTactisInDataGrid or SetTypeSH has filled that loop; the index must be
            // below ConstProgram.CountSH.
            return ArrayTypeSh[index];
        }

        //
        //**************************************************************************************
        // Запись типа ШС
        //**************************************************************************************
        public void SetTypeSH(int index, string str) {
            // The next load of that loop from the device overwrites this value.
            ArrayTypeSh[index] = str;
        }

        //
        //**************************************************************************************
        // Получение числа из байт
        //**************************************************************************************
        public int HiLowToNumber(byte[] byArray, TypString Typ) {
            // Reads a little-endian number from one of three byte ranges: eChoseAdress bytes 10 to
            // 13 (the log timestamp in AddRow), eChoseTime bytes 14 and 15 (the log address) and
            // eChoseTimeDevice bytes 6 to 9 (the device clock). The pieces are joined highest byte
            // first.
            string strByte0 = null;
            string strByte1 = null;
            string strByte2 = null;
            string strByte3 = null;
            int nFirstByte = 0;
            int nEndByte = 0;
            if (Typ == TypString.eChoseAdress) {
                nFirstByte = 10;
                nEndByte = 14;
            }
            else if (Typ == TypString.eChoseTime) {
                nFirstByte = 14;
                nEndByte = 16;
            }
            else if (Typ == TypString.eChoseTimeDevice) {
                nFirstByte = 6;
                nEndByte = 10;
            }
            for (int i = nFirstByte; i < nEndByte; i++) {
                string strDigits = null;
                string strZeros = null;
                // Each byte is padded on the left to eight binary digits, the same as ByteToBits.
                string strBinary = Convert.ToString(byArray[i], 2);
                for (int j = 0; j < 8; j++) {
                    if (j < strBinary.Length) {
                        strDigits += strBinary[j].ToString();
                    }
                    else {
                        strZeros += "0";
                    }
                }
                // Byte nFirstByte is the lowest; only as many pieces are filled as the range has
                // bytes.
                if (i == nFirstByte) {
                    strByte0 = strZeros + strDigits;
                }
                else if (i == nFirstByte + 1) {
                    strByte1 = strZeros + strDigits;
                }
                else if (i == nFirstByte + 2) {
                    strByte2 = strZeros + strDigits;
                }
                else if (i == nFirstByte + 3) {
                    strByte3 = strZeros + strDigits;
                }
            }
            // Unfilled pieces are null and join as empty text, so the two-byte range yields a
            // 16-bit value. Bytes 6 to 9 = 0, 0, 1, 0 give "00000000" + "00000001" + "00000000" +
            // "00000000" = 65536. A top byte of 128 or more makes a 32-digit string that
            // Convert.ToInt32 reads as a negative two's-complement value.
            return Convert.ToInt32(strByte3 + strByte2 + strByte1 + strByte0, 2);
        }

        //
        //**************************************************************************************
        // Вывод числа четырьмя байтами
        //**************************************************************************************
        public byte[] NumberToHiLow(int number) {
            // Reverse of HiLowToNumber for four bytes: the binary text is cut into eight-digit
            // pieces from the right and result[0] gets the lowest. 260 is "100000100": the first
            // cut gives 4, the "1" left gives 1 and the two upper bytes are 0, so the result is 4,
            // 1, 0, 0.
            byte[] result = new byte[4];
            string strRest = null;
            string strBits = Convert.ToString(number, 2);
            for (int i = 1; i < 5; i++) {
                string strByte = null;
                // For a negative number the 32 two's-complement digits fill all four bytes.
                if (strBits.Length > 8) {
                    strByte = strBits.Substring(strBits.Length - 8, 8);
                    strRest = strBits.Remove(strBits.Length - 8, 8);
                    strBits = null;
                    strBits = strRest;
                    strRest = null;
                }
                else {
                    // The bits left fit this byte; the bytes above it are zero.
                    strByte = strBits;
                    strBits = "0";
                }
                result[i - 1] = (byte)Convert.ToInt32(strByte, 2);
            }
            return result;
        }

        //
        //**************************************************************************************
        // Установка видимости вкладки
        //**************************************************************************************
        private void SetVisibleTab(TabPage TexForChange, Form1 form, EnabledWindows state, bool bEnable) {
            // Создаём и привязываем наш делегат к вызовающему методу
            if (TexForChange.InvokeRequired == true) {
                // Re-runs itself on the tab's thread through Invoke when needed. Only the tab
                // named by state changes, whichever TabPage is passed in.
                OnVisibleTab del = new OnVisibleTab(SetVisibleTab);
                // И вызываем его через наш контрол
                TexForChange.Invoke(del, new object[] { TexForChange, form, state, bEnable });
            }
            else {
                // eReadLog only enables or disables tabPage1.
                if (state == EnabledWindows.eReadLog) {
                    form.tabPage1.Enabled = bEnable;
                }
                else if (state == EnabledWindows.eReadSms) {
                    form.tabPage2.Enabled = bEnable;
                    if (bEnable) {
                        // Enabling the SMS tab also selects it and calls the form's tab click
                        // handler with null sender and event arguments.
                        form.tabControl1.SelectedTab = form.tabPage2;
                        form.tabControl1_MouseClick(null, null);
                    }
                }
                else if (state == EnabledWindows.eReadDaldara) {
                    form.tabPage3.Enabled = bEnable;
                    if (bEnable) {
                        // Enabling tabPage3 selects tabPage1, not tabPage3, and runs the same
                        // click handler.
                        form.tabControl1.SelectedTab = form.tabPage1;
                        form.tabControl1_MouseClick(null, null);
                    }
                }
            }
        }
        //
        //**************************************************************************************
        // Вывод значений в tootls
        //**************************************************************************************
        private void SetTextToolStrip(ToolStrip TexForChange, string moreText, Form1 form, int nIndex) {
            // создаём и привязываем наш делегат к вызовающему методу
            if (TexForChange.InvokeRequired == true) {
                // Marshalled like the other setters. nIndex 0 sets the limit text, 1 disables two
                // buttons, 2 and 3 each run a click handler once, and any other value does
                // nothing.
                OnToolStrip del = new OnToolStrip(SetTextToolStrip);
                // И вызываем его через наш контрол
                TexForChange.Invoke(del, new object[] { TexForChange, moreText, form, nIndex });
            }
            else {
                try {
                    if (nIndex == 0) {
                        form.toolStripTextBox1.Text = moreText;
                    }
                    else if (nIndex == 1) {
                        // скрыть кнопку заводских установок
                        form.toolStripButton4.Enabled = false;

                        // скрыть кнопку программы
                        form.toolStripSplitButton1.Enabled = false;
                    }
                    else if (nIndex == 2) {
                        // m_bOpenWindow is set after the handler runs and is not cleared here, so
                        // whichever of index 2 or 3 comes first blocks both afterwards.
                        if (!form.m_bOpenWindow) {
                            form.toolStripButton7_Click(null, null);
                            form.m_bOpenWindow = true;
                        }
                    }
                    else if (nIndex == 3) {
                        if (!form.m_bOpenWindow) {
                            form.toolStripButton8_Click(null, null);
                            form.m_bOpenWindow = true;
                        }
                    }
                }
                catch (Exception exception) {
                    CError.WriteErrorFile(exception);
                    MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        //
        //**************************************************************************************
        // Вывод текста в текстбоксе
        //**************************************************************************************
        private void SetText(TextBox labelForChange, string moreText) {
            // создаём и привязываем наш делегат к вызовающему методу
            if (labelForChange.InvokeRequired == true) {
                OnTextChange del = new OnTextChange(SetText);
                // И вызываем его через наш контрол
                labelForChange.Invoke(del, new object[] { labelForChange, moreText });
            }
            else {
                if (labelForChange.Text.Length > 300) {
                    labelForChange.Text = "";
                }
                labelForChange.Text += moreText;
            }
        }
        //
        //**************************************************************************************
        // Скрываем лишние строки и столбцы
        //**************************************************************************************
        private void SetRows(DataGridView DataForChange, NumberDataGride DataGride, int SetPoint) {
            // Создаём и привязываем наш делегат к вызовающему методу
            if (DataForChange.InvokeRequired == true) {
                // Marshalled like the other setters. It only sets Visible to false, so columns
                // hidden for a small device stay hidden if a larger one answers later.
                OnSetVisibleRows del = new OnSetVisibleRows(SetRows);
                // И вызываем его через наш контрол
                DataForChange.Invoke(del, new object[] { DataForChange, DataGride, SetPoint });
            }
            else {
                try {
                    // SetPoint is the first loop to hide; 8 hides loops 8 to 23: columns in the
                    // type and key grids, rows in the group grid, and rows 12 to 27 in the relay
                    // grid, where loop n sits at row 4 + n.
                    for (int nLoop = SetPoint; nLoop < (int)ConstProgram.CountSH; nLoop++) {
                        if (DataGride == NumberDataGride.eChoseTypeSh || DataGride == NumberDataGride.eChoseTypeSHVerOld) {
                            DataForChange.Columns[nLoop].Visible = false;
                        }
                        else if (DataGride == NumberDataGride.eChoseGroup) {
                            DataForChange.Rows[nLoop].Visible = false;
                        }
                        else if (DataGride == NumberDataGride.eChoseRelay) {
                            DataForChange.Rows[4 + nLoop].Visible = false;
                        }
                        else if (DataGride == NumberDataGride.eChoseKey) {
                            DataForChange.Columns[nLoop].Visible = false;
                        }
                    }

                    if (DataGride == NumberDataGride.eChoseTypeSHVerOld) {
                        // The old layout also hides rows 13 to 15 of the loop-type grid.
                        for (int nRow = 13; nRow < 16; nRow++) {
                            DataForChange.Rows[nRow].Visible = false;
                        }
                    }
                }
                catch (Exception exception) {
                    CError.WriteErrorFile(exception);
                    // Unlike the other handlers this message box has no caption or icon.
                    MessageBox.Show(exception.ToString());
                }
            }
        }
        //
        //*
        // *************************************************************************************
        // Добавление
        // **************************************************************************************************
        private void AddRow(DataGridView DataForChange, byte[] byArray, bool bType) {
            // создаём и привязываем наш делегат к вызовающему методу
            if (DataForChange.InvokeRequired == true) {
                // Marshalled like the other setters. Builds a six-cell log row (date, time,
                // address, state text, state type and byte 6), then appends it when bType is true
                // or inserts it at the top.
                OnAddRowDataGrid del = new OnAddRowDataGrid(AddRow);
                // И вызываем его через наш контрол
                DataForChange.Invoke(del, new object[] { DataForChange, byArray, bType });
            }
            else {
                try {
                    string strTerminal;
                    // Day and month are both 1, so the day-month order of the current culture does
                    // not change the parsed date. The seconds from bytes 10 to 13 are added to it
                    // with no time-zone conversion.
                    var time = DateTime.Parse("01-01-1970 0:0:0");
                    // прибавляем к дате кол-во секунд
                    int second = HiLowToNumber(byArray, TypString.eChoseAdress);

                    var dateTime = time.AddSeconds(second);
                    DataGridViewRow stackPenel = new DataGridViewRow();

                    for (int nColumn = 0; nColumn < 6; nColumn++) {
                        DataGridViewTextBoxCell dataGridViewCell = new DataGridViewTextBoxCell();
                        if (nColumn == 0) {// дата
                            // Year.ToString("00") still prints all four digits of the year.
                            dataGridViewCell.Value = dateTime.Day.ToString("00") + "." + dateTime.Month.ToString("00") + "." + dateTime.Year.ToString("00");
                        }
                        else if (nColumn == 1) {// время
                            // The time cell holds a TimeSpan, not text.
                            dataGridViewCell.Value = dateTime.TimeOfDay;
                        }
                        else if ((nColumn == 2) && (byArray[8] != 0)) {// адрес
                            // Event code 13 labels the address as a key number, any other code as
                            // a loop number; address 0 leaves the cell empty.
                            if (byArray[7] != 13) {
                                dataGridViewCell.Value = "Шлейф" + byArray[8];
                            }
                            else {
                                dataGridViewCell.Value = "Ключ" + byArray[8];
                            }
                        }
                        else if ((nColumn == 2) && (byArray[8] == 0)) {
                            dataGridViewCell.Value = string.Empty;
                        }
                        else if (nColumn == 3) {
                            // состояние шлейфа
                            if (byArray[8] != 0) {
                                // Codes up to 45 write the address with a leading 0 below 10 and a
                                // space from 10 up: address 7 gives the name followed by "07",
                                // address 12 the name followed by " 12".
                                if (byArray[7] <= 45) {
                                    if (byArray[8] < 10) {
                                        dataGridViewCell.Value = Sh.NameStateDaldara[byArray[7]] + "0" + byArray[8];
                                    }
                                    else {
                                        dataGridViewCell.Value = Sh.NameStateDaldara[byArray[7]] + ' ' + byArray[8];
                                    }
                                }
                                else if (byArray[7] > 45) {
                                    // Codes above 45 always put "0" before the address and may add
                                    // the source from byte 9: 1 to 8 adds "(K" with the number and
                                    // ")", 81 to 88 adds a terminal mark and 0 adds "(KC)"; other
                                    // values add nothing.
                                    dataGridViewCell.Value = Sh.NameStateDaldara[byArray[7]] + "0" + byArray[8];
                                    // отобразить номер клавиатуры
                                    if ((byArray[9] >= 1) && (byArray[9] <= 8)) {
                                        dataGridViewCell.Value = dataGridViewCell.Value + "(K" + byArray[9] + ")";
                                        // отобразить номер терминала
                                    }
                                    else if ((byArray[9] >= 81) && (byArray[9] <= 88)) {
                                        strTerminal = byArray[9].ToString();

                                        if (!string.IsNullOrEmpty(strTerminal) && strTerminal.Length > 0) {
                                            dataGridViewCell.Value = dataGridViewCell.Value + "(T" + strTerminal[0] + ")";
                                        }
                                        else {
                                            dataGridViewCell.Value = dataGridViewCell.Value + "(T)";
                                        }

                                    }
                                    else if (byArray[9] == 0) {
                                        // отобразить номер чужого терминала
                                        dataGridViewCell.Value = dataGridViewCell.Value + "(KC)";
                                    }
                                }
                            }
                            else {
                                // Address 0 shows the event name alone.
                                dataGridViewCell.Value = Sh.NameStateDaldara[byArray[7]];
                            }
                        }
                        else if (nColumn == 4) {
                            // тип состояния
                            dataGridViewCell.Value = Sh.NameState[byArray[7]];
                        }
                        else if (nColumn == 5) {
                            // округа
                            dataGridViewCell.Value = byArray[6];
                        }

                        stackPenel.Cells.Add(dataGridViewCell);
                    }

                    if (bType) {
                        DataForChange.Rows.Add(stackPenel);

                        // After an append, an even row count shades the row at RowCount - 2: at
                        // counts 2 and 4 rows 0 and 2 are shaded, giving alternate bands.
                        if ((DataForChange.RowCount) % 2 == 0) {
                            for (int i = 0; i < 6; i++) {
                                DataForChange.Rows[DataForChange.RowCount - 2].Cells[i].Style.BackColor = Color.FromArgb(223, 223, 223);
                            }
                        }
                    }
                    else {
                        // Inserting at the top shifts every row down, so the new top row is shaded
                        // only when the row now below it is not, which keeps the bands
                        // alternating.
                        DataForChange.Rows.Insert(0, stackPenel);

                        // The first row of an empty grid has no row below it and is shaded.
                        if (DataForChange.Rows.Count < 2 || DataForChange.Rows[1].Cells[0].Style.BackColor != Color.FromArgb(223, 223, 223)) {
                            for (int j = 0; j < 6; j++) {
                                DataForChange.Rows[0].Cells[j].Style.BackColor = Color.FromArgb(223, 223, 223);
                            }
                        }
                    }
                }
                catch (Exception exception) {
                    CError.WriteErrorFile(exception);
                    MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        //
        //**************************************************************************************
        // Установка текста в строке состояния
        //**************************************************************************************
        private void SetTextToolStripStatus(StatusStrip DataForChange, string moreText) {
            // Создаём и привязываем наш делегат к вызовающему методу
            if (DataForChange.InvokeRequired == true) {
                // Marshalled like the other setters; the text goes to status item 5.
                OnSetTextToolStripStatus del = new OnSetTextToolStripStatus(SetTextToolStripStatus);
                // И вызываем его через наш контрол
                DataForChange.Invoke(del, new object[] { DataForChange, moreText });
            }
            else {
                DataForChange.Items[5].Text = moreText;
            }
        }

        // *************************************************************************************
        // *
        //**************************************************************************************
        // Возвращает информацию о событии в журнале
        //**************************************************************************************
        public string GetNameMessage(int index) {
            // Same NameState table that AddRow uses for the state type column; the index is the
            // event code.
            return Sh.NameState[index];
        }

        // *************************************************************************************
        // *
        // *************************************************************************************
        // Получить количество событий
        // **************************************************************************************************
        public int GetCountNameMessage() {
            // Length of that table, that is, how many event codes have a name.
            return Sh.NameState.Length;
        }

        //
        //**************************************************************************************
        // Заводские установки АPC
        //**************************************************************************************
        public void DefaultDevice(Form1 form) {
            // Resets the grids of the selected tab to defaults: tab index 0 or 1 resets the panel
            // grids, index 2 the SMS grid, and any other tab is left alone. Only grid cells
            // change; ArrayKeyTm, ArrayTypeSh and the repeat slots keep their contents.
            try {
                if (form.tabControl1.SelectedIndex == 0 || form.tabControl1.SelectedIndex == 1) {
                    // Rows 0 to 15 of every loop column: row 0 a fixed type name that also
                    // relabels the group and relay row headers, rows 1 to 8 and 12 to 14 false,
                    // rows 9 to 11 zero and row 15 a fixed siren name.
                    for (int i = 0; i < 16; i++) {
                        for (int j = 0; j < (int)ConstProgram.CountSH; j++) {
                            // Формат строки
                            if (i == 0) {
                                form.dataGridView1.Rows[i].Cells[j].Value = "Охранный";
                                form.dataGridView4.Rows[4 + j].HeaderCell.Value = "ШС" + (j + 1) + " " + form.dataGridView1.Rows[i].Cells[j].Value;
                                form.dataGridView2.Rows[j].HeaderCell.Value = "ШС" + (j + 1) + " " + form.dataGridView1.Rows[i].Cells[j].Value;
                            }
                            else if ((i > 0) && (i < 9)) {
                                form.dataGridView1.Rows[i].Cells[j].Value = false;
                            }
                            else if ((i > 8) && (i < 12)) {
                                form.dataGridView1.Rows[i].Cells[j].Value = 0;
                            }
                            else if ((i >= 12) && (i <= 14)) {
                                form.dataGridView1.Rows[i].Cells[j].Value = false;
                            }
                            else if (i == 15) {
                                form.dataGridView1.Rows[i].Cells[j].Value = "ВНУТ";
                            }
                        }
                    }

                    // Группы
                    for (int nLoop = 0; nLoop < (int)ConstProgram.CountSH; nLoop++) {
                        for (int x = 0; x < 4; x++) {
                            // Every loop is taken out of all four groups.
                            form.dataGridView2.Rows[nLoop].Cells[x].Value = false;
                        }
                    }

                    // Обнуление реле

                    for (int i = 0; i < 28; i++) {
                        // Both relays, 28 rows: row 0 relay names 3 and 1, rows 1 and 2 zero, row
                        // 3 blank and read-only in column 0 but logic name 1 and editable in
                        // column 1, rows 4 to 27 false.
                        for (int j = 0; j < 2; j++) {
                            // Формат строки
                            if (i == 0) {
                                if (j == 0) {
                                    form.dataGridView4.Rows[i].Cells[j].Value = Sh.NameReley[3];
                                }
                                else {
                                    form.dataGridView4.Rows[i].Cells[j].Value = Sh.NameReley[1];
                                }
                            }
                            else if (i == 3) {
                                if (j == 0) {
                                    form.dataGridView4.Rows[i].Cells[j].Value = "";
                                    // Нельзя внести первую строку
                                    form.dataGridView4.Rows[i].Cells[j].ReadOnly = true;
                                }
                                else {
                                    form.dataGridView4.Rows[i].Cells[j].Value = Sh.NameLogicRelay[1];
                                    form.dataGridView4.Rows[i].Cells[j].ReadOnly = false;
                                }
                            }
                            else if (i > 3) {
                                form.dataGridView4.Rows[i].Cells[j].Value = false;
                            }
                            else if ((i > 0) && (i < 3)) {
                                form.dataGridView4.Rows[i].Cells[j].Value = 0;
                            }
                        }
                    }

                    // Обнуление ключей
                    for (int i = 0; i < 1; i++) {
                        // Row 0 of the key grid gets default keys 0 to 3, one per column.
                        for (int j = 0; j < 4; j++) {
                            // Смена ключа на связь
                            if (j == 0) {
                                form.dataGridView5.Rows[i].Cells[j].Value = this.DEfaultKey(0);
                                // Cмена ключа на взятие под охрану
                            }
                            else if (j == 1) {
                                form.dataGridView5.Rows[i].Cells[j].Value = this.DEfaultKey(1);
                                //  ключ на снятие с охраны
                            }
                            else if (j == 2) {
                                form.dataGridView5.Rows[i].Cells[j].Value = this.DEfaultKey(2);
                                // Cмена заводского ключа
                            }
                            else if (j == 3) {
                                form.dataGridView5.Rows[i].Cells[j].Value = this.DEfaultKey(3);
                            }
                        }
                    }

                    // Обнуление ключей ТМ
                    for (int i = 0; i < 8; i++) {
                        for (int j = 0; j < (int)ConstProgram.CountSH; j++) {
                            // Only the grid cells are cleared; ArrayKeyTm still holds the last
                            // keys read.
                            form.dataGridView7.Rows[i].Cells[j].Value = null;
                        }
                    }

                    // Обнуление TEO
                    form.dataGridView8.Rows[0].Cells[0].Value = Convert.ToString(26) + "00";
                    // Written as the text "2600" and "7800", while a loaded item 33 writes
                    // numbers.
                    form.dataGridView8.Rows[0].Cells[1].Value = Convert.ToString(78) + "00";
                }
                else if (form.tabControl1.SelectedIndex == 2) {
                    // Eight phone rows of 11 columns: number and mask cells null, row number 1 to
                    // 8, every tactic flag false; the limit box shows "0".
                    for (int j = 0; j < 8; j++) {
                        for (int i = 0; i < 11; i++) {
                            // Формат строки
                            if (i == 0) {
                                //  Телефонные номера
                                form.dataGridView6.Rows[j].Cells[i].Value = null;
                            }
                            else if (i == 1) {
                                //  Порядковый номер
                                form.dataGridView6.Rows[j].Cells[i].Value = (j + 1).ToString();
                            }
                            else if (i == 2) {
                                //  Тактика sms (выбранное входное событие, сообщение)
                                form.dataGridView6.Rows[j].Cells[i].Value = false;
                            }
                            else if (i == 3) {
                                // Шлейфы, для которых отсылается сообщение
                                form.dataGridView6.Rows[j].Cells[i].Value = null;
                            }
                            else if (i > 3) {
                                form.dataGridView6.Rows[j].Cells[i].Value = false;
                            }
                        }
                        // Вывод максимального количества sms с телефонов
                        form.toolStripTextBox1.Text = "0";
                    }
                }
            }
            catch (Exception exception) {
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //
        //**************************************************************************************
        // Сортируем по времени
        //**************************************************************************************
        public void Sort(DataGridView DataForChange) {
            // Создаём и привязываем наш делегат к вызовающему методу
            if (DataForChange.InvokeRequired == true) {
                // Marshalled like the other setters; sorts descending on column 0, the date cell
                // that AddRow fills.
                OnSort del = new OnSort(Sort);
                // И вызываем его через наш контрол
                DataForChange.Invoke(del, new object[] { DataForChange });
            }
            else {
                var direction = System.ComponentModel.ListSortDirection.Descending;
                DataForChange.Sort(DataForChange.Columns[0], direction);
            }
        }

        //
        //**************************************************************************************
        // Вывод Времени и даты
        //**************************************************************************************
        public void GetTime(StatusStrip DataForChange, byte[] byArray) {
            // Создаём и привязываем наш делегат к вызовающему методу
            if (DataForChange.InvokeRequired == true) {
                // Marshalled like the other setters. Shows the device clock from bytes 6 to 9 in
                // status item 3 and makes item 4 visible when it is 5 seconds or more away from
                // the PC clock.
                OnGetTime del = new OnGetTime(GetTime);
                // И вызываем его через наш контрол
                DataForChange.Invoke(del, new object[] { DataForChange, byArray });
            }
            else {
                try {
                    // Текущая дата
                    var dateNow = DateTime.Now;
                    // The device seconds are added to a date with no time zone and compared with
                    // local DateTime.Now, so the device count is taken as local time.
                    var time = DateTime.Parse("01-01-1970 0:0:0");
                    // прибавляем к дате кол-во секунд
                    int second = HiLowToNumber(byArray, TypString.eChoseTimeDevice);

                    var dateTime = time.AddSeconds(second);
                    DataForChange.Items[3].Text = dateTime.Day.ToString("00") + "." + dateTime.Month.ToString("00") + "." + dateTime.Year.ToString("00") +
                        "  " + dateTime.TimeOfDay;

                    // Convert.ToInt32 rounds the difference to whole seconds: a gap of 4.4 seconds
                    // hides item 4, while 4.6 rounds to 5 and shows it.
                    long len = Math.Abs(Convert.ToInt32((dateNow - dateTime).TotalSeconds));

                    // Работа с вывод иконок
                    // Если рассинхронизированны
                    if (len >= 5) {
                        DataForChange.Items[4].Visible = true;
                    }
                    else {
                        DataForChange.Items[4].Visible = false;
                    }
                }
                catch (Exception exception) {
                    CError.WriteErrorFile(exception);
                    MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        //
        //**************************************************************************************
        // Установка даты и времени
        //**************************************************************************************
        public void SetDateTime(ref byte[] byArray) {
            // Writes the PC's local time as seconds since 1970 into bytes 6 to 9, lowest byte
            // first, the layout GetTime reads back; the array needs at least 10 bytes. 260 seconds
            // would give 4, 1, 0, 0.
            try {
                // Текущая время на компе
                var time = DateTime.Now;
                // Отнимаем от 1970 текущее время
                var dt = DateTime.Parse("01-01-1970 0:0:0");
                // Переводим года в секунды
                byte[] byArraySeconds = new byte[4];

                // Convert.ToInt32 rounds the fractional seconds to the nearest whole second.
                int nSeconds = Convert.ToInt32((time - dt).TotalSeconds);

                // Полученные секунды нужно перевести в 4 байта
                byArraySeconds = this.NumberToHiLow(nSeconds);

                for (int i = 0; i < byArraySeconds.Length; i++) {
                    byArray[i + 6] = byArraySeconds[i];
                }
            }
            catch (Exception exception) {
                CError.WriteErrorFile(exception);
                MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
