/*
 * Shows feature codes read from an XML data file in a grid that fills the form, with bold Arial
 * column headers on an aqua background.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public class FeatureListForm : Form
    {
        private IContainer components = null;
        private DataGridView FIDGrid;
    
        /// <summary>
        /// Loads feature codes from data/FeatureCodes.bidib, relative to the working directory; a
        /// missing or malformed file throws in the constructor.
        /// </summary>
        public FeatureListForm()
        {
            DataSet ds = new DataSet();
            string BidibDataFile = "data/FeatureCodes.bidib";
            InitializeComponent();
            ds.ReadXml(BidibDataFile);
            // FIDGrid exists only after InitializeComponent has run, so styling and binding must
            // follow it.
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.BackColor = Color.Aqua;
            headerStyle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            FIDGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            // DataSource is the whole DataSet, and DataMember picks the table that DataSet.ReadXml
            // inferred from the repeating FeatureCode elements.
            FIDGrid.DataSource = ds;
            FIDGrid.DataMember = "FeatureCode";
        }

        private void FeatureListForm_Load(object sender, EventArgs e)
        {

        }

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
            this.FIDGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.FIDGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // FIDGrid
            // 
            this.FIDGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FIDGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FIDGrid.Location = new System.Drawing.Point(0, 0);
            this.FIDGrid.Name = "FIDGrid";
            this.FIDGrid.Size = new System.Drawing.Size(926, 479);
            this.FIDGrid.TabIndex = 0;
            // 
            // FeatureListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 479);
            this.Controls.Add(this.FIDGrid);
            this.Name = "FeatureListForm";
            this.Text = "List of Features";
            this.Load += new System.EventHandler(this.FeatureListForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.FIDGrid)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
