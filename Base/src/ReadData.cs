using System;
using Программатор_DALDARA;
using System.Windows.Forms;
using System.Globalization;

namespace Base
{
    public class ReadData
    {
        private CRC crc = new CRC();
        private Data NewData = new Data();

        private ItemsLog CompareLog = new ItemsLog();

        private delegate void ProgressBarDelegate(ProgressBar dp, object value);
        private delegate void ToolStripBarDelegate(Form df, ToolStripProgressBar dp);
        public void UpdateStripProgressBar(Form FormChange, ToolStripProgressBar ProgressBarForChange)
        {
            if (FormChange.InvokeRequired)
            {
                ToolStripBarDelegate MyDelegate = new ToolStripBarDelegate(UpdateStripProgressBar);
                FormChange.Invoke(MyDelegate, new object[] { FormChange, ProgressBarForChange });
            }
            else
            {
                // The progress bar stops at Maximum, so extra calls do not throw on Value
                // overflowing.
                if (ProgressBarForChange.Maximum > ProgressBarForChange.Value)
                {
                    ProgressBarForChange.Value += 1;
                }
            }
        }
        public void UpdateProgressBar(ProgressBar ProgressBarForChange, object value)
        {
            if (ProgressBarForChange.InvokeRequired)
            {
                ProgressBarDelegate MyDelegate = new ProgressBarDelegate(UpdateProgressBar);
                ProgressBarForChange.Invoke(MyDelegate, new object[] { ProgressBarForChange, value });
            }
            else
            {
                if (ProgressBarForChange.Maximum > ProgressBarForChange.Value)
                {
                    ProgressBarForChange.Value += 1;
                }

            }
        }
        //////   Get  //////
        public bool GetData(byte[] byArray)
        {
            Int64 CrcDevice;
            // проверка контрольной суммы
            // входящие данные < Data >
            CrcDevice = crc.CRC_16(0, byArray, 0); // без последнего успешно определяем контрольную сумму

            // The data is processed only when the final byte equals the computed checksum.
            // Otherwise the caller gets false and nothing is parsed.
            if ((Int64)byArray[byArray.Length - 1] == CrcDevice)//если контрольная сумма совпала обрабатываем данные
            {
                NewData.DATA(byArray);//формирование информации для вычленения
                return true;
            }

            return false;
        }
        public Int64 GetCrc(byte[] byArray)
        {
            // проверка контрольной суммы
            // входящие данные < Data >
            return crc.CRC_16(0, byArray, 0); // без последнего успешно определяем контрольную сумму
        }

        //////   Crc   //////
        
