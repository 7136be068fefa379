/*
 * Saves panel and SMS settings to temporary files, opens them in a fresh form, and compares every
 * grid cell through Cells. It also reads a hand-written file in the old Item-numbered format, and
 * starts the program with chosen DALDARA.ini texts to check mode, caption and which menu items and
 * buttons show. WithSettings swaps DALDARA.ini and puts the shipped bytes back afterwards, then
 * resets the static CSettingProgramm values that the file changed, because they would otherwise
 * carry into later tests. The help test counts viewer processes through /proc, so it runs only on
 * Linux.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HSEditControl;
using PassportEditControl;
using TelefonEditControl;
using Программатор_DALDARA;
using Xunit;

namespace DALDARA.Tests
{
    /// <summary>
    /// Settings files (the panel's and the SMS module's), the program's own DALDARA.ini, and help.
    /// </summary>
    public class FileTests
    {
        /// <summary>
        /// DALDARA.ini sits beside the test binaries; trimming the base directory's end separator
        /// keeps the path free of a doubled separator.
        /// </summary>
        private static readonly string m_strIni = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar + "DALDARA.ini";

        /// <summary>
        /// Every cell of the grids as text (keys, phones and loop sets by their numbers).
        /// </summary>
        private static List<string> Cells(params DataGridView[] grids)
        {
            // Cells go in grid order, then row by row, so Assert.Equal on two lists checks both
            // the values and their positions.
            List<string> cells = new List<string>();
            foreach (DataGridView grid in grids)
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        object value = cell.Value;
                        if (value is Passport)
                            cells.Add(((Passport)value).Number);
                        else if (value is Telefon)
                            cells.Add(((Telefon)value).Number);
                        else if (value is HS)
                            cells.Add(string.Join(",", Enumerable.Range(0, 24).Select(i => typeof(HS).GetProperty(i == 0 ? "Number" : "Number" + i).GetValue(value))));
                        else
                            cells.Add(Convert.ToString(value));
                    }
                }
            }
            return cells;
        }

        /// <summary>
        /// Starts the program with DALDARA.ini holding strText, and puts the shipped file back.
        /// </summary>
        private static void WithSettings(string strText, Action<Form1> test)
        {
            // The shipped file is read before anything is written, so the finally block can
            // restore it even when the test fails.
            byte[] shipped = File.ReadAllBytes(m_strIni);
            try
            {
                // The ini is written in Windows-1251, the code page the settings files in these
                // tests use.
                File.WriteAllText(m_strIni, strText, Encoding.GetEncoding(1251));
                using (Form1 form = Ui.NewForm())
                {
                    test(form);
                }
            }
            finally
            {
                File.WriteAllBytes(m_strIni, shipped);
                // CSettingProgramm's values are static and outlive the form, so they are set here
                // to user mode with SetDelayTime and ShowAllPort on; strDelayTime is not reset
                // here, and callers that change it reset it themselves.
                CSettingProgramm.SetTypeProgram(TypeProgramm.m_User);
                CSettingProgramm.bSetDelayTime = true;
                CSettingProgramm.bShowAllPort = true;
            }
        }

        private static bool Shown(Form1 form, string strItem)
        {
            // Available is read rather than Visible, because Visible is false for any item whose
            // form is not shown, whereas Available keeps the item's own setting.
            return form.MainMenuStrip.Items[strItem].Available;
        }

        private static bool CodeMessageShown(Form1 form)
        {
            // The handler runs with page 2 selected, so the toolbar is set up for that page;
            // toolStripButton6 then shows whether CodeMessage allowed it.
            form.tabControl1.SelectedIndex = 2;
            form.tabControl1_MouseClick(null, null);
            return form.toolStripButton6.Available;
        }

        private static bool ReadingLogShown(Form1 form)
        {
            // As above, with page 1 and toolStripButton2 for the ReadingLog setting.
            form.tabControl1.SelectedIndex = 1;
            form.tabControl1_MouseClick(null, null);
            return form.toolStripButton2.Available;
        }

        [Fact]
        public void PanelSettingsSaveAndOpen()
        {
            // GetTempFileName creates an empty file, and the finally block deletes it whether or
            // not the test passes.
            string strFile = Path.GetTempFileName();
            try
            {
                List<string> saved;
                using (Form1 form = Ui.NewForm())
                {
                    form.dataGridView1.Rows[0].Cells[2].Value = "Пожарный";
                    form.dataGridView1.Rows[0].Cells[23].Value = "Технологический";
                    form.dataGridView1.Rows[1].Cells[0].Value = true;
                    form.dataGridView1.Rows[14].Cells[23].Value = true;
                    form.dataGridView1.Rows[9].Cells[1].Value = "45";
                    form.dataGridView1.Rows[11].Cells[3].Value = "3000";
                    form.dataGridView1.Rows[15].Cells[0].Value = "ДА";
                    form.dataGridView2.Rows[2].Cells[1].Value = true;
                    form.dataGridView2.Rows[23].Cells[3].Value = true;
                    form.dataGridView4.Rows[0].Cells[1].Value = "Технологических ШС";
                    form.dataGridView4.Rows[1].Cells[0].Value = "12";
                    form.dataGridView4.Rows[6].Cells[0].Value = true;
                    form.dataGridView4.Rows[27].Cells[1].Value = true;
                    form.dataGridView5.Rows[0].Cells[1].Value = "3 - Сирена (постоянно)";
                    form.dataGridView7.Rows[1].Cells[1].Value = new Passport("0A-0B-0C-0D-0E-0F");
                    form.dataGridView7.Rows[7].Cells[23].Value = new Passport("01-02-03-04-05-06");
                    form.dataGridView8.Rows[0].Cells[0].Value = "1234";

                    form.SaveFileDevice(strFile);
                    // The save limits the autoarm time to 2500, in the file and the grid.
                    Assert.Equal("2500", Convert.ToString(form.dataGridView1.Rows[11].Cells[3].Value));
                    // The snapshot is taken after the save, so it already holds the limited 2500,
                    // not the 3000 typed in.
                    saved = Cells(form.dataGridView1, form.dataGridView2, form.dataGridView4, form.dataGridView5, form.dataGridView7, form.dataGridView8);
                }
                string strSaved = File.ReadAllText(strFile, Encoding.GetEncoding(1251));
                Assert.Contains("[Version]" + Environment.NewLine + "Number=1.0.2.0", strSaved);
                // The 24th loop gets its own section, SH23, and no key is named in the old ItemN
                // style.
                Assert.Contains("[SH23]", strSaved);
                Assert.DoesNotContain("Item15", strSaved);

                // A new start has the defaults; the file brings every value back.
                using (Form1 form = Ui.NewForm())
                {
                    // A fresh form must differ from the snapshot, otherwise the equality after
                    // OpenFileDevice would prove nothing.
                    Assert.NotEqual(saved, Cells(form.dataGridView1, form.dataGridView2, form.dataGridView4, form.dataGridView5, form.dataGridView7, form.dataGridView8));
                    // A key the cell already holds gives way to the file's.
                    form.dataGridView7.Rows[1].Cells[1].Value = new Passport("11-11-11-11-11-11");
                    form.OpenFileDevice(strFile);
                    Assert.Equal(saved, Cells(form.dataGridView1, form.dataGridView2, form.dataGridView4, form.dataGridView5, form.dataGridView7, form.dataGridView8));

                    // The loop types read are kept, so the groups page keeps the groups read.
                    form.treeView1.SelectedNode = form.treeView1.Nodes[1];
                    Assert.Equal(true, form.dataGridView2.Rows[2].Cells[1].Value);
                    Assert.Equal("ШС3 Пожарный", form.dataGridView2.Rows[2].HeaderCell.Value);
                }
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void SmsSettingsSaveAndOpen()
        {
            string strFile = Path.GetTempFileName();
            try
            {
                List<string> saved;
                string[] strCodes;
                using (Form1 form = Ui.NewForm())
                {
                    form.dataGridView6.Rows[0].Cells[0].Value = new Telefon("9001234567");
                    form.dataGridView6.Rows[0].Cells[2].Value = true;
                    // Loops 0, 10 and 23 are on and the other 21 are off; HS takes the 24 flags as
                    // strings in loop order.
                    string[] strLoops = Enumerable.Range(0, 24).Select(i => i == 0 || i == 10 || i == 23 ? "true" : "false").ToArray();
                    form.dataGridView6.Rows[0].Cells[3].Value = new HS(strLoops[0], strLoops[1], strLoops[2], strLoops[3], strLoops[4], strLoops[5],
                        strLoops[6], strLoops[7], strLoops[8], strLoops[9], strLoops[10], strLoops[11], strLoops[12], strLoops[13], strLoops[14],
                        strLoops[15], strLoops[16], strLoops[17], strLoops[18], strLoops[19], strLoops[20], strLoops[21], strLoops[22], strLoops[23]);
                    form.dataGridView6.Rows[0].Cells[5].Value = true;
                    form.dataGridView6.Rows[7].Cells[0].Value = new Telefon("+7999111223");
                    form.dataGridView6.Rows[7].Cells[10].Value = true;
                    form.CodeDevise.SetRGSU("ON", 1);
                    form.CodeDevise.SetRGSU("ALARM", 6);
                    form.toolStripTextBox1.Text = "150";

                    form.SaveFileSms(strFile);
                    saved = Cells(form.dataGridView6);
                    // Each message code is captured as "Rgs|RgsU", so both parts of every code and
                    // their order are compared after the file is opened.
                    strCodes = Enumerable.Range(0, form.CodeDevise.GetCount()).Select(i => form.CodeDevise.GetRgs(i) + "|" + form.CodeDevise.GetRgsU(i)).ToArray();
                }

                using (Form1 form = Ui.NewForm())
                {
                    Assert.NotEqual(saved, Cells(form.dataGridView6));
                    // A phone the cell already holds gives way to the file's.
                    form.dataGridView6.Rows[0].Cells[0].Value = new Telefon("111");
                    form.OpenFileSms(strFile);
                    Assert.Equal(saved, Cells(form.dataGridView6));
                    Assert.Equal(strCodes, Enumerable.Range(0, form.CodeDevise.GetCount()).Select(i => form.CodeDevise.GetRgs(i) + "|" + form.CodeDevise.GetRgsU(i)).ToArray());
                    Assert.Equal("150", form.toolStripTextBox1.Text);
                }
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void SettingsAtStartShowModeAndMenus()
        {
            // Developer mode, a delay of 16, and per-section switches: the SMS menu and reset
            // shown, code messages hidden, log reading hidden, help shown.
            WithSettings("[Type]\r\nVersion=Dev\r\n[Setting]\r\nDelayTime=16\r\nShowAllPort=true\r\n[SMS]\r\nMenuForProgram=true\r\nCodeMessage=false\r\nResetDefault=true\r\n[LOG]\r\nReadingLog=false\r\n[PROG]\r\nHelp=true\r\n", form =>
            {
                Assert.Equal("Программатор DALDARA - Режим Разработчика", form.Text);
                Assert.Equal(TypeProgramm.m_Developer, CSettingProgramm.GetTypeProgram());
                Assert.Equal("16", CSettingProgramm.strDelayTime);
                Assert.True(Shown(form, "смсToolStripMenuItem"));
                Assert.True(form.toolStripMenuItem1.Available);
                Assert.False(CodeMessageShown(form));
                Assert.False(ReadingLogShown(form));
                Assert.True(form.toolStripMenuItem2.Available);
                Assert.True(form.toolStripButton12.Available);
            });
            // The ini set strDelayTime to 16 and WithSettings does not reset it, so it is set to
            // "70" here.
            CSettingProgramm.strDelayTime = "70";
        }

        [Fact]
        public void HelpStartsOneViewer()
        {
            // Finds viewer processes by reading the cmdline of each numeric /proc entry, with
            // backslashes turned into slashes, and looking for Help/hh.exe under the base
            // directory; an entry whose process ends before it is read throws IOException and is
            // skipped.
            Func<int[]> viewers = () => Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(s => s.All(char.IsDigit))
                .Where(s =>
                {
                    try
                    {
                        return File.ReadAllText("/proc/" + s + "/cmdline").Replace('\\', '/').Contains(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/Help/hh.exe");
                    }
                    catch (IOException)
                    {
                        return false;
                    }
                }).Select(int.Parse).ToArray();
            try
            {
                using (Form1 form = Ui.NewForm())
                {
                    Assert.Empty(viewers());
                    // Help is asked for three times, through the menu, the toolbar and the menu
                    // again, with one-second pumps so each start can take effect; only a single
                    // viewer may exist afterwards.
                    Ui.Handler(form, "toolStripMenuItem2_Click");
                    Ui.Pump(1000);
                    Ui.Handler(form, "toolStripButton12_Click");
                    Ui.Handler(form, "toolStripMenuItem2_Click");
                    Ui.Pump(1000);
                    Assert.Single(viewers());
                    Assert.Contains("MDaldara.chm", File.ReadAllText("/proc/" + viewers()[0] + "/cmdline"));
                }
            }
            finally
            {
                // Viewers are killed even when an assert fails, so none remain for later runs.
                foreach (int nId in viewers())
                    Process.GetProcessById(nId).Kill();
            }
        }

        [Fact]
        public void OldVersionFileHasItemNamesAndEightLoops()
        {
            string strFile = Path.GetTempFileName();
            try
            {
                // An old-version file with nine loop sections SH0 to SH8, keys named Item0, Item1,
                // Item9, Item13 and Item15, and Item9 holding 10 + i; the group and relay sections
                // name loops past the eighth.
                StringBuilder text = new StringBuilder("[Version]\r\nNumber=0.0.1.6\r\n");
                for (int i = 0; i < 9; i++)
                {
                    text.Append("[SH" + i + "]\r\nItem0=Пожарный\r\nItem1=True\r\nItem9=" + (10 + i) + "\r\nItem13=True\r\nItem15=ДА\r\n");
                }
                text.Append("[Group1]\r\nSH7=True\r\nSH8=True\r\n[Relay0]\r\nItem1=5\r\nSH8=True\r\nSH9=True\r\n");
                File.WriteAllText(strFile, text.ToString(), Encoding.GetEncoding(1251));

                using (Form1 form = Ui.NewForm())
                {
                    form.OpenFileDevice(strFile);
                    // Only loops 0 to 7 are read, and each ItemN key fills row N of that loop's
                    // column; SH3's Item9=13, for example, lands in row 9, column 3, as "13".
                    for (int i = 0; i < 8; i++)
                    {
                        Assert.Equal("Пожарный", form.dataGridView1.Rows[0].Cells[i].Value);
                        Assert.Equal(true, form.dataGridView1.Rows[1].Cells[i].Value);
                        Assert.Equal((10 + i).ToString(), Convert.ToString(form.dataGridView1.Rows[9].Cells[i].Value));
                        Assert.Equal(true, form.dataGridView1.Rows[13].Cells[i].Value);
                        Assert.Equal("ДА", form.dataGridView1.Rows[15].Cells[i].Value);
                    }
                    // The ninth loop is not read: it keeps its defaults.
                    Assert.Equal("Охранный", form.dataGridView1.Rows[0].Cells[8].Value);
                    Assert.Equal(false, form.dataGridView1.Rows[1].Cells[8].Value);
                    Assert.Equal("ВНУТ", form.dataGridView1.Rows[15].Cells[8].Value);
                    // Group1's SH7 is read into row 7, while its SH8 is not read and row 8 stays
                    // false.
                    Assert.Equal(true, form.dataGridView2.Rows[7].Cells[1].Value);
                    Assert.Equal(false, form.dataGridView2.Rows[8].Cells[1].Value);
                    // Relay0's Item1=5 comes back as the number 5, not as text; its SH8 shows in
                    // row 11 as true, and row 12, where SH9 would go, stays false.
                    Assert.Equal(5, form.dataGridView4.Rows[1].Cells[0].Value);
                    Assert.Equal(true, form.dataGridView4.Rows[11].Cells[0].Value);
                    Assert.Equal(false, form.dataGridView4.Rows[12].Cells[0].Value);
                }
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void SettingsSectionsDefaultsAndMalformedValue()
        {
            // The plainest file: user mode, no caption, every menu item of the sections hidden but
            // the log's read.
            WithSettings("[Setting]\r\nShowAllPort=true\r\n", form =>
            {
                Assert.Equal("Программатор DALDARA", form.Text);
                Assert.Equal(TypeProgramm.m_User, CSettingProgramm.GetTypeProgram());
                Assert.False(Shown(form, "смсToolStripMenuItem"));
                Assert.False(form.toolStripMenuItem1.Available);
                Assert.False(CodeMessageShown(form));
                Assert.False(form.toolStripMenuItem2.Available);
                Assert.False(form.toolStripButton12.Available);
                Assert.True(ReadingLogShown(form));
            });

            // A value that is not true/false: a message, the values read before it, and its section
            // shows nothing; the other sections are read.
            int nMessages = Ui.Messages.Count;
            // SetDelayTime=yes and CodeMessage=maybe are not true/false; the Type and PROG
            // sections around them are still read.
            WithSettings("[Type]\r\nVersion=Reg\r\n[Setting]\r\nSetDelayTime=yes\r\nShowAllPort=true\r\n[SMS]\r\nMenuForProgram=true\r\nCodeMessage=maybe\r\n[PROG]\r\nHelp=true\r\n", form =>
            {
                Assert.Equal("Программатор DALDARA - Режим для Регулировки", form.Text);
                // The bad SetDelayTime leaves bSetDelayTime at the true the last reset gave it.
                Assert.True(CSettingProgramm.bSetDelayTime);
                // MenuForProgram=true comes before the bad CodeMessage in the SMS section, yet the
                // SMS menu stays hidden.
                Assert.False(Shown(form, "смсToolStripMenuItem"));
                Assert.True(form.toolStripButton12.Available);
                Assert.True(ReadingLogShown(form));
            });
            // One message is expected for each bad value, so exactly two are added, both starting
            // with the file name.
            Assert.Equal(2, Ui.Messages.Count - nMessages);
            Assert.All(Ui.Messages.Skip(nMessages), strText => Assert.StartsWith("DALDARA.ini: ", strText));
        }
    }
}
