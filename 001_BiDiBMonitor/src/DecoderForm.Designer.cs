namespace BiDiBMonitor
{
    partial class DecoderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecoderForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SCDecoder = new System.Windows.Forms.SplitContainer();
            this.TVDecoder = new System.Windows.Forms.TreeView();
            this.CMDecoder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newDecoderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newItemCVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSBNewDecoder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SCDecoder)).BeginInit();
            this.SCDecoder.Panel1.SuspendLayout();
            this.SCDecoder.SuspendLayout();
            this.CMDecoder.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBNewDecoder,
            this.toolStripButton2});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // SCDecoder
            // 
            resources.ApplyResources(this.SCDecoder, "SCDecoder");
            this.SCDecoder.Name = "SCDecoder";
            // 
            // SCDecoder.Panel1
            // 
            this.SCDecoder.Panel1.Controls.Add(this.TVDecoder);
            // 
            // TVDecoder
            // 
            this.TVDecoder.ContextMenuStrip = this.CMDecoder;
            resources.ApplyResources(this.TVDecoder, "TVDecoder");
            this.TVDecoder.Name = "TVDecoder";
            this.TVDecoder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TVDecoder_MouseDown);
            // 
            // CMDecoder
            // 
            this.CMDecoder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newDecoderToolStripMenuItem,
            this.newFolderToolStripMenuItem,
            this.newItemCVToolStripMenuItem});
            this.CMDecoder.Name = "CMDecoder";
            resources.ApplyResources(this.CMDecoder, "CMDecoder");
            // 
            // newDecoderToolStripMenuItem
            // 
            this.newDecoderToolStripMenuItem.Name = "newDecoderToolStripMenuItem";
            resources.ApplyResources(this.newDecoderToolStripMenuItem, "newDecoderToolStripMenuItem");
            this.newDecoderToolStripMenuItem.Click += new System.EventHandler(this.newDecoderToolStripMenuItem_Click);
            // 
            // newFolderToolStripMenuItem
            // 
            this.newFolderToolStripMenuItem.Name = "newFolderToolStripMenuItem";
            resources.ApplyResources(this.newFolderToolStripMenuItem, "newFolderToolStripMenuItem");
            // 
            // newItemCVToolStripMenuItem
            // 
            this.newItemCVToolStripMenuItem.Name = "newItemCVToolStripMenuItem";
            resources.ApplyResources(this.newItemCVToolStripMenuItem, "newItemCVToolStripMenuItem");
            // 
            // TSBNewDecoder
            // 
            this.TSBNewDecoder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.TSBNewDecoder, "TSBNewDecoder");
            this.TSBNewDecoder.Name = "TSBNewDecoder";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // DecoderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SCDecoder);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DecoderForm";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.SCDecoder.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SCDecoder)).EndInit();
            this.SCDecoder.ResumeLayout(false);
            this.CMDecoder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer SCDecoder;
        private System.Windows.Forms.TreeView TVDecoder;
        private System.Windows.Forms.ContextMenuStrip CMDecoder;
        private System.Windows.Forms.ToolStripMenuItem newDecoderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newItemCVToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton TSBNewDecoder;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
    }
}
