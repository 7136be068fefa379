using System;
using System.Drawing;
using System.Windows.Forms;

namespace Программатор_DALDARA
{
    /// <summary>
    /// "Информация о системе": the stored info of the connected device, values in label7..label12.
    /// </summary>
    public class DialogInfo : Form
    {
        public Label label7;
        public Label label8;
        public Label label9;
        public Label label10;
        public Label label11;
        public Label label12;

        public DialogInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            string[] strCaption = { "Тип устройства:", "Количество ШС:", "Ревизия ПО:", "Номер ПО:", "Ревизия устройства:", "Ревизия платы:" };
            Label[] caption = new Label[6];
            Label[] value = new Label[6];
            this.SuspendLayout();
            for (int i = 0; i < 6; i++)
            {
                caption[i] = new Label();
                caption[i].Name = "label" + (i + 1);
                caption[i].Text = strCaption[i];
                caption[i].Location = new Point(15, 15 + i * 25);
                caption[i].Size = new Size(150, 20);
                value[i] = new Label();
                value[i].Name = "label" + (i + 7);
                value[i].Text = "";
                value[i].Location = new Point(170, 15 + i * 25);
                value[i].Size = new Size(140, 20);
                this.Controls.Add(caption[i]);
                this.Controls.Add(value[i]);
            }
            this.label7 = value[0]; this.label8 = value[1]; this.label9 = value[2];
            this.label10 = value[3]; this.label11 = value[4]; this.label12 = value[5];
            // 
            // DialogInfo
            // 
            this.ClientSize = new Size(320, 170);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogInfo";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Информация о системе";
            this.ResumeLayout(false);
        }
    }//class DialogInfo
}
