namespace BiDiBMonitor
{
    partial class ComPortChanged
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComPortChanged));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ComChangeOK = new System.Windows.Forms.Button();
            this.ComChangeNotOK = new System.Windows.Forms.Button();
            this.OnlySave = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // ComChangeOK
            // 
            resources.ApplyResources(this.ComChangeOK, "ComChangeOK");
            this.ComChangeOK.Name = "ComChangeOK";
            this.ComChangeOK.UseVisualStyleBackColor = true;
            this.ComChangeOK.Click += new System.EventHandler(this.ComChangeOK_Click);
            // 
            // ComChangeNotOK
            // 
            resources.ApplyResources(this.ComChangeNotOK, "ComChangeNotOK");
            this.ComChangeNotOK.Name = "ComChangeNotOK";
            this.ComChangeNotOK.UseVisualStyleBackColor = true;
            this.ComChangeNotOK.Click += new System.EventHandler(this.ComChangeNotOK_Click);
            // 
            // OnlySave
            // 
            resources.ApplyResources(this.OnlySave, "OnlySave");
            this.OnlySave.Name = "OnlySave";
            this.OnlySave.UseVisualStyleBackColor = true;
            this.OnlySave.Click += new System.EventHandler(this.OnlySave_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ComPortChanged
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.OnlySave);
            this.Controls.Add(this.ComChangeNotOK);
            this.Controls.Add(this.ComChangeOK);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComPortChanged";
            this.Load += new System.EventHandler(this.ComPortChanged_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ComChangeOK;
        private System.Windows.Forms.Button ComChangeNotOK;
        private System.Windows.Forms.Button OnlySave;
        private System.Windows.Forms.Label label4;
    }
}
