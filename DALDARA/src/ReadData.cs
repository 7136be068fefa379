/*
 * ReadData sits between the form code and a Data instance, and also checks and builds device
 * frames. An incoming frame passes its checksum test before Data parses it into the passport and
 * device-state objects. Outgoing frames get their header, addresses and checksum byte stamped in.
 * Progress-bar and status-label updates from worker threads are sent to the UI thread through
 * Invoke. Counters and six-pair key strings are packed and unpacked as bit groups and bytes, and
 * the lookup calls are passed straight to Data. CVersionFileDaldara splits dotted four-part
 * version strings, one set for the program and one for a loaded file, and turns their build and
 * edition parts into integers.
 */
using PassportEditControl;using System;using System.Drawing;using System.Windows.Forms;
namespace Программатор_DALDARA
{
    class ReadData
    {
        private CRC crc = new CRC();
        /// <summary>
        /// The single Data instance behind GetData and every forwarding method below, so all of
        /// them work on the same object.
        /// </summary>
        private Data NewData = new Data();
        /// <summary>
        /// Reused by IncItemLog on each call, which writes its result here and returns it.
        /// </summary>
        ItemsLog CompareLog = new ItemsLog();

        /// <summary>
        /// Matches UpdateProgressBar's signature so the method can hand itself to Invoke and run
        /// again on the control's thread.
        /// </summary>
        private delegate void
        ProgressBarDelegate(ProgressBar dp, object value);

        public void
        UpdateProgressBar(ProgressBar ProgressBarForChange, object value)
        {
            // Invoke blocks the calling thread until the UI thread runs this same method, where
            // InvokeRequired is false and the else branch does the update.
            if (ProgressBarForChange.InvokeRequired)
            {
                ProgressBarDelegate progressDelegate = UpdateProgressBar;
                ProgressBarForChange.Invoke(progressDelegate, new object[] { ProgressBarForChange, value });
            }
            else
            {
                // Moves the bar one step; once Value reaches Maximum, further calls leave it
                // unchanged.
                if (ProgressBarForChange.Maximum > ProgressBarForChange.Value)
                    ProgressBarForChange.Value += 1;
            }
        }

        /// <summary>
        /// Matches UpdateText's signature so the method can marshal itself onto the label's thread,
        /// like UpdateProgressBar.
        /// </summary>
        private delegate void
      TextSetDelegate(Label dp, string value,TypWindows Typ);

