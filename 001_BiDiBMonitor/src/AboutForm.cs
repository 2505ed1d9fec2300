using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public class AboutForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.RichTextBox RBHelp;
        /// <summary>
        /// Disposes the designer's component container only on explicit disposal, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.RBHelp = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // RBHelp
            // 
            this.RBHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RBHelp.Location = new System.Drawing.Point(0, 0);
            this.RBHelp.Name = "RBHelp";
            this.RBHelp.ReadOnly = true;
            this.RBHelp.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.RBHelp.ShortcutsEnabled = false;
            this.RBHelp.Size = new System.Drawing.Size(284, 262);
            this.RBHelp.TabIndex = 0;
            this.RBHelp.Text = "";
            this.RBHelp.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged_1);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.RBHelp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutForm";
            this.Text = "About BiDiB-Monitor";
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        public AboutForm()
        {
            // Must run first: it creates RBHelp, which stays null until then, so the font and
            // color settings below depend on it.
            InitializeComponent();
            RBHelp.Font = new Font("Arial", 10, FontStyle.Regular);
            RBHelp.ForeColor = Color.Blue;
            RBHelp.AppendText("BiDiB-Monitor V 0.1 \n");

            // Switches to black before the remaining lines are appended.
            RBHelp.Font = new Font("Tahome", 10, FontStyle.Regular);
            RBHelp.ForeColor = Color.Black;
            RBHelp.AppendText("\nInventory and Monitoring a <<BiDiB>>-System. \n");
            RBHelp.AppendText("\nCopyright (c) 2012 by Max Beispiel. \n");
            RBHelp.AppendText("\n");
            RBHelp.AppendText("Based on http://www.bidib.org/ \nfrom Erik Muster.\n\n");
            RBHelp.AppendText("This program is subject of the \nGNU general public license 2,\n");
            RBHelp.AppendText("that is available at the world-wide-web at \n");
            RBHelp.AppendText("http://www.gnu.org/licenses/gpl.txt \n");
        }
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void richTextBox1_TextChanged_1(object sender, EventArgs e)
        {

        }
    }
}
