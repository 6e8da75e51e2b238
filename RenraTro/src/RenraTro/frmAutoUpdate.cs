/*
 * A fixed-size dialog, centred on screen and kept off the taskbar, with no controls or handlers of
 * its own.
 */
using System;
using System.Windows.Forms;

namespace RenraTro
{
    /// <summary>
    /// Update window. frmMain only creates it (field update); the update itself runs through
    /// AutoUpdate.Udpate.
    /// </summary>
    public partial class frmAutoUpdate : Form
    {
        public frmAutoUpdate()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Only the window's size, font and title are set here; Tag holds the same text as Text.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmAutoUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 100);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmAutoUpdate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Auto Update";
            this.Text = "Auto Update";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