        public void UpdateText(Label labelChange, string value, TypWindows Typ)
        {
            if (labelChange.InvokeRequired)
            {
                TextSetDelegate textDelegate = UpdateText;
                labelChange.Invoke(textDelegate, new object[] { labelChange, value, Typ });
            }
            else
            {
                Control parent;
                int parentHalfWidth;     // ширина клиента родителя
                int itemLabelHalfWidth;  // ширина TextLabel'а
                int itemLabelLeft;

                // A bold and underlined Font is built from the current one once; later calls keep it.
                if (labelChange.Font.Style != (FontStyle.Bold | FontStyle.Underline))
                    labelChange.Font = new Font(labelChange.Font, FontStyle.Bold | FontStyle.Underline);

                // For the counted cases, value is read as a decimal integer; text that is not a
                // number makes Convert.ToInt32 throw FormatException out of this call.
                switch (Typ)
                {
                    case TypWindows.eLoadLog: labelChange.Text = "Прочитано " + value + " из 1023"; break;
                    // The ranges are tested in order and the first match sets the text and leaves
                    // the switch; a value that matches none keeps the label's previous text.
                    case TypWindows.eSetingSH:
                        {
                            if ((Convert.ToInt32(value, 10) >= 0) && (Convert.ToInt32(value, 10) < CountShDevise.GetCountSHDevice()))
                            {
                                labelChange.Text = "Чтение параметров ШС"; break;
                            }
                            if ((Convert.ToInt32(value, 10) >= 8) && (Convert.ToInt32(value, 10) < CountShDevise.GetCountSHDevice()+5))
                            {
                                labelChange.Text = "Чтение параметров разделов"; break;
                            }
                            if ((Convert.ToInt32(value, 10) >= 13) && (Convert.ToInt32(value, 10) < CountShDevise.GetCountSHDevice() + 4))
                            {
                                labelChange.Text = "Чтение параметров Ключей"; break;
                            }
                            if ((Convert.ToInt32(value, 10) >= 17) && (Convert.ToInt32(value, 10) < CountShDevise.GetCountSHDevice() + 2))
                            {
                                labelChange.Text = "Чтение параметров реле"; break;
                            }
                            break;
                            }
                    // Only step values above 19 change the text; lower ones keep whatever the
                    // label showed before.
                    case TypWindows.eLoadKeyTm: { if (Convert.ToInt32(value, 10) > 19) { labelChange.Text = "Чтение ключей ТМ"; } break; }
                    // Steps 0 to 7, 8 to 76 and 77 upward each get their own text; a negative
                    // value matches none and changes nothing.
                    case TypWindows.eLoadTel:
                        {
                            if ((Convert.ToInt32(value, 10) >= 0) && (Convert.ToInt32(value, 10) < 8))
                            {
                                labelChange.Text = "Чтение признаков для телефонов"; break;
                            }
                            if ((Convert.ToInt32(value, 10) >= 8) && (Convert.ToInt32(value, 10) < 77))
                            {
                                labelChange.Text = "Чтение таблиц состояний"; break;
                            }
                            if (Convert.ToInt32(value, 10) >= 77)
                            {
                                labelChange.Text = "Настройки прочитаны"; break;
                            }
                            break;
                        }

                    // Only steps 0 to 7 and 77 upward change the text; steps 8 to 76 and negative
                    // values keep the previous text.
                    case TypWindows.eSaveConfigSms:
                        {
                            if ((Convert.ToInt32(value, 10) >= 0) && (Convert.ToInt32(value, 10) < 8))
                            {
                                labelChange.Text = "Сохранение настроек"; break;
                            }
                            if (Convert.ToInt32(value, 10) >= 77)
                            {
                                labelChange.Text = "Настройки сохранены"; break;
                            }
                            break;
                        }
                    case TypWindows.eSaveEnd: labelChange.Text = "Настройки сохранены"; break;
                    case TypWindows.eLoadEnd: labelChange.Text = "Чтение конфигурации закончено"; break;
                    case TypWindows.eDefaultSetingSms: { labelChange.Text = "Сброс настроек на заводские"; break; }
                    case TypWindows.eDefaultReset: { labelChange.Text = "Настройки cброшены на заводские"; break; }
                    case TypWindows.eDefaultSetingDevice: { labelChange.Text = "Сброс настроек на заводские"; break; }
                }
                // Re-centres the label in its parent after the text changes, using integer halves.
                // For example, a parent 400 wide and a label 150 wide give Left = 200 − 75 = 125.
                // With no parent the position is left as it is.
                parent = labelChange.Parent;
                if (parent != null)
                {
                    parentHalfWidth = parent.Width / 2;
                    itemLabelHalfWidth = labelChange.Width / 2;
                    itemLabelLeft = parentHalfWidth - itemLabelHalfWidth;
                    labelChange.Left = itemLabelLeft;
                }
            }
        }

        /// <summary>
        /// The CRC of the received frame is checked against the frame's last byte; only on a match
        /// does Data.DATA parse the frame and fill pas and CodeDevise through ref, and the method
        /// returns true. On a mismatch nothing is parsed and it returns false.
        /// </summary>
        public bool GetData(byte[] byArray, Form1 form, ref Passport pas, ref CodeStateDevise CodeDevise)
        {
            crc.CRC_16(0, byArray, 0);
            // The whole CRC result is compared with that one byte, so the frame is accepted only
            // when the result equals the byte's value, 0 to 255.
            if ((crc.CRC_16(0, byArray, 0) == byArray[(byArray.Length - 1)]))
            {
                NewData.DATA(byArray, form,ref pas, ref CodeDevise);
                return true;
            }
            return false;
        }

        public long GetCrc(byte[] byArray)
        {
            return crc.CRC_16(0, byArray, 0);
        }

        /// <summary>
        /// Fills a reply frame in place: header, sender and receiver addresses go in bytes 0 to 2,
        /// byte 3 keeps what the caller put there, and bytes 4 and 5 are cleared before the
        /// checksum is computed.
        /// </summary>
        public void CrcOk(ref byte[] byArray)
        {
            byArray[0] = (byte)STRUCTCADR.HEADER;
            byArray[1] = (byte)STRUCTCADR.FROM_ADDR;
            byArray[2] = (byte)STRUCTCADR.TO_ADDR;
            byArray[4] = 0x00;
            byArray[5] = 0x00;
            // The cast keeps only the low 8 bits of the CRC; for example, 0x01A7 is stored as
            // 0xA7.
            byArray[5] = ((byte)crc.CRC_16(0, byArray, 0));

        }