        //////// Собрать Crc
        public void CrcOk(ref byte[] byArray)
        {
            byArray[0] = (byte)STRUCTCADR.HEADER; // Стартовый байт
            byArray[1] = (byte)STRUCTCADR.FROM_ADDR; // от клиента на сервер 
            byArray[2] = (byte)STRUCTCADR.TO_ADDR; // код вопроса
            byArray[4] = 0x00; // данных нет
            byArray[5] = 0x00; // пустота вместо данных
            Int64 CrcDevice = crc.CRC_16(0, byArray, 0);//контрольная сумма
            byArray[5] = (byte)CrcDevice; ;//свернули контрольную сумму во 5 байт
        }
        public void CrcSMSOk(ref byte[] byArray)
        {
            byArray[0] = (byte)STRUCTCADR.HEADER; // Стартовый байт
            byArray[1] = (byte)STRUCTCADR.TO_ADDRSMS; // от клиента на сервер 
            byArray[2] = (byte)STRUCTCADR.FROM_ADDR; // код вопроса
            byArray[4] = 0x00; // данных нет
            byArray[5] = 0x00; // пустота вместо данных
            Int64 CrcDevice = crc.CRC_16(0, byArray, 0);//контрольная сумма
            byArray[5] = (byte)CrcDevice; ;//свернули контрольную сумму во 5 байт
        }
        public void CrcUpdateOk(ref byte[] byArray, ref byte byAddressDevice)
        {
            byArray[0] = (byte)STRUCTCADR.HEADER; // Стартовый байт
            byArray[1] =  byAddressDevice; // от клиента на сервер 
            byArray[2] = (byte)STRUCTCADR.TO_ADDR; // код вопроса
            byArray[4] = 0x00; // данных нет
            byArray[5] = 0x00; // пустота вместо данных
            Int64 CrcDevice = crc.CRC_16(0, byArray, 0);//контрольная сумма
            byArray[5] = (byte)CrcDevice; ;//свернули контрольную сумму во 5 байт
        }
        // если на последнем номере устройств нет, то обнуляем счетчик и 
        // ждем подключения устройства, затем продолжаем поиск, 
        // если устройство найдено то обнуляем счетчик
        private int nNumberDevice = 253;
        /// <summary>
        /// Polls one address per call: first 253, then 50 + n for n = 1 to 32, that is 51 to 82.
        /// After address 82 it returns false and restarts from 50, and 253 comes back only after
        /// ResetIndexDevice.
        /// </summary>
        public bool CrcFindDeviceMaster(ref byte[] byArray, ref byte byAddressDevice) 
        {
            byArray[0] = (byte)STRUCTCADR.HEADER; // Стартовый байт
            // The address is returned through byAddressDevice, so the caller can match the reply
            // to the address it polled.
            byArray[1] = byAddressDevice = nNumberDevice == 253 ? (byte)253 : (byte)(50 + nNumberDevice); // от клиента на сервер 
            byArray[2] = (byte)STRUCTCADR.FROM_ADDR; // код вопроса
            byArray[4] = 0x00; // данных нет
            byArray[5] = 0x00; // пустота вместо данных
            Int64 CrcDevice = crc.CRC_16(0, byArray, 0);//контрольная сумма
            byArray[5] = (byte)CrcDevice; ;//свернули контрольную сумму во 5 байт
            nNumberDevice++;
            // Wraps 253 to 0. The next call then sends 50, and the counter moves on to 1.
            if (nNumberDevice > 253)
            {
                nNumberDevice = 0;
            }

            if (nNumberDevice > 32)
            {
                nNumberDevice = 0;
                return false;
            }
            return true;
        }
        public bool RebootDevice(ref byte[] byArray, ref byte byAddressDevice) 
        {
            byArray[0] = (byte)STRUCTCADR.HEADER; // Стартовый байт
            byArray[1] = byAddressDevice; // от клиента на сервер 
            byArray[2] = (byte)STRUCTCADR.FROM_ADDR; // код вопроса
            byArray[4] = 0x00; // данных нет
            byArray[5] = 0x00; // пустота вместо данных
            Int64 CrcDevice = crc.CRC_16(0, byArray, 0);//контрольная сумма
            byArray[5] = (byte)CrcDevice; ;//свернули контрольную сумму во 5 байт
            return true;
        }

        //**************************************************
        // Добавить операцию к счетчику текущей операции
        

        public Int64 IncCounter(byte number) // Увеличить счетчик операций (последовательно)
        {
            String strLow = null;
            String strMiddle = null;
            String strHigh = null;
            String strConvert = null;
            String strBin = Convert.ToString(number, 2);

            try
            {
                if (strBin.Length < 5)
                {
                    for (int i = 0; i < strBin.Length; i++)
                    {
                        if (i < 4)
                        {
                            strLow += strBin[i].ToString();
                        }
                        else if (i < 6)
                        {
                            strMiddle += "0";
                        }
                        else
                        {
                            strHigh += "0";
                        }
                    }
                }
                else if (strBin.Length < 7)
                {
                    // The last 4 bits are the low group, the ones before them the middle group.
                    for (int i = 0; i < strBin.Length; i++)
                    {
                        if (i < strBin.Length - 4)
                        {
                            strMiddle += strBin[i].ToString();
                        }
                        else if (i < 6)
                        {
                            strLow += strBin[i].ToString();
                        }
                        else
                        {
                            strHigh += "0";
                        }
                    }

                }
                else if (strBin.Length < 9)
                {
                    // Counted from the end: 4 low bits, 2 middle bits, and the rest.
                    for (int i = 0; i < strBin.Length; i++)
                    {
                        if (i < strBin.Length - 6)
                        {
                            strHigh += strBin[i].ToString();
                        }
                        else if (i < strBin.Length - 4)
                        {
                            strMiddle += strBin[i].ToString();
                        }
                        else 
                        {
                            strLow += strBin[i].ToString();
                        }
                    }
                }

                int nLow = Convert.ToInt32(strLow, 2);

                nLow++;
                int nMiddle = Convert.ToInt32(strMiddle, 2);
                int nHigh = Convert.ToInt32(strHigh, 2);

                strLow = Convert.ToString(nLow, 2);
                // Drops the carry out of bit 3, so 15 + 1 becomes 0 and the upper bits are
                // unchanged.
                if (strLow.Length > 4)
                {
                    strLow = strLow.Remove(0, 1);
                }
                // The low and middle groups keep their widths when joined again.
                strLow = strLow.PadLeft(4, '0');
                strMiddle = Convert.ToString(nMiddle, 2).PadLeft(2, '0');
                strHigh = Convert.ToString(nHigh, 2);

                strConvert = strHigh + strMiddle + strLow;
            }

            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return Convert.ToInt32(strConvert, 2);
        }
        //**************************************************
        //**************************************************
        // Добавить операцию к счетчику текущей операции
        public ItemsLog IncItemLog(int number) // Увеличить счетчик операций (последовательно)
        {
            String ToStringlow = null;
            String ToStringhigt = null;

            String strBin = Convert.ToString(number, 2);

            try
            {
                if (strBin.Length > 8)
                {
                    for (int i = 0; i < strBin.Length; i++)
                    {
                        if (i < (strBin.Length - 8))
                        {
                            ToStringhigt += strBin[i].ToString();
                        }
                        else
                        {
                            ToStringlow += strBin[i].ToString();
                        }
                    }
                }
                else
                {
                    // CompareLog is one shared instance, so every caller gets back the same
                    // object, and the next call overwrites it.
                    CompareLog.low = number;
                    CompareLog.higt = 0;
                    return CompareLog;
                }
                int low = Convert.ToInt32(ToStringlow, 2);
                int higt = Convert.ToInt32(ToStringhigt, 2);

                CompareLog.higt = higt;
                CompareLog.low = low;
            }

            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return CompareLog;
        }
        //**************************************************
        //**************************************************
        // Описание Сброса
        

