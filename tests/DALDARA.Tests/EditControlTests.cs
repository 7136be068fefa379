using System.Text;
using Программатор_DALDARA;
using PassportEditControl;
using TelefonEditControl;
using Xunit;

namespace DALDARA.Tests
{
    public class EditControlTests
    {
        [Fact]
        public void KeyReplyIsFormattedForKeyToInt()
        {
            using (Form1 form = Ui.NewForm())
            {
                form.m_sNumberSh = 3;
                form.m_sNumberImemTM = 2;
                Assert.True(form.Data.GetData(Frames.Make(0x9C, 3, 2, 0, 0x01, 0x02, 0x03, 0x04, 0x05, 0xAB), form, ref form.Passport, ref form.CodeDevise));

                Passport key = (Passport)form.dataGridView7.Rows[1].Cells[2].Value;
                Assert.Equal("AB-05-04-03-02-01", key.Number);
                byte[] byKey = new byte[6];
                Assert.True(form.Data.KeyToInt(key.Number, ref byKey));
                Assert.Equal(new byte[] { 0xAB, 5, 4, 3, 2, 1 }, byKey);
                Assert.Equal(3, form.m_sNumberImemTM);
            }
        }

        [Fact]
        public void IncompleteKeyIsRefused()
        {
            PassportEdit edit = new PassportEdit();
            edit.SetupControls(new Passport("0605"));
            byte[] byKey = new byte[6];
            Assert.False(new ReadData().KeyToInt(edit.GetUpdateText(), ref byKey));
        }

        [Fact]
        public void PhoneReplyFillsTelefonCell()
        {
            using (Form1 form = Ui.NewForm())
            {
                form.Data.GetData(Frames.Info(6, 0, 2), form, ref form.Passport, ref form.CodeDevise);
                form.bGetInfoSystem = false;
                form.bLoadSMSConfig = true;
                form.m_sNumberSh = 4;
                byte[] byData = new byte[14];
                byData[0] = 4;
                Encoding.ASCII.GetBytes("8900123456/").CopyTo(byData, 1);
                form.Data.GetData(Frames.Make(0x8D, byData), form, ref form.Passport, ref form.CodeDevise);

                Telefon telefon = (Telefon)form.dataGridView6.Rows[4].Cells[0].Value;
                Assert.Equal("8900123456 ", telefon.Number);
                Assert.Equal("5", form.dataGridView6.Rows[4].Cells[1].Value);
                Assert.Equal(5, form.m_sNumberSh);
            }
        }
    }
}