        /// <summary>
        /// Same layout as CrcOk, but with the SMS receiver address in byte 1 and the sender address
        /// in byte 2.
        /// </summary>
        public void CrcSMSOk(ref byte[] byArray)
        {
            byArray[0] = (byte)STRUCTCADR.HEADER;
            byArray[1] = (byte)STRUCTCADR.TO_ADDRSMS;
            byArray[2] = (byte)STRUCTCADR.FROM_ADDR;
            byArray[4] = 0x00;
            byArray[5] = 0x00;
            byArray[5] = ((byte)crc.CRC_16(0, byArray, 0));

        }

        /// <summary>
        /// Splits the byte into three groups (top bits, 2 middle bits, 4 low bits), increments only
        /// the low group and joins the groups again. For example, 0xAF is "10101111": high "10",
        /// middle "10", low "1111". The low group 15 becomes 16 and wraps to "0000", so the result
        /// is "10100000" = 160.
        /// </summary>
        public long IncCounter(byte number)
        {
            String strLow = null;
            String strHigh = null;
            String strMiddle = null;
            String strResult = null;
            String strBits = Convert.ToString(number, 2);
            try
            {
                // Up to 4 bits: everything is the low group. For example, 5 is "101", which
                // becomes 6, and the result is "0" + "00" + "0110" = 6.
                if (strBits.Length < 5)
                {
                    for (int i = 0; i < strBits.Length; i++)
                    {
                        if (i < 4) strLow += strBits[i].ToString();
                        else
                            if (i < 6) strMiddle += "0";
                        else
                            strHigh += "0";
                    }
                }
                else
                    if (strBits.Length < 7)
                {
                    // Five or six bits: the last 4 go to the low group, the rest to the middle.
                    for (int i = 0; i < strBits.Length; i++)
                    {
                        if (i < strBits.Length - 4) strMiddle += strBits[i].ToString();
                        else
                            if (i < 6) strLow += strBits[i].ToString();
                        else
                            strHigh += "0";
                    }
                }
                else
                        if (strBits.Length < 9)
                {
                    // Seven or eight bits: the last 4 go to the low group, the 2 before them to the
                    // middle group, and the rest to the high group. A byte never has more than 8
                    // bits, so no other length occurs.
                    for (int i = 0; i < strBits.Length; i++)
                    {
                        // For a 7-bit value the high group has one bit. For example, 0x5F is
                        // "1011111": high "1", middle "01", low "1111", and the result is
                        // "1010000" = 80.
                        if (i < strBits.Length - 6) strHigh += strBits[i].ToString();
                        else
                            if (i < strBits.Length - 4) strMiddle += strBits[i].ToString();
                        else
                            strLow += strBits[i].ToString();
                    }
                }
                // Groups that were never filled are still null; Convert.ToInt32 turns a null
                // string into 0, so a short value gets zero middle and high groups.
                Int32 nLow = Convert.ToInt32(strLow, 2);
                nLow++;
                Int32 nMiddle = Convert.ToInt32(strMiddle, 2);
                Int32 nHigh = Convert.ToInt32(strHigh, 2);
                strLow = Convert.ToString(nLow, 2);
                // The low group wraps within 4 bits with no carry into the middle group. For
                // example, 15 becomes 16, "10000" is trimmed to "0000", and the result is 0.
                // The low and middle groups keep their widths when joined again.
                if (strLow.Length > 4) strLow = strLow.Remove(0, 1);
                strLow = strLow.PadLeft(4, '0');
                strMiddle = Convert.ToString(nMiddle, 2).PadLeft(2, '0');
                strHigh = Convert.ToString(nHigh, 2);
                strResult = strHigh + strMiddle + strLow;
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // If an exception is caught, strResult stays null and the method returns 0.
            return Convert.ToInt32(strResult, 2);
        }

        /// <summary>
        /// Does not increment anything: it splits number into its low 8 bits and the bits above
        /// them. For example, 300 is "100101100", giving high 1 and low 44 (256 + 44). Any value of
        /// 8 bits or fewer returns low = number and high = 0 at once.
        /// </summary>
        public ItemsLog IncItemLog(int number)
        {
            String strLow = null;
            String strHigh = null;
            String strBits = Convert.ToString(number, 2);
            try
            {
                if (strBits.Length > 8)
                {
                    for (int i = 0; i < strBits.Length; i++)
                    {
                        if (i < (strBits.Length - 8)) strHigh += strBits[i].ToString();
                        else
                            strLow += strBits[i].ToString();
                    }
                }
                else
                {
                    CompareLog.low = number;
                    CompareLog.higt = 0;
                    return CompareLog;
                }
                Int32 nLow = Convert.ToInt32(strLow, 2);
                Int32 nHigh = Convert.ToInt32(strHigh, 2);

                CompareLog.higt = nHigh;
                CompareLog.low = nLow;
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return CompareLog;
        }


        /// <summary>
        /// This method and those below it up to ClearFindKeyTm, except KeyToInt, pass their
        /// arguments to NewData unchanged and return what Data returns.
        /// </summary>
        public void DefaultDevice(Form1 form)
        {
            NewData.DefaultDevice(form);
        }

        public void Sort(DataGridView Grid)
        {
            NewData.Sort(Grid);
        }

        public void GetTime(StatusStrip DataForChange, byte[] byArray)
        {
            NewData.GetTime(DataForChange, byArray);
        }

        public void SetDateTime( ref byte[] byArray)
        {
            NewData.SetDateTime(ref byArray);
        }


        public string GetTypeSH(int index)
        {
            return NewData.GetTypeSH(index);
        }

        public void SetTypeSH(int index, string str)
        {
            NewData.SetTypeSH(index,str);
        }
        public int NameShToInt(string name)
        {
            return NewData.NameShToInt(name);
        }
        public int NameKeyToInt(string name)
        {
            return NewData.NameKeyToInt(name);
        }

        public int NameRelayToInt(string name, string name1)
        {
            return NewData.NameRelayToInt(name, name1);
        }

        public int NameBeepToInt(string name)
        {
            return NewData.NameBeepToInt(name);
        }

        public string Description(int nIndex)
        {
            return NewData.Description(nIndex);
        }

        public string DEfaultKey(int nIndex)
        {
            return NewData.DEfaultKey(nIndex);
        }

        public string NameLogicRelay(int nIndex)
        {
            return NewData.NameLogicRelay(nIndex);
        }

        public string NameReley(int nIndex)
        {
            return NewData.NameReley(nIndex);
        }

        public int GetCountNameReley()
        {
            return NewData.GetCountNameReley();
        }
        public string GetKeyTM(int i,int j)
        {
            return NewData.GetKeyTM(i,j);
        }

        public bool FindKeyTM(string str, int sNumberImemTM, int sNumberSh)
        {
           return NewData.FindKeyTM(str, sNumberImemTM, sNumberSh);
        }

        public void SetKeyTM(int i, int j, string str)
        {
            NewData.SetKeyTM(i, j, str);
        }


        /// <summary>
        /// Reads six two-character hex pairs, each followed by one separator character, into
        /// byArray[0] to byArray[5]. For example, "0a:1b:2c:3d:4e:5f" gives 0x0A, 0x1B, 0x2C, 0x3D,
        /// 0x4E, 0x5F. Bytes before a rejected pair are already written when false is returned.
        /// </summary>
        public bool KeyToInt(string strKey, ref byte[] byArray)
        {
            string strPair = null;
            try
            {
                // Upper-casing first lets lower-case a to f pass the check against 70, which is
                // 'F'.
                strKey = strKey.ToUpper();
               
                for (int j = 0; j < 6; j++)
                {
                    strPair = strKey.Substring(0, 2);
                    // A pair with a space in it marks an unfilled key, and the method returns
                    // false.
                    if (strPair.Contains(" ")) { return false; }
                    // Rejects any character above 'F', such as 'G' or 'Z'. Other non-hex
                    // characters below 'F' get through this check and make int.Parse throw, which
                    // the catch turns into false after logging and showing the error.
                    if ((Convert.ToChar(strPair[0]) > 70) || (Convert.ToChar(strPair[1]) > 70)) { return false; }
                    // Drops the pair together with its separator, 3 characters in all. The last
                    // pair has nothing after it, so the text is then empty; a text shorter than
                    // six pairs runs out, and the next Substring throws.
                    if (strKey.Length > 2)
                        strKey = strKey.Remove(0, 3);
                    else
                        strKey = "";
                    Int32 value = int.Parse(strPair, System.Globalization.NumberStyles.HexNumber);
                    if (value > 255) {return false;}
                    byArray[j] = (byte)value;
                }
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public string GetNameMessage(int index)
        {
            return NewData.GetNameMessage(index);
        }

        public int GetCountNameMessage()
        {
            return NewData.GetCountNameMessage();
        }

        public int GetInfoTypeDevise()
        {
            return NewData.GetInfoTypeDevise();

        }

        public void ClearFindKeyTm()
        {
            NewData.ClearFindKeyTm();
        }

    }

    /// <summary>
    /// Номер версии программы
    /// </summary>
    struct CVersionFileDaldara
    {
        /// <summary>
        /// The four parts of the program's version, filled by GetVersionProgram.
        /// </summary>
        string MainNumberVersionProgram;
        string MoreNumberVersionProgram;
        string NumberBuidProgram;
        string EditionProgram;
        /// <summary>
        /// The four parts of the loaded file's version, filled by GetVersion.
        /// </summary>
        string MainNumberVersion;
        string MoreNumberVersion;
        string NumberBuid;
        string Edition;

        public CVersionFileDaldara (string strVersion)
        {
            // A struct constructor must assign every field before it can call an instance method
            // such as GetVersion, so all fields are set to null first.
            MainNumberVersionProgram = null;
            MoreNumberVersionProgram = null;
            NumberBuidProgram = null;
            EditionProgram = null;
            MainNumberVersion = null;
            MoreNumberVersion = null;
            NumberBuid = null;
            Edition = null;

            // A false result resets all fields to null. For an empty string this replaces the "0"
            // values that GetVersion wrote, and the integer getters then give 0 because
            // Convert.ToInt32 turns null into 0.
            if (GetVersion(strVersion) == false)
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
        /// <summary>
        /// анализ строки с версией программы
        /// </summary>
        public bool GetVersion(string strVersion)
        {
            // Stays false for a null or empty string and for any empty part, so true means all
            // four parts were found and are non-empty.
            bool ReterunValue = false;

            if (string.IsNullOrEmpty(strVersion))
            {
                MainNumberVersion = "0"; 
                MoreNumberVersion = "0";
                NumberBuid = "0";
                Edition = "0";
            }
            else
            {
                MainNumberVersion = strVersion.Substring(0, (strVersion.IndexOf(".")));
                if (string.IsNullOrEmpty(MainNumberVersion) == false)
                {
                    strVersion = strVersion.Remove(0, strVersion.IndexOf(".") + 1);
                    MoreNumberVersion = strVersion.Substring(0, (strVersion.IndexOf(".")));
                    if (string.IsNullOrEmpty(MoreNumberVersion) == false)
                    {
                        strVersion = strVersion.Remove(0, strVersion.IndexOf(".") + 1);
                        NumberBuid = strVersion.Substring(0, (strVersion.IndexOf(".")));
                        if (string.IsNullOrEmpty(NumberBuid) == false)
                        {
                            strVersion = strVersion.Remove(0, strVersion.IndexOf(".") + 1);
                            // Edition takes the whole remainder, so any further dots stay in it;
                            // "1.2.3.4.5" gives "4.5", and GetEdition then throws FormatException.
                            Edition = strVersion.Substring(0, (strVersion.Length));
                            if (string.IsNullOrEmpty(Edition) == false)
                                ReterunValue = true;
                        }
                    }
                }
            }
            return (ReterunValue);
        }

        /// <summary>
        /// анализ строки с версией программы
        /// </summary>
        public void GetVersionProgram(string strVersion)
        {
            // Parses the same way as GetVersion but without empty-part checks or a return value. A
            // null string throws NullReferenceException, and a string with fewer than three dots
            // throws ArgumentOutOfRangeException.
            MainNumberVersionProgram = strVersion.Substring(0, (strVersion.IndexOf(".")));
            strVersion = strVersion.Remove(0, strVersion.IndexOf(".") + 1);
            MoreNumberVersionProgram = strVersion.Substring(0, (strVersion.IndexOf(".")));
            strVersion = strVersion.Remove(0, strVersion.IndexOf(".") + 1);
            NumberBuidProgram = strVersion.Substring(0, (strVersion.IndexOf(".")));
            strVersion = strVersion.Remove(0, strVersion.IndexOf(".") + 1);
            EditionProgram = strVersion.Substring(0, (strVersion.Length));
        }
        /// <summary>
        /// конвертация основного номера версии прошивки
        /// </summary>
        public int GetNumberBuidProgram()
        {
            // Gives 0 while the field is still null, and throws FormatException for text that is
            // not a decimal number; the other three getters follow the same rule.
            return (Convert.ToInt32(NumberBuidProgram, 10));
        }
        /// <summary>
        /// конвертация дополнителього номера версии прошивки
        /// </summary>
        public int GetEditionProgram()
        {
            return (Convert.ToInt32(EditionProgram, 10));
        }
        /// <summary>
        /// конвертация основного номера версии загруженого файла
        /// </summary>
        public int GetNumberBuid()
        {
            return (Convert.ToInt32(NumberBuid, 10));
        }
        /// <summary>
        /// конвертация дополнительного номера версии загруженого файла
        /// </summary>
        public int GetEdition()
        {
            return (Convert.ToInt32(Edition, 10));
        }
    }
}