        public void ResetIndexDevice()
        {
            nNumberDevice = 253;
        }

        /// <summary>
        /// Byte 4 = 1 marks one data byte, and byte 5 is the command. 0x9F is the info request that
        /// Data.DATA parses. An operation type not listed here leaves bytes 2 and 5 as they were.
        /// </summary>
        public void SetDefaultReset(ref byte[] DefaultConfig, TypeOperationGMUpdate GMUpdate)
        {
            try
            {
                DefaultConfig[0] = (byte)STRUCTCADR.HEADER;
                DefaultConfig[4] = 0x01;
                if (GMUpdate == TypeOperationGMUpdate.eResetDeviceAndNotReinitSoft)
                {
                    DefaultConfig[2] = (byte)STRUCTCADR.FROM_ADDR;
                    DefaultConfig[5] = (byte)MSG.MSG_INFO_GET;
                }
                else if (GMUpdate == TypeOperationGMUpdate.eClearCrc)
                {
                    DefaultConfig[2] = (byte)STRUCTCADR.FROM_ADDR;
                    DefaultConfig[5] = 0xFA;
                }
                else if (GMUpdate == TypeOperationGMUpdate.eResetDevice)
                {
                    DefaultConfig[2] = (byte)STRUCTCADR.FROM_ADDR;
                    DefaultConfig[5] = (byte)MSG.MSG_RESET;
                }
                DefaultConfig[6] = 0x00;
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString());
            }
        }
        //**************************************************
        // Key => INT
        public Boolean KeyToInt(String str, ref byte[] byArray)
        {
            String strPair = null;
            try
            {
                str = str.ToUpper();
                for (int i = 0; i < 6; i++)
                {
                    strPair = str.Substring(0, 2);
                    // A pair with a space in it is not filled.
                    if (strPair.Contains(" "))
                    {
                        return false;
                    }
                    if (Convert.ToChar(strPair[0]) > 'F' || Convert.ToChar(strPair[1]) > 'F')
                    {
                        return false;
                    }
                    if (str.Length > 2)
                    {
                        // Skips the pair and its separator. The last pair has no separator, so
                        // the text is then empty; a text shorter than six pairs runs out, and the
                        // next Substring throws.
                        str = str.Remove(0, 3);
                    }
                    else
                    {
                        str = "";
                    }
                    int nValue = Int32.Parse(strPair, NumberStyles.HexNumber);

                    if (nValue > 255)
                    {
                        return false;
                    }
                    byArray[i] = (byte)nValue; 
                }
            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Parse errors are logged and shown, and the method returns false. Bytes filled
                // before the error keep their new values.
                return false;
            }
            return true; 
        }
        // Hex => byByte
        public Boolean HexToInt(String str, ref byte[] byArray)
        {
            String strPair = null;
            try
            {
                str = str.ToUpper();
                for (int i = 0; i < byArray.Length; i++)
                {
                    strPair = str.Substring(0, 2);
                    if (strPair == "  ")
                    {
                        return false;
                    }

                    if (Convert.ToChar(strPair[0]) > 'F' || Convert.ToChar(strPair[1]) > 'F')
                    {
                        return false;
                    }
                    if (str.Length >= 2)
                    {
                        str = str.Remove(0, 2);
                    }
                    int nValue = Int32.Parse(strPair, NumberStyles.HexNumber);
                    if (nValue > 255)
                    {
                        return false;
                    }
                    byArray[i] = (byte)nValue;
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
    }
}
