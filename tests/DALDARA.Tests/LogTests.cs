/*
 * Drives the event log of a Form1 two ways. Some tests run it against a connected Device object;
 * others feed hand-built record frames straight into ReadData.GetData. The device tests go through
 * the form's own button handlers and poll its busy flags until a read or clock set ends. The frame
 * tests set m_bReadLog and the record address by hand, then check the countdown and the grid rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Программатор_DALDARA;
using Xunit;

namespace DALDARA.Tests
{
    public class LogTests
    {
        private static void ReadLog(Form1 form)
        {
            // m_bLoadLog is private, so it is read through reflection. The read counts as finished
            // when that flag drops, within 30 seconds.
            Ui.Handler(form, "toolStripButton2_Click");
            Assert.True(Ui.WaitFor(() => !(bool)typeof(Form1).GetField("m_bLoadLog", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form), 30000), "the log read did not end");
        }

        private static string[] Rows(Form1 form)
        {
            // A row is identified by cells 3 and 4 joined with "|". This lets rows be counted and
            // compared as plain strings.
            return form.dataGridView3.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value + "|" + r.Cells[4].Value).ToArray();
        }

        [Fact]
        public void LogReadShowsEachEventOnce()
        {
            using (Device device = new Device(0, 24, 2))
            using (Form1 form = device.Connect())
            {
                Ui.Pump(1100);
                // toolStripButton3 sets the device clock; the test waits for m_bSetTimeDevice to
                // clear before going on.
                Ui.Handler(form, "toolStripButton3_Click");
                Assert.True(Ui.WaitFor(() => !form.m_bSetTimeDevice));
                Ui.Pump(1100);
                Ui.Answer = DialogResult.OK;
                Ui.Handler(form, "перезагрузитьПриборToolStripMenuItem_Click");
                // The reset's event comes as a live record.
                Assert.True(Ui.WaitFor(() => form.dataGridView3.Rows.Count == 2));

                // The log should now hold three events: the clock set and two power-on events.
                ReadLog(form);
                string[] rows = Rows(form);
                Assert.Equal(3, rows.Length);
                Assert.Equal(2, rows.Count(r => r == "ВКЛ|включение"));
                Assert.Contains("ЧАСЫ|установлено время в регистраторе", rows);
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), form.dataGridView3.Rows[0].Cells[0].Value);
                // The progress label reports the records read out of 1023.
                Assert.Equal("Прочитано 3 из 1023", form.ReadConfig.label1.Text);

                // A second read shows the same rows again, none twice.
                ReadLog(form);
                // Both reads are sorted before comparing, so only the set of rows must match, not
                // their order.
                Assert.Equal(rows.OrderBy(r => r), Rows(form).OrderBy(r => r));
            }
        }

        [Fact]
        public void EmptyLogEndsTheRead()
        {
            // Each extra string is passed on to the Device when it is built. Here it gives a
            // device whose log is empty.
            using (Device device = new Device(0, 24, 2, 7, "--empty-log"))
            using (Form1 form = device.Connect())
            {
                Ui.Messages.Clear();
                ReadLog(form);
                Assert.Equal(0, form.dataGridView3.Rows.Count);
                Assert.True(Ui.WaitFor(() => Ui.Messages.Contains("Журнал пуст")));
            }
        }

        [Fact]
        public void ClockSetRemovesDrift()
        {
            using (Device device = new Device(0, 24, 2, 7, "--clock-offset -3600"))
            using (Form1 form = device.Connect())
            {
                // Status item 4 is expected to show while the device clock is off by an hour, and
                // to hide once the clock is set.
                Assert.True(Ui.WaitFor(() => form.statusStrip1.Items[4].Visible));
                Ui.Handler(form, "toolStripButton3_Click");
                Assert.True(Ui.WaitFor(() => !form.m_bSetTimeDevice));
                Assert.True(Ui.WaitFor(() => !form.statusStrip1.Items[4].Visible));
                // Item 3 must then show the PC's current date and minute, with two spaces between
                // the two parts.
                Assert.StartsWith(DateTime.Now.ToString("dd.MM.yyyy  HH:mm"), form.statusStrip1.Items[3].Text);
            }
        }

        private static byte[] Record(byte byEvent, byte byNumber, int nTime, int nAddress)
        {
            // Builds a frame with code 0x86. Its data is 1, the event, the number and 0, then the
            // time as four bytes low byte first and the address as two bytes. An address of 1023
            // goes out as FF 03.
            return Frames.Make(0x86, 1, byEvent, byNumber, 0, (byte)nTime, (byte)(nTime >> 8), (byte)(nTime >> 16), (byte)(nTime >> 24),
                               (byte)nAddress, (byte)(nAddress >> 8));
        }

        [Fact]
        public void CountdownWrapsAndSkipsRepeatedRecords()
        {
            using (Form1 form = Ui.NewForm())
            {
                form.m_bReadLog = true;
                form.m_lAdrressRecord = 0;
                form.m_lShowRecord = 0;
                int nTime = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                // During a read, each record sets the next address to fetch. Address 2 gives 1.
                form.Data.GetData(Record(9, 0, nTime, 2), form, ref form.Passport, ref form.CodeDevise);
                Assert.Equal(1, form.m_lAdrressRecord);
                form.Data.GetData(Record(12, 5, nTime - 60, 1), form, ref form.Passport, ref form.CodeDevise);
                // Address 1 leads to 1023, not 0, so the countdown wraps to the top.
                Assert.Equal(1023, form.m_lAdrressRecord);
                form.Data.GetData(Record(12, 5, nTime - 60, 1023), form, ref form.Passport, ref form.CodeDevise);
                Assert.Equal(1022, form.m_lAdrressRecord);
                // The third record repeats the second in all but its address, so only two rows
                // result.
                Assert.Equal(2, form.dataGridView3.Rows.Count);
                // Record number 5 shows as "Шлейф5" in column 2 and "КЛЮЧ05" in column 3 for event
                // 12.
                Assert.Equal("Шлейф5", form.dataGridView3.Rows[1].Cells[2].Value);
                Assert.Equal("КЛЮЧ05", form.dataGridView3.Rows[1].Cells[3].Value);

                // A record that arrives outside a read goes on top.
                form.m_bReadLog = false;
                // With m_bReadLog off, the new record is put at row 0 instead of being appended.
                form.Data.GetData(Record(16, 0, nTime + 5, 3), form, ref form.Passport, ref form.CodeDevise);
                Assert.Equal("ЧАСЫ", form.dataGridView3.Rows[0].Cells[3].Value);
            }
        }

        [Fact]
        public void LogRequestErrorReplySetsMessageError()
        {
            using (Form1 form = Ui.NewForm())
            {
                form.m_bReadLog = true;
                // A frame with code 0x87 and one zero data byte, received during a log read, must
                // set m_bMessageError.
                form.Data.GetData(Frames.Make(0x87, 0), form, ref form.Passport, ref form.CodeDevise);
                Assert.True(form.m_bMessageError);
            }
        }
    }
}
