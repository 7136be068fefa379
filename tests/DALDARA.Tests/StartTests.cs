/*
 * Opens the program's main window through Ui.NewForm and checks the values its grids start with.
 * It also checks that selecting each tree node shows only one grid, and that the groups page drops
 * the ticks of a loop whose type changed.
 */
using System;
using System.Windows.Forms;
using Программатор_DALDARA;
using Xunit;

namespace DALDARA.Tests
{
    public class StartTests
    {
        [Fact]
        public void WindowOpensWithDefaults()
        {
            using (Form1 form = Ui.NewForm())
            {
                // Every one of the 24 cells in row 0 starts as "Охранный".
                for (int i = 0; i < 24; i++)
                    Assert.Equal("Охранный", form.dataGridView1.Rows[0].Cells[i].Value);
                Assert.Equal("ВНУТ", form.dataGridView1.Rows[15].Cells[23].Value);
                Assert.Equal("Пожар", form.dataGridView4.Rows[0].Cells[0].Value);
                Assert.Equal("Охрана с логикой Охрана", form.dataGridView4.Rows[0].Cells[1].Value);
                Assert.Equal("2 - Сирена (5 минут)", form.dataGridView5.Rows[0].Cells[0].Value);
                Assert.Equal("2600", form.dataGridView8.Rows[0].Cells[0].Value);
                Assert.Equal("8", form.dataGridView6.Rows[7].Cells[1].Value);
                Assert.Equal(false, form.dataGridView6.Rows[0].Cells[2].Value);
            }
        }

        [Fact]
        public void TreeSwitchesGrids()
        {
            using (Form1 form = Ui.NewForm())
            {
                DataGridView[] grids = { form.dataGridView1, form.dataGridView2, form.dataGridView4, form.dataGridView5, form.dataGridView7, form.dataGridView8 };
                // Node i must show only grids[i], so the array order has to follow the tree's node
                // order; the pump lets the selection handler run.
                for (int i = 0; i < 6; i++)
                {
                    form.treeView1.SelectedNode = form.treeView1.Nodes[i];
                    Ui.Pump(50);
                    for (int j = 0; j < 6; j++)
                        Assert.Equal(i == j, grids[j].Visible);
                }
                // A loop whose type changed loses its groups when the groups page is shown.
                form.treeView1.SelectedNode = form.treeView1.Nodes[1];
                form.dataGridView2.Rows[2].Cells[1].Value = true;
                form.dataGridView1.Rows[0].Cells[2].Value = "Пожарный";
                // Leaving node 1 and selecting it again is what shows the groups page anew.
                form.treeView1.SelectedNode = form.treeView1.Nodes[0];
                form.treeView1.SelectedNode = form.treeView1.Nodes[1];
                Assert.Equal(false, form.dataGridView2.Rows[2].Cells[1].Value);
                // Column 2 of dataGridView1 matches row 2 here, so that row's header takes the new
                // type.
                Assert.Equal("ШС3 Пожарный", form.dataGridView2.Rows[2].HeaderCell.Value);
            }
        }
    }
}
