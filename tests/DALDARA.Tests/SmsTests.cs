/*
 * Tests the SMS page of Form1: phone rows, loop masks, the limit box and the table of message code
 * texts. Two tests write through the form's handlers to a Device of type 6, then read back in a
 * fresh Form1, with firmware 2 and firmware 1. The rest feed 0x8D frames straight into
 * ReadData.GetData, call GetSmsRecord for the bytes a save would send, or raise grid handlers with
 * m_RowIndex and m_ColumnIndex set first.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Программатор_DALDARA;
using HSEditControl;
using TelefonEditControl;
using Xunit;

namespace DALDARA.Tests
{
    public class SmsTests
    {
        private static void Read(Form1 form)
        {
            // The read ends when bLoadSMSConfig clears, within 30 seconds.
            form.toolStripButton7_Click(null, EventArgs.Empty);
            Assert.True(Ui.WaitFor(() => !form.bLoadSMSConfig, 30000), "the read did not end");
        }

        private static void Write(Form1 form)
        {
            Ui.Handler(form, "toolStripButton5_Click");
            // bSaveConfigSMS is already set when the handler returns and clears when the write
            // ends.
            Assert.True(form.bSaveConfigSMS);
            Assert.True(Ui.WaitFor(() => !form.bSaveConfigSMS, 30000), "the write did not end");
        }

        private static string Phone(Form1 form, int nRow)
        {
            Telefon telefon = form.dataGridView6.Rows[nRow].Cells[0].Value as Telefon;
            // A row without a Telefon yields null. Trailing spaces of the stored number are
            // dropped before comparing.
            return telefon == null ? null : telefon.Number.TrimEnd();
        }

        private static HS Loops(params int[] nLoops)
        {
            // Loop i, counted from 1, becomes "true" when it is listed and "false" otherwise,
            // giving the 24 strings HS takes in order.
            string[] str = Enumerable.Range(1, 24).Select(i => nLoops.Contains(i) ? "true" : "false").ToArray();
            return new HS(str[0], str[1], str[2], str[3], str[4], str[5], str[6], str[7], str[8], str[9], str[10], str[11],
                          str[12], str[13], str[14], str[15], str[16], str[17], str[18], str[19], str[20], str[21], str[22], str[23]);
        }

        private static void EditAndWrite(Form1 form, bool bNewFirmware)
        {
            form.dataGridView6.Rows[0].Cells[0].Value = new Telefon("89001234567");
            form.dataGridView6.Rows[0].Cells[2].Value = true;
            form.dataGridView6.Rows[0].Cells[5].Value = true;
            // Loop 17 is used with firmware 2 and loop 8 with firmware 1. Loop 1 is set in both
            // cases.
            form.dataGridView6.Rows[0].Cells[3].Value = bNewFirmware ? Loops(1, 17) : Loops(1, 8);
            form.dataGridView6.Rows[1].Cells[0].Value = new Telefon("112");
            form.dataGridView6.Rows[1].Cells[10].Value = true;
            form.toolStripTextBox1.Text = "2560";

            Ui.Handler(form, "toolStripButton6_Click");
            // toolStripButton6 must leave exactly one DialogEvidence open. Rows 1 and 6 of its
            // third column hold the code texts checked later through GetRgs.
            DialogEvidence dialog = Application.OpenForms.OfType<DialogEvidence>().Single();
            dialog.dataGridView1.Rows[1].Cells[2].Value = "ВЗЯТ ОХР";
            dialog.dataGridView1.Rows[6].Cells[2].Value = "ТРЕВОГА";
            dialog.Close();

            // The three menu handlers run before the write, so the phone settings, the limit and
            // the code table are all included.
            Ui.Handler(form, "сохранятьНастройкиДляТелефоновToolStripMenuItem_Click");
            Ui.Handler(form, "сохранятьToolStripMenuItem_Click");
            Ui.Handler(form, "сохранятьТаблицуКодовСообщенийToolStripMenuItem_Click");
            Write(form);
        }

        private static void AssertWritten(Form1 form, bool bNewFirmware)
        {
            Assert.Equal("89001234567", Phone(form, 0));
            Assert.Equal(true, form.dataGridView6.Rows[0].Cells[2].Value);
            Assert.Equal(true, form.dataGridView6.Rows[0].Cells[5].Value);
            // Column 4 was not ticked and must still read false, so flags do not spill into their
            // neighbours.
            Assert.Equal(false, form.dataGridView6.Rows[0].Cells[4].Value);
            HS loops = (HS)form.dataGridView6.Rows[0].Cells[3].Value;
            Assert.Equal("true", loops.Number);
            // With Loops(1, 17), Number16 is true and Number7 false. With Loops(1, 8) it is the
            // other way round.
            Assert.Equal(bNewFirmware ? "true" : "false", loops.Number16);
            Assert.Equal(bNewFirmware ? "false" : "true", loops.Number7);
            Assert.Equal("112", Phone(form, 1));
            Assert.Equal(true, form.dataGridView6.Rows[1].Cells[10].Value);
            // Row 2 was never given a phone and must stay empty.
            Assert.Null(Phone(form, 2));
            Assert.Equal("2560", form.toolStripTextBox1.Text);
            Assert.Equal("ВЗЯТ ОХР", form.CodeDevise.GetRgs(1).Trim());
            Assert.Equal("ТРЕВОГА", form.CodeDevise.GetRgs(6).Trim());
        }

        [Fact]
        public void SettingsRoundTripAndFactoryReset()
        {
            // The device is kept across both forms, so the second form can only find the values on
            // the device.
            using (Device device = new Device(6, 0, 2))
            {
                using (Form1 form = device.Connect())
                {
                    Read(form);
                    Assert.Null(Phone(form, 0));
                    EditAndWrite(form, true);
                }
                using (Form1 form = device.Connect())
                {
                    Read(form);
                    AssertWritten(form, true);

                    Ui.Answer = DialogResult.OK;
                    // The reset is confirmed through Ui.Answer. The test waits for
                    // bDefaultConfigSMS to clear and for the progress button to show, and only
                    // then reads again.
                    Ui.Handler(form, "toolStripButton10_Click");
                    Assert.True(Ui.WaitFor(() => !form.bDefaultConfigSMS));
                    Assert.True(Ui.WaitFor(() => form.ReadConfig.button1.Visible), "the progress did not end");
                    Read(form);
                    Assert.Null(Phone(form, 0));
                    // After the reset there is no phone, the limit shows "0" and code text 1 is
                    // blank.
                    Assert.Equal("0", form.toolStripTextBox1.Text);
                    Assert.Equal("", form.CodeDevise.GetRgs(1).Trim());
                }
            }
        }

        [Fact]
        public void OldFirmwareKeepsPhoneFlagsAndLoopsInOneRecord()
        {
            // The same edits are made on a firmware 1 device, with loop 8 in place of loop 17,
            // then read back.
            using (Device device = new Device(6, 0, 1, 7))
            {
                using (Form1 form = device.Connect())
                {
                    Read(form);
                    EditAndWrite(form, false);
                }
                using (Form1 form = device.Connect())
                {
                    Read(form);
                    AssertWritten(form, false);
                }
            }
        }

        [Fact]
        public void LimitAndCodeMessageDecoding()
        {
            using (Form1 form = Ui.NewForm())
            {
                // An info frame with type 6 and firmware 2 sets up the form. bGetInfoSystem is
                // cleared so the next frames are taken as SMS records.
                form.Data.GetData(Frames.Info(6, 0, 2), form, ref form.Passport, ref form.CodeDevise);
                form.bGetInfoSystem = false;
                form.bLoadSMSConfig = true;
                byte[][] limits = { new byte[] { 0x00, 0x01 }, new byte[] { 0, 0 } };
                string[] strShown = { "2560", "0" };
                for (int i = 0; i < limits.Length; i++)
                {
                    // Record 33 carries the limit. Bytes 00 01 show as "2560" and two zero bytes
                    // as "0".
                    form.m_sNumberSh = 33;
                    byte[] byData = new byte[14];
                    byData[0] = 33;
                    limits[i].CopyTo(byData, 1);
                    form.Data.GetData(Frames.Make(0x8D, byData), form, ref form.Passport, ref form.CodeDevise);
                    Assert.Equal(strShown[i], form.toolStripTextBox1.Text);
                }

                form.m_sNumberSh = 40;
                byte[] byText = new byte[14];
                byText[0] = 40;
                // Record 40 carries the text of code 4 as Windows-1251 bytes, with zeros after it.
                // GetRgs returns it padded with spaces to 11 characters.
                Encoding.GetEncoding(1251).GetBytes("ПОЖАР Ё").CopyTo(byText, 1);
                form.Data.GetData(Frames.Make(0x8D, byText), form, ref form.Passport, ref form.CodeDevise);
                Assert.Equal("ПОЖАР Ё    ", form.CodeDevise.GetRgs(4));

                // The save frame carries the user's text in the same bytes.
                form.bAccessSaveTable = true;
                // With the table access flag set, the record built for 40 must equal the 13
                // received bytes, trailing zeros included.
                form.CodeDevise.SetRGSU("ПОЖАР Ё", 4);
                Assert.Equal(byText.Skip(1).Take(13).ToArray(), form.GetSmsRecord(40));
                form.bAccessSaveLimite = true;
                form.toolStripTextBox1.Text = "2560";
                // The limit goes the other way: "2560" in the box encodes back to 00 01.
                Assert.Equal(new byte[] { 0x00, 0x01 }, form.GetSmsRecord(33).Take(2).ToArray());
                // bLoadSMSConfig was raised by hand and is dropped before the form is disposed.
                form.bLoadSMSConfig = false;
            }
        }

        [Fact]
        public void PhoneGridRules()
        {
            using (Form1 form = Ui.NewForm())
            {
                // The third tab is selected before the grid handlers run.
                form.tabControl1.SelectedIndex = 2;
                // A number another row holds: that row takes the number left free.
                form.m_RowIndex = 0;
                form.m_ColumnIndex = 1;
                ComboBox combo = new ComboBox();
                combo.Text = "3";
                // Row 0 takes "3" from the combo. Row 2, which held 3, gets "1", the number row 0
                // gave up.
                Ui.Handler(form, "cmbSms_DropDownClosed", combo);
                Assert.Equal("3", form.dataGridView6.Rows[0].Cells[1].Value);
                Assert.Equal("1", form.dataGridView6.Rows[2].Cells[1].Value);

                // A phone typed in the cell's editor is stored, and the cell shows it as its
                // formatted value type says.
                DataGridViewCell phone = form.dataGridView6.Rows[6].Cells[0];
                form.dataGridView6.CurrentCell = phone;
                // The phone is entered through the cell's own editor, not by setting Value, so the
                // parsing the column does is covered.
                form.dataGridView6.BeginEdit(false);
                form.dataGridView6.EditingControl.Text = "89005556677";
                form.dataGridView6.EndEdit();
                Assert.Equal("89005556677", Phone(form, 6));
                // The formatted value must be of the column's formatted value type, or the grid
                // cannot paint it.
                Assert.IsType(phone.FormattedValueType, phone.FormattedValue);

                // The loop column needs the zero flag.
                form.dataGridView6.Rows[4].Cells[0].Value = new Telefon("5551234");
                form.m_RowIndex = 4;
                form.m_ColumnIndex = 3;
                Ui.Messages.Clear();
                // Clicking loop column 3 of a row with a phone but without the flag in column 2
                // shows the message for the missing zero flag.
                Ui.Handler(form, "dataGridView6_CellMouseUp", form.dataGridView6,
                    new DataGridViewCellMouseEventArgs(3, 4, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Assert.True(Ui.WaitFor(() => Ui.Messages.Contains("Не установлен нулевой признак")));

                // A row without a phone keeps no flags.
                form.dataGridView6.Rows[5].Cells[2].Value = true;
                form.dataGridView6.Rows[5].Cells[7].Value = true;
                form.m_RowIndex = 5;
                form.m_ColumnIndex = 7;
                Ui.Handler(form, "dataGridView6_CellMouseUp", form.dataGridView6,
                    new DataGridViewCellMouseEventArgs(7, 5, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                // Row 5 has no phone, so the click clears both flags that were set.
                Assert.Equal(false, form.dataGridView6.Rows[5].Cells[2].Value);
                Assert.Equal(false, form.dataGridView6.Rows[5].Cells[7].Value);

                // Deleting a phone clears its row.
                form.dataGridView6.Rows[4].Cells[2].Value = true;
                form.dataGridView6.Rows[4].Cells[3].Value = Loops(2);
                form.m_RowIndex = 4;
                form.m_ColumnIndex = 0;
                // Deleting the phone at row 4 also clears its loop mask and resets its zero flag
                // to false.
                Ui.Handler(form, "удалитьНомерТелефонаToolStripMenuItem_Click");
                Assert.Null(form.dataGridView6.Rows[4].Cells[0].Value);
                Assert.Null(form.dataGridView6.Rows[4].Cells[3].Value);
                Assert.Equal(false, form.dataGridView6.Rows[4].Cells[2].Value);

                // The limit box takes digits only, 9990 at most.
                KeyPressEventArgs key = new KeyPressEventArgs('x');
                Ui.Handler(form, "toolStripTextBox1_KeyPress", form.toolStripTextBox1, key);
                // A letter is marked handled, so the box does not take it.
                Assert.True(key.Handled);
                form.toolStripTextBox1.Text = "12345";
                Ui.Handler(form, "toolStripTextBox1_KeyUp", form.toolStripTextBox1, new KeyEventArgs(Keys.D5));
                // On key up, a value over the maximum is cut back to 9990.
                Assert.Equal("9990", form.toolStripTextBox1.Text);
            }
        }
    }
}
