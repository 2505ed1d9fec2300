namespace BiDiBMonitor
{
    partial class ModelClockSetup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelClockSetup));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelFrom = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFaktor = new System.Windows.Forms.Label();
            this.comboBoxFaktor = new System.Windows.Forms.ComboBox();
            this.comboBoxStartHour = new System.Windows.Forms.ComboBox();
            this.comboBoxStartMin = new System.Windows.Forms.ComboBox();
            this.comboBoxEndeHour = new System.Windows.Forms.ComboBox();
            this.comboBoxEndeMin = new System.Windows.Forms.ComboBox();
            this.labelTag = new System.Windows.Forms.Label();
            this.comboBoxWeekday = new System.Windows.Forms.ComboBox();
            this.checkBoxEndless = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.Name = "labelFrom";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelFaktor
            // 
            resources.ApplyResources(this.labelFaktor, "labelFaktor");
            this.labelFaktor.Name = "labelFaktor";
            // 
            // comboBoxFaktor
            // 
            this.comboBoxFaktor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFaktor.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFaktor, "comboBoxFaktor");
            this.comboBoxFaktor.Name = "comboBoxFaktor";
            // 
            // comboBoxStartHour
            // 
            this.comboBoxStartHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStartHour.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxStartHour, "comboBoxStartHour");
            this.comboBoxStartHour.Name = "comboBoxStartHour";
            // 
            // comboBoxStartMin
            // 
            this.comboBoxStartMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStartMin.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxStartMin, "comboBoxStartMin");
            this.comboBoxStartMin.Name = "comboBoxStartMin";
            // 
            // comboBoxEndeHour
            // 
            this.comboBoxEndeHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEndeHour.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxEndeHour, "comboBoxEndeHour");
            this.comboBoxEndeHour.Name = "comboBoxEndeHour";
            // 
            // comboBoxEndeMin
            // 
            this.comboBoxEndeMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEndeMin.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxEndeMin, "comboBoxEndeMin");
            this.comboBoxEndeMin.Name = "comboBoxEndeMin";
            // 
            // labelTag
            // 
            resources.ApplyResources(this.labelTag, "labelTag");
            this.labelTag.Name = "labelTag";
            this.labelTag.Click += new System.EventHandler(this.label2_Click);
            // 
            // comboBoxWeekday
            // 
            this.comboBoxWeekday.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWeekday.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxWeekday, "comboBoxWeekday");
            this.comboBoxWeekday.Name = "comboBoxWeekday";
            // 
            // checkBoxEndless
            // 
            resources.ApplyResources(this.checkBoxEndless, "checkBoxEndless");
            this.checkBoxEndless.Name = "checkBoxEndless";
            this.checkBoxEndless.UseVisualStyleBackColor = true;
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
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ModelClockSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxEndless);
            this.Controls.Add(this.comboBoxWeekday);
            this.Controls.Add(this.labelTag);
            this.Controls.Add(this.comboBoxEndeMin);
            this.Controls.Add(this.comboBoxEndeHour);
            this.Controls.Add(this.comboBoxStartMin);
            this.Controls.Add(this.comboBoxStartHour);
            this.Controls.Add(this.comboBoxFaktor);
            this.Controls.Add(this.labelFaktor);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModelClockSetup";
            this.Load += new System.EventHandler(this.ModelClockSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelFaktor;
        private System.Windows.Forms.ComboBox comboBoxFaktor;
        private System.Windows.Forms.ComboBox comboBoxStartHour;
        private System.Windows.Forms.ComboBox comboBoxStartMin;
        private System.Windows.Forms.ComboBox comboBoxEndeHour;
        private System.Windows.Forms.ComboBox comboBoxEndeMin;
        private System.Windows.Forms.Label labelTag;
        private System.Windows.Forms.ComboBox comboBoxWeekday;
        private System.Windows.Forms.CheckBox checkBoxEndless;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
