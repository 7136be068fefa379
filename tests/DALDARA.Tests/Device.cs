/*
 * Runs the bash script stubs/device.sh, which answers as a device on a pseudo-terminal link, and
 * connects a program form to it the way a user would. The script's output and error lines are
 * gathered in Log, and the asserts print it on failure. The constructor returns only after the
 * script has announced itself in Log, so Connect can follow right away. Dispose stops the script.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Программатор_DALDARA;
using Xunit;

namespace DALDARA.Tests
{
    /// <summary>
    /// The device stand-in (stubs/device.sh) on a pseudo-terminal, and the program's form connected
    /// to it as a user connects: the port chosen in the list, then "Подключить".
    /// </summary>
    sealed class Device : IDisposable
    {
        /// <summary>
        /// Five directory levels up from the test binaries, taken as the directory that holds
        /// stubs/.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public readonly string Link;
        public readonly StringBuilder Log = new StringBuilder();
        private readonly Process m_Process;

        public Device(int nType, int nLoops, int nFirmware, int nRevision = 7, string strOptions = "", string strLink = "/dev/ttyUSB61")
        {
            Link = strLink;
            // The script gets its arguments in this order: type, loops, firmware, revision, link
            // path, and then strOptions after --.
            ProcessStartInfo info = new ProcessStartInfo("bash", string.Format("{0}/stubs/device.sh {1} {2} {3} {4} {5} -- {6}",
                Root, nType, nLoops, nFirmware, nRevision, strLink, strOptions));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            m_Process = Process.Start(info);
            // These handlers run on other threads, so each one takes the lock on Log before it
            // appends.
            m_Process.OutputDataReceived += (sender, e) => { lock (Log) Log.AppendLine(e.Data); };
            m_Process.ErrorDataReceived += (sender, e) => { lock (Log) Log.AppendLine(e.Data); };
            m_Process.BeginOutputReadLine();
            m_Process.BeginErrorReadLine();
            Assert.True(Ui.WaitFor(() => Log.ToString().Contains("DeviceStub:")), "the stand-in did not start: " + Log);
        }

        public Form1 Connect(Form1 form = null)
        {
            if (form == null)
                form = Ui.NewForm();
            // The port list is cleared and filled again to show the links present now, then this
            // script's link is picked and the connect handler runs.
            form.Port.Clear();
            form.FillPortList();
            form.toolStripComboBox1.SelectedItem = Link;
            form.toolStripButton1_Click(null, EventArgs.Empty);
            Assert.True(form.serialPort1.IsOpen, "port not open: " + string.Join(" | ", Ui.Messages) + " " + Link + " in " + string.Join(",", form.toolStripComboBox1.Items.Cast<object>()));
            Assert.True(Ui.WaitFor(() => !form.bGetInfoSystem), "no info reply: " + Log);
            return form;
        }

        public void Dispose()
        {
            // Sends TERM through the kill command, then waits up to 5 seconds for the script to
            // exit; Dispose returns whether or not it has.
            Process.Start("kill", "-TERM " + m_Process.Id).WaitForExit();
            m_Process.WaitForExit(5000);
        }
    }
}
