// hh.exe: a stand-in for the Windows help viewer (HTML Help, hh.exe), which these machines lack. It is
// not a help viewer: it opens one window that says it is a stand-in and shows the file it was asked
// to open (its arguments, joined) and that file's text. The program starts it as Help\hh.exe with
// Help\MDaldara.chm, and looks for a running hh to open it only once.
//
// Mono splits a started program's arguments as a POSIX shell does, so the backslash of
// "...\Help\MDaldara.chm" is lost and the argument arrives as ".../HelpMDaldara.chm". When the file
// asked for does not exist and its name is this folder's path followed by a file name, the stand-in
// opens that file in this folder (the window shows both names).
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace HelpViewer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string strAsked = args.Length > 0 ? string.Join(" ", args) : "(no file)";
            string strFile = strAsked;
            // The folder of hh.exe (started as ".../Help\hh.exe", which is not a folder on Linux).
            string strFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location.Replace('\\', '/'));
            if (!File.Exists(strFile) && strFile.StartsWith(strFolder) && strFile.Length > strFolder.Length)
                strFile = Path.Combine(strFolder, strFile.Substring(strFolder.Length).TrimStart('/', '\\'));

            string strText;
            try
            {
                strText = File.ReadAllText(strFile);
            }
            catch (Exception ex)
            {
                strText = "The file cannot be read: " + ex.Message;
            }

            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "Справка (stand-in for hh.exe)";
            form.ClientSize = new Size(640, 360);

            Label label = new Label();
            label.Dock = DockStyle.Top;
            label.Height = 60;
            label.Text = "Stand-in for the Windows help viewer hh.exe, not the viewer itself.\r\nAsked to open: " + strAsked
                + (strFile == strAsked ? "" : "\r\nOpened: " + strFile);

            TextBox box = new TextBox();
            box.Dock = DockStyle.Fill;
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Vertical;
            box.Text = strText;

            form.Controls.Add(box);
            form.Controls.Add(label);
            Application.Run(form);
        }
    }
}
