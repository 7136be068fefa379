/*
 * Tests the form's panel settings and electronic keys against a Device object that outlives the
 * form. Reconnecting with a fresh Form1 proves that values come back from the device, not from
 * state the form kept. Read and Write call the form's handlers, then poll the busy flags until the
 * exchange ends. Received reads the device's traffic log to check which frames a write sent. Two
 * tests feed frames straight into ReadData.GetData instead.
 */
using System;
using System.Linq;
using Программатор_DALDARA;
using PassportEditControl;
using Xunit;

namespace DALDARA.Tests
{
    public class PanelTests
    {
        private static void Read(Form1 form)
        {
            // toolStripButton8_Click is public, so it is called directly. The read ends when
            // bLoadConfig clears, within 30 seconds.
            form.toolStripButton8_Click(null, EventArgs.Empty);
            Assert.True(Ui.WaitFor(() => !form.bLoadConfig, 30000), "the read did not end");
        }

        private static void Write(Form1 form)
        {
            Ui.Handler(form, "toolStripSplitButton1_ButtonClick");
            // bSaveConfig is set as the handler returns; a refused write leaves it false, which is
            // what the key tests check.
            Assert.True(form.bSaveConfig);
            // The write covers settings and then keys, so both flags must clear before the device
            // holds every change.
            Assert.True(Ui.WaitFor(() => !form.bSaveConfig && !form.bSaveKeyTM, 30000), "the write did not end");
        }

        private static string Cell(System.Windows.Forms.DataGridView grid, int nRow, int nColumn)
        {
            object value = grid.Rows[nRow].Cells[nColumn].Value;
            Passport key = value as Passport;
            // A key cell holds a Passport and is compared by its Number. Any other value goes
            // through Convert.ToString, so an empty cell reads as "".
            return key != null ? key.Number : Convert.ToString(value);
        }

        [Fact]
        public void SettingsAndKeysRoundTrip()
        {
            using (Device device = new Device(0, 24, 2))
            {
                using (Form1 form = device.Connect())
                {
                    Read(form);
                    // These are the values a fresh device with 24 loops and firmware 2 reads back,
                    // checked before any edit.
                    Assert.Equal("2 - Сирена (5 минут)", Cell(form.dataGridView5, 0, 0));
                    Assert.Equal("7800", Cell(form.dataGridView8, 0, 1));
                    Assert.Equal("Охрана с логикой Охрана", Cell(form.dataGridView4, 0, 1));

                    // The edits touch text, check box and number cells across grids 1, 2, 4, 5, 8
                    // and the key grid 7. The round trip then covers each kind of column.
                    form.dataGridView1.Rows[0].Cells[3].Value = "Пожарный";
                    form.dataGridView1.Rows[7].Cells[3].Value = true;
                    form.dataGridView1.Rows[12].Cells[3].Value = true;
                    form.dataGridView1.Rows[2].Cells[0].Value = true;
                    form.dataGridView1.Rows[9].Cells[0].Value = "5";
                    form.dataGridView1.Rows[11].Cells[0].Value = "120";
                    form.dataGridView1.Rows[15].Cells[0].Value = "ДА";
                    form.dataGridView1.Rows[0].Cells[5].Value = "Технологический";
                    form.dataGridView1.Rows[13].Cells[5].Value = true;
                    form.dataGridView1.Rows[14].Cells[10].Value = true;
                    form.dataGridView2.Rows[2].Cells[1].Value = true;
                    form.dataGridView2.Rows[20].Cells[1].Value = true;
                    form.dataGridView4.Rows[0].Cells[0].Value = "Технологических ШС";
                    form.dataGridView4.Rows[0].Cells[1].Value = "Охрана с логикой Тревога";
                    form.dataGridView4.Rows[1].Cells[1].Value = "7";
                    form.dataGridView4.Rows[2].Cells[1].Value = "9";
                    form.dataGridView4.Rows[4].Cells[1].Value = true;
                    form.dataGridView4.Rows[27].Cells[0].Value = true;
                    form.dataGridView5.Rows[0].Cells[3].Value = "8 - Технологический ШС";
                    form.dataGridView8.Rows[0].Cells[0].Value = "1200";
                    form.dataGridView7.Rows[0].Cells[0].Value = new Passport("01-02-03-04-05-06");
                    form.dataGridView7.Rows[7].Cells[23].Value = new Passport("AA-BB-CC-DD-EE-FF");
                    // Writing first and only then disposing the form leaves nothing pending when
                    // the next form connects.
                    Write(form);
                }

                // A new start of the program, connected and read again.
                using (Form1 form = device.Connect())
                {
                    Read(form);
                    Assert.Equal("Пожарный", Cell(form.dataGridView1, 0, 3));
                    Assert.Equal("True", Cell(form.dataGridView1, 7, 3));
                    Assert.Equal("True", Cell(form.dataGridView1, 12, 3));
                    Assert.Equal("True", Cell(form.dataGridView1, 2, 0));
                    // Untouched neighbours of edited cells must stay False, so a write does not
                    // spill into other rows or columns.
                    Assert.Equal("False", Cell(form.dataGridView1, 3, 0));
                    Assert.Equal("5", Cell(form.dataGridView1, 9, 0));
                    Assert.Equal("120", Cell(form.dataGridView1, 11, 0));
                    Assert.Equal("ДА", Cell(form.dataGridView1, 15, 0));
                    Assert.Equal("Технологический", Cell(form.dataGridView1, 0, 5));
                    Assert.Equal("True", Cell(form.dataGridView1, 13, 5));
                    Assert.Equal("True", Cell(form.dataGridView1, 14, 10));
                    Assert.Equal("True", Cell(form.dataGridView2, 2, 1));
                    Assert.Equal("True", Cell(form.dataGridView2, 20, 1));
                    Assert.Equal("False", Cell(form.dataGridView2, 2, 0));
                    Assert.Equal("Технологических ШС", Cell(form.dataGridView4, 0, 0));
                    Assert.Equal("Охрана с логикой Тревога", Cell(form.dataGridView4, 0, 1));
                    // Row 3 of grid 4 was never edited. "Тревога" here comes from choosing "Охрана
                    // с логикой Тревога" in row 0.
                    Assert.Equal("Тревога", Cell(form.dataGridView4, 3, 1));
                    Assert.Equal("7", Cell(form.dataGridView4, 1, 1));
                    Assert.Equal("9", Cell(form.dataGridView4, 2, 1));
                    Assert.Equal("True", Cell(form.dataGridView4, 4, 1));
                    Assert.Equal("True", Cell(form.dataGridView4, 27, 0));
                    Assert.Equal("8 - Технологический ШС", Cell(form.dataGridView5, 0, 3));
                    Assert.Equal("1200", Cell(form.dataGridView8, 0, 0));
                    Assert.Equal("01-02-03-04-05-06", Cell(form.dataGridView7, 0, 0));
                    Assert.Equal("AA-BB-CC-DD-EE-FF", Cell(form.dataGridView7, 7, 23));
                    // Position (1, 0) was never given a key, so it must come back empty.
                    Assert.Equal("", Cell(form.dataGridView7, 1, 0));

                    // A key removed from the grid is deleted on the device.
                    form.dataGridView7.Rows[0].Cells[0].Value = null;
                    Write(form);
                    Read(form);
                    Assert.Equal("", Cell(form.dataGridView7, 0, 0));
                    Assert.Equal("AA-BB-CC-DD-EE-FF", Cell(form.dataGridView7, 7, 23));
                }
            }
        }

