/*
 * Shows the message list read from an XML data file in a read-only grid that fills the form. Rows
 * cannot be added or deleted, but the user can reorder columns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public class MessageListForm : Form
    {
        private IContainer components = null;
        private DataGridView MsgGrid;

        /// <summary>
        /// Loads the message list from data/Messages.bidib, relative to the working directory; a
        /// missing or malformed file throws here and the form is never built.
        /// </summary>
        public MessageListForm()
        {
            DataSet ds = new DataSet();
            string BidibDataFile = "data/Messages.bidib";
            // InitializeComponent creates MsgGrid, so it has to run before the grid is styled and
            // bound below.
            InitializeComponent();
            ds.ReadXml(BidibDataFile);
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.BackColor = Color.Aqua;
            headerStyle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            MsgGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            MsgGrid.DataSource = ds;
            // DataSource is the whole DataSet, so this name picks the table that ReadXml inferred
            // from the msg elements.
            MsgGrid.DataMember = "msg";
        }

        private void Form4_Load(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MsgGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.MsgGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // MsgGrid
            // 
            this.MsgGrid.AllowUserToAddRows = false;
            this.MsgGrid.AllowUserToDeleteRows = false;
            this.MsgGrid.AllowUserToOrderColumns = true;
            this.MsgGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MsgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MsgGrid.Location = new System.Drawing.Point(0, 0);
            this.MsgGrid.Name = "MsgGrid";
            this.MsgGrid.ReadOnly = true;
            this.MsgGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.MsgGrid.ShowEditingIcon = false;
            this.MsgGrid.Size = new System.Drawing.Size(875, 414);
            this.MsgGrid.TabIndex = 0;
            this.MsgGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // MessageListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(875, 414);
            this.Controls.Add(this.MsgGrid);
            this.Name = "MessageListForm";
            this.Text = "Messagelist";
            this.Load += new System.EventHandler(this.Form4_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MsgGrid)).EndInit();
            this.ResumeLayout(false);

        }


    }
}
