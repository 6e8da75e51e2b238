/*
 * A small dialog with a docked label and a one-second timer that is enabled as soon as the form is
 * built.
 */
using System;
using System.Windows.Forms;

namespace RenraTro
{
    /// <summary>
    /// Start-up notice shown by frmMain_Load before the main window is set up. It closes itself
    /// when its timer first ticks.
    /// </summary>
    public partial class frmInitialize : Form
    {
        public frmInitialize()
        {
            InitializeComponent();
        }

        private void tmrClose_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first means it cannot fire again for a form that is already
            // closing.
            tmrClose.Enabled = false;
            Close();
        }

        /// <summary>
        /// Holds the timer, so disposing the form also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblInitialize = new System.Windows.Forms.Label();
            this.tmrClose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblInitialize
            // 
            this.lblInitialize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInitialize.Name = "lblInitialize";
            this.lblInitialize.TabIndex = 0;
            this.lblInitialize.Tag = "Initializing, please wait ...";
            this.lblInitialize.Text = "Initializing, please wait ...";
            this.lblInitialize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrClose
            // 
            this.tmrClose.Enabled = true;
            this.tmrClose.Interval = 1000;
            this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
            // 
            // frmInitialize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 100);
            this.ControlBox = false;
            this.Controls.Add(this.lblInitialize);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmInitialize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Initialize";
            this.Text = "Initialize";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblInitialize;
        private System.Windows.Forms.Timer tmrClose;
    }
}