        /// <summary>
        /// The frames of one kind ("save", "key add", ...) that the stand-in received since
        /// character nStart of its log, each as the bytes from [6] on.
        /// </summary>
        private static string[] Received(Device device, int nStart, string strKind)
        {
            string strLog;
            // The Device writes its log from another thread, so the copy from nStart to the end is
            // taken under its lock.
            lock (device.Log)
                strLog = device.Log.ToString(nStart, device.Log.Length - nStart);
            // Keeps the receive lines whose end names the wanted kind. From each, it returns the
            // two space-separated words after the first eight, joined by one space, such as "02
            // 02".
            return strLog.Split('\n').Where(l => l.Contains(" RX ") && l.TrimEnd().EndsWith(strKind))
                .Select(l => string.Join(" ", l.Split(' ').Skip(8).Take(2))).ToArray();
        }

        [Fact]
        public void AdjustmentModeWriteSendsEachNumberOnceWithoutReset()
        {
            using (Device device = new Device(0, 8, 2))
            using (Form1 form = device.Connect())
            {
                // The program type is global state, so it is put back in finally; other tests
                // would otherwise run in m_Reg mode.
                CSettingProgramm.SetTypeProgram(TypeProgramm.m_Reg);
                try
                {
                    form.dataGridView7.Rows[1].Cells[1].Value = new Passport("A1-B2-C3-D4-E5-F6");
                    // Only log text after this point belongs to this write.
                    int nStart = device.Log.Length;
                    Ui.Handler(form, "toolStripSplitButton1_ButtonClick");
                    // In m_Reg mode the write is tracked by bSaveConfigReg instead of bSaveConfig.
                    Assert.True(form.bSaveConfigReg);
                    Assert.True(Ui.WaitFor(() => !form.bSaveConfigReg && !form.bSaveKeyTM, 30000), "the write did not end");
                    // The extra second of pumping lets the last frames reach the device log before
                    // it is scanned.
                    Ui.Pump(1000);

                    // Only the first word of each save frame is kept; each value must appear
                    // exactly once, and there must be 20 of them.
                    string[] saves = Received(device, nStart, "save").Select(s => s.Split(' ')[0]).ToArray();
                    string[] keys = Received(device, nStart, "key delete").Concat(Received(device, nStart, "key add")).ToArray();
                    Assert.Equal(20, saves.Distinct().Count());
                    Assert.Equal(saves.Length, saves.Distinct().Count());
                    // Delete and add frames together must cover 64 positions, each once. That is 8
                    // grid rows by 8 columns on this 8-loop device; the 24-loop test fills 192 = 8
                    // × 24.
                    Assert.Equal(64, keys.Distinct().Count());
                    Assert.Equal(keys.Length, keys.Distinct().Count());
                    // The single key entered is the only add, and no reset frame may follow the
                    // write.
                    Assert.Equal(new[] { "02 02" }, Received(device, nStart, "key add"));
                    Assert.Empty(Received(device, nStart, "reset"));
                }
                finally
                {
                    CSettingProgramm.SetTypeProgram(TypeProgramm.m_User);
                }
            }
        }

