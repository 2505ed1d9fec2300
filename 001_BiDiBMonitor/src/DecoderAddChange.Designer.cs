namespace BiDiBMonitor
{
    partial class DecoderAddChange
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecoderAddChange));
            this.buttonSaveDecoder = new System.Windows.Forms.Button();
            this.buttonCancelDecoder = new System.Windows.Forms.Button();
            this.labelDecoderName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxDecoderName = new System.Windows.Forms.TextBox();
            this.textBoxDecoderAddress = new System.Windows.Forms.TextBox();
            this.comboBoxSpeedSteps = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxLocomotiv = new System.Windows.Forms.CheckBox();
            this.CB_Decoder = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.CB_Vendor = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // buttonSaveDecoder
            // 
            resources.ApplyResources(this.buttonSaveDecoder, "buttonSaveDecoder");
            this.buttonSaveDecoder.Name = "buttonSaveDecoder";
            this.buttonSaveDecoder.UseVisualStyleBackColor = true;
            this.buttonSaveDecoder.Click += new System.EventHandler(this.buttonSaveDecoder_Click);
            // 
            // buttonCancelDecoder
            // 
            resources.ApplyResources(this.buttonCancelDecoder, "buttonCancelDecoder");
            this.buttonCancelDecoder.Name = "buttonCancelDecoder";
            this.buttonCancelDecoder.UseVisualStyleBackColor = true;
            this.buttonCancelDecoder.Click += new System.EventHandler(this.buttonCancelDecoder_Click);
            // 
            // labelDecoderName
            // 
            resources.ApplyResources(this.labelDecoderName, "labelDecoderName");
            this.labelDecoderName.Name = "labelDecoderName";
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
            // textBoxDecoderName
            // 
            resources.ApplyResources(this.textBoxDecoderName, "textBoxDecoderName");
            this.textBoxDecoderName.Name = "textBoxDecoderName";
            // 
            // textBoxDecoderAddress
            // 
            resources.ApplyResources(this.textBoxDecoderAddress, "textBoxDecoderAddress");
            this.textBoxDecoderAddress.Name = "textBoxDecoderAddress";
            // 
            // comboBoxSpeedSteps
            // 
            resources.ApplyResources(this.comboBoxSpeedSteps, "comboBoxSpeedSteps");
            this.comboBoxSpeedSteps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeedSteps.FormattingEnabled = true;
            this.comboBoxSpeedSteps.Items.AddRange(new object[] {
            resources.GetString("comboBoxSpeedSteps.Items"),
            resources.GetString("comboBoxSpeedSteps.Items1"),
            resources.GetString("comboBoxSpeedSteps.Items2"),
            resources.GetString("comboBoxSpeedSteps.Items3")});
            this.comboBoxSpeedSteps.Name = "comboBoxSpeedSteps";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxLocomotiv
            // 
            resources.ApplyResources(this.checkBoxLocomotiv, "checkBoxLocomotiv");
            this.checkBoxLocomotiv.Name = "checkBoxLocomotiv";
            this.checkBoxLocomotiv.UseVisualStyleBackColor = true;
            this.checkBoxLocomotiv.CheckedChanged += new System.EventHandler(this.checkBoxLocomotiv_CheckedChanged);
            // 
            // CB_Decoder
            // 
            resources.ApplyResources(this.CB_Decoder, "CB_Decoder");
            this.CB_Decoder.FormattingEnabled = true;
            this.CB_Decoder.Name = "CB_Decoder";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // CB_Vendor
            // 
            resources.ApplyResources(this.CB_Vendor, "CB_Vendor");
            this.CB_Vendor.FormattingEnabled = true;
            this.CB_Vendor.Name = "CB_Vendor";
            this.CB_Vendor.SelectedIndexChanged += new System.EventHandler(this.CB_Vendor_SelectedIndexChanged);
            // 
            // DecoderAddChange
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CB_Vendor);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.CB_Decoder);
            this.Controls.Add(this.checkBoxLocomotiv);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxSpeedSteps);
            this.Controls.Add(this.textBoxDecoderAddress);
            this.Controls.Add(this.textBoxDecoderName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelDecoderName);
            this.Controls.Add(this.buttonCancelDecoder);
            this.Controls.Add(this.buttonSaveDecoder);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DecoderAddChange";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonSaveDecoder;
        private System.Windows.Forms.Button buttonCancelDecoder;
        private System.Windows.Forms.Label labelDecoderName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxDecoderName;
        private System.Windows.Forms.TextBox textBoxDecoderAddress;
        private System.Windows.Forms.ComboBox comboBoxSpeedSteps;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxLocomotiv;
        private System.Windows.Forms.ComboBox CB_Decoder;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CB_Vendor;
    }
}
