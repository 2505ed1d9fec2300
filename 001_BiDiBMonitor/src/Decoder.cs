/*
 * Sets up decoder data: it adds empty Decoder, CV and Category tables to a DataSet the caller
 * supplies, and loads manufacturer data from XML into its own DCCManufacturer set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public class Decoder
    {
        /// <summary>
        /// Stays empty until ReadManufacturer is called.
        /// </summary>
        public DataSet DCCManufacturer = new DataSet();
        
        /// <summary>
        /// Columns are added without a type, so they hold strings, and no relation ties any
        /// ParentID to ID; a second call on the same DataSet throws DuplicateNameException because
        /// the table names repeat.
        /// </summary>
        public void InitDecoderDS(DataSet DS)
       {
           DataTable DecoderDT = new DataTable("Decoder");
           DecoderDT.Columns.Add("Name");
           DecoderDT.Columns.Add("Man_id");
           DecoderDT.Columns.Add("Description");

           DataTable CVDT = new DataTable("CV");
           CVDT.Columns.Add("Number");
           CVDT.Columns.Add("Type");
           CVDT.Columns.Add("ParentID");
           CVDT.Columns.Add("Description");

           DataTable CatDT = new DataTable("Category");
           CatDT.Columns.Add("ID");
           CatDT.Columns.Add("ParentID");
           CatDT.Columns.Add("Name");
           CatDT.Columns.Add("Description");

           DS.Tables.Add(DecoderDT);
           DS.Tables.Add(CVDT);
           DS.Tables.Add(CatDT);

       
       }

       public void ReadManufacturer()
       {
           // The file name is resolved against the data subfolder of the current working directory.
           DCCManufacturer.ReadXml(System.IO.Path.Combine("data", "DCCManufacturer.xml"));
       }

    }
}