        [Fact]
        public void KeyDeletedFromTheGridMenuIsDeletedOnTheDevice()
        {
            using (Device device = new Device(0, 8, 2))
            using (Form1 form = device.Connect())
            {
                // The fifth node of the tree is selected before the keys are edited.
                form.treeView1.SelectedNode = form.treeView1.Nodes[4];
                form.dataGridView7.Rows[1].Cells[1].Value = new Passport("A1-B2-C3-D4-E5-F6");
                form.dataGridView7.Rows[2].Cells[2].Value = new Passport("11-22-33-44-55-66");
                Write(form);

                // Another cell is selected; the menu opens with the mouse on the key's cell.
                form.dataGridView7.CurrentCell = form.dataGridView7.Rows[5].Cells[2];
                // GetCellDisplayRectangle takes the column first, so this is row 1, column 1,
                // where the first key sits.
                System.Drawing.Rectangle cell = form.dataGridView7.GetCellDisplayRectangle(1, 1, false);
                System.Drawing.Point point = new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
                System.Windows.Forms.Cursor.Position = form.dataGridView7.PointToScreen(point);
                form.dataGridView7.ContextMenuStrip.Show(form.dataGridView7, point);
                // OnMouseDown is protected, so the menu item's press is raised through reflection
                // while the menu is open.
                typeof(System.Windows.Forms.ToolStripItem).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form.удалитьКлючToolStripMenuItem, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0) });
                form.dataGridView7.ContextMenuStrip.Close();
                Assert.Null(form.dataGridView7.Rows[1].Cells[1].Value);

