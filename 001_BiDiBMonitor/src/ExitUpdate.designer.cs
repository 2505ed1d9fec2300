namespace BiDiBMonitor
{
    partial class ExitUpdate
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExitUpdate));
            this.labelText = new System.Windows.Forms.Label();
            this.buttonUpdateYes = new System.Windows.Forms.Button();
            this.buttonUpdateNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            // 
            // buttonUpdateYes
            // 
            resources.ApplyResources(this.buttonUpdateYes, "buttonUpdateYes");
            this.buttonUpdateYes.Name = "buttonUpdateYes";
            this.buttonUpdateYes.UseVisualStyleBackColor = true;
            this.buttonUpdateYes.Click += new System.EventHandler(this.buttonUpdateYes_Click);
            // 
            // buttonUpdateNo
            // 
            resources.ApplyResources(this.buttonUpdateNo, "buttonUpdateNo");
            this.buttonUpdateNo.Name = "buttonUpdateNo";
            this.buttonUpdateNo.UseVisualStyleBackColor = true;
            this.buttonUpdateNo.Click += new System.EventHandler(this.buttonUpdateNo_Click);
            // 
            // ExitUpdate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonUpdateNo);
            this.Controls.Add(this.buttonUpdateYes);
            this.Controls.Add(this.labelText);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitUpdate";
            this.Load += new System.EventHandler(this.ExitUpdate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.Button buttonUpdateYes;
        private System.Windows.Forms.Button buttonUpdateNo;


    }
}
