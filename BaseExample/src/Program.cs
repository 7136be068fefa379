using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Base;
using BaseWinForm;
using Программатор_DALDARA;
// Эти имена есть и у программы, здесь нужны библиотечные
using StatusDialog = Base.StatusDialog;
using TypWindows = Base.TypWindows;
using TypeActionForControl = Base.TypeActionForControl;

namespace BaseExample
{
    /// <summary>
    /// Uses the libraries Base and BaseWinForm as a caller would and prints what each call gave:
    /// settings from the INI file named on the command line, the port list, the GM frames, the key
    /// and hex parsers, an info reply, and the Interface calls made from a worker thread on a small
    /// form.
    ///
    ///   mono BaseExample.exe example.ini
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: mono BaseExample.exe FILE.ini");
                return 2;
            }
            string strIni = Path.GetFullPath(args[0]);

            // Настройки из INI файла
            CReadAndSaveConfig Config = new CReadAndSaveConfig();
            Config.PathIniFile(strIni);
            Config.ReadTypeProgram();
            Print("ReadTypeProgram", Config.GetTypeProgram() + " \"" + Config.GetTextProgram() + "\"");
            Print("[Setting]", "DelayTime=" + Base.CSettingProgramm.strDelayTime + " SetDelayTime=" + Base.CSettingProgramm.bSetDelayTime
                + " ShowAllPort=" + Base.CSettingProgramm.bShowAllPort + " ShowListAdapter=" + Base.CSettingProgramm.bShowListAdapter);
            VisibleMenuSMS Sms = Config.GetTypeProgramSMS();
            Print("GetTypeProgramSMS", "MenuForProgram=" + Sms.bMenuForProgram + " CodeMessage=" + Sms.bCodeMessage + " ResetDefault=" + Sms.bResetDefault + " Help=" + Sms.bHelp);
            VisibleMenuLog Log = Config.GetTypeProgramLog();
            Print("GetTypeProgramLog", "ReadingLog=" + Log.bReadingLog + " Fund=" + Log.bFund + " Export=" + Log.bExport + " Help=" + Log.bHelp);
            Print("GetTypeProgramProg", "Help=" + Config.GetTypeProgramProg().bHelp);

            // Версия: CReadAndSaveConfig хранит её в себе, поэтому файл и программа сравниваются
            // через свой CVersionFileGM
            string strProgram = typeof(Base.ReadData).Assembly.GetName().Version.ToString();
            Config.ReadIniFileVersion();
            Config.SetVersionProgram(strProgram);
            string strNumber = new CIniFiles(strIni).ReadString("Version", "Number", null);
            CVersionFileGM Version = new CVersionFileGM(strNumber);
            Version.GetVersionProgram(strProgram);
            Print("CVersionFileGM", "file " + strNumber + " build " + Version.GetNumberBuid() + " edition " + Version.GetEdition()
                + "; program " + strProgram + " build " + Version.GetNumberBuidProgram() + " edition " + Version.GetEditionProgram());

            // Порты
            CConfigPort Ports = new CConfigPort(Config.GetTypeProgram());
            Ports.GetSystemNameCom();
            string[] strPorts = new string[Ports.CountPort()];
            for (int i = 0; i < strPorts.Length; i++)
            {
                string strName = null;
                bool bFound = Ports.SearchNameComPort(i, ref strName);
                strPorts[i] = strName;
                Print("SearchNameComPort(" + i + ")", bFound + " \"" + strName + "\", GetNameComPort " + Ports.GetNameComPort(i));
            }
            Print("CountPort", Ports.CountPort().ToString());

            // Кадры ГМ
            Base.ReadData Data = new Base.ReadData();
            byte[] byFrame = new byte[6];
            byFrame[3] = 5; // счётчик остаётся как был
            Data.CrcOk(ref byFrame);
            Print("CrcOk", Hex(byFrame));
            Data.CrcSMSOk(ref byFrame);
            Print("CrcSMSOk", Hex(byFrame));
            byte byAddress = (byte)ConstProg.AdressDaldara;
            Data.CrcUpdateOk(ref byFrame, ref byAddress);
            Print("CrcUpdateOk(50)", Hex(byFrame));

            string strRound = "";
            bool bMore = true;
            while (bMore)
            {
                bMore = Data.CrcFindDeviceMaster(ref byFrame, ref byAddress);
                strRound += byAddress + (bMore ? " " : " (false)");
            }
            Print("CrcFindDeviceMaster", strRound);
            Print("last poll frame", Hex(byFrame));
            Data.RebootDevice(ref byFrame, ref byAddress);
            Print("RebootDevice(" + byAddress + ")", Hex(byFrame));
            foreach (TypeOperationGMUpdate Operation in Enum.GetValues(typeof(TypeOperationGMUpdate)))
            {
                byte[] byCommand = new byte[8];
                byCommand[1] = (byte)ConstProg.AdressDaldara;
                Data.SetDefaultReset(ref byCommand, Operation);
                byCommand[7] = (byte)Data.GetCrc(byCommand); // контрольную сумму ставит вызывающий
                Print("SetDefaultReset " + Operation, Hex(byCommand));
            }
            Print("IncCounter", "5 -> " + Data.IncCounter(5) + ", 15 -> " + Data.IncCounter(15));
            ItemsLog Item = Data.IncItemLog(300);
            Print("IncItemLog(300)", "higt " + Item.higt + " low " + Item.low);

            // Ключ и hex
            byte[] byKey = new byte[6];
            Print("KeyToInt(\"AB-05-04-03-02-01\")", Data.KeyToInt("AB-05-04-03-02-01", ref byKey) + " " + Hex(byKey));
            byKey = new byte[6];
            Print("KeyToInt(\"06-05-  -  -  -  \")", Data.KeyToInt("06-05-  -  -  -  ", ref byKey) + " " + Hex(byKey));
            byte[] byHex = new byte[3];
            Print("HexToInt(\"0a1BfF\")", Data.HexToInt("0a1BfF", ref byHex) + " " + Hex(byHex));

            // Ответ 0x9F: тип 0x87 (старший бит и тип 7), 24 ШС, ревизия 7, прошивка 2
            byte[] byReply = { (byte)STRUCTCADR.HEADER, (byte)STRUCTCADR.TO_ADDR, (byte)STRUCTCADR.FROM_ADDR, 0x01, 0x06, (byte)MSG.MSG_INFO_GET, 0x87, (byte)ConstProgram.CountSH, 7, 2, 1, 1, 0x00 };
            byReply[byReply.Length - 1] = (byte)Data.GetCrc(byReply);
            byte[] byBroken = (byte[])byReply.Clone();
            byBroken[7] = 12;
            Print("GetData(broken crc)", Data.GetData(byBroken).ToString());
            Print("GetData(" + Hex(byReply) + ")", Data.GetData(byReply).ToString());
            InfoDevice Info = InfoAboutDevice.GetAllInfoAboutDevice();
            Print("InfoAboutDevice", "type " + Info.nTypyDevice + " \"" + new DescriptionTypDevice().Name[Info.nTypyDevice] + "\" top bit " + InfoAboutDevice.GetTypeHex()
                + ", loops " + Info.nCounterSh + ", soft " + Info.nNumberProgramSoft + " rev " + Info.nNumberRevisionProgramSoft
                + ", device rev " + Info.nNumberRevisionDevice + ", hardware rev " + Info.nNumberRevisionHardware);

            return RunForm(strPorts);
        }

        /// <summary>
        /// A form with a port box and a dialog; a worker thread changes them through Interface, and
        /// the form closes itself when the worker is done.
        /// </summary>
        static int RunForm(string[] strPorts)
        {
            Form Main = new Form();
            Main.Text = "BaseExample";
            ToolStrip Bar = new ToolStrip();
            ToolStripComboBox Combo = new ToolStripComboBox();
            ToolStripButton Button = new ToolStripButton("Подключить");
            Button.CheckOnClick = true;
            Button.Checked = true;
            Bar.Items.Add(Combo);
            Bar.Items.Add(Button);
            Main.Controls.Add(Bar);
            DialogMessage Dialog = new DialogMessage();
            Dialog.Text = "Поиск";
            Dialog.button1.Visible = true;
            Dialog.button1.Enabled = false;
            IntPtr hDialog = Dialog.Handle; // окно создаётся в потоке формы, иначе поток-исполнитель показал бы его у себя
            Interface Gui = new Interface();
            int nResult = 1;

            // Значения читаются в потоке формы
            Func<Func<object>, string> Read = f => Convert.ToString(Main.Invoke(f));
            Func<string> ComboState = () => Read(() => "items [" + string.Join(", ", Combo.Items.Cast<object>()) + "] text \"" + Combo.Text
                + "\" colour " + Combo.BackColor.R + "," + Combo.BackColor.G + "," + Combo.BackColor.B + " enabled " + Combo.Enabled);
            Func<string> DialogState = () => Read(() => "visible " + Dialog.Visible + " disposed " + Dialog.IsDisposed + (Dialog.IsDisposed ? "" : " text \"" + Dialog.Text
                + "\" label \"" + Dialog.label1.Text + "\" left " + Dialog.label1.Left + " progress " + Dialog.progressBar1.Visible
                + " button enabled " + Dialog.button1.Enabled + " visible " + Dialog.button1.Visible));

            Thread Worker = new Thread(() =>
            {
                try
                {
                    Print("form before", ComboState() + ", DropDownHeight " + Read(() => Combo.DropDownHeight));
                    Gui.ShowListComPort(Main, Combo);
                    Print("ShowListComPort", "DropDownHeight " + Read(() => Combo.DropDownHeight));
                    Gui.SetActionControlButton(Bar, TypWindows.Port, false, null, TypeActionForControl.CLEAR, Combo);
                    foreach (string strPort in strPorts)
                    {
                        Gui.SetActionControlButton(Bar, TypWindows.Port, false, strPort, TypeActionForControl.ADD, Combo);
                    }
                    Gui.SetActionControlButton(Bar, TypWindows.Port, false, "", TypeActionForControl.ADD, Combo);
                    Print("CLEAR, ADD each port and \"\"", ComboState());
                    if (strPorts.Length > 0)
                    {
                        Gui.SetActionControlButton(Bar, TypWindows.Port, false, null, TypeActionForControl.START_INDEX, Combo);
                        Print("START_INDEX", ComboState());
                    }
                    Gui.LightListComPort(Main, Combo, LightComPort.SEARCH);
                    Print("LightListComPort SEARCH", ComboState());
                    Gui.LightListComPort(Main, Combo, LightComPort.WRONG);
                    Print("LightListComPort WRONG", ComboState());
                    Gui.SetActionControlButton(Bar, TypWindows.Port, false, null, TypeActionForControl.ENABLED, Combo);
                    Print("ENABLED false", ComboState());
                    Gui.SetActionControlButton(Bar, TypWindows.Normal, true, null, TypeActionForControl.ENABLED, Combo);
                    Print("Normal ENABLED true", ComboState());
                    Gui.SetActionControlButton(Bar, TypWindows.Port, true, null, TypeActionForControl.ENABLED, Combo);
                    Print("ENABLED true", ComboState());
                    Gui.SetActionControlButton(Bar, TypWindows.Port, false, null, TypeActionForControl.CHECKED, Combo, Button);
                    Print("CHECKED", "button checked " + Read(() => Button.Checked));

                    Gui.DialogForm(Dialog, StatusDialog.SHOW_FORM, null);
                    Print("DialogForm SHOW_FORM", DialogState());
                    Gui.DialogForm(Dialog, StatusDialog.TEXT_WINDOW, "Поиск адаптера", null, null, Dialog.label1);
                    Print("DialogForm TEXT_WINDOW", DialogState());
                    Gui.DialogForm(Dialog, StatusDialog.INVISIBLE_PROGRESSBAR, null, null, Dialog.progressBar1);
                    Gui.DialogForm(Dialog, StatusDialog.ENABLED_BUTTON, null, Dialog.button1);
                    Print("INVISIBLE_PROGRESSBAR, ENABLED_BUTTON", DialogState());
                    Gui.DialogForm(Dialog, StatusDialog.INVISIBLE_BUTTON, null, Dialog.button1);
                    Print("DialogForm INVISIBLE_BUTTON", DialogState());
                    Gui.DialogForm(Dialog, StatusDialog.CLOSE_FORM, null);
                    Print("DialogForm CLOSE_FORM", DialogState());
                    Gui.DialogForm(Dialog, StatusDialog.SHOW_FORM, null);
                    Print("SHOW_FORM after CLOSE_FORM", DialogState());
                    nResult = 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("worker failed: " + ex);
                }
                Main.BeginInvoke(new Action(Main.Close));
            });
            Worker.IsBackground = true;
            Main.Shown += (s, e) => Worker.Start();
            Application.Run(Main);
            Print("form closed", "worker " + (nResult == 0 ? "done" : "failed"));
            return nResult;
        }

        static void Print(string strCall, string strResult)
        {
            Console.WriteLine(strCall.PadRight(44) + " -> " + strResult);
        }

        static string Hex(byte[] byArray)
        {
            return BitConverter.ToString(byArray).Replace("-", " ");
        }
    }
}
