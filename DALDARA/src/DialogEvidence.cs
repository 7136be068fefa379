using System;
using System.Drawing;
using System.Windows.Forms;

namespace Программатор_DALDARA
{
    /// <summary>
    /// The SMS module's code-message table: one row per event, columns index, the device's text,
    /// the user's text (editable) and its flag. Closing it stores the user's texts back into the
    /// CodeStateDevise it was given, as RGSU, and enables the button that opened it.
    /// </summary>
    public class DialogEvidence : Form
    {
        public DataGridView dataGridView1;
        private CodeStateDevise m_CodeDevise;
        private Form1 m_Form;

        public DialogEvidence(ref CodeStateDevise CodeDevise, Form1 form)
        {
            m_CodeDevise = CodeDevise;
            m_Form = form;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 300;
            this.dataGridView1.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Index", HeaderText = "№", Width = 40 });
            this.dataGridView1.Columns.Add(new DataGridViewTextBoxColumn() { Name = "RGS", HeaderText = "Код прибора", Width = 110 });
            this.dataGridView1.Columns.Add(new DataGridViewTextBoxColumn() { Name = "RGSU", HeaderText = "Код пользователя", Width = 120 });
            this.dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "RGSChek", HeaderText = "Признак", Width = 60 });
            // 
            // DialogEvidence
            // 
            this.ClientSize = new Size(680, 480);
            this.Controls.Add(this.dataGridView1);
            this.Name = "DialogEvidence";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Коды сообщений";
            this.FormClosing += new FormClosingEventHandler(this.DialogEvidence_FormClosing);
            this.ResumeLayout(false);
        }

        private void DialogEvidence_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataGridView1.EndEdit();
            for (int i = 0; i < dataGridView1.Rows.Count && i < m_CodeDevise.GetCount(); i++)
            {
                object value = dataGridView1.Rows[i].Cells[2].Value;
                m_CodeDevise.SetRGSU(value == null ? null : value.ToString(), i);
            }
            m_Form.toolStripButton6.Enabled = true;
        }
    }//class DialogEvidence
}
