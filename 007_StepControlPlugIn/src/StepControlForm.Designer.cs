namespace StepControlPlugIn
{
	partial class StepControlForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepControlForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TSBExit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TSB_ReadFromNode = new System.Windows.Forms.ToolStripButton();
            this.TSB_SaveToNode = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TSB_Read = new System.Windows.Forms.ToolStripButton();
            this.TSB_Save = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.TSL_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSPB_Status = new System.Windows.Forms.ToolStripProgressBar();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.TP_Configuration = new System.Windows.Forms.TabPage();
            this.SPC_Configuration = new System.Windows.Forms.SplitContainer();
            this.PB_Config = new System.Windows.Forms.PictureBox();
            this.button_OnlyReadPosition = new System.Windows.Forms.Button();
            this.label_Occupancy_4_adr = new System.Windows.Forms.Label();
            this.label_Occupancy_3_adr = new System.Windows.Forms.Label();
            this.label_Occupancy_2_adr = new System.Windows.Forms.Label();
            this.label_Occupancy_1_adr = new System.Windows.Forms.Label();
            this.label_CurrentStep = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_SetCurrentPosition = new System.Windows.Forms.Button();
            this.OLV_Stups = new BrightIdeasSoftware.ObjectListView();
            this.CMS_Stups = new System.Windows.Forms.ContextMenuStrip();
            this.New = new System.Windows.Forms.ToolStripMenuItem();
            this.Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.il = new System.Windows.Forms.ImageList();
            this.LBL_ActualAspect = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.LBL_MaxSteps = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.PB_OCC4 = new System.Windows.Forms.PictureBox();
            this.PB_OCC3 = new System.Windows.Forms.PictureBox();
            this.PB_OCC2 = new System.Windows.Forms.PictureBox();
            this.PB_OCC1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonRoundTable = new System.Windows.Forms.Button();
            this.buttonLinearTable = new System.Windows.Forms.Button();
            this.TC_StepControl = new System.Windows.Forms.TabControl();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.TP_Configuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPC_Configuration)).BeginInit();
            this.SPC_Configuration.Panel1.SuspendLayout();
            this.SPC_Configuration.Panel2.SuspendLayout();
            this.SPC_Configuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_Config)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_Stups)).BeginInit();
            this.CMS_Stups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_OCC4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_OCC3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_OCC2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_OCC1)).BeginInit();
            this.TC_StepControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBExit,
            this.toolStripSeparator1,
            this.TSB_ReadFromNode,
            this.TSB_SaveToNode,
            this.toolStripSeparator2,
            this.TSB_Read,
            this.TSB_Save});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1184, 31);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // TSBExit
            // 
            this.TSBExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBExit.Image = global::StepControlPlugIn.Properties.Resources.exit1;
            this.TSBExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSBExit.Name = "TSBExit";
            this.TSBExit.Size = new System.Drawing.Size(28, 28);
            this.TSBExit.Text = "Exit";
            this.TSBExit.Click += new System.EventHandler(this.TSBExit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // TSB_ReadFromNode
            // 
            this.TSB_ReadFromNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ReadFromNode.Image = global::StepControlPlugIn.Properties.Resources.readcv1;
            this.TSB_ReadFromNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSB_ReadFromNode.Name = "TSB_ReadFromNode";
            this.TSB_ReadFromNode.Size = new System.Drawing.Size(28, 28);
            this.TSB_ReadFromNode.Text = "Read Config";
            this.TSB_ReadFromNode.Click += new System.EventHandler(this.TSB_ReadFromNode_Click);
            // 
            // TSB_SaveToNode
            // 
            this.TSB_SaveToNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_SaveToNode.Image = global::StepControlPlugIn.Properties.Resources.Transfer;
            this.TSB_SaveToNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSB_SaveToNode.Name = "TSB_SaveToNode";
            this.TSB_SaveToNode.Size = new System.Drawing.Size(28, 28);
            this.TSB_SaveToNode.Text = "Write changed CV\'s";
            this.TSB_SaveToNode.Click += new System.EventHandler(this.TSB_SaveToNode_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // TSB_Read
            // 
            this.TSB_Read.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_Read.Image = global::StepControlPlugIn.Properties.Resources.openfile11;
            this.TSB_Read.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSB_Read.Name = "TSB_Read";
            this.TSB_Read.Size = new System.Drawing.Size(28, 28);
            this.TSB_Read.Text = "Nothing";
            // 
            // TSB_Save
            // 
            this.TSB_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_Save.Image = global::StepControlPlugIn.Properties.Resources.save241;
            this.TSB_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSB_Save.Name = "TSB_Save";
            this.TSB_Save.Size = new System.Drawing.Size(28, 28);
            this.TSB_Save.Text = "Nothing";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSL_Status,
            this.TSPB_Status});
            this.statusStrip1.Location = new System.Drawing.Point(0, 640);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1184, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // TSL_Status
            // 
            this.TSL_Status.Name = "TSL_Status";
            this.TSL_Status.Size = new System.Drawing.Size(12, 17);
            this.TSL_Status.Text = "-";
            // 
            // TSPB_Status
            // 
            this.TSPB_Status.Name = "TSPB_Status";
            this.TSPB_Status.Size = new System.Drawing.Size(100, 16);
            this.TSPB_Status.Step = 1;
            this.TSPB_Status.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // TP_Configuration
            // 
            this.TP_Configuration.BackColor = System.Drawing.Color.LightGray;
            this.TP_Configuration.Controls.Add(this.SPC_Configuration);
            this.TP_Configuration.Location = new System.Drawing.Point(4, 22);
            this.TP_Configuration.Name = "TP_Configuration";
            this.TP_Configuration.Padding = new System.Windows.Forms.Padding(3);
            this.TP_Configuration.Size = new System.Drawing.Size(1176, 583);
            this.TP_Configuration.TabIndex = 1;
            this.TP_Configuration.Text = "Configuration";
            // 
            // SPC_Configuration
            // 
            this.SPC_Configuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SPC_Configuration.Location = new System.Drawing.Point(3, 3);
            this.SPC_Configuration.Name = "SPC_Configuration";
            // 
            // SPC_Configuration.Panel1
            // 
            this.SPC_Configuration.Panel1.BackColor = System.Drawing.Color.White;
            this.SPC_Configuration.Panel1.Controls.Add(this.PB_Config);
            // 
            // SPC_Configuration.Panel2
            // 
            this.SPC_Configuration.Panel2.BackColor = System.Drawing.Color.LightGray;
            this.SPC_Configuration.Panel2.Controls.Add(this.button_OnlyReadPosition);
            this.SPC_Configuration.Panel2.Controls.Add(this.label_Occupancy_4_adr);
            this.SPC_Configuration.Panel2.Controls.Add(this.label_Occupancy_3_adr);
            this.SPC_Configuration.Panel2.Controls.Add(this.label_Occupancy_2_adr);
            this.SPC_Configuration.Panel2.Controls.Add(this.label_Occupancy_1_adr);
            this.SPC_Configuration.Panel2.Controls.Add(this.label_CurrentStep);
            this.SPC_Configuration.Panel2.Controls.Add(this.label6);
            this.SPC_Configuration.Panel2.Controls.Add(this.label4);
            this.SPC_Configuration.Panel2.Controls.Add(this.label3);
            this.SPC_Configuration.Panel2.Controls.Add(this.label2);
            this.SPC_Configuration.Panel2.Controls.Add(this.button_SetCurrentPosition);
            this.SPC_Configuration.Panel2.Controls.Add(this.OLV_Stups);
            this.SPC_Configuration.Panel2.Controls.Add(this.LBL_ActualAspect);
            this.SPC_Configuration.Panel2.Controls.Add(this.label8);
            this.SPC_Configuration.Panel2.Controls.Add(this.LBL_MaxSteps);
            this.SPC_Configuration.Panel2.Controls.Add(this.label7);
            this.SPC_Configuration.Panel2.Controls.Add(this.label1);
            this.SPC_Configuration.Panel2.Controls.Add(this.PB_OCC4);
            this.SPC_Configuration.Panel2.Controls.Add(this.PB_OCC3);
            this.SPC_Configuration.Panel2.Controls.Add(this.PB_OCC2);
            this.SPC_Configuration.Panel2.Controls.Add(this.PB_OCC1);
            this.SPC_Configuration.Panel2.Controls.Add(this.label5);
            this.SPC_Configuration.Panel2.Controls.Add(this.buttonRoundTable);
            this.SPC_Configuration.Panel2.Controls.Add(this.buttonLinearTable);
            this.SPC_Configuration.Size = new System.Drawing.Size(1170, 577);
            this.SPC_Configuration.SplitterDistance = 576;
            this.SPC_Configuration.TabIndex = 0;
            // 
            // PB_Config
            // 
            this.PB_Config.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PB_Config.Location = new System.Drawing.Point(0, 0);
            this.PB_Config.Name = "PB_Config";
            this.PB_Config.Size = new System.Drawing.Size(576, 577);
            this.PB_Config.TabIndex = 0;
            this.PB_Config.TabStop = false;
            this.PB_Config.Paint += new System.Windows.Forms.PaintEventHandler(this.PB_Config_Paint);
            this.PB_Config.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PB_Config_MouseDown);
            this.PB_Config.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PB_Config_MouseMove);
            this.PB_Config.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PB_Config_MouseUp);
            // 
            // button_OnlyReadPosition
            // 
            this.button_OnlyReadPosition.Image = global::StepControlPlugIn.Properties.Resources.ReadPosition;
            this.button_OnlyReadPosition.Location = new System.Drawing.Point(340, 53);
            this.button_OnlyReadPosition.Name = "button_OnlyReadPosition";
            this.button_OnlyReadPosition.Size = new System.Drawing.Size(36, 36);
            this.button_OnlyReadPosition.TabIndex = 28;
            this.button_OnlyReadPosition.UseVisualStyleBackColor = true;
            this.button_OnlyReadPosition.Click += new System.EventHandler(this.button_OnlyReadPosition_Click);
            // 
            // label_Occupancy_4_adr
            // 
            this.label_Occupancy_4_adr.AutoSize = true;
            this.label_Occupancy_4_adr.Location = new System.Drawing.Point(403, 245);
            this.label_Occupancy_4_adr.Name = "label_Occupancy_4_adr";
            this.label_Occupancy_4_adr.Size = new System.Drawing.Size(10, 13);
            this.label_Occupancy_4_adr.TabIndex = 27;
            this.label_Occupancy_4_adr.Text = "-";
            // 
            // label_Occupancy_3_adr
            // 
            this.label_Occupancy_3_adr.AutoSize = true;
            this.label_Occupancy_3_adr.Location = new System.Drawing.Point(403, 222);
            this.label_Occupancy_3_adr.Name = "label_Occupancy_3_adr";
            this.label_Occupancy_3_adr.Size = new System.Drawing.Size(10, 13);
            this.label_Occupancy_3_adr.TabIndex = 26;
            this.label_Occupancy_3_adr.Text = "-";
            // 
            // label_Occupancy_2_adr
            // 
            this.label_Occupancy_2_adr.AutoSize = true;
            this.label_Occupancy_2_adr.Location = new System.Drawing.Point(403, 199);
            this.label_Occupancy_2_adr.Name = "label_Occupancy_2_adr";
            this.label_Occupancy_2_adr.Size = new System.Drawing.Size(10, 13);
            this.label_Occupancy_2_adr.TabIndex = 25;
            this.label_Occupancy_2_adr.Text = "-";
            // 
            // label_Occupancy_1_adr
            // 
            this.label_Occupancy_1_adr.AutoSize = true;
            this.label_Occupancy_1_adr.Location = new System.Drawing.Point(403, 176);
            this.label_Occupancy_1_adr.Name = "label_Occupancy_1_adr";
            this.label_Occupancy_1_adr.Size = new System.Drawing.Size(10, 13);
            this.label_Occupancy_1_adr.TabIndex = 24;
            this.label_Occupancy_1_adr.Text = "-";
            // 
            // label_CurrentStep
            // 
            this.label_CurrentStep.AutoSize = true;
            this.label_CurrentStep.Location = new System.Drawing.Point(373, 29);
            this.label_CurrentStep.Name = "label_CurrentStep";
            this.label_CurrentStep.Size = new System.Drawing.Size(13, 13);
            this.label_CurrentStep.TabIndex = 23;
            this.label_CurrentStep.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(295, 29);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = "Current Step :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(295, 245);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "Occupancy 4 : ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(295, 222);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Occupancy 3 : ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(295, 199);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Occupancy 2 : ";
            // 
            // button_SetCurrentPosition
            // 
            this.button_SetCurrentPosition.Image = global::StepControlPlugIn.Properties.Resources.SetCurrentPosition;
            this.button_SetCurrentPosition.Location = new System.Drawing.Point(298, 53);
            this.button_SetCurrentPosition.Name = "button_SetCurrentPosition";
            this.button_SetCurrentPosition.Size = new System.Drawing.Size(36, 36);
            this.button_SetCurrentPosition.TabIndex = 18;
            this.button_SetCurrentPosition.UseVisualStyleBackColor = true;
            this.button_SetCurrentPosition.Click += new System.EventHandler(this.button_SetCurrentPosition_Click);
            // 
            // OLV_Stups
            // 
            this.OLV_Stups.AlternateRowBackColor = System.Drawing.Color.Wheat;
            this.OLV_Stups.ContextMenuStrip = this.CMS_Stups;
            this.OLV_Stups.GridLines = true;
            this.OLV_Stups.HighlightBackgroundColor = System.Drawing.Color.White;
            this.OLV_Stups.HighlightForegroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))); 
            this.OLV_Stups.LargeImageList = this.il;
            this.OLV_Stups.Location = new System.Drawing.Point(3, 3);
            this.OLV_Stups.Name = "OLV_Stups";
            this.OLV_Stups.OwnerDraw = true;
            this.OLV_Stups.Size = new System.Drawing.Size(283, 571);
            this.OLV_Stups.SmallImageList = this.il;
            this.OLV_Stups.TabIndex = 17;
            this.OLV_Stups.UseAlternatingBackColors = true;
            this.OLV_Stups.UseCompatibleStateImageBehavior = false;
            this.OLV_Stups.View = System.Windows.Forms.View.Details;
            // 
            // CMS_Stups
            // 
            this.CMS_Stups.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.New,
            this.Delete});
            this.CMS_Stups.Name = "CMS_Stups";
            this.CMS_Stups.Size = new System.Drawing.Size(108, 48);
            // 
            // New
            // 
            this.New.Name = "New";
            this.New.Size = new System.Drawing.Size(107, 22);
            this.New.Text = "New";
            this.New.Click += new System.EventHandler(this.New_Click);
            // 
            // Delete
            // 
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(107, 22);
            this.Delete.Text = "Delete";
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // il
            // 
            this.il.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il.ImageStream")));
            this.il.TransparentColor = System.Drawing.Color.Transparent;
            this.il.Images.SetKeyName(0, "AspectGO");
            this.il.Images.SetKeyName(1, "AspectCurrent");
            this.il.Images.SetKeyName(2, "new");
            this.il.Images.SetKeyName(3, "Polarity_normal");
            this.il.Images.SetKeyName(4, "Polarity_revers");
            this.il.Images.SetKeyName(5, "delete");
            // 
            // LBL_ActualAspect
            // 
            this.LBL_ActualAspect.AutoSize = true;
            this.LBL_ActualAspect.Location = new System.Drawing.Point(475, 116);
            this.LBL_ActualAspect.Name = "LBL_ActualAspect";
            this.LBL_ActualAspect.Size = new System.Drawing.Size(13, 13);
            this.LBL_ActualAspect.TabIndex = 16;
            this.LBL_ActualAspect.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(395, 116);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(82, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Actual Aspect : ";
            // 
            // LBL_MaxSteps
            // 
            this.LBL_MaxSteps.AutoSize = true;
            this.LBL_MaxSteps.Location = new System.Drawing.Point(475, 92);
            this.LBL_MaxSteps.Name = "LBL_MaxSteps";
            this.LBL_MaxSteps.Size = new System.Drawing.Size(13, 13);
            this.LBL_MaxSteps.TabIndex = 14;
            this.LBL_MaxSteps.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(434, 92);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Steps : ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(295, 176);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Occupancy 1 : ";
            // 
            // PB_OCC4
            // 
            this.PB_OCC4.Image = global::StepControlPlugIn.Properties.Resources.OCC_green_16;
            this.PB_OCC4.Location = new System.Drawing.Point(381, 244);
            this.PB_OCC4.Name = "PB_OCC4";
            this.PB_OCC4.Size = new System.Drawing.Size(16, 16);
            this.PB_OCC4.TabIndex = 7;
            this.PB_OCC4.TabStop = false;
            // 
            // PB_OCC3
            // 
            this.PB_OCC3.Image = global::StepControlPlugIn.Properties.Resources.OCC_green_16;
            this.PB_OCC3.Location = new System.Drawing.Point(381, 222);
            this.PB_OCC3.Name = "PB_OCC3";
            this.PB_OCC3.Size = new System.Drawing.Size(16, 16);
            this.PB_OCC3.TabIndex = 6;
            this.PB_OCC3.TabStop = false;
            // 
            // PB_OCC2
            // 
            this.PB_OCC2.Image = global::StepControlPlugIn.Properties.Resources.OCC_green_16;
            this.PB_OCC2.Location = new System.Drawing.Point(381, 199);
            this.PB_OCC2.Name = "PB_OCC2";
            this.PB_OCC2.Size = new System.Drawing.Size(16, 16);
            this.PB_OCC2.TabIndex = 5;
            this.PB_OCC2.TabStop = false;
            // 
            // PB_OCC1
            // 
            this.PB_OCC1.Image = global::StepControlPlugIn.Properties.Resources.OCC_green_16;
            this.PB_OCC1.Location = new System.Drawing.Point(381, 176);
            this.PB_OCC1.Name = "PB_OCC1";
            this.PB_OCC1.Size = new System.Drawing.Size(16, 16);
            this.PB_OCC1.TabIndex = 4;
            this.PB_OCC1.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(434, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Tabletype : ";
            // 
            // buttonRoundTable
            // 
            this.buttonRoundTable.Image = global::StepControlPlugIn.Properties.Resources.RoundTableNotActive;
            this.buttonRoundTable.Location = new System.Drawing.Point(503, 20);
            this.buttonRoundTable.Name = "buttonRoundTable";
            this.buttonRoundTable.Size = new System.Drawing.Size(30, 30);
            this.buttonRoundTable.TabIndex = 0;
            this.buttonRoundTable.UseVisualStyleBackColor = true;
            this.buttonRoundTable.Click += new System.EventHandler(this.buttonRoundTable_Click);
            // 
            // buttonLinearTable
            // 
            this.buttonLinearTable.Image = global::StepControlPlugIn.Properties.Resources.LinearTableNotActive;
            this.buttonLinearTable.Location = new System.Drawing.Point(539, 20);
            this.buttonLinearTable.Name = "buttonLinearTable";
            this.buttonLinearTable.Size = new System.Drawing.Size(30, 30);
            this.buttonLinearTable.TabIndex = 1;
            this.buttonLinearTable.UseVisualStyleBackColor = true;
            this.buttonLinearTable.Click += new System.EventHandler(this.buttonLinearTable_Click);
            // 
            // TC_StepControl
            // 
            this.TC_StepControl.Controls.Add(this.TP_Configuration);
            this.TC_StepControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TC_StepControl.Location = new System.Drawing.Point(0, 31);
			this.TC_StepControl.Name = "TC_StepControl";
			this.TC_StepControl.SelectedIndex = 0;
			this.TC_StepControl.Size = new System.Drawing.Size(1184, 609);
			this.TC_StepControl.TabIndex = 2;
			// 
			// StepControlForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1184, 662);
			this.Controls.Add(this.TC_StepControl);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.DoubleBuffered = true;
			 this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(1200, 700);
			this.MinimumSize = new System.Drawing.Size(1200, 700);
			this.Name = "StepControlForm";
			this.Text = "StepControl";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.TP_Configuration.ResumeLayout(false);
			this.SPC_Configuration.Panel1.ResumeLayout(false);
			this.SPC_Configuration.Panel2.ResumeLayout(false);
			this.SPC_Configuration.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SPC_Configuration)).EndInit();
			this.SPC_Configuration.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PB_Config)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OLV_Stups)).EndInit();
			this.CMS_Stups.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PB_OCC4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PB_OCC3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PB_OCC2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PB_OCC1)).EndInit();
			this.TC_StepControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton TSBExit;
		private System.Windows.Forms.ToolStripButton TSB_Save;
		private System.Windows.Forms.ToolStripButton TSB_Read;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton TSB_ReadFromNode;
		private System.Windows.Forms.ToolStripButton TSB_SaveToNode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripStatusLabel TSL_Status;
        private System.Windows.Forms.ToolStripProgressBar TSPB_Status;
        private System.Windows.Forms.TabPage TP_Configuration;
        private System.Windows.Forms.SplitContainer SPC_Configuration;
        private System.Windows.Forms.PictureBox PB_Config;
        private System.Windows.Forms.Label LBL_ActualAspect;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label LBL_MaxSteps;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox PB_OCC4;
        private System.Windows.Forms.PictureBox PB_OCC3;
        private System.Windows.Forms.PictureBox PB_OCC2;
        private System.Windows.Forms.PictureBox PB_OCC1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonRoundTable;
        private System.Windows.Forms.Button buttonLinearTable;
        private System.Windows.Forms.TabControl TC_StepControl;
        private System.Windows.Forms.ImageList il;
        private BrightIdeasSoftware.ObjectListView OLV_Stups;
        private System.Windows.Forms.ContextMenuStrip CMS_Stups;
        private System.Windows.Forms.ToolStripMenuItem New;
        private System.Windows.Forms.ToolStripMenuItem Delete;
        private System.Windows.Forms.Button button_SetCurrentPosition;
        private System.Windows.Forms.Label label_Occupancy_4_adr;
        private System.Windows.Forms.Label label_Occupancy_3_adr;
        private System.Windows.Forms.Label label_Occupancy_2_adr;
        private System.Windows.Forms.Label label_Occupancy_1_adr;
        private System.Windows.Forms.Label label_CurrentStep;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_OnlyReadPosition;
    }
}
