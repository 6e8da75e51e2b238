/*
 * Rewrites the text of a file the user picks, re-encoding it from one chosen encoding to another.
 * Both drop-down lists are filled from one shared name array, whose order matches the indices in
 * GetEncoding, so the selected index alone picks the encoding. btnConvert_Click reads and writes
 * through that mapping and reports the outcome in lblMsg.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace RenraTro
{
    /// <summary>
    /// Opened by frmDataTransfer's "Data Convert" button: rewrites a collected data file in another
    /// of the encodings frmDataTransfer offers. The file is read in the "From" encoding (a byte
    /// order mark in the file wins) and written back in place in the "To" encoding.
    /// </summary>
    public class frmDataConvert : Form
    {
        private Label lblFile;
        private TextBox txtFile;
        private Button btnFile;
        private Label lblFrom;
        private ComboBox cbxFrom;
        private Label lblTo;
        private ComboBox cbxTo;
        private Button btnConvert;
        private Button btnClose;
        private Label lblMsg;

        public frmDataConvert()
        {
            InitializeComponent();
            // Index 0 is ANSI and index 4 is UTF8, so the form opens set to convert ANSI text to
            // UTF8.
            cbxFrom.SelectedIndex = 0;
            cbxTo.SelectedIndex = 4;
        }

        /// <summary>
        /// The same order and encodings as frmDataTransfer's cbxFile_Encoding.
        /// </summary>
        private static Encoding GetEncoding(int index)
        {
            // Any index outside 1 to 5, including -1 when nothing is selected, falls back to
            // Encoding.Default.
            switch (index)
            {
                case 1:
                    return Encoding.BigEndianUnicode;
                case 2:
                    return Encoding.Unicode;
                case 3:
                    return Encoding.UTF7;
                case 4:
                    return Encoding.UTF8;
                case 5:
                    return Encoding.UTF32;
                default:
                    return Encoding.Default;
            }
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = dlg.FileName;
            }
            // The dialog is disposed whether or not a file was chosen.
            dlg.Dispose();
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole file is read into memory before anything is written, so the read is
                // complete before the same path is overwritten.
                string text = File.ReadAllText(txtFile.Text, GetEncoding(cbxFrom.SelectedIndex));
                // With UTF8, Unicode or UTF32, File.WriteAllText writes that encoding's byte order
                // mark at the start of the file.
                File.WriteAllText(txtFile.Text, text, GetEncoding(cbxTo.SelectedIndex));
                lblMsg.Text = cbxFrom.Text + " -> " + cbxTo.Text + " : OK";
            }
            catch (Exception ex)
            {
                // Errors such as an empty path or a missing file end up here as a message, and the
                // next click can try again.
                lblMsg.Text = ex.Message;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            object[] encodings = new object[] { "ANSI", "Unicode Big Endian", "Unicode", "UTF7", "UTF8", "UTF32" };
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnFile = new System.Windows.Forms.Button();
            this.lblFrom = new System.Windows.Forms.Label();
            this.cbxFrom = new System.Windows.Forms.ComboBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.cbxTo = new System.Windows.Forms.ComboBox();
            this.btnConvert = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(12, 15);
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "File : ";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(90, 12);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(260, 22);
            // 
            // btnFile
            // 
            this.btnFile.Location = new System.Drawing.Point(356, 11);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(36, 24);
            this.btnFile.Text = "...";
            this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(12, 48);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Text = "From : ";
            // 
            // cbxFrom
            // 
            this.cbxFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFrom.Items.AddRange(encodings);
            this.cbxFrom.Location = new System.Drawing.Point(90, 45);
            this.cbxFrom.Name = "cbxFrom";
            this.cbxFrom.Size = new System.Drawing.Size(165, 24);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(12, 81);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "To : ";
            // 
            // cbxTo
            // 
            this.cbxTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTo.Items.AddRange(encodings);
            this.cbxTo.Location = new System.Drawing.Point(90, 78);
            this.cbxTo.Name = "cbxTo";
            this.cbxTo.Size = new System.Drawing.Size(165, 24);
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(210, 115);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(88, 27);
            this.btnConvert.Text = "Convert";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(304, 115);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 27);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(12, 150);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(380, 20);
            // 
            // frmDataConvert
            // 
            this.AcceptButton = this.btnConvert;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(404, 178);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnFile);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.cbxFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.cbxTo);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataConvert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Convert";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
