/*
 * Window that shows the DCC manufacturer list, read from an XML file, as a grid with bold aqua
 * column headers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public partial class DCCMListForm : Form
    {
        public DCCMListForm()
        {
            DataSet DS = new DataSet();

            String InputFileName = "data/DCCManufacturer.xml";
            InitializeComponent();

            // The path is relative to the working directory, and ReadXml throws if the file cannot
            // be opened, so the form then fails to construct.
            DS.ReadXml(InputFileName);

            DataGridViewCellStyle DLColumsStyle = new DataGridViewCellStyle();
            DLColumsStyle.BackColor = System.Drawing.Color.Aqua;
            DLColumsStyle.Font = new Font("Arial", 10, FontStyle.Bold);
            this.dataGridViewDCCM.ColumnHeadersDefaultCellStyle = DLColumsStyle;

            this.dataGridViewDCCM.DataSource = DS;
            // DataMember must name a table produced from the XML; the grid then lists that table's
            // rows.
            this.dataGridViewDCCM.DataMember = "Manufacturer";
            
        }




        private void dataGridViewDCCM_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

       
    }
}
