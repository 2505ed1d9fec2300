namespace BiDiBMonitor
{
    partial class DCCMListForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.dataGridViewDCCM = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDCCM)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewDCCM
            // 
            this.dataGridViewDCCM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDCCM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDCCM.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewDCCM.Name = "dataGridViewDCCM";
            this.dataGridViewDCCM.Size = new System.Drawing.Size(927, 470);
            this.dataGridViewDCCM.TabIndex = 0;
            this.dataGridViewDCCM.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDCCM_CellContentClick);
            // 
            // DCCMListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(927, 470);
            this.Controls.Add(this.dataGridViewDCCM);
            this.Name = "DCCMListForm";
            this.Text = "DCC Manufacturer";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDCCM)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridViewDCCM;
    }
}
