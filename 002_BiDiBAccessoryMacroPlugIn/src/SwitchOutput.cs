/*
 * Builds the switch-port table of an ObjectListView from a node's feature list and carries edited
 * port descriptions into the macro steps. SetupSwitchOutputTable reads feature 52 for the port
 * count, and features 67 and 66 for the config and query flags. It calls InitOLV_SwitchOutput for
 * the columns, then fills GlobalData.SwitchOutputList with one row per port and binds that list to
 * _OLV_SO. A double-click on the description cell edits it in a RichTextBox; when the edit
 * finishes, the row takes the text and Tools.ChangeHumanName renames matching steps and refreshes
 * OLV_MS. _OLV_SO, language and OLV_MS must be set before setup runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BrightIdeasSoftware;

using BiDiBLib;

namespace BiDiBAccessoryMacroPlugIn
{
    /// <summary>
    /// Rows are not held here; they live in GlobalData.SwitchOutputList, which each successful
    /// setup clears and refills.
    /// </summary>
    class SwitchOutput
    {
        public BiDiBMsgHandler _bmh;
        public ObjectListView _OLV_SO;
        public string language;
        /// <summary>
        /// Row of the latest edit start or finish; CellEditFinishing reads its SO_Number to tell
        /// which port was renamed.
        /// </summary>
        public SwitchOutputNode _SelSwitch;
        public byte[] NodeAdr = new byte[4];

        Tools MacroTools = new Tools();
        /// <summary>
        /// Port count from the last successful setup; it is 0 before that.
        /// </summary>
        byte SwitchOutputCount = 0;
        /// <summary>
        /// Set by setup when feature 67 has value 1; InitOLV_SwitchOutput adds its three config
        /// columns only in that case.
        /// </summary>
        public bool SwitchOutputConfigAvailable = false;
        public bool PortQueryAvailable = false;
        public ObjectListView OLV_MS;

        // 
        // SwitchPorts SPORT are available
        // 
        public byte SetupSwitchOutputTable(List<NodeFeature> _nfl, bool lang, byte[] na)
        {
            // Returns 0 after building the table, and 1 when feature 52 is missing or has value 0.
            // In those cases the list and view stay as they were, though the fields below are
            // still reset.
            byte retval = 1;
            NodeFeature FEATURE_CTRL_SPORT_COUNT = new NodeFeature();
            NodeFeature FEATURE_SPORT_CONFIG_AVAILABLE = new NodeFeature();
            NodeFeature FEATURE_CTRL_PORT_QUERY_AVAILABLE = new NodeFeature();
            // Reset at the start so no count or flag carries over from a node set up earlier.
            SwitchOutputCount = 0;
            SwitchOutputConfigAvailable = false;
            PortQueryAvailable = false;
            FEATURE_CTRL_SPORT_COUNT.FetID = 52;
            // Find returns null when the list has no feature 52, and its result replaces the
            // placeholder; the null check below covers that case.
            FEATURE_CTRL_SPORT_COUNT = _nfl.Find(item => item.FetID == FEATURE_CTRL_SPORT_COUNT.FetID);
            if (FEATURE_CTRL_SPORT_COUNT != null)
            {
                if (FEATURE_CTRL_SPORT_COUNT.value > 0)
                {
                    SwitchOutputCount = FEATURE_CTRL_SPORT_COUNT.value;

                    FEATURE_SPORT_CONFIG_AVAILABLE.FetID = 67;
                    FEATURE_SPORT_CONFIG_AVAILABLE = _nfl.Find(item => item.FetID == FEATURE_SPORT_CONFIG_AVAILABLE.FetID);
                    if (FEATURE_SPORT_CONFIG_AVAILABLE != null)
                    {
                        // Only value 1 turns config on; any other value, or no feature 67, leaves
                        // the flag false.
                        if (FEATURE_SPORT_CONFIG_AVAILABLE.value == 1)
                        {
                            SwitchOutputConfigAvailable = true;
                        }
                    }

                    FEATURE_CTRL_PORT_QUERY_AVAILABLE.FetID = 66;
                    FEATURE_CTRL_PORT_QUERY_AVAILABLE = _nfl.Find(item => item.FetID == FEATURE_CTRL_PORT_QUERY_AVAILABLE.FetID);
                    if (FEATURE_CTRL_PORT_QUERY_AVAILABLE != null)
                    {
                        if (FEATURE_CTRL_PORT_QUERY_AVAILABLE.value == 1)
                        {
                            PortQueryAvailable = true;
                        }
                    }

                    // Runs after SwitchOutputConfigAvailable is settled, because the column set
                    // depends on it, and before the rows are bound.
                    InitOLV_SwitchOutput();

                    // Emptied before refilling so the rows of the previous node are dropped.
                    GlobalData.SwitchOutputList.Clear();
                    GlobalData.BIDIB_OUTTYPE_SPORT_Active = true;

                    // A count of 4 gives Switch_0 to Switch_3 with SO_Number 0 to 3. Each
                    // description starts as its technical name.
                    for (byte i = 0; i < SwitchOutputCount; i++)
                    {
                        SwitchOutputNode _SoN = new SwitchOutputNode("-", "-", 0, 0, 0, 0, 0, 0, 0, "-");
                        _SoN.SO_TechnicalName = "Switch_" + Convert.ToString(i);
                        _SoN.SO_HumanName = _SoN.SO_TechnicalName;
                        _SoN.SO_Number = i;
                        GlobalData.SwitchOutputList.Add(_SoN);
                    }
                    // Binds the shared list to the view, then redraws the view.
                    _OLV_SO.SetObjects(GlobalData.SwitchOutputList);
                    _OLV_SO.Refresh();
                    retval = 0;
                }
            }
            else
            {
                retval = 1;
            }
            return retval;
        }

        /// <summary>
        /// Each getter casts the row to SwitchOutputNode and returns one property for its column; a
        /// row of another type throws on the cast.
        /// </summary>
        static AspectGetterDelegate switchoutput_technicalname_delegate = delegate(object x) {
            return ((SwitchOutputNode)x).SO_TechnicalName;
        };

        static AspectGetterDelegate switchoutput_humanname_delegate = delegate(object x) {
            return ((SwitchOutputNode)x).SO_HumanName;
        };

        static AspectGetterDelegate switchoutput_status_delegate = delegate(object x) {
            return ((SwitchOutputNode)x).SO_Status;
        };

        static AspectGetterDelegate switchoutput_iobehavior_delegate = delegate(object x) {
            return ((SwitchOutputNode)x).SO_IObehavior;
        };

        static AspectGetterDelegate switchoutput_switchtime_delegate = delegate(object x) {
            return ((SwitchOutputNode)x).SO_SwitchTime;
        };

        /// <summary>
        /// Clears the view, then adds the technical name, description and status columns. The IO
        /// behaviour, switch time and set config columns are added only when
        /// SwitchOutputConfigAvailable is true. Header texts follow language, and both edit
        /// handlers recognise the description column by these same texts.
        /// </summary>
        public void InitOLV_SwitchOutput()
        {
            _OLV_SO.HideSelection = true;
            string ds1 = "Technical Name";
            string ds2 = "Description";
            string ds3 = "Status";
            string ds4 = "IO behavier";
            string ds5 = "time to switch";
            string ds6 = "set config";

            if (this.language == "de")
            {
                ds1 = "Technischer Name";
                ds2 = "Beschreibung";
                ds3 = "Status";
                ds4 = "IO-Verhalten";
                ds5 = "Schaltzeit";
                ds6 = "Konfig speichern";
            }

            OLVColumn col1 = new OLVColumn(ds1, ds1);
            col1.Sortable = false;
            col1.IsEditable = false;
            col1.Width = 150;
            col1.AspectGetter = switchoutput_technicalname_delegate;

            OLVColumn col2 = new OLVColumn(ds2, ds2);
            col2.Sortable = false;
            col2.IsEditable = true;
            col2.Width = 150;
            col2.AspectGetter = switchoutput_humanname_delegate;

            OLVColumn col3 = new OLVColumn(ds3, ds3);
            col3.Sortable = false;
            col3.IsEditable = false;
            col3.Width = 100;
            col3.AspectGetter = switchoutput_status_delegate;

            _OLV_SO.Clear();
            _OLV_SO.Columns.Add(col1);
            _OLV_SO.Columns.Add(col2);
            _OLV_SO.Columns.Add(col3);

            // Reads the flag set in SetupSwitchOutputTable. While that flag is false, only the
            // three base columns are shown.
            if (SwitchOutputConfigAvailable == true)
            {
                OLVColumn col4 = new OLVColumn(ds4, ds4);
                col4.Sortable = false;
                col4.IsEditable = true;
                col4.Width = 150;
                col4.AspectGetter = switchoutput_iobehavior_delegate;

                OLVColumn col5 = new OLVColumn(ds5, ds5);
                col5.Sortable = false;
                col5.IsEditable = true;
                col5.Width = 150;
                col5.AspectGetter = switchoutput_switchtime_delegate;

                OLVColumn col6 = new OLVColumn(ds6, ds6);
                col6.Sortable = false;
                col6.IsEditable = true;
                col6.Width = 150;
                col6.AspectGetter = switchoutput_switchtime_delegate;

                _OLV_SO.Columns.Add(col4);
                _OLV_SO.Columns.Add(col5);
                _OLV_SO.Columns.Add(col6);

            }

            _OLV_SO.UseCellFormatEvents = true; 
            _OLV_SO.FullRowSelect = true;
            // Cell edits begin on a double-click and then run through the two edit handlers
            // attached below.
            _OLV_SO.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            _OLV_SO.CellClick += OLV_SO_CellClick;
            _OLV_SO.CellEditStarting += OLV_SO_CellEditStarting;
            _OLV_SO.CellEditFinishing += OLV_SO_CellEditFinishing;
        }

        void OLV_SO_CellClick(object sender, CellClickEventArgs e)
        {

        }

        /// <summary>
        /// Remembers the edited row. For the description column, it puts a RichTextBox in as the
        /// editor.
        /// </summary>
        void OLV_SO_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // Recorded for every column, before it is known whether this is a description edit.
            _SelSwitch = (SwitchOutputNode)e.RowObject;

            //
            // edit human name
            //
            bool cancelEdit = false;

            string DS_HN = "Description";
            if (this.language == "de")
            {
                DS_HN = "Beschreibung";
            }


            // The column is matched by its header text, so language must be the same as when the
            // columns were built.
            if (e.Column.Text == DS_HN)
            {
                cancelEdit = EditHumanName(sender, e);
            }


            // EditHumanName returns false, so the edit goes on with the RichTextBox in
            // place.
            if (cancelEdit == true)
            {
                e.Cancel = true;
            } 
        }


        /// <summary>
        /// Supplies a RichTextBox as the edit control, placed on the cell, filled with the current
        /// value and tagged with the row. It never cancels, so it always returns false.
        /// </summary>
        bool EditHumanName(object sender, CellEditEventArgs e)
        {
            bool retVal = false;

            // Replace their standard text box editor with a multi-line one
            var rtb = new RichTextBox();
            rtb.Bounds = e.CellBounds;
            rtb.Font = ((ObjectListView)sender).Font;
            rtb.Text = Convert.ToString(e.Value);
            rtb.Tag = e.RowObject;
            e.Control = rtb;
            return retVal;
        }
 
        /// <summary>
        /// Store the results of the cell editing
        /// </summary>
        void OLV_SO_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // A null row has nothing to update, so the handler returns without touching the edit.
            if (e.RowObject == null)
            {
                return;
            }

            SwitchOutputNode _MacroRow = (SwitchOutputNode)e.RowObject;
            _SelSwitch = (SwitchOutputNode)e.RowObject;
            string DS_HN = "Description";

            if (this.language == "de")
            {
                DS_HN = "Beschreibung";
            }

            //
            // human name
            //
            if (e.Column.Text != DS_HN)
            {
                // Any other column is cancelled here, so its edited value is not stored.
                e.Cancel = true;
                return;
            }

            // This expects the RichTextBox from EditHumanName. Any other editor makes the cast
            // null and throws.
            _MacroRow.SO_HumanName = (e.Control as RichTextBox).Text;

            ((ObjectListView)sender).RefreshItem(e.ListViewItem);

            // Type code 0 and the port number pick which steps in GlobalData.MacroList get the new
            // name, and OLV_MS is refreshed for each step changed.
            MacroTools.ChangeHumanName(0, _SelSwitch.SO_Number, _SelSwitch.SO_HumanName, OLV_MS);

            // The row was already updated above, so Cancel keeps ObjectListView from putting the
            // value into it a second time.
            e.Cancel = true;
        }

    }
}
