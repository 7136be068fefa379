/*
 * Checks, fact by fact, what the Base and BaseWinForm calls return or change: ReadData's frame
 * checks and frame builders, its counters, log addresses and hex parsing, the version and INI
 * readers, the port list, and the Interface calls that change controls from another thread.
 * Several facts change static state the program shares (State flags, InfoAboutDevice,
 * CSettingProgramm). They save it first and put it back in finally, so a failing assert does not
 * hand changed values to later facts. Calls that touch controls go through FromWorker, which runs
 * them on a new thread while the test thread waits in Ui.WaitFor, then rethrows on the test thread
 * whatever the worker threw.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Base;
using BaseWinForm;
using Программатор_DALDARA;
using Xunit;
// These names exist in the program too; the library's are meant here.
using ReadData = Base.ReadData;
using StatusDialog = Base.StatusDialog;
using TypWindows = Base.TypWindows;
using TypeActionForControl = Base.TypeActionForControl;
using Setting = Base.CSettingProgramm;

namespace DALDARA.Tests
{
    /// <summary>
    /// The libraries Base and BaseWinForm: what each call does, through their own code, then the
    /// rules those calls rest on.
    /// </summary>
    public class BaseTests
    {
        /// <summary>
        /// Runs the calls on a worker thread while this (the forms') thread pumps messages, as the
        /// libraries' callers do.
        /// </summary>
        private static void FromWorker(Action calls)
        {
            // Set by the worker and read only after Ui.WaitFor has seen the thread end. This way
            // an assert that fails inside calls reaches xUnit from the test thread; an exception
            // left unhandled on the worker would end the whole process instead.
            Exception error = null;
            Thread worker = new Thread(() =>
            {
                try
                {
                    calls();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            worker.Start();
            // A false result from Ui.WaitFor fails the fact here, before error is looked at.
            Assert.True(Ui.WaitFor(() => !worker.IsAlive));
            if (error != null)
                throw error;
        }

        /// <summary>
        /// Rebuilds the type byte in the layout the info reply uses, with the flag in bit 7 and the
        /// type below it, before the saved info is stored back. For example, type 7 with flag 1
        /// gives 7 | 1 &lt;&lt; 7 = 0x87, the byte that InfoReplySplitsTypeByteAndNamesDevice sees
        /// split into 7 and 1.
        /// </summary>
        private static void RestoreInfo(InfoDevice info, int nTypeHex)
        {
            info.nTypyDevice |= nTypeHex << 7;
            InfoAboutDevice.SetInfoDevice(info);
        }

        /// <summary>
        /// GetData returns false for a frame whose last byte does not match and leaves every flag
        /// as it was. For a good frame, what it changes depends on the code and on the State flags
        /// set beforehand.
        /// </summary>
        [Fact]
        public void GetDataAcceptsOnlyFramesWithTheirChecksum()
        {
            ReadData data = new ReadData();
            // The checksum is CRC-8/MAXIM (Dallas 1-Wire) over every byte but the last; its check
            // value for "123456789" is A1.
            Assert.Equal(0xA1, data.GetCrc(Encoding.ASCII.GetBytes("123456789?")));

            // The info record, its type flag and the four State values are saved because GetData
            // writes them; the finally block puts each one back for the facts that run later.
            InfoDevice info = InfoAboutDevice.GetAllInfoAboutDevice();
            int nTypeHex = InfoAboutDevice.GetTypeHex();
            bool bGet = State.bGetInfoSystem, bUpdate = State.bUpdateInfoOnForm, bAes = State.bAesSet, bAesLoad = State.bAesSetLoad;
            int nIndex = State.nIndexData;
            try
            {
                State.bGetInfoSystem = true;
                State.bUpdateInfoOnForm = false;
                // An info reply (0x9F) reporting 24 loops. Byte 7 is that loop count, so setting
                // it to 12 in the copy without recomputing the checksum makes a frame GetData
                // refuses.
                byte[] frame = Frames.Make(0x9F, 0x06, 24, 7, 2, 1, 1);
                byte[] broken = (byte[])frame.Clone();
                broken[7] = 12;
                Assert.False(data.GetData(broken));
                Assert.True(State.bGetInfoSystem);
                Assert.False(State.bUpdateInfoOnForm);

                // A requested info reply asks the form to refresh; one not requested is stored only.
                Assert.True(data.GetData(frame));
                // Taking the requested reply clears bGetInfoSystem, sets bUpdateInfoOnForm and
                // stores the count 24.
                Assert.False(State.bGetInfoSystem);
                Assert.True(State.bUpdateInfoOnForm);
                Assert.Equal(24, InfoAboutDevice.GetAllInfoAboutDevice().nCounterSh);
                State.bUpdateInfoOnForm = false;
                // bGetInfoSystem was cleared by the reply above, so this reply counts as
                // unrequested: the count 12 is stored but bUpdateInfoOnForm stays false.
                Assert.True(data.GetData(Frames.Make(0x9F, 0x06, 12, 7, 2, 1, 1)));
                Assert.False(State.bUpdateInfoOnForm);
                Assert.Equal(12, InfoAboutDevice.GetAllInfoAboutDevice().nCounterSh);

                // A frame without data (byte 4 = 0) is accepted and nothing is parsed.
                byte[] empty = Frames.Make(0x9F, 0x06, 30, 7, 2, 1, 1);
                // Only byte 4 changes; the data stays in place. The checksum is recomputed over
                // the changed bytes, so GetData accepts the frame, yet the count 30 in its data is
                // not read and nCounterSh stays 12.
                empty[4] = 0;
                empty[empty.Length - 1] = (byte)data.GetCrc(empty);
                Assert.True(data.GetData(empty));
                Assert.Equal(12, InfoAboutDevice.GetAllInfoAboutDevice().nCounterSh);

                // 0x82 moves the AES step on only while a load waits for it.
                State.bAesSetLoad = false;
                State.bAesSet = false;
                // nIndexData starts at 4 so that a step shows as 5. With bAesSetLoad false, the
                // 0x82 frame is still accepted but changes neither value.
                State.nIndexData = 4;
                Assert.True(data.GetData(Frames.Make(0x82, 0)));
                Assert.Equal(4, State.nIndexData);
                Assert.False(State.bAesSet);
                // With a load waiting, the same frame moves nIndexData from 4 to 5 and sets
                // bAesSet.
                State.bAesSetLoad = true;
                Assert.True(data.GetData(Frames.Make(0x82, 0)));
                Assert.Equal(5, State.nIndexData);
                Assert.True(State.bAesSet);
            }
            finally
            {
                // Restored in finally so that a failed assert above does not leave later facts
                // with changed flags or device info.
                State.bGetInfoSystem = bGet;
                State.bUpdateInfoOnForm = bUpdate;
                State.bAesSet = bAes;
                State.bAesSetLoad = bAesLoad;
                State.nIndexData = nIndex;
                RestoreInfo(info, nTypeHex);
            }
        }

        /// <summary>
        /// The type byte is split: bit 7 is read back by GetTypeHex and the rest by GetTypeDevice,
        /// whose value indexes DescriptionTypDevice.Name.
        /// </summary>
        [Fact]
        public void InfoReplySplitsTypeByteAndNamesDevice()
        {
            ReadData data = new ReadData();
            string[] names = new DescriptionTypDevice().Name;
            InfoDevice info = InfoAboutDevice.GetAllInfoAboutDevice();
            int nTypeHex = InfoAboutDevice.GetTypeHex();
            bool bGet = State.bGetInfoSystem, bUpdate = State.bUpdateInfoOnForm;
            try
            {
                // Byte 6 type, 7 loops, 8 revision of the program, 9 program, 10 and 11 revisions.
                Assert.True(data.GetData(Frames.Make(0x9F, 0x87, 24, 7, 2, 3, 4)));
                InfoDevice device = InfoAboutDevice.GetAllInfoAboutDevice();
                Assert.Equal(7, InfoAboutDevice.GetTypeDevice());
                Assert.Equal(1, InfoAboutDevice.GetTypeHex());
                Assert.Equal("Клавиатура ПУ", names[device.nTypyDevice]);
                Assert.Equal(24, device.nCounterSh);
                Assert.Equal(7, InfoAboutDevice.GetRevisionProgrammSoft());
                Assert.Equal(2, InfoAboutDevice.GetProgrammSoft());
                Assert.Equal(3, device.nNumberRevisionDevice);
                Assert.Equal(4, device.nNumberRevisionHardware);

                // 0x0D = 13 with bit 7 clear gives type 13 and flag 0; a loop count of 0 is
                // accepted.
                Assert.True(data.GetData(Frames.Make(0x9F, 0x0D, 0, 1, 5, 1, 1)));
                Assert.Equal(13, InfoAboutDevice.GetTypeDevice());
                Assert.Equal(0, InfoAboutDevice.GetTypeHex());
                Assert.Equal("Блок GSM", names[InfoAboutDevice.GetTypeDevice()]);

                // 0x80 has bit 7 alone set, so type 0 with flag 1. A zero type is valid, and
                // names[0] is its name.
                Assert.True(data.GetData(Frames.Make(0x9F, 0x80, 0, 1, 5, 1, 1)));
                Assert.Equal(0, InfoAboutDevice.GetTypeDevice());
                Assert.Equal(1, InfoAboutDevice.GetTypeHex());
                Assert.Equal("Cистемный блок ГМ", names[0]);
            }
            finally
            {
                State.bGetInfoSystem = bGet;
                State.bUpdateInfoOnForm = bUpdate;
                RestoreInfo(info, nTypeHex);
            }
        }

        /// <summary>
        /// Each builder leaves the counter in byte 3 (5 here) and yields a frame with data count 0
        /// that GetData accepts, so byte 5 is a matching checksum. The builders differ only in the
        /// two address bytes: 00 32 for CrcOk, 33 00 for CrcSMSOk, the given address then 32 for
        /// CrcUpdateOk, and the given address then 00 for RebootDevice.
        /// </summary>
        [Fact]
        public void AcknowledgementAndRebootFramesKeepCounterAndCarryChecksum()
        {
            ReadData data = new ReadData();
            byte[] frame = new byte[6];
            frame[3] = 5;
            data.CrcOk(ref frame);
            Assert.Equal(new byte[] { 0xAA, 0x00, 0x32, 5, 0, 0xE0 }, frame);
            data.CrcSMSOk(ref frame);
            Assert.Equal(new byte[] { 0xAA, 0x33, 0x00, 5, 0, 0xB1 }, frame);
            byte byAddress = 50;
            data.CrcUpdateOk(ref frame, ref byAddress);
            Assert.Equal(new byte[] { 0xAA, 50, 0x32, 5, 0, 0xAF }, frame);
            Assert.True(data.GetData(frame));
            byAddress = 82;
            // RebootDevice also returns true, and the same array is reused, so nothing but the
            // counter survives from the frames built before.
            Assert.True(data.RebootDevice(ref frame, ref byAddress));
            Assert.Equal(new byte[] { 0xAA, 82, 0x00, 5, 0, 0xAE }, frame);
            Assert.True(data.GetData(frame));
        }

        /// <summary>
        /// CrcFindDeviceMaster sets byAddress to the next address to poll and writes the frame for
        /// it. It gives 253 first, then 50 to 82 in order, and returns false on the call that
        /// reaches 82, the last address of the round.
        /// </summary>
        [Fact]
        public void FindDeviceMasterPollsBroadcastThenFiftyToEightyTwo()
        {
            ReadData data = new ReadData();
            byte[] frame = new byte[6];
            byte byAddress = 0;
            Assert.True(data.CrcFindDeviceMaster(ref frame, ref byAddress));
            Assert.Equal(253, byAddress);
            // Each poll frame has the address in byte 1, zeros in bytes 2 to 4, and passes
            // GetData.
            for (int nExpected = 50; nExpected <= 82; nExpected++)
            {
                Assert.Equal(nExpected != 82, data.CrcFindDeviceMaster(ref frame, ref byAddress));
                Assert.Equal(nExpected, byAddress);
                Assert.Equal(new byte[] { 0xAA, (byte)nExpected, 0, 0, 0 }, new[] { frame[0], frame[1], frame[2], frame[3], frame[4] });
                Assert.True(data.GetData(frame));
            }
            // The next round starts at 50; 253 comes back only after ResetIndexDevice.
            Assert.True(data.CrcFindDeviceMaster(ref frame, ref byAddress));
            Assert.Equal(50, byAddress);
            // One more poll moves into the round, so the reset below is shown to work from the
            // middle of a round, not only after 82.
            data.CrcFindDeviceMaster(ref frame, ref byAddress);
            data.ResetIndexDevice();
            Assert.True(data.CrcFindDeviceMaster(ref frame, ref byAddress));
            Assert.Equal(253, byAddress);
        }

        /// <summary>
        /// For each of the three operations, SetDefaultReset writes 0xAA in byte 0, 0 in byte 2,
        /// data count 1 in byte 4, the operation's code in byte 5 and 0 in byte 6.
        /// </summary>
        [Fact]
        public void SetDefaultResetPutsCommandOfEachOperation()
        {
            ReadData data = new ReadData();
            byte[] codes = { 0x9F, 0xFA, 0xA0 };
            TypeOperationGMUpdate[] operations = { TypeOperationGMUpdate.eResetDeviceAndNotReinitSoft, TypeOperationGMUpdate.eClearCrc, TypeOperationGMUpdate.eResetDevice };
            for (int i = 0; i < operations.Length; i++)
            {
                // Bytes 2 and 6 start non-zero, so the expected values show that both are
                // overwritten.
                byte[] command = { 0, 50, 9, 3, 0, 0, 7, 0x55 };
                data.SetDefaultReset(ref command, operations[i]);
                // Address, counter and the checksum byte are the caller's.
                Assert.Equal(new byte[] { 0xAA, 50, 0, 3, 1, codes[i], 0, 0x55 }, command);
            }
            // An operation outside the three still gets bytes 0, 4 and 6 set. Byte 2 (9) and the
            // code in byte 5 (0x11) are left as given, and an array without byte 7 is accepted.
            byte[] other = { 0, 50, 9, 3, 0, 0x11, 7 };
            data.SetDefaultReset(ref other, (TypeOperationGMUpdate)7);
            Assert.Equal(new byte[] { 0xAA, 50, 9, 3, 1, 0x11, 0 }, other);
        }

        /// <summary>
        /// Only the low four bits count, wrapping from 15 to 0 with no carry: 0x3F gives 0x30 and
        /// 0xFF gives 0xF0. The high four bits stay unchanged, as 16 (0x10) to 17 and 0x81 to 0x82
        /// show.
        /// </summary>
        [Fact]
        public void IncCounterCountsLowFourBitsAndWrapsWithoutCarry()
        {
            ReadData data = new ReadData();
            Assert.Equal(6, data.IncCounter(5));
            Assert.Equal(0, data.IncCounter(15));
            Assert.Equal(0x30, data.IncCounter(0x3F));
            Assert.Equal(0xF0, data.IncCounter(0xFF));
            Assert.Equal(17, data.IncCounter(16));
            Assert.Equal(0x42, data.IncCounter(0x41));
            Assert.Equal(0x82, data.IncCounter(0x81));
        }

        /// <summary>
        /// The address is split into its low eight bits and the rest: 300 = 1 × 256 + 44 gives higt
        /// 1 and low 44, while 255 fits in low alone.
        /// </summary>
        [Fact]
        public void IncItemLogSplitsLowEightBitsFromTheRest()
        {
            ReadData data = new ReadData();
            ItemsLog small = data.IncItemLog(255);
            Assert.Equal(0, small.higt);
            Assert.Equal(255, small.low);
            ItemsLog item = data.IncItemLog(300);
            Assert.Equal(1, item.higt);
            Assert.Equal(44, item.low);
            // Each caller holds its own copy.
            Assert.Equal(255, small.low);
        }

        /// <summary>
        /// A key is six hex pairs with one separator between pairs; a dash and a space both work,
        /// and letters may be in either case. The bytes go into key one pair at a time.
        /// </summary>
        [Fact]
        public void KeyToIntReadsSixPairsAndRefusesBlankOrNonHex()
        {
            ReadData data = new ReadData();
            byte[] key = new byte[6];
            Assert.True(data.KeyToInt("ab-05-04-03-02-01", ref key));
            Assert.Equal(new byte[] { 0xAB, 5, 4, 3, 2, 1 }, key);
            Assert.True(data.KeyToInt("10 20 30 40 50 6F", ref key));
            Assert.Equal(new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x6F }, key);

            // A refusal keeps the pairs read before it.
            key = new byte[6];
            // The third pair is blank, so the call stops there with 06 and 05 already written.
            Assert.False(data.KeyToInt("06-05-  -  -  -  ", ref key));
            Assert.Equal(new byte[] { 6, 5, 0, 0, 0, 0 }, key);
            // The last pair "0 " holds a space, which is refused like any other non-hex character.
            Assert.False(data.KeyToInt("01-02-03-04-05-0 ", ref key));
            key = new byte[6];
            // G sits in the last pair, so the five pairs before it are already in key.
            Assert.False(data.KeyToInt("AB-05-04-03-02-0G", ref key));
            Assert.Equal(new byte[] { 0xAB, 5, 4, 3, 2, 0 }, key);
            // A bad first character is refused at the first pair.
            Assert.False(data.KeyToInt("Z1-05-04-03-02-01", ref key));
            // A short key is refused; Ui answers the error box it shows.
            Ui.Messages.Clear();
            Assert.False(data.KeyToInt("AB-05", ref key));
        }

        /// <summary>
        /// HexToInt reads pairs with no separator, one byte per pair, with letters in either case.
        /// </summary>
        [Fact]
        public void HexToIntFillsTheArrayFromPairs()
        {
            ReadData data = new ReadData();
            byte[] bytes = new byte[3];
            Assert.True(data.HexToInt("0a1BfF", ref bytes));
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0xFF }, bytes);
            bytes = new byte[3];
            // "X1" is the second pair; it is refused after 0x0A has been written, and the rest
            // stays 0.
            Assert.False(data.HexToInt("0AX1FF", ref bytes));
            Assert.Equal(new byte[] { 0x0A, 0, 0 }, bytes);
            Ui.Messages.Clear();
            // Three characters, an odd count and short of the six that three bytes need, are
            // refused.
            Assert.False(data.HexToInt("0A1", ref bytes));
        }

        [Fact]
        public void VersionFileParsesFourDottedParts()
        {
            CVersionFileGM version = new CVersionFileGM("1.0.2.5");
            Assert.Equal(2, version.GetNumberBuid());
            Assert.Equal(5, version.GetEdition());
            // GetVersionProgram fills a second set of fields, read by the Program getters; the
            // file's build (2) is left as it was.
            version.GetVersionProgram("3.1.17.9");
            Assert.Equal(17, version.GetNumberBuidProgram());
            Assert.Equal(9, version.GetEditionProgram());
            Assert.Equal(2, version.GetNumberBuid());

            // An empty part or no version at all reads as 0; a string without dots throws.
            foreach (string str in new[] { "1.0.2.", "1..2.0", "" })
            {
                CVersionFileGM bad = new CVersionFileGM(str);
                Assert.Equal(0, bad.GetNumberBuid());
                Assert.Equal(0, bad.GetEdition());
                // GetVersion returns false for the same strings the constructor reads as 0.
                Assert.False(bad.GetVersion(str));
            }
            Assert.Throws<ArgumentOutOfRangeException>(() => new CVersionFileGM("1"));
        }

        /// <summary>
        /// ReadTypeProgram sets the mode from [Type] Version and copies the [Setting] keys into
        /// CSettingProgramm's static fields. The fact therefore saves the mode and those fields and
        /// restores them in finally.
        /// </summary>
        [Fact]
        public void ConfigReadsModeFromTypeVersionAndSettings()
        {
            string strFile = Path.GetTempFileName();
            TypeProgramm user = Setting.GetTypeProgram();
            string strDelay = Setting.strDelayTime;
            bool bDelay = Setting.bSetDelayTime, bList = Setting.bShowListAdapter;
            try
            {
                CReadAndSaveConfig config = new CReadAndSaveConfig();
                // The config points at a temp file, and read rewrites that file before each
                // ReadTypeProgram, so one config object is reread four times.
                config.PathIniFile(strFile);
                Action<string> read = strText =>
                {
                    File.WriteAllText(strFile, strText);
                    config.ReadTypeProgram();
                };

                // Every setting is given here: DelayTime 16 and all three flags false.
                read("[Type]\nVersion=Reg\n[Setting]\nDelayTime=16\nSetDelayTime=false\nShowAllPort=false\nShowListAdapter=false\n");
                Assert.Equal(TypeProgramm.m_Reg, config.GetTypeProgram());
                Assert.Equal("Режим для Регулировки", config.GetTextProgram());
                Assert.Equal("16", Setting.strDelayTime);
                Assert.False(Setting.bSetDelayTime);
                Assert.False(Setting.bShowAllPort);
                Assert.False(Setting.bShowListAdapter);

                // Only the exact words true and false are taken; other text and missing keys keep
                // the values.
                read("[Type]\nVersion=Dev\n[Setting]\nSetDelayTime=True\nShowAllPort=yes\nShowListAdapter=true\n");
                // Here True and yes keep false, the missing DelayTime keeps 16, and only
                // ShowListAdapter=true turns a value on.
                Assert.Equal(TypeProgramm.m_Developer, config.GetTypeProgram());
                Assert.Equal("Режим Разработчика", config.GetTextProgram());
                Assert.Equal("16", Setting.strDelayTime);
                Assert.False(Setting.bSetDelayTime);
                Assert.False(Setting.bShowAllPort);
                Assert.True(Setting.bShowListAdapter);

                // Another word keeps the mode with no text; no [Type] Version is the user mode.
                read("[Type]\nVersion=Admin\n");
                Assert.Equal(TypeProgramm.m_Developer, config.GetTypeProgram());
                Assert.Equal("", config.GetTextProgram());
                // The words sit under the wrong names here, [Version] Type instead of [Type]
                // Version, and the mode falls back to m_User.
                read("[Version]\nType=Reg\n");
                Assert.Equal(TypeProgramm.m_User, config.GetTypeProgram());
            }
            finally
            {
                Setting.SetTypeProgram(user);
                Setting.strDelayTime = strDelay;
                Setting.bSetDelayTime = bDelay;
                // bShowAllPort is set back to true, the same value the port fact below also
                // leaves.
                Setting.bShowAllPort = true;
                Setting.bShowListAdapter = bList;
                File.Delete(strFile);
            }
        }

        /// <summary>
        /// Before anything is written the temp file is empty, so the menu getters give their
        /// defaults. Each getter rereads the file, as the second round shows.
        /// </summary>
        [Fact]
        public void ConfigMenusDefaultHiddenButReadingLogAndVersionIsSaved()
        {
            string strFile = Path.GetTempFileName();
            try
            {
                CReadAndSaveConfig config = new CReadAndSaveConfig();
                config.PathIniFile(strFile);
                VisibleMenuSMS sms = config.GetTypeProgramSMS();
                VisibleMenuLog log = config.GetTypeProgramLog();
                Assert.Equal(new[] { false, false, false, false }, new[] { sms.bMenuForProgram, sms.bCodeMessage, sms.bResetDefault, sms.bHelp });
                Assert.Equal(new[] { true, false, false, false }, new[] { log.bReadingLog, log.bFund, log.bExport, log.bHelp });
                Assert.False(config.GetTypeProgramProg().bHelp);

                // The menu keys take True with a capital as well as true, unlike the [Setting]
                // keys read by ReadTypeProgram. ReadingLog=false turns off the one menu that is on
                // by default.
                File.WriteAllText(strFile, "[SMS]\nCodeMessage=True\nHelp=true\n[LOG]\nReadingLog=false\nExport=true\n[PROG]\nHelp=true\n");
                sms = config.GetTypeProgramSMS();
                log = config.GetTypeProgramLog();
                Assert.Equal(new[] { false, true, false, true }, new[] { sms.bMenuForProgram, sms.bCodeMessage, sms.bResetDefault, sms.bHelp });
                Assert.Equal(new[] { false, false, true, false }, new[] { log.bReadingLog, log.bFund, log.bExport, log.bHelp });
                Assert.True(config.GetTypeProgramProg().bHelp);

                // SaveIniFileVersion writes [Version] Number into the same file and keeps the
                // [PROG] section written before.
                config.SaveIniFileVersion("1.0.3.0");
                Assert.Contains("[Version]" + Environment.NewLine + "Number=1.0.3.0", File.ReadAllText(strFile));
                Assert.Contains("[PROG]" + Environment.NewLine + "Help=true", File.ReadAllText(strFile));
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        /// <summary>
        /// CConfigPort lists ports by index. With bShowAllPort true it gives every name from
        /// SerialPort.GetPortNames in the same order, and both counts of adapter-found ports stay
        /// 0.
        /// </summary>
        [Fact]
        public void ConfigPortListsEveryPortOnlyWhenShowAllPort()
        {
            try
            {
                Setting.bShowAllPort = true;
                CConfigPort ports = new CConfigPort(TypeProgramm.m_User);
                ports.GetSystemNameCom();
                string[] names = SerialPort.GetPortNames();
                Assert.Equal(names.Length, ports.CountPort());
                for (int i = 0; i < names.Length; i++)
                {
                    string strName = null;
                    Assert.True(ports.SearchNameComPort(i, ref strName));
                    Assert.Equal(names[i], strName);
                    Assert.Equal(names[i], ports.GetNameComPort(i));
                }
                Assert.Equal(0, ports.CountPortInfo());
                Assert.Equal(0, ports.CountPortPK());

                // Filtered, a port is offered only when the adapter search found it (Windows
                // only, so here none is).
                Setting.bShowAllPort = false;
                // After Clear, SearchNameComPort refuses each index that CountPort still reports
                // and leaves the name it was given untouched.
                ports.Clear();
                for (int i = 0; i < ports.CountPort(); i++)
                {
                    string strName = "none";
                    Assert.False(ports.SearchNameComPort(i, ref strName));
                    Assert.Equal("none", strName);
                }
                Assert.Equal(0, ports.CountPortPK());
            }
            finally
            {
                // Put back to true even when an assert fails, since other facts start from that
                // value.
                Setting.bShowAllPort = true;
            }
        }

        /// <summary>
        /// Both bars get Maximum 2, and the form is shown first so that they have window handles
        /// before the worker's calls reach them.
        /// </summary>
        [Fact]
        public void ProgressBarsStepFromWorkerUpToMaximum()
        {
            using (Form form = new Form())
            {
                ProgressBar bar = new ProgressBar { Maximum = 2 };
                ToolStripProgressBar stripBar = new ToolStripProgressBar { Maximum = 2 };
                StatusStrip strip = new StatusStrip();
                strip.Items.Add(stripBar);
                form.Controls.Add(bar);
                form.Controls.Add(strip);
                form.Show();
                Ui.Pump(50);
                ReadData data = new ReadData();
                FromWorker(() =>
                {
                    // Three steps run against a maximum of 2, and both bars end at 2. No step
                    // pushes a value past Maximum, which a ProgressBar refuses with an exception
                    // that FromWorker would rethrow.
                    for (int i = 0; i < 3; i++)
                    {
                        data.UpdateProgressBar(bar, i);
                        data.UpdateStripProgressBar(form, stripBar);
                    }
                });
                Assert.Equal(2, bar.Value);
                Assert.Equal(2, stripBar.Value);
            }
        }

        [Fact]
        public void DialogFormActsOnDialogFromWorker()
        {
            Interface gui = new Interface();
            DialogMessage dialog = new DialogMessage();
            dialog.Text = "Поиск";
            dialog.button1.Visible = true;
            dialog.button1.Enabled = false;
            // Made on this thread, so the worker's calls are invoked here: without a window the
            // worker would show the dialog on its own thread.
            Assert.NotEqual(IntPtr.Zero, dialog.Handle);
            try
            {
                // SHOW_FORM called from the worker makes the dialog visible.
                FromWorker(() => gui.DialogForm(dialog, StatusDialog.SHOW_FORM, null));
                Assert.True(dialog.Visible);

                // TEXT_WINDOW puts the text into label1 with an 11-point font at top 40, centred
                // across the dialog's width. It also empties the dialog's own title, which was
                // "Поиск" before.
                FromWorker(() => gui.DialogForm(dialog, StatusDialog.TEXT_WINDOW, "Поиск адаптера", null, null, dialog.label1));
                Assert.Equal("Поиск адаптера", dialog.label1.Text);
                Assert.Equal(11F, dialog.label1.Font.Size);
                Assert.Equal(40, dialog.label1.Top);
                Assert.Equal(dialog.Width / 2 - dialog.label1.Width / 2, dialog.label1.Left);
                Assert.Equal("", dialog.Text);

                FromWorker(() =>
                {
                    // One worker call hides the progress bar and enables button1; enabling leaves
                    // button1 visible, as it was set above.
                    gui.DialogForm(dialog, StatusDialog.INVISIBLE_PROGRESSBAR, null, null, dialog.progressBar1);
                    gui.DialogForm(dialog, StatusDialog.ENABLED_BUTTON, null, dialog.button1);
                });
                Assert.False(dialog.progressBar1.Visible);
                Assert.True(dialog.button1.Enabled);
                Assert.True(dialog.button1.Visible);
                FromWorker(() => gui.DialogForm(dialog, StatusDialog.INVISIBLE_BUTTON, null, dialog.button1));
                Assert.False(dialog.button1.Visible);

                // Closing disposes the dialog; later calls for it are dropped.
                FromWorker(() =>
                {
                    // The SHOW_FORM after CLOSE_FORM does not throw; otherwise FromWorker would
                    // rethrow it here.
                    gui.DialogForm(dialog, StatusDialog.CLOSE_FORM, null);
                    gui.DialogForm(dialog, StatusDialog.SHOW_FORM, null);
                });
                Assert.True(dialog.IsDisposed);
            }
            finally
            {
                // Covers an assert failing before CLOSE_FORM; a second Dispose on a Control does
                // nothing.
                dialog.Dispose();
            }
        }

        /// <summary>
        /// SetActionControlButton changes the combo or button only when the window state is Port.
        /// In Normal or Waiting the same actions leave the box as it was.
        /// </summary>
        [Fact]
        public void SetActionControlButtonChangesPortBoxOnlyInPortState()
        {
            Interface gui = new Interface();
            using (Form form = new Form())
            {
                ToolStrip bar = new ToolStrip();
                ToolStripComboBox combo = new ToolStripComboBox();
                // The button starts checked so that the CHECKED action below shows a change.
                ToolStripButton button = new ToolStripButton("Подключить") { Checked = true };
                bar.Items.Add(combo);
                bar.Items.Add(button);
                form.Controls.Add(bar);
                form.Show();
                Ui.Pump(50);
                // "old" and red are set first so that the effects of CLEAR and the colour change
                // can be seen.
                combo.Items.Add("old");
                combo.BackColor = Color.Red;

                FromWorker(() =>
                {
                    // CLEAR removes "old", ADD skips the empty text, and START_INDEX selects the
                    // first item, COM3. By the end of these calls the box is white.
                    gui.SetActionControlButton(bar, TypWindows.Port, false, null, TypeActionForControl.CLEAR, combo);
                    gui.SetActionControlButton(bar, TypWindows.Port, false, "COM3", TypeActionForControl.ADD, combo);
                    gui.SetActionControlButton(bar, TypWindows.Port, false, "", TypeActionForControl.ADD, combo);
                    gui.SetActionControlButton(bar, TypWindows.Port, false, "COM4", TypeActionForControl.ADD, combo);
                    gui.SetActionControlButton(bar, TypWindows.Port, false, null, TypeActionForControl.START_INDEX, combo);
                });
                Assert.Equal(new object[] { "COM3", "COM4" }, combo.Items.Cast<object>());
                Assert.Equal("COM3", combo.Text);
                Assert.Equal(Color.FromArgb(255, 255, 255), combo.BackColor);

                combo.BackColor = Color.Red;
                FromWorker(() =>
                {
                    // In Normal, ENABLED with false leaves the box enabled; in Waiting, CLEAR
                    // keeps both items and the red colour.
                    gui.SetActionControlButton(bar, TypWindows.Normal, false, null, TypeActionForControl.ENABLED, combo);
                    gui.SetActionControlButton(bar, TypWindows.Waiting, false, null, TypeActionForControl.CLEAR, combo);
                });
                Assert.True(combo.Enabled);
                Assert.Equal(2, combo.Items.Count);
                Assert.Equal(Color.Red, combo.BackColor);

                FromWorker(() =>
                {
                    // The bool is the value for ENABLED: false disables the box here, and true
                    // enables it below. CHECKED unchecks the button.
                    gui.SetActionControlButton(bar, TypWindows.Port, false, null, TypeActionForControl.ENABLED, combo);
                    gui.SetActionControlButton(bar, TypWindows.Port, false, null, TypeActionForControl.CHECKED, combo, button);
                });
                Assert.False(combo.Enabled);
                Assert.False(button.Checked);
                FromWorker(() =>
                {
                    // A second CHECKED with false leaves the button unchecked, so the action does
                    // not toggle.
                    gui.SetActionControlButton(bar, TypWindows.Port, false, null, TypeActionForControl.CHECKED, combo, button);
                    gui.SetActionControlButton(bar, TypWindows.Port, true, null, TypeActionForControl.ENABLED, combo);
                    // CLEAR empties the box's text as well as its items.
                    gui.SetActionControlButton(bar, TypWindows.Port, false, null, TypeActionForControl.CLEAR, combo);
                });
                Assert.False(button.Checked);
                Assert.True(combo.Enabled);
                Assert.Empty(combo.Items);
                Assert.Equal("", combo.Text);
            }
        }

        /// <summary>
        /// LightListComPort colours the box by the LightComPort value (WRONG gives red).
        /// ShowListComPort sets the drop-down height from bShowListAdapter, which is restored in
        /// finally.
        /// </summary>
        [Fact]
        public void PortBoxLightsAndListHeightFollowSetting()
        {
            Interface gui = new Interface();
            bool bList = Setting.bShowListAdapter;
            using (Form form = new Form())
            {
                ToolStrip bar = new ToolStrip();
                ToolStripComboBox combo = new ToolStripComboBox();
                bar.Items.Add(combo);
                form.Controls.Add(bar);
                form.Show();
                Ui.Pump(50);
                try
                {
                    FromWorker(() => gui.LightListComPort(form, combo, LightComPort.WRONG));
                    Assert.Equal(Color.FromArgb(255, 0, 0), combo.BackColor);

                    // With the setting off, the list is 1 pixel high; with it on, 200 pixels.
                    Setting.bShowListAdapter = false;
                    FromWorker(() => gui.ShowListComPort(form, combo));
                    Assert.Equal(1, combo.DropDownHeight);
                    Setting.bShowListAdapter = true;
                    FromWorker(() => gui.ShowListComPort(form, combo));
                    Assert.Equal(200, combo.DropDownHeight);
                }
                finally
                {
                    Setting.bShowListAdapter = bList;
                }
            }
        }
    }
}
