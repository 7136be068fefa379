using System;
using System.Drawing;
using System.Windows.Forms;

namespace Программатор_DALDARA
{
    /// <summary>
    /// The progress dialog of a read or a write: a text, a progress bar and a button that closes it
    /// once the work is done (the button is shown at the end).
    /// </summary>
    public class DialogMessage : Form
    {
        public ProgressBar progressBar1;
        public Label label1;
        public Button button1;

        public DialogMessage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Text = "";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(20, 45);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(340, 22);
            // 
            // button1
            // 
            this.button1.Location = new Point(145, 80);
            this.button1.Name = "button1";
            this.button1.Size = new Size(90, 26);
            this.button1.Text = "OK";
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // DialogMessage
            // 
            this.ClientSize = new Size(380, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogMessage";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }//class DialogMessage
}
