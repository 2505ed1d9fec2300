/*
 * Builds a product table from the XML files in GlobalData.ProductsXMLList and shows it in a grid.
 * Files are taken in ascending vendor ID. In each file, only the Product nodes whose
 * ManufacturerId matches that file's vendor ID become rows of product ID, vendor ID, name, vendor
 * name and URL. The vendor name is looked up in GlobalData.DCCManufacturer. GlobalConfig.delang
 * picks which documentation language is appended to the name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace BiDiBMonitor
{
    public class ProductListForm : Form
    {
        private IContainer components = null;
        private DataGridView PIDGrid;

        public ProductListForm()
        {
            // initDataSet must run before the loop, because the loop fetches the Product table by
            // name and fills its columns by name.
            DataSet PIDDataSet = new DataSet();
            InitializeComponent();
            initDataSet(PIDDataSet);
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.BackColor = Color.Aqua;
            headerStyle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            PIDGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            PIDGrid.AutoResizeColumns();

            // OrderBy is a stable sort, so files with equal vendor IDs keep their list order.
            List<BiDiBProductsXMLFile> prodlist = GlobalData.ProductsXMLList.OrderBy(item => item._VendorID).ToList(); 
            foreach (BiDiBProductsXMLFile xmlfile in prodlist)
            {
                // For example, a file with vendor ID 13 yields
                // /BiDiB/Products/Product[@ManufacturerId='13'], so products of other vendors in
                // that file are skipped.
                string query1 = "/BiDiB/Products/Product[@ManufacturerId='" + Convert.ToString(xmlfile._VendorID) + "']";
                XmlNodeList productnode = xmlfile._XmlDoc.SelectNodes(query1);
                if (productnode != null)
                {
                    foreach (XmlNode node in productnode)
                    {
                        DataRow PIDRow = PIDDataSet.Tables["Product"].NewRow();
                        if (node.Attributes["Name"] != null)
                        {
                            PIDRow["Name"] = node.Attributes["Name"].Value;
                        }
                        if (node.Attributes["ProductTypeId"] != null)
                        {
                            PIDRow["PID"] = string.Format("{0:000,-3}", node.Attributes["ProductTypeId"].Value);    // wegen sortieren
                        }
                        if (node.Attributes["ManufacturerId"] != null)
                        {
                            PIDRow["VID"] = node.Attributes["ManufacturerId"].Value;
                            // Convert.ToByte accepts only decimal text from 0 to 255; any other
                            // value throws and aborts the constructor.
                            PIDRow["Vendor"] = GetDCCManufacturerString(Convert.ToByte(node.Attributes["ManufacturerId"].Value));
                        }
                        // Each Documentation child in the selected language appends its Text and
                        // then its Description to the name, each preceded by " - ", and sets the
                        // URL. When several children match, their texts pile up and the last Url
                        // wins.
                        foreach (XmlNode node1 in node.ChildNodes)
                        {
                            if (node1.Name.Equals("Documentation"))
                            {
                                // Only one branch can match per child: delang false takes en-US
                                // entries and true takes de-DE entries. For example, name "X" with
                                // Text "T" and Description "D" becomes "X - T - D".
                                if (node1.Attributes["Language"].Value.Contains("en-US") && (!GlobalConfig.delang))  // BiDiB-Dateien: en-US
                                {
                                    if (node1.Attributes["Text"] != null)
                                    {
                                        // The cell is typed object, so += concatenates strings. A
                                        // missing Name attribute (DBNull) adds nothing, and the
                                        // text then starts with " - ".
                                        PIDRow["Name"] += " - " + node1.Attributes["Text"].Value;
                                    }
                                    if (node1.Attributes["Description"] != null)
                                    {
                                        PIDRow["Name"] += " - " + node1.Attributes["Description"].Value;
                                    }
                                    if (node1.Attributes["Url"] != null)
                                    {
                                        PIDRow["URL"] = node1.Attributes["Url"].Value;
                                    }
                                }
                                if (node1.Attributes["Language"].Value.Contains("de-DE") && GlobalConfig.delang)  // DCCEx-Dateien: de-DE
                                {
                                    if (node1.Attributes["Text"] != null)
                                    {
                                        PIDRow["Name"] += " - " + node1.Attributes["Text"].Value;
                                    }
                                    if (node1.Attributes["Description"] != null)
                                    {
                                        PIDRow["Name"] += " - " + node1.Attributes["Description"].Value;
                                    }
                                    if (node1.Attributes["Url"] != null)
                                    {
                                        PIDRow["URL"] = node1.Attributes["Url"].Value;
                                    }
                                }
                            }
                        }
                        PIDDataSet.Tables["Product"].Rows.Add(PIDRow);
                        PIDGrid.AutoResizeColumns();
                    }
                }
            }
            // The grid is bound only after all rows have been filled in; its columns are sized
            // once shown (Mono fails to size the cells of columns while it binds them).
            PIDGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            PIDGrid.DataSource = PIDDataSet;
            PIDGrid.DataMember = "Product";
            Shown += delegate { PIDGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells; };
        }

        /// <summary>
        /// Creates the Product table with five string columns, whose names the constructor's row
        /// indexers must match exactly.
        /// </summary>
        private void initDataSet(DataSet ds)
        {
            DataTable PIDMessageTable = new DataTable("Product");
            PIDMessageTable.Columns.Add("PID", System.Type.GetType("System.String"));
            PIDMessageTable.Columns.Add("VID", System.Type.GetType("System.String"));
            PIDMessageTable.Columns.Add("Name", System.Type.GetType("System.String"));
            PIDMessageTable.Columns.Add("Vendor", System.Type.GetType("System.String"));
            PIDMessageTable.Columns.Add("URL", System.Type.GetType("System.String"));
            ds.Tables.Add(PIDMessageTable);
        }

        /// <summary>
        /// Maps a DCC manufacturer number to its name. 0 gives "-", a number found in the
        /// Manufacturer table gives the second column of the first matching row, and any other
        /// number gives "Unbekannt".
        /// </summary>
        private string GetDCCManufacturerString(byte BN)
        {
            DataRow[] foundManufacturer;
            string sqlExpr;
            string returnString = "0";

            if (BN == 0) return "-";

            // Id is compared as a quoted string, so BN 13 produces the filter Id = '13'.
            sqlExpr = "Id = " + "'" + Convert.ToString(BN) + "'";
            foundManufacturer = GlobalData.DCCManufacturer.Tables["Manufacturer"].Select(sqlExpr);
            if (foundManufacturer.Length > 0)
            {
                returnString = Convert.ToString(foundManufacturer[0][1]);
            }
            else returnString = "Unbekannt";
            return returnString;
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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.PIDGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.PIDGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // PIDGrid
            // 
            this.PIDGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.PIDGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.PIDGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.PIDGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PIDGrid.Location = new System.Drawing.Point(0, 0);
            this.PIDGrid.Name = "PIDGrid";
            this.PIDGrid.Size = new System.Drawing.Size(720, 430);
            this.PIDGrid.TabIndex = 0;
            // 
            // ProductListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 430);
            this.Controls.Add(this.PIDGrid);
            this.Name = "ProductListForm";
            this.Text = "Products";
            ((System.ComponentModel.ISupportInitialize)(this.PIDGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
