/*
 * Keeps a newest-first event list shown in a grid. InitEventLog must run before AddEvent: it adds
 * Time, Event and Text columns to the grid and to the DataSet's first table, clears every table,
 * and binds the grid to that table through a BindingSource. AddEvent then writes rows into the
 * table, not the grid.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using BiDiBLib;

namespace BiDiBMonitor
{
    public class EventLog
    {
        BindingSource bindingSource = new BindingSource();

        public DataSet _DS_EventLog;
        public DataGridView _DGV_EventLog;

        public void InitEventLog(DataSet ds, DataGridView dgv)
        {
            _DS_EventLog = ds;
            _DGV_EventLog = dgv;

            _DGV_EventLog.Columns.Add("Time", "Time");
            _DGV_EventLog.Columns.Add("Event", "Event");
            _DGV_EventLog.Columns.Add("Text", "Text");

            // Columns are mapped by name below, so the binding must not generate its own.
            _DGV_EventLog.AutoGenerateColumns = false;
            for (int i = 0; i < _DGV_EventLog.ColumnCount; i++)
            {
                _DS_EventLog.Tables[0].Columns.Add(new DataColumn(_DGV_EventLog.Columns[i].Name));
                _DGV_EventLog.Columns[i].DataPropertyName = _DGV_EventLog.Columns[i].Name;
            }
            foreach (DataTable t in _DS_EventLog.Tables)
            {
                // Clears rows only; the columns just added stay.
                t.Rows.Clear();
            }
            bindingSource.DataSource = _DS_EventLog.Tables[0];
            _DGV_EventLog.DataSource = bindingSource;
        }

        public void AddEvent(DateTime _Time, byte _type, string _event, string _text)
        {
            Image newimage;
            DataGridViewImageColumn image = new DataGridViewImageColumn();
            // Any type other than 0, 1 or 2 keeps the unknown-event image.
            newimage = Properties.Resources.Event_Unknown;
            if (_type == 0) //Ok
            {
                newimage = Properties.Resources.Event_OK;
            }
            if (_type == 1) //warning
            {
                newimage = Properties.Resources.Event_Warning;
            }
            if (_type == 2) //Error
            {
                newimage = Properties.Resources.Event_Error;
            }
            image.Image = newimage;
            DataRow drtn = _DS_EventLog.Tables[0].NewRow();
            // The time is written day first on a 24-hour clock, and '/' becomes the current
            // culture's date separator.
            drtn[0] = string.Format("{0:dd/MM/yyyy HH:mm:ss}", _Time);
            drtn[1] = _event;
            drtn[2] = _text;
            // Inserting at index 0 puts the newest event first.
            _DS_EventLog.Tables[0].Rows.InsertAt(drtn, 0);
        }
    }
}