                int nStart = device.Log.Length;
                Write(form);
                // The next write must delete the cleared position and add back only the key still
                // in the grid.
                Assert.Contains("02 02", Received(device, nStart, "key delete"));
                Assert.Equal(new[] { "03 03" }, Received(device, nStart, "key add"));
            }
        }

        [Fact]
        public void KeyNotCompleteOrEnteredTwiceIsRefused()
        {
            using (Device device = new Device(0, 24, 2))
            using (Form1 form = device.Connect())
            {
                // Blank pairs, a text short of six pairs, a pair half typed.
                foreach (string strKey in new[] { "06-05-  -  -  -  ", "06-05", "01-02-03-04-05-0 " })
                {
                    Ui.Messages.Clear();
                    // Each bad text goes into the same position. The write must be refused at once
                    // and a message must name the key as not complete.
                    form.dataGridView7.Rows[0].Cells[1].Value = new Passport(strKey);
                    Ui.Handler(form, "toolStripSplitButton1_ButtonClick");
                    Assert.False(form.bSaveConfig);
                    Assert.True(Ui.WaitFor(() => Ui.Messages.Any(m => m.Contains("введён не полностью"))));
                }

                form.dataGridView7.Rows[0].Cells[1].Value = new Passport("01-02-03-04-05-06");
                // The same key at a second position makes the write refuse with a message naming
                // the key as entered twice.
                form.dataGridView7.Rows[3].Cells[9].Value = new Passport("01-02-03-04-05-06");
                Ui.Handler(form, "toolStripSplitButton1_ButtonClick");
                Assert.False(form.bSaveConfig);
                Assert.True(Ui.WaitFor(() => Ui.Messages.Any(m => m.Contains("введён дважды"))));

                // Every position may hold a key of its own.
                for (int i = 0; i < 192; i++)
                    form.dataGridView7.Rows[i % 8].Cells[i / 8].Value = new Passport(string.Format("A0-{0:X2}-01-02-03-04", i));
                Ui.Handler(form, "toolStripSplitButton1_ButtonClick");
                // With every key complete and distinct, the write starts.
                Assert.True(form.bSaveConfig);
            }
        }

        [Fact]
        public void OldFirmwareRoundTripAndFactorySettings()
        {
            using (Device device = new Device(0, 8, 1))
            {
                using (Form1 form = device.Connect())
                {
                    // A device with firmware 1 reads back other defaults in grid 4 than the
                    // firmware 2 device: "Пожар" and "Охрана с логикой Тревога".
                    Read(form);
                    Assert.Equal("Пожар", Cell(form.dataGridView4, 0, 0));
                    Assert.Equal("Охрана с логикой Тревога", Cell(form.dataGridView4, 0, 1));
                    form.dataGridView4.Rows[0].Cells[0].Value = "Технологических ШС";
                    form.dataGridView4.Rows[0].Cells[1].Value = "Охрана с логикой Охрана";
                    form.dataGridView4.Rows[3].Cells[1].Value = "Охрана";
                    form.dataGridView2.Rows[7].Cells[0].Value = true;
                    form.dataGridView1.Rows[0].Cells[7].Value = "Не используется";
                    form.dataGridView7.Rows[2].Cells[7].Value = new Passport("10-20-30-40-50-60");
                    Write(form);
                }
                using (Form1 form = device.Connect())
                {
                    Read(form);
                    Assert.Equal("Технологических ШС", Cell(form.dataGridView4, 0, 0));
                    Assert.Equal("Охрана с логикой Охрана", Cell(form.dataGridView4, 0, 1));
                    Assert.Equal("Охрана", Cell(form.dataGridView4, 3, 1));
                    Assert.Equal("True", Cell(form.dataGridView2, 7, 0));
                    Assert.Equal("Не используется", Cell(form.dataGridView1, 0, 7));
                    Assert.Equal("10-20-30-40-50-60", Cell(form.dataGridView7, 2, 7));

                    // The reset is confirmed through Ui.Answer. It counts as done when
                    // bDefaultConfig clears, and a fresh read then checks that edited values and
                    // the key are back to their defaults.
                    Ui.Answer = System.Windows.Forms.DialogResult.OK;
                    Ui.Handler(form, "toolStripButton4_Click");
                    Assert.True(Ui.WaitFor(() => !form.bDefaultConfig));
                    Read(form);
                    Assert.Equal("Пожар", Cell(form.dataGridView4, 0, 0));
                    Assert.Equal("False", Cell(form.dataGridView2, 7, 0));
                    Assert.Equal("Охранный", Cell(form.dataGridView1, 0, 7));
                    Assert.Equal("", Cell(form.dataGridView7, 2, 7));
                }
            }
        }

        [Fact]
        public void RelayCodesAreTheInverseOfTheDecodingByFirmware()
        {
            using (Form1 form = Ui.NewForm())
            {
                // Each pair holds the choice for row 0 and the value expected in row 3. Rows 0 and
                // 3 are both set before a record is built.
                string[][] relays = {
                    new[] { "Пожар", "" }, new[] { "Охрана с логикой Охрана", "Охрана" }, new[] { "Охрана с логикой Тревога", "Тревога" },
                    new[] { "Технологических ШС", "" } };
                foreach (byte byFirmware in new byte[] { 1, 2 })
                {
                    // An info frame with the firmware byte switches the form between firmware 1
                    // and 2 before encoding.
                    form.Data.GetData(Frames.Info(0, 24, byFirmware), form, ref form.Passport, ref form.CodeDevise);
                    foreach (string[] relay in relays)
                    {
                        form.dataGridView4.Rows[0].Cells[1].Value = relay[0];
                        form.dataGridView4.Rows[3].Cells[1].Value = relay[1];
                        // GetSaveRecord turns the grid into the bytes of record 47.
                        byte[] byRecord = form.GetSaveRecord(47);

                        // The form is reset to defaults after encoding, so the check below can
                        // only pass if the value comes from the frame.
                        form.Data.DefaultDevice(form);
                        form.bLoadConfig = true;
                        form.m_sNumberSh = 47;
                        // The reply data is the record number, 47, followed by the encoded bytes,
                        // as a 0x8D frame received while bLoadConfig is set.
                        byte[] byData = new byte[14];
                        byData[0] = 47;
                        byRecord.CopyTo(byData, 1);
                        Assert.True(form.Data.GetData(Frames.Make(0x8D, byData), form, ref form.Passport, ref form.CodeDevise));
                        Assert.Equal(relay[0], Cell(form.dataGridView4, 0, 1));
                    }
                }
                // The load flag was raised by hand, so it is dropped before the form is disposed.
                form.bLoadConfig = false;
            }
        }
    }
}
