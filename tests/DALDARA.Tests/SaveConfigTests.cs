using System.IO;
using Программатор_DALDARA;
using Xunit;

namespace DALDARA.Tests
{
    public class SaveConfigTests
    {
        [Fact]
        public void PanelSettingsFileRoundTrip()
        {
            string strFile = Path.GetTempFileName();
            using (Form1 form = Ui.NewForm())
            {
                form.dataGridView1.Rows[0].Cells[20].Value = "Пожарный";
                form.dataGridView1.Rows[3].Cells[1].Value = true;
                form.dataGridView1.Rows[11].Cells[23].Value = "3000";
                form.dataGridView2.Rows[22].Cells[3].Value = true;
                form.dataGridView4.Rows[0].Cells[1].Value = "Технологических ШС";
                form.dataGridView4.Rows[27].Cells[0].Value = true;
                form.dataGridView5.Rows[0].Cells[2].Value = "7 - Блок речевого оповещения (5 минут)";
                form.dataGridView7.Rows[7].Cells[23].Value = new PassportEditControl.Passport("01-02-03-04-05-06");
                form.dataGridView8.Rows[0].Cells[1].Value = "5000";

                CSaveConfig config = new CSaveConfig();
                config.PathIniFile(strFile);
                config.SetVersionProgram("1.0.2.0");
                config.SaveIniFileVersion("1.0.2.0");
                config.SaveIniFileConfigDevice(form);
                Assert.Contains("TimeAvtoPerevzyatie     =2500", File.ReadAllText(strFile, System.Text.Encoding.GetEncoding(1251)));

                form.Data.DefaultDevice(form);
                config = new CSaveConfig();
                config.PathIniFile(strFile);
                config.ReadIniFileVersion();
                config.ReadIniFileConfigDevice(form);

                Assert.Equal("Пожарный", form.dataGridView1.Rows[0].Cells[20].Value);
                Assert.Equal(true, form.dataGridView1.Rows[3].Cells[1].Value);
                Assert.Equal(2500, form.dataGridView1.Rows[11].Cells[23].Value);
                Assert.Equal(true, form.dataGridView2.Rows[22].Cells[3].Value);
                Assert.Equal("Технологических ШС", form.dataGridView4.Rows[0].Cells[1].Value);
                Assert.Equal(true, form.dataGridView4.Rows[27].Cells[0].Value);
                Assert.Equal("7 - Блок речевого оповещения (5 минут)", form.dataGridView5.Rows[0].Cells[2].Value);
                Assert.Equal("01-02-03-04-05-06", ((PassportEditControl.Passport)form.dataGridView7.Rows[7].Cells[23].Value).Number);
                Assert.Equal("5000", form.dataGridView8.Rows[0].Cells[1].Value);
            }
            File.Delete(strFile);
        }
    }
}
