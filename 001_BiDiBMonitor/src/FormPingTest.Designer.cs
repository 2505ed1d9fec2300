namespace BiDiBMonitor
{
    partial class FormPingTest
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
            this.components = new System.ComponentModel.Container();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.numericInterval = new System.Windows.Forms.NumericUpDown();
            this.labelInterval = new System.Windows.Forms.Label();
            this.labelResult = new System.Windows.Forms.Label();
            this.timerPing = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(12, 16);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Text = "Interval (ms)";
            // 
            // numericInterval
            // 
            this.numericInterval.Location = new System.Drawing.Point(100, 12);
            this.numericInterval.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericInterval.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericInterval.Name = "numericInterval";
            this.numericInterval.Size = new System.Drawing.Size(80, 20);
            this.numericInterval.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(190, 10);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 23);
            this.buttonStart.Text = "Start";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(270, 10);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 23);
            this.buttonStop.Text = "Stop";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // labelResult
            // 
            this.labelResult.AutoSize = true;
            this.labelResult.Location = new System.Drawing.Point(12, 48);
            this.labelResult.Name = "labelResult";
            this.labelResult.Text = "-";
            // 
            // timerPing
            // 
            this.timerPing.Tick += new System.EventHandler(this.timerPing_Tick);
            // 
            // FormPingTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.numericInterval);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.labelResult);
            this.Name = "FormPingTest";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPingTest_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonStart, buttonStop;
        private System.Windows.Forms.NumericUpDown numericInterval;
        private System.Windows.Forms.Label labelInterval, labelResult;
        private System.Windows.Forms.Timer timerPing;
    }
}
