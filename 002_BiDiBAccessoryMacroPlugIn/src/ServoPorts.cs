/*
 * Builds the servo table of an ObjectListView from a node's feature list and carries edited servo
 * descriptions into the macro steps that use them. SetupServoOutputTable reads the servo count
 * feature and calls InitOLV_ServoOutput for the columns. It then fills GlobalData.ServoOutputList
 * with one row per servo and binds that list to _OLV_Servo. A double-click on the description cell
 * edits it in a RichTextBox; when the edit finishes, the row takes the text and
 * Tools.ChangeHumanName renames matching macro steps and refreshes OLV_MS. _OLV_Servo, language
 * and OLV_MS must be set before setup, since setup and the edit handlers read them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BrightIdeasSoftware;

using BiDiBLib;


namespace BiDiBAccessoryMacroPlugIn
{
    /// <summary>
    /// Keeps no servo rows of its own; the rows live in GlobalData.ServoOutputList, which each
    /// successful setup clears and refills.
    /// </summary>
    class ServoPorts
    {
        public BiDiBMsgHandler _bmh;
        public ObjectListView _OLV_Servo;
        public string language;
        /// <summary>
        /// Row of the latest edit start or finish; both edit handlers set it, and CellEditFinishing
        /// reads its SERVO_Number to say which servo was renamed.
        /// </summary>
        public ServoOutputNode _SelServo;
        public byte[] NodeAdr = new byte[4];

        Tools MacroTools = new Tools();
        /// <summary>
        /// Number of servo rows built by the last successful setup; it stays 0 until a count
        /// feature with a positive value is found.
        /// </summary>
        byte ServoOutputCount = 0;
        /// <summary>
        /// InitOLV_ServoOutput adds the limit and turnaround columns only when this is true;
        /// SetupServoOutputTable resets it to false before building the columns.
        /// </summary>
        public bool ServoOutputConfigAvailable = false;
        /// <summary>
        /// Set true by setup only when feature 66 is present with value exactly 1; any other value,
        /// or no such feature, leaves it false.
        /// </summary>
        public bool PortQueryAvailable = false;
        public ObjectListView OLV_MS;

        //
        // Servo Ports are available
        //
        public byte SetupServoOutputTable(List<NodeFeature> _nfl, bool lang, byte[] na)
        {
            // Returns 0 when a table was built and 1 otherwise. If feature 54 is missing or has
            // value 0, the list and the view stay as they were, though the fields below are still
            // reset.
            byte retval = 1;
            NodeFeature FEATURE_CTRL_SERVO_COUNT = new NodeFeature();
            NodeFeature FEATURE_CTRL_PORT_QUERY_AVAILABLE = new NodeFeature();
            // Reset first so a node without servos does not keep the count or flags of a node set
            // up earlier.
            ServoOutputCount = 0;
            ServoOutputConfigAvailable = false;
            PortQueryAvailable = false;
            FEATURE_CTRL_SERVO_COUNT.FetID = 54;
            // The lookup replaces the placeholder object; Find returns null when no feature has ID
            // 54, and the next check handles that case.
            FEATURE_CTRL_SERVO_COUNT = _nfl.Find(item => item.FetID == FEATURE_CTRL_SERVO_COUNT.FetID);
            if (FEATURE_CTRL_SERVO_COUNT != null)
            {
                if (FEATURE_CTRL_SERVO_COUNT.value > 0)
                {
                    ServoOutputCount = FEATURE_CTRL_SERVO_COUNT.value;

                    FEATURE_CTRL_PORT_QUERY_AVAILABLE.FetID = 66;
                    FEATURE_CTRL_PORT_QUERY_AVAILABLE = _nfl.Find(item => item.FetID == FEATURE_CTRL_PORT_QUERY_AVAILABLE.FetID);
                    if (FEATURE_CTRL_PORT_QUERY_AVAILABLE != null)
                    {
                        if (FEATURE_CTRL_PORT_QUERY_AVAILABLE.value == 1)
                        {
                            PortQueryAvailable = true;
                        }
                    }

                    // Runs after ServoOutputConfigAvailable is settled, because the column set
                    // depends on it, and before the rows are bound to the view.
                    InitOLV_ServoOutput();

                    // Cleared before refilling so rows from an earlier setup are not kept beside
                    // the new ones.
                    GlobalData.ServoOutputList.Clear();
                    GlobalData.BIDIB_OUTTYPE_SERVO_Active = true;

                    // A count of 3 makes Servo_0, Servo_1 and Servo_2 with SERVO_Number 0, 1 and
                    // 2. Each description starts equal to its technical name. A byte counter is
                    // enough because the count is itself a byte.
                    for (byte i = 0; i < ServoOutputCount; i++)
                    {
                        ServoOutputNode _SoN = new ServoOutputNode("-", "-", 0, 0, 0, 0, 0, 0, 0, "-");
                        _SoN.SERVO_TechnicalName = "Servo_" + Convert.ToString(i);
                        _SoN.SERVO_HumanName = _SoN.SERVO_TechnicalName;
                        _SoN.SERVO_Number = i;
                        GlobalData.ServoOutputList.Add(_SoN);
                    }
                    // SetObjects hands the filled shared list to the view, and Refresh redraws it.
                    _OLV_Servo.SetObjects(GlobalData.ServoOutputList);
                    _OLV_Servo.Refresh();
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
        /// Each aspect getter casts the row object to ServoOutputNode and returns one property for
        /// its column; a row of any other type would throw on the cast.
        /// </summary>
        static AspectGetterDelegate servooutput_technicalname_delegate = delegate(object x) {
            return ((ServoOutputNode)x).SERVO_TechnicalName;
        };

        static AspectGetterDelegate servooutput_humanname_delegate = delegate(object x) {
            return ((ServoOutputNode)x).SERVO_HumanName;
        };

        static AspectGetterDelegate servooutput_status_delegate = delegate(object x) {
            return ((ServoOutputNode)x).SERVO_Status;
        };

        static AspectGetterDelegate servooutput_lowerlimit_delegate = delegate(object x) {
            return ((ServoOutputNode)x).SERVO_LowerLimit;
        };

        static AspectGetterDelegate servooutput_upperlimit_delegate = delegate(object x) {
            return ((ServoOutputNode)x).SERVO_UpperLimit;
        };

        static AspectGetterDelegate servooutput_turntime_delegate = delegate(object x) {
            return ((ServoOutputNode)x).SERVO_TurnTime;
        };

        /// <summary>
        /// Rebuilds the column set. Clear empties the view, then three columns are always added and
        /// three more only when ServoOutputConfigAvailable is true. Header texts follow language,
        /// and both edit handlers find the description column by comparing against these same
        /// texts, so the two must be changed together.
        /// </summary>
        public void InitOLV_ServoOutput()
        {
            _OLV_Servo.HideSelection = true;
            string ds1 = "Technical Name";
            string ds2 = "Description";
            string ds3 = "Status";
            string ds4 = "lower limit";
            string ds5 = "upper limit";
            string ds6 = "Turnaround time";

            if (this.language == "de")
            {
                ds1 = "Technischer Name";
                ds2 = "Beschreibung";
                ds3 = "Status";
                ds4 = "Justierwert unten";
                ds5 = "Justierwert oben";
                ds6 = "Umlaufzeit";
            }

            // The header text serves as both title and aspect name; the value shown comes from the
            // AspectGetter set below.
            OLVColumn col1 = new OLVColumn(ds1, ds1);
            col1.Sortable = false;
            col1.IsEditable = false;
            col1.Width = 150;
            col1.AspectGetter = servooutput_technicalname_delegate;

            // The description column is the only base column open to editing, and the finishing
            // handler stores edits only for this column.
            OLVColumn col2 = new OLVColumn(ds2, ds2);
            col2.Sortable = false;
            col2.IsEditable = true;
            col2.Width = 150;
            col2.AspectGetter = servooutput_humanname_delegate;

            OLVColumn col3 = new OLVColumn(ds3, ds3);
            col3.Sortable = false;
            col3.IsEditable = false;
            col3.Width = 100;
            col3.AspectGetter = servooutput_status_delegate;

            _OLV_Servo.Clear();
            _OLV_Servo.Columns.Add(col1);
            _OLV_Servo.Columns.Add(col2);
            _OLV_Servo.Columns.Add(col3);

            if (ServoOutputConfigAvailable == true)
            {
                OLVColumn col4 = new OLVColumn(ds4, ds4);
                col4.Sortable = false;
                col4.IsEditable = true;
                col4.Width = 150;
                col4.AspectGetter = servooutput_lowerlimit_delegate;

                OLVColumn col5 = new OLVColumn(ds5, ds5);
                col5.Sortable = false;
                col5.IsEditable = true;
                col5.Width = 150;
                col5.AspectGetter = servooutput_upperlimit_delegate;

                OLVColumn col6 = new OLVColumn(ds6, ds6);
                col6.Sortable = false;
                col6.IsEditable = true;
                col6.Width = 150;
                col6.AspectGetter = servooutput_turntime_delegate;

                _OLV_Servo.Columns.Add(col4);
                _OLV_Servo.Columns.Add(col5);
                _OLV_Servo.Columns.Add(col6);
            }

            _OLV_Servo.UseCellFormatEvents = true;
            _OLV_Servo.FullRowSelect = true;
            // Cell edits begin on a double-click and then run through the two edit handlers
            // attached below.
            _OLV_Servo.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            _OLV_Servo.CellClick += OLV_Servo_CellClick;
            _OLV_Servo.CellEditStarting += OLV_Servo_CellEditStarting;
            _OLV_Servo.CellEditFinishing += OLV_Servo_CellEditFinishing;
        }

        void OLV_Servo_CellClick(object sender, CellClickEventArgs e)
        {

        }

        /// <summary>
        /// Remembers the row being edited. For the description column, it swaps in a RichTextBox
        /// editor.
        /// </summary>
        void OLV_Servo_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // Stored before the column check, so it follows every edit start and not only
            // description edits.
            _SelServo = (ServoOutputNode)e.RowObject;

            //
            // edit human name
            //
            bool cancelEdit = false;

            string ds1 = "Description";
            if (this.language == "de")
            {
                ds1 = "Beschreibung";
            }

            // The column is recognised by its header text in the current language, so that text
            // must match what InitOLV_ServoOutput used.
            if (e.Column.Text == ds1)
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
        /// Places a RichTextBox over the cell as the edit control, filled with the current value
        /// and tagged with the row. It never cancels, so it always returns false.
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


        void OLV_Servo_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // A null row gives nothing to update, so the handler returns and leaves the edit
            // alone.
            if (e.RowObject == null)
            {
                return;
            }

            ServoOutputNode _MacroRow = (ServoOutputNode)e.RowObject;
            _SelServo = (ServoOutputNode)e.RowObject;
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
                // Edits of any other column are cancelled here, so their values are discarded
                // instead of being written to the row.
                e.Cancel = true;
                return;
            }

            // The editor is the RichTextBox set in EditHumanName.
            _MacroRow.SERVO_HumanName = (e.Control as RichTextBox).Text;

            ((ObjectListView)sender).RefreshItem(e.ListViewItem);

            // Type code 2 and the servo number select which macro steps get the new name. OLV_MS
            // must be set, because ChangeHumanName refreshes each changed step in it.
            MacroTools.ChangeHumanName(2, _SelServo.SERVO_Number, _SelServo.SERVO_HumanName, OLV_MS);

            // Setting Cancel stops ObjectListView from putting the value into the row itself,
            // since the row was already updated above.
            e.Cancel = true;
        }
    }
}
