/*
 * Connects the form to device processes through Device and checks what the info reply sets: the
 * status bar's type, loop count and clock, which tab pages and buttons are enabled, and which loop
 * columns and rows are visible. Each test opens its own Device and form, and the using blocks
 * dispose the form before the device. A disconnect is made by running the connect button's handler
 * while the port is open, and Device.Connect(form) connects the same form again.
 */
using System;
using Программатор_DALDARA;
using Xunit;

namespace DALDARA.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void PanelInfoSetsStatusAndClock()
        {
            // By the constructor's parameters this is type 0 with 24 loops and firmware 2, and the
            // status bar is expected to show the 24.
            using (Device device = new Device(0, 24, 2))
            using (Form1 form = device.Connect())
            {
                Assert.Equal("    Тип: «Гранд МАГИСТР Арс» Шлейфов: 24", form.statusStrip1.Items[5].Text);
                // The clock item is polled rather than read once, and only its date part is
                // compared, so the time of day does not matter.
                Assert.True(Ui.WaitFor(() => form.statusStrip1.Items[3].Text.StartsWith(DateTime.Now.ToString("dd.MM.yyyy"))));
                Assert.False(form.statusStrip1.Items[4].Visible);
                Assert.True(form.tabPage3.Enabled);
                // With 24 loops, column 23 (the 24th loop) is shown.
                Assert.True(form.dataGridView1.Columns[23].Visible);
                Assert.True(form.dataGridView1.Rows[15].Visible);

                // Disconnect, and connect again.
                form.toolStripButton1_Click(null, EventArgs.Empty);
                Assert.False(form.serialPort1.IsOpen);
                device.Connect(form);
                // A second info reply on the same form leaves the loop count at 24.
                Assert.Equal(24, CountShDevise.GetCountSHDevice());
            }
        }

        [Fact]
        public void OldPanelHidesLoopsAndRows()
        {
            // With 8 loops and firmware 1, column 7 is the last loop column shown, and the asserts
            // below expect columns and rows from there on to be hidden in several grids.
            using (Device device = new Device(0, 8, 1))
            using (Form1 form = device.Connect())
            {
                Assert.Equal("    Тип: «Гранд МАГИСТР Арс» Шлейфов: 8", form.statusStrip1.Items[5].Text);
                Assert.True(form.dataGridView1.Columns[7].Visible);
                Assert.False(form.dataGridView1.Columns[8].Visible);
                Assert.False(form.dataGridView7.Columns[23].Visible);
                Assert.False(form.dataGridView2.Rows[8].Visible);
                Assert.False(form.dataGridView4.Rows[12].Visible);
                Assert.False(form.dataGridView1.Rows[13].Visible);
            }
        }

        [Fact]
        public void SmsModuleEnablesOnlyItsPageAndAPanelAfterItIsWritable()
        {
            // Two script processes run at once on different links, so the SMS module and the panel
            // can be connected one after the other on one form.
            using (Device device = new Device(6, 0, 2))
            using (Device panel = new Device(0, 24, 2, 7, "", "/dev/ttyUSB62"))
            using (Form1 form = device.Connect())
            {
                Assert.Equal("    Тип: Модуль SMS", form.statusStrip1.Items[5].Text);
                Assert.True(form.tabPage2.Enabled);
                Assert.False(form.tabPage1.Enabled);
                Assert.False(form.tabPage3.Enabled);
                Assert.Same(form.tabPage2, form.tabControl1.SelectedTab);
                Assert.False(form.toolStripButton4.Enabled);

                // Disconnected, the box listed again keeps the chosen port; a panel connected
                // after the SMS module can be written and reset.
                form.toolStripButton1_Click(null, EventArgs.Empty);
                form.toolStripComboBox1.SelectedIndex = 1;
                object chosen = form.toolStripComboBox1.SelectedItem;
                // After the list's drop-down handler runs, the item chosen before must still be
                // selected.
                Ui.Handler(form, "toolStripComboBox1_DropDown");
                Assert.Equal(chosen, form.toolStripComboBox1.SelectedItem);
                panel.Connect(form);
                Assert.True(form.toolStripButton4.Enabled);
                Assert.True(form.toolStripSplitButton1.Enabled);
            }
        }
    }
}
