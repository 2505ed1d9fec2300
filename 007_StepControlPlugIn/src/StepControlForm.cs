/*
 * Plug-in window for a turntable node. It loads the node's CV description from an XML file named
 * after vendor and product, builds the settings model from it, and keeps that model in step with
 * the node by reading and writing CVs through vendor-mode messages. Requests are sent by raising
 * NewMsgEvent, and replies arrive in the handlers of StepControlForm.Messages.cs, which call
 * ReadAllCV, WriteAllCV or ReadCurrentPositionFromCV again. WaitAction records the expected reply,
 * so each sequence runs as enable, then requests each triggered by the previous reply, then
 * disable. Stops are edited in an ObjectListView, copied into the model's target slots, and the
 * table is drawn in a picture box.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BiDiBLib;

namespace StepControlPlugIn
{
    public partial class StepControlForm : Form
    {
        /// <summary>
        /// Message numbers this form sends (the first five) or receives (the rest).
        /// FEATURE_BM_ADDR_AND_DIR is a feature number looked up in the node's feature list.
        /// </summary>
        private const byte MSG_VENDOR_ENABLE = 20;
        private const byte MSG_VENDOR_DISABLE = 21;
        private const byte MSG_VENDOR_SET = 22;
        private const byte MSG_VENDOR_GET = 23;
        private const byte MSG_ACCESSORY_SET = 56;
        private const byte MSG_VENDOR = 147;
        private const byte MSG_VENDOR_ACK = 148;
        private const byte MSG_BM_OCC = 160;
        private const byte MSG_BM_FREE = 161;
        private const byte MSG_BM_ADDRESS = 163;
        private const byte MSG_ACCESSORY_STATE = 184;
        private const byte MSG_ACCESSORY_PARA = 185;

        private const byte FEATURE_BM_ADDR_AND_DIR = 10;

        /// <summary>
        /// Values of the ack byte in a vendor ack, saying whether vendor mode is now off or on.
        /// </summary>
        private const byte VENDOR_DISABLED = 0;
        private const byte VENDOR_ENABLED = 1;

        /// <summary>
        /// Values for WaitAction, the reply the form is waiting for; 0 means idle. Each request
        /// sender sets Wait_CV_Answer, which the CV blocks of ReadAllCV and WriteAllCV do not
        /// accept. Those blocks stay closed until a reply handler sets their state again.
        /// </summary>
        private enum CVAction : byte
        {
            Read_Enable_Ack = 1,
            Wait_CV_Answer = 2,
            Read_Disable_Ack = 3,
            Read_CV_Response = 5,
            Write_Enable_Ack = 17,
            Write_Disable_Ack = 19,
            Write_CV_Ack = 21,
            Read_Pos_Enable_Ack = 80,
            Read_Pos_CV_Response = 81,
            Read_Pos_Disable_Ack = 82,
            Read_Pos_DCV_Response = 83
        }

        /// <summary>
        /// Objects drawn in the picture box, in paint order; the bridge is added last.
        /// </summary>
        public List<MyGraphicObject> _graphicObjects = new List<MyGraphicObject>();
        /// <summary>
        /// Row last clicked, right-clicked or edited in the stop list. It is null after a
        /// right-click outside a row, and then Delete does nothing.
        /// </summary>
        public t_TargetList_Item _SelectedAspect = new t_TargetList_Item();
        private t_CV_XMLFile_Handler CVXMLHandler = new t_CV_XMLFile_Handler();

        public BiDiBMsgHandler _BiDiBmh;
        public List<NodeFeature> _NodeFeatureList;
        public List<BiDiBSimpleNode> _BiDiBSimpleNodeList;
        public byte[] _NodeAdr;
        public byte[] _UID;
        public int VendorID;
        public uint ProductID;
        public string _HexUID;
        private bool _Running;
        /// <summary>
        /// Settings model shared with the message handlers. ConfigList[0] is the active aspect, [1]
        /// the table type (1 round, 0 linear), [3] the step count used as the 360° divisor and the
        /// position limit, and [4] the step read by the position buttons. TargetsList holds the
        /// node's target slots.
        /// </summary>
        private StepControlSettings scSettingsHandler = new StepControlSettings();
        /// <summary>
        /// Reply watchdog, started by every send and stopped by the reply handlers.
        /// </summary>
        public System.Windows.Forms.Timer _TimeOut = new System.Windows.Forms.Timer();
        public bool _SetDCCStatusAvailable;
        public bool _SetBoosterStatusAvailable;
        /// <summary>
        /// Value 80 turns on the detailed log lines throughout the form.
        /// </summary>
        public uint DebugLevel;
        public bool WriteSecondCV = false;
        public bool WriteTargetGUIElement = false;
        private int WriteTargetGUIIndex = 0;
        public System.Drawing.Rectangle _canvas;
        public System.Drawing.Point _lastMouseLocation;
        public MyGraphicObject _movingGraphicObject;
        public MyGraphicObject _RoundTableBridge;
        public int TableRadius = 0;
        public System.Drawing.Point TurnTableCenter;
        /// <summary>
        /// Position of the slot being edited, put back when the edit is rejected.
        /// </summary>
        private uint OldPosition = 0;
        
        private string MenuNameAnswer;
        private bool delang = false;

        /// <summary>
        /// CVAction value of the awaited reply. ReadAllCV and WriteAllCV start a new session only
        /// when it is 0.
        /// </summary>
        private byte WaitAction = 0;
        private int ConfigCount = 0;
        private int TargetCount = 0;

        /// <summary>
        /// Count of position CVs already requested (0 to 2), and whether a position-read session is
        /// running.
        /// </summary>
        private int ReadPositionCVIndex = 0;
        private bool ReadPositionCVActive = false;
        private bool AddStupOnPosition = false;

        public bool WaitForMSGVendor = false;

        public StepControlForm()
        {
            InitializeComponent();
            TimeOutInit();

            // A German UI culture switches the status texts, messages and menu name to German.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
            {
                delang = true;
                MenuNameAnswer = "StepControl Einstellungen";
            }
            else
            {
                delang = false;
                MenuNameAnswer = "StepControl settings";
            }
        }

        #region IBitMeasureDLL Member

        /// <summary>
        /// Stores the host's handler, node address, UID, feature list and node list. ReadCVXML
        /// later copies four address bytes, so _adr needs at least four.
        /// </summary>
        public void SetVars(BiDiBMsgHandler _bm, byte[] _adr, byte[] _uid, List<NodeFeature> _nfl, List<BiDiBSimpleNode> _bsnl, string _HUID, bool _run)
        {
            _BiDiBmh = _bm;
            _NodeAdr = _adr;
            _UID = _uid;
            _NodeFeatureList = _nfl;
            _BiDiBSimpleNodeList = _bsnl;
            _HexUID = _HUID;
            _Running = _run;

		}
        /// <summary>
        /// The order matters. InitAll loads the CV description and sends the vendor enable for the
        /// first read, then InitListView sets up the columns. The list is only filled when that
        /// read ends, through SetGUIElements on the disable ack.
        /// </summary>
        public void StartAddOn()
        {
            Running = true;
            this.Refresh();
            InitAll();
            SetTargetGUIElements();
            this.Show();
        }
        #endregion

        /// <summary>
        /// Builds the settings model from the XML CV list and starts a full read from the node.
        /// WaitAction is cleared first so ReadAllCV takes its start branch.
        /// </summary>
        public void InitAll()
        {
            TSL_Status.Visible = false;
            TSPB_Status.Visible = false;
            ReadCVXML();

            // Messages from the settings model reach the log only at DebugLevel 80, through
            // OutTextMessage.
            scSettingsHandler.TxtMessage += OutTextMessage;
            scSettingsHandler.InitTurntableConfig(CVXMLHandler.CVList);
            if(DebugLevel == 80)
            {
                ListAllCV();
            }
            WaitAction = 0;
            WaitForMSGVendor = false;

            ReadAllCV();
        }

        /// <summary>
        /// Debug dump of the CV numbers used by each config item and each target slot.
        /// </summary>
        private void ListAllCV()
        {
            foreach (var item in scSettingsHandler.Turntable.turntable_config.ConfigList)
            {
                OnRemoteTxtMessage("%%INFO - ListAllCV(): CVKeyword = " + item.CVKeyword + ", CV[0] = " + item.CVs[0] + ", CV[1] = " + item.CVs[1] + ", CV[2] = " + item.CVs[2] + ", CV[3] = " + item.CVs[3] + "\n", _NodeAdr, true, true);
            }
            foreach (var item in scSettingsHandler.Turntable.turntable_target.TargetsList)
            {
                OnRemoteTxtMessage("%%INFO - ListAllCV(): CVKeyword_Polarity = " + item.CVKeyword_Polarity + ", CV[0] = " + item.target_CVs[0] + ", CVKeyword_Position = " + item.CVKeyword_Position + ", CV[1] = " + item.target_CVs[1] +  ", CV[2] = " + item.target_CVs[2] + ", CV[3] = " + item.target_CVs[3] + ", CV[4] = " + item.target_CVs[4] +"\n", _NodeAdr, true, true);
            }


        }
        private void ReadCVXML()
        {
            // Example: VendorID 13 and ProductID 120 give
            // data/BiDiBNode/VendorData/BiDiBCV-13-120.xml under the application folder.
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + @"/data/BiDiBNode/VendorData/" + "BiDiBCV-" + VendorID + "-" + ProductID + ".xml";

            // The XML handler gets its own copy of the four node address bytes.
            CVXMLHandler._NodeAdr[0] = _NodeAdr[0];
            CVXMLHandler._NodeAdr[1] = _NodeAdr[1];
            CVXMLHandler._NodeAdr[2] = _NodeAdr[2];
            CVXMLHandler._NodeAdr[3] = _NodeAdr[3];
            
            CVXMLHandler.delang = delang;
            CVXMLHandler.TxtMessage += OutTextMessage;
            CVXMLHandler.InitTreeData(xmlPath, _HexUID);
        }

        /// <summary>
        /// Called when a read ends: sets the table-type buttons, redraws the table and reloads the
        /// stop list from the model.
        /// </summary>
        public void SetGUIElements()
        {
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - SetGUIElements: turntableConfig.tabletype = " + scSettingsHandler.Turntable.turntable_config.ConfigList[1].CVs[0] + "\n", _NodeAdr, true, true);
            }

            scSettingsHandler.SetTableType(buttonRoundTable, buttonLinearTable);
            DrawTable_Config(PB_Config);

            scSettingsHandler.FillTargetList();
            OLV_Stups.SetObjects(scSettingsHandler.TargetList);
        }

        /// <summary>
        /// Turns the bridge to the position of a target slot; the angle is position × 360 / step
        /// count. With 200 steps, position 50 gives 90, and if BridgeAngle_current is 30 the bridge
        /// turns by 60. Rotation is relative, so BridgeAngle_current must match the drawing;
        /// DrawTable_Config sets it to 0 for each new bridge. The stored angle and the turn are
        /// both truncated to whole degrees.
        /// </summary>
        private void MoveTurnTableBridge(int aspect)
        {
            Single NewAngle = 0;
            Single DiffAngle = 0;
            Single StepSize = 0;

            UInt32 NewStep = 0;

            NewStep = scSettingsHandler.Turntable.turntable_target.TargetsList[aspect].position;

            StepSize = Convert.ToSingle(360) / scSettingsHandler.Turntable.turntable_config.ConfigList[3].Value;

            NewAngle = NewStep * StepSize;

            DiffAngle = NewAngle - scSettingsHandler.Turntable.turntable_config.BridgeAngle_current;

            scSettingsHandler.Turntable.turntable_config.BridgeAngle_current = (Int32)NewAngle;

            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - MoveTurnTableBridge: Aspect = " + aspect + ", NewAngle = " + NewAngle + ", DiffAngle = " + DiffAngle + "\n", _NodeAdr, true, true);
            }

            _RoundTableBridge.Rotate((Int32)DiffAngle, TurnTableCenter.X, TurnTableCenter.Y);

            PB_Config.Invalidate();
        }

        /// <summary>
        /// Sends an accessory set with the event's accessory number and aspect as its two payload
        /// bytes.
        /// </summary>
        private void _TargetItem_AccessorySetAspect(object sender, AccessoryEventArgs e)
        {
            byte[] bta = new byte[2];
            bta[0] = e._AccessoryNumber;
            bta[1] = e._AccessoryAspect;

            OnNewMessage(_NodeAdr, MSG_ACCESSORY_SET, "MSG_ACCESSORY_SET", bta);
        }

        private void SetTargetGUIElements()
        {
            InitListView();
        }
        /// <summary>
        /// Sets up the four columns. The header texts act as keys, because the click and edit
        /// handlers compare e.Column.Text with 'GO', 'Pos.' and 'Pol.', so they stay the same in
        /// both languages. The event handlers are attached here, and each call attaches them again.
        /// </summary>
        private void InitListView()
        {
            OLV_Stups.HideSelection = true;

            BrightIdeasSoftware.TypedObjectListView<t_TargetList_Item> tlist = new BrightIdeasSoftware.TypedObjectListView<t_TargetList_Item>(this.OLV_Stups);
            tlist.GenerateAspectGetters();

            OLV_Stups.SmallImageList = this.il;
            OLV_Stups.LargeImageList = this.il;

            string num = "#";
            string go = "GO";
            string position = "Pos.";
            string polarity = "Pol.";
            if (delang)
            {
                num = "#";
                go = "GO";
                position = "Pos.";
                polarity = "Pol.";
            }

            BrightIdeasSoftware.OLVColumn col1 = new BrightIdeasSoftware.OLVColumn(num, num);
            col1.TextAlign = HorizontalAlignment.Center;
            col1.Sortable = false;
            col1.IsEditable = false;
            col1.Width = 30;
            col1.AspectGetter = delegate(object x) { return ((t_TargetList_Item)x).num; };

            BrightIdeasSoftware.OLVColumn col2 = new BrightIdeasSoftware.OLVColumn(go, go);
            col2.TextAlign = HorizontalAlignment.Center;
            col2.Sortable = false;
            col2.IsEditable = false;
            col2.Width = 40;
            col2.AspectGetter = delegate(object param0) { return string.Empty; };
            col2.ImageGetter = delegate(object row)
                {
                    if (((t_TargetList_Item)row).GotoAspectAllow)
                        return "AspectGO";
                    else
                        return "ASpectCurrent";
                };

            BrightIdeasSoftware.OLVColumn col3 = new BrightIdeasSoftware.OLVColumn(position, position);
            col3.TextAlign = HorizontalAlignment.Right;
            col3.Sortable = false;
            col3.IsEditable = true;
            col3.Width = 80;
            col3.AspectGetter = delegate(object x) { return ((t_TargetList_Item)x).Position; };

            BrightIdeasSoftware.OLVColumn col4 = new BrightIdeasSoftware.OLVColumn(polarity, polarity);
            col4.TextAlign = HorizontalAlignment.Center;
            col4.Sortable = false;
            col4.IsEditable = false;
            col4.Width = 40;
            col4.AspectGetter = delegate(object param0) { return string.Empty; };
            col4.ImageGetter = delegate(object row)
            {
                if (((t_TargetList_Item)row).polarity)
                    return "Polarity_revers";
                else
                    return "Polarity_normal";
            };

            OLV_Stups.UseCellFormatEvents = true;

            OLV_Stups.FullRowSelect = true;
            OLV_Stups.AddDecoration(new BrightIdeasSoftware.EditingCellBorderDecoration(false));
            // A single click on an editable cell starts editing; Pos. is the only editable column.
            OLV_Stups.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            OLV_Stups.CellEditStarting += OLV_Stups_CellEditStarting;
            OLV_Stups.CellEditFinishing += OLV_Stups_CellEditFinishing;
            OLV_Stups.CellRightClick += OLV_Stups_CellRightClick;
            OLV_Stups.CellClick += OLV_Stups_CellClick;

            // Clear drops any existing columns and items before the new columns go in.
            OLV_Stups.Clear();
            OLV_Stups.Columns.Add(col1);
            OLV_Stups.Columns.Add(col2);
            OLV_Stups.Columns.Add(col3);
            OLV_Stups.Columns.Add(col4);
        }


        private void OLV_Stups_CellRightClick(object sender, BrightIdeasSoftware.CellRightClickEventArgs e)
        {
            _SelectedAspect = null;
            if (e.Model != null && e.ListView != null)
            {
                _SelectedAspect = (t_TargetList_Item)e.Model;
            }
        }

        private void New_Click(object sender, EventArgs e)
        {
            AddStup(0);
        }
        /// <summary>
        /// Adds a stop at the given step unless every target slot is already in use. The position
        /// is right-aligned to eight characters (150 becomes '     150') because
        /// ReorganiceTargetList sorts on this string. The padding makes text order match number
        /// order for values up to eight digits. num and the slot link are set by
        /// ReorganiceTargetList.
        /// </summary>
        private void AddStup(int Step)
        {
            // The node holds no more stops than it has target slots.
            if (scSettingsHandler.TargetList.Count >= scSettingsHandler.Turntable.turntable_target.TargetsList.Count)
                return;
            t_TargetList_Item newItem = new t_TargetList_Item();
            newItem.Position = String.Format("{0,8}", Step);
            newItem.polarity = false;
            newItem.num = scSettingsHandler.TargetList.Count + 1;
            newItem.NewItem = false;
            newItem.GotoAspectAllow = true;
            newItem.turntable_target_item = null;
            scSettingsHandler.TargetList.Add(newItem);
            ReorganiceTargetList();
            OLV_Stups.BuildList();
        }

        /// <summary>
        /// When the list is copied back to the model, removing a row shifts the stops after it down
        /// one slot.
        /// </summary>
        private void Delete_Click(object sender, EventArgs e)
        {
            if (_SelectedAspect != null)
            {
                scSettingsHandler.TargetList.Remove(_SelectedAspect);
                ReorganiceTargetList();
                OLV_Stups.BuildList();
            }
        }
        /// <summary>
        /// Copies the sorted list rows into the target model, one slot per row in the same order.
        /// The slot after the last row gets position 65535 when the model has a slot left after
        /// the rows.
        /// </summary>
        private void ReorganiceTargetList()
        {
            Int32 StupIndex = 0;
            // Sorts on the padded Position text, so '      90' comes before '     150'.
            List<t_TargetList_Item> SortedTargetItemList = scSettingsHandler.TargetList.OrderBy(x => x.Position).ToList();
            scSettingsHandler.TargetList = SortedTargetItemList;
            OLV_Stups.SetObjects(scSettingsHandler.TargetList);

            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - ReorganiceTargetList: Length = " + scSettingsHandler.TargetList.Count + "\n", _NodeAdr, true, true);
            }
            // Row n is written into slot n. Its position is parsed from the padded text, polarity
            // becomes 0 or 1 with the previous value kept in polarityOld, and the slot is marked
            // valid.
            foreach (var ttli in scSettingsHandler.TargetList)
            {
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReorganiceTargetList: StupIndex = " + StupIndex + ", ttli.Position = " + ttli.Position + "\n", _NodeAdr, true, true);
                }
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].positionOld = scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].positionOld;
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].position = Convert.ToUInt32(ttli.Position);

                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].polarityOld = scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].polarity;
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].polarity = 0;

                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].valid = true;
                if (ttli.polarity == true)
                {
                    scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].polarity = 1;
                }
                ttli.GotoAspectAllow = true;
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].Action = false;
                // The row whose slot is the active aspect (ConfigList[0]) loses its GO button and
                // is flagged Action; every other row gets GO.
                if (scSettingsHandler.Turntable.turntable_config.ConfigList[0].Value == StupIndex)
                {
                    ttli.GotoAspectAllow = false;
                    scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].Action = true;
                }

                // Rows are numbered from the slot's Item plus 1 and linked to their slot, which
                // the edit and polarity handlers later write through.
                ttli.num = scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].Item + 1;
                ttli.turntable_target_item = scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex];

                StupIndex++;
            }
            if (StupIndex < scSettingsHandler.Turntable.turntable_target.TargetsList.Count)
            {
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].positionOld = scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].positionOld;
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].position = Convert.ToUInt32(65535);
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].polarityOld = scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].polarity;
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].polarity = 0;
                scSettingsHandler.Turntable.turntable_target.TargetsList[StupIndex].Action = false;
            }
        }

        /// <summary>
        /// Only the Pos. column gets a custom editor, and EditPositionStarting never cancels.
        /// </summary>
        private void OLV_Stups_CellEditStarting(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - OLV_Stups_CellEditStarting\n", _NodeAdr, true, true);
            }

            if (e.Column != null)
            {
                _SelectedAspect = ((t_TargetList_Item)e.RowObject);
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - OLV_Stups_CellEditStarting: _SelectedAspect.Position = " + _SelectedAspect.Position + "\n", _NodeAdr, true, true);
                }

                bool isCancel = false;
                string position = "Pos.";

                if (e.Column.Text == position)
                {
                    isCancel = EditPositionStarting(sender, e);
                }
                if (isCancel)
                {
                    e.Cancel = true;
                }

            }
        }

        /// <summary>
        /// Saves the slot's position for a rejected edit and puts a TextBox over the cell, filled
        /// with the shown text.
        /// </summary>
        private bool EditPositionStarting(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            OldPosition = _SelectedAspect.turntable_target_item.position;

            TextBox editor = new TextBox();
            editor.Bounds = e.CellBounds;
            editor.Font = ((BrightIdeasSoftware.ObjectListView)sender).Font;
            editor.Text = Convert.ToString(e.Value);
            editor.Tag = e.RowObject;
            e.Control = editor;

            return false;
        }

        private void OLV_Stups_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            if (e.Column != null)
            {
                _SelectedAspect = ((t_TargetList_Item)e.RowObject);
                string position = "Pos.";
                if(e.Column.Text == position)
                {
                    PositionEditFinishing(sender, e);

                }
            }
        }

        /// <summary>
        /// Accepts whole numbers from 0 up to the step count in ConfigList[3]; with 200 steps,
        /// '250' or 'abc' restores the saved position. An accepted value updates the slot and the
        /// row text. ReorganiceTargetList then re-sorts and copies every row into the slots again,
        /// so the edited stop may move to another slot.
        /// </summary>
        private void PositionEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            int cbValue;
            if (int.TryParse(((System.Windows.Forms.TextBox)e.Control).Text, out cbValue) && (cbValue >= 0) && (cbValue <= scSettingsHandler.Turntable.turntable_config.ConfigList[3].Value))
            {
                _SelectedAspect.turntable_target_item.positionOld = _SelectedAspect.turntable_target_item.position;
                _SelectedAspect.turntable_target_item.position = (uint)cbValue;
                _SelectedAspect.Position = String.Format("{0,8}", cbValue);
                ((BrightIdeasSoftware.ObjectListView)sender).RefreshItem(e.ListViewItem);
                ReorganiceTargetList();
                OLV_Stups.BuildList();
            }
            else
            {
                _SelectedAspect.turntable_target_item.position = OldPosition;
            }

        }
       
        /// <summary>
        /// GO sends accessory 0 with aspect num − 1, so row 3 asks for aspect 2; the node's state
        /// report then updates the active aspect. Pol. flips the row flag and the slot byte
        /// together, keeping the previous byte in polarityOld.
        /// </summary>
        private void OLV_Stups_CellClick(object sender, BrightIdeasSoftware.CellClickEventArgs e)
        {
            if (e.Column != null)
            {
                _SelectedAspect = (t_TargetList_Item)e.Model;
                if (e.Column.Text == "GO")
                {
                    byte[] bta = new byte[2];
                    bta[0] = 0;
                    bta[1] = Convert.ToByte(_SelectedAspect.num - 1);
                    OnNewMessage(_NodeAdr, MSG_ACCESSORY_SET, "MSG_ACCESSORY_SET", bta);
                }
                if (e.Column.Text == "Pol.")
                {
                    if (_SelectedAspect.polarity)
                    {
                        _SelectedAspect.polarity = false;
                        _SelectedAspect.turntable_target_item.polarityOld = _SelectedAspect.turntable_target_item.polarity;
                        _SelectedAspect.turntable_target_item.polarity = 0;
                    }
                    else
                    {
                        _SelectedAspect.polarity = true;
                        _SelectedAspect.turntable_target_item.polarityOld = _SelectedAspect.turntable_target_item.polarity;
                        _SelectedAspect.turntable_target_item.polarity = 1;
                    }
                    OLV_Stups.BuildList();
                }
            }
        }

        //************** Configuration *************************************
        private void DrawTable_Config(System.Windows.Forms.PictureBox Config_PB)
        {
            foreach (Control ctrl in Config_PB.Controls)
            {
                Config_PB.Controls.Remove(ctrl);
            }
            _graphicObjects.Clear();

            // Round table: the radius is half the smaller of width − 40 and height − 40, and the
            // centre sits at radius + 20 on both axes. For a 576 × 577 box this gives 536 and 537,
            // radius 268 and centre (288, 288). An inner ring 20 px smaller follows, then the
            // bridge, added last so it paints on top.
            if (scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value == 1)
            {
                int width = Config_PB.Width - 40;
                int hight = Config_PB.Height - 40;
                _canvas = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), new System.Drawing.Size(Config_PB.Width, Config_PB.Height));
                Pen blackPen = new Pen(Color.Black, 2);
                if (width > hight)
                {
                    TableRadius = hight / 2;
                }
                else
                {
                    TableRadius = width / 2;
                }

                TurnTableCenter.X = (int)(TableRadius + 20);
                TurnTableCenter.Y = (int)(TableRadius + 20);

                _graphicObjects.Add(new MyCircle(blackPen, TurnTableCenter, TableRadius));
                _graphicObjects.Add(new MyCircle(blackPen, TurnTableCenter, TableRadius - 20));
                _RoundTableBridge = new MyRoundTableBridge(blackPen, TurnTableCenter, TableRadius);
                scSettingsHandler.Turntable.turntable_config.BridgeAngle_current = 0;
                // A new bridge starts at angle 0. It is turned to the active aspect only when
                // target slots exist, since MoveTurnTableBridge indexes TargetsList.
                if (scSettingsHandler.Turntable.turntable_target.TargetsList.Count > 0)
                {
                    MoveTurnTableBridge(scSettingsHandler.Turntable.turntable_config.ConfigList[0].Value);
                }
                _graphicObjects.Add(_RoundTableBridge);


                Config_PB.Invalidate();
            }

            // Linear table: two nested rectangles, 20 px in from the left, starting at y 80 and y
            // 100.
            if (scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value == 0)
            {
                int width = Config_PB.Width - 40;
                int hight = Config_PB.Height - 160;
                _canvas = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), new System.Drawing.Size(Config_PB.Width, Config_PB.Height));
                System.Drawing.Point TableCenter = new System.Drawing.Point();
                Pen blackPen = new Pen(Color.Black, 2);
                int TableRadius = 0;
                if (width > hight)
                {
                    TableRadius = hight / 2;
                }
                else
                {
                    TableRadius = width/ 2;
                }

                TableCenter.X = (int)(TableRadius + 20);
                TableCenter.Y = (int)(TableRadius + 20);

                _graphicObjects.Add(new MyRectangle(blackPen, new System.Drawing.Rectangle(20, 80, width, hight)));
                _graphicObjects.Add(new MyRectangle(blackPen, new System.Drawing.Rectangle(20, 100, width, hight - 40)));
                Config_PB.Invalidate();

            }
            // The labels for the active aspect and the step count come from the model's text
            // values.
            LBL_ActualAspect.Text = scSettingsHandler.Turntable.turntable_config.ConfigList[0].TextValue;
            LBL_MaxSteps.Text = scSettingsHandler.Turntable.turntable_config.ConfigList[3].TextValue;

        }


        /// <summary>
        /// Write sequence, called once to start and again from each reply handler. When idle it
        /// calls InitWriteAllCV, sends vendor enable and waits; the ack sets Write_CV_Ack and calls
        /// back. Config items are written first, then targets, and vendor disable is sent once both
        /// are done. A request sent here leaves WaitAction at Wait_CV_Answer, so later blocks of
        /// the same call skip until Handle_MSG_VENDOR sets Write_CV_Ack again.
        /// </summary>
        public void WriteAllCV()
        {
            if(WaitAction == 0)
            { 
                Cursor.Current = Cursors.WaitCursor;
                scSettingsHandler.InitWriteAllCV();
                

                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: send MSG_VENDOR_ENABLE\n", _NodeAdr, true, true);
                }
                // Vendor enable and disable carry the node's UID as payload.
                OnNewMessage(_NodeAdr, MSG_VENDOR_ENABLE, "MSG_VENDOR_ENABLE", _UID);
                WaitForMSGVendor = true;
                WaitAction = (byte)CVAction.Write_Enable_Ack;
                _TimeOut.Start();
            }

            bool CVHasChanged;
            // Config phase. It runs until every item from currentIndex on has been handled, and
            // the status bar shows progress over the item count.
            if ((WaitAction == (byte)CVAction.Write_CV_Ack) && (!scSettingsHandler.Turntable.turntable_config.WriteAllOK))
            {
                if (!scSettingsHandler.Turntable.turntable_config.WriteAllIsActiv)
                {
                    TSL_Status.Visible = true;
                    TSPB_Status.Visible = true;
                    scSettingsHandler.Turntable.turntable_config.WriteAllIsActiv = true;
                    ConfigCount = scSettingsHandler.Turntable.turntable_config.ConfigList.Count;
                    TSPB_Status.Value = 0;
                    TSPB_Status.Maximum = ConfigCount;

                    TSL_Status.Text = "Send CV's to Node (Config)";
                    if (delang)
                    {
                        TSL_Status.Text = "Schicke CV's an Knoten (Config)";
                    }
                }
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: turntable_config.WriteAllIsActiv = " + scSettingsHandler.Turntable.turntable_config.WriteAllIsActiv + "\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: turntable_config.ConfigList.Count = " + scSettingsHandler.Turntable.turntable_config.ConfigList.Count + ", CurrentIndex = " + scSettingsHandler.Turntable.turntable_config.currentIndex + "\n", _NodeAdr, true, true);
                }
                // Items whose Value equals ValueOld are skipped. A changed IsInt item sends its
                // low byte, sets WriteSecond and stops the loop. On a later call, if the item at
                // currentIndex still differs from ValueOld, its bits 8 to 15 are sent and the
                // index moves on. Other changed items send one CV and the loop carries on.
                // Example: Value 786 (0x312) is sent as '18', then '3'.
                while (scSettingsHandler.Turntable.turntable_config.currentIndex < scSettingsHandler.Turntable.turntable_config.ConfigList.Count)
                {
                    if (DebugLevel == 80)
                    {
                        OnRemoteTxtMessage("%%INFO - WriteAllCV: TSPB_Status.Value = " + TSPB_Status.Value + "\n", _NodeAdr, true, true);
                    }
                    if (scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex].Value
                        != scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex].ValueOld)
                    {
                        if (scSettingsHandler.Turntable.turntable_config.WriteSecond)
                        {
                            SendWriteCV(scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex++], true);
                            scSettingsHandler.Turntable.turntable_config.WriteSecond = false;
                            TSPB_Status.Value = scSettingsHandler.Turntable.turntable_config.currentIndex;
                            break;
                        }
                        else
                        {
                            SendWriteCV(scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex], false);
                            if (scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex].IsInt)
                            {
                                scSettingsHandler.Turntable.turntable_config.WriteSecond = true;
                                break;
                            }
                            else
                            {
                                scSettingsHandler.Turntable.turntable_config.currentIndex++;
                                TSPB_Status.Value = scSettingsHandler.Turntable.turntable_config.currentIndex;
                            }
                        }
                    }
                    else
                    {
                        scSettingsHandler.Turntable.turntable_config.currentIndex++;
                        TSPB_Status.Value = scSettingsHandler.Turntable.turntable_config.currentIndex;
                    }
                }
                // Reaching the end marks the config phase done, which opens the target phase.
                if (scSettingsHandler.Turntable.turntable_config.currentIndex >= scSettingsHandler.Turntable.turntable_config.ConfigList.Count)
                {
                    scSettingsHandler.Turntable.turntable_config.WriteAllIsActiv = false;
                    scSettingsHandler.Turntable.turntable_config.WriteAllOK = true;
                }
            }

            // Target phase, entered only after the config phase is done.
            if ((WaitAction == (byte)CVAction.Write_CV_Ack) && (!scSettingsHandler.Turntable.turntable_target.WriteAllOK) && (scSettingsHandler.Turntable.turntable_config.WriteAllOK))
            {

                if (!scSettingsHandler.Turntable.turntable_target.WriteAllIsActiv)
                {
                    scSettingsHandler.Turntable.turntable_target.WriteAllIsActiv = true;
                    TargetCount = scSettingsHandler.Turntable.turntable_target.TargetsList.Count;
                    TSPB_Status.Value = 0;
                    TSPB_Status.Maximum = TargetCount;

                    WriteSecondCV = false;

                    TSL_Status.Text = "Send CV's to Node (Target)";
                    if (delang)
                    {
                        TSL_Status.Text = "Sende CV's an Knoten (Abgänge)";
                    }
                }
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: -----------------------------------------------\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: turntable_target.WriteAllIsActiv = " + scSettingsHandler.Turntable.turntable_target.WriteAllIsActiv + "\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: turntable_target.ConfigList.Count = " + scSettingsHandler.Turntable.turntable_target.TargetsList.Count + ", CurrentIndex = " + scSettingsHandler.Turntable.turntable_target.currentIndex + "\n", _NodeAdr, true, true);

                }

                while (scSettingsHandler.Turntable.turntable_target.currentIndex < scSettingsHandler.Turntable.turntable_target.TargetsList.Count)
                {
                    CVHasChanged = false;

                    if (scSettingsHandler.Turntable.turntable_target.WriteIndex == 0)
                    {
                        if (DebugLevel == 80)
                        {
                            OnRemoteTxtMessage("%%INFO - WriteAllCV: (i) = " + scSettingsHandler.Turntable.turntable_target.WriteIndex
                                                                          + ", polarity = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].polarity
                                                                          + ", polarityOld = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].polarityOld + "\n", _NodeAdr, true, true);
                        }
                        CVHasChanged = true;
                    }
                    else
                    {
                        if (DebugLevel == 80)
                        {
                            OnRemoteTxtMessage("%%INFO - WriteAllCV: (i) = " + scSettingsHandler.Turntable.turntable_target.WriteIndex
                                                                          + ", position = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].position
                                                                          + ", positionyOld = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].positionOld + "\n", _NodeAdr, true, true);
                        }
                        CVHasChanged = true;

                        if (scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].position
                             != scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].positionOld)
                        {
                            WriteSecondCV = true;
                        }
                    }


                    if (DebugLevel == 80)
                    {
                        OnRemoteTxtMessage("%%INFO - WriteAllCV: CVHasChanged = " + CVHasChanged + "\n", _NodeAdr, true, true);
                        OnRemoteTxtMessage("%%INFO - WriteAllCV: polarity = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].polarity + ", polarityOld = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].polarityOld + "\n", _NodeAdr, true, true);
                        OnRemoteTxtMessage("%%INFO - WriteAllCV: position = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].position + ", positionyOld = " + scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].positionOld + "\n", _NodeAdr, true, true);
                    }

                    if ((CVHasChanged) || (WriteSecondCV))
                    {
                        t_turntable_target_item actTarget = scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex];

                        // Both branches above set CVHasChanged, so every slot gets three set
                        // requests in turn. WriteIndex 0, 1 and 2 send the polarity, position bits
                        // 0 to 7 and position bits 8 to 15; at 3 it wraps and the next slot
                        // follows.
                        SendWriteTargetCV(actTarget, scSettingsHandler.Turntable.turntable_target.WriteIndex++);
                        if (scSettingsHandler.Turntable.turntable_target.WriteIndex >= 3)
                        {
                            scSettingsHandler.Turntable.turntable_target.WriteIndex = 0;
                            scSettingsHandler.Turntable.turntable_target.currentIndex++;
                            WriteSecondCV = false;
                        }
                        break;
                    }
                    else
                    {
                        scSettingsHandler.Turntable.turntable_target.WriteIndex++;
                        if (scSettingsHandler.Turntable.turntable_target.WriteIndex >= 3)
                        {
                            scSettingsHandler.Turntable.turntable_target.WriteIndex = 0;
                            scSettingsHandler.Turntable.turntable_target.currentIndex++;
                        }
                        TSPB_Status.Value = (int)scSettingsHandler.Turntable.turntable_target.currentIndex;
                    }
                }
                // All slots sent: the target phase is done.
                if (scSettingsHandler.Turntable.turntable_target.currentIndex >= scSettingsHandler.Turntable.turntable_target.TargetsList.Count)
                {
                    scSettingsHandler.Turntable.turntable_target.WriteAllOK = true;
                    scSettingsHandler.Turntable.turntable_target.WriteAllIsActiv = false;
                }

                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: TSPB_Status.Value = " + TSPB_Status.Value + "\n", _NodeAdr, true, true);
                }
            }

            // Both phases done: leave vendor mode; Handle_MSG_VENDOR_ACK then returns WaitAction
            // to 0.
            if ((scSettingsHandler.Turntable.turntable_config.WriteAllOK) && (scSettingsHandler.Turntable.turntable_target.WriteAllOK))
            {


                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - WriteAllCV: send MSG_VENDOR_DISABLE\n", _NodeAdr, true, true);
                }
                OnNewMessage(_NodeAdr, MSG_VENDOR_DISABLE, "MSG_VENDOR_DISABLE", _UID);
                WaitForMSGVendor = true;
                WaitAction = (byte)CVAction.Write_Disable_Ack;
                _TimeOut.Start();

                TSL_Status.Visible = false;
                TSPB_Status.Visible = false;
            }
        }

        /// <summary>
        /// Sends one target CV as a vendor set; CVIndex 0 is the polarity byte and 1 to 4 are the
        /// position bytes from bit 0 upward. The payload is the CV number and the value as
        /// length-prefixed ASCII, so CV 123 with value 5 becomes 3,'1','2','3',1,'5'. Any other
        /// CVIndex leaves both strings empty and sends 0,0.
        /// </summary>
        private void SendWriteTargetCV(t_turntable_target_item targetitem, int CVIndex)
        {
            string CVAsString = "";
            string CVValueAString = "";
            switch (CVIndex)
            {
                case 0:
                    CVAsString = Convert.ToString(targetitem.target_CVs[0]);
                    CVValueAString = Convert.ToString(targetitem.polarity & 0x00FF);
                    break;
                case 1:
                    CVAsString = Convert.ToString(targetitem.target_CVs[1]);
                    CVValueAString = Convert.ToString(targetitem.position & 0x000000FF);
                    break;
                case 2:
                    CVAsString = Convert.ToString(targetitem.target_CVs[2]);
                    CVValueAString = Convert.ToString((targetitem.position & 0x0000FF00) >> 8);
                    break;
                case 3:
                    CVAsString = Convert.ToString(targetitem.target_CVs[3]);
                    CVValueAString = Convert.ToString((targetitem.position & 0x00FF0000) >> 16);
                    break;
                case 4:
                    CVAsString = Convert.ToString(targetitem.target_CVs[4]);
                    CVValueAString = Convert.ToString((targetitem.position & 0xFF000000) >> 24);
                    break;
            }
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - SendWriteTargetCV: CVAsString = '" + CVAsString + "', CVValueAString = '" + CVValueAString + "'\n", _NodeAdr, true, true);
            }

            // Payload length: one length byte plus the digits, for the CV number and again for the
            // value.
            int MsgLen = CVAsString.Length + 1;
            MsgLen = MsgLen + CVValueAString.Length + 1;

            byte[] bta = new byte[MsgLen];
            bta[0] = Convert.ToByte(CVAsString.Length);
            int l = 1;
            for (int j = 0; j < CVAsString.Length; j++)
            {
                bta[l++] = Convert.ToByte(CVAsString[j]);
            }
            bta[l++] = Convert.ToByte(CVValueAString.Length);
            for (int j = 0; j < CVValueAString.Length; j++)
            {
                bta[l++] = Convert.ToByte(CVValueAString[j]);
            }

            OnNewMessage(_NodeAdr, MSG_VENDOR_SET, "MSG_VENDOR_SET", bta);
            WaitForMSGVendor = true;
            WaitAction = (byte)CVAction.Wait_CV_Answer;
            _TimeOut.Start();

        }
        /// <summary>
        /// Same payload for a config item: highbyte picks CVs[1] with bits 8 to 15, otherwise
        /// CVs[0] with bits 0 to 7.
        /// </summary>
        private void SendWriteCV(t_turntable_config_item configitem, bool highbyte)
        {
            string CVAsString = "";
            string CVValueAString = "";
            if (highbyte)
            {
                CVAsString = Convert.ToString(configitem.CVs[1]);
                CVValueAString = Convert.ToString((configitem.Value & 0xFF00) >> 8);
            }
            else
            {
                CVAsString = Convert.ToString(configitem.CVs[0]);
                CVValueAString = Convert.ToString(configitem.Value & 0x00FF);
            }
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - SendWriteCV: CVAsString = '" + CVAsString + "', CVValueAString = '" + CVValueAString + "'\n", _NodeAdr, true, true);
            }

            int MsgLen = CVAsString.Length + 1;
            MsgLen = MsgLen + CVValueAString.Length + 1;

            byte[] bta = new byte[MsgLen];
            bta[0] = Convert.ToByte(CVAsString.Length);
            int l = 1;
            for (int j = 0; j < CVAsString.Length; j++)
            {
                bta[l++] = Convert.ToByte(CVAsString[j]);
            }
            bta[l++] = Convert.ToByte(CVValueAString.Length);
            for (int j = 0; j < CVValueAString.Length; j++)
            {
                bta[l++] = Convert.ToByte(CVValueAString[j]);
            }

            OnNewMessage(_NodeAdr, MSG_VENDOR_SET, "MSG_VENDOR_SET", bta);
            WaitForMSGVendor = true;
            WaitAction = (byte)CVAction.Wait_CV_Answer;
            _TimeOut.Start();
        }
        /// <summary>
        /// Read sequence, in the same pattern as WriteAllCV: enable when idle, then CV reads,
        /// config first and targets after, then disable. Each send leaves WaitAction at
        /// Wait_CV_Answer, so one call sends at most one read. Handle_MSG_VENDOR sets
        /// Read_CV_Response again and calls back.
        /// </summary>
        public void ReadAllCV()
        {
            if (WaitAction == 0)
            { 
                Cursor.Current = Cursors.WaitCursor;
                scSettingsHandler.InitReadAllCV();

                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: send MSG_VENDOR_ENABLE\n", _NodeAdr, true, true);
                }
                OnNewMessage(_NodeAdr, MSG_VENDOR_ENABLE, "MSG_VENDOR_ENABLE", _UID);
                WaitForMSGVendor = true;
                WaitAction = (byte)CVAction.Read_Enable_Ack;
                _TimeOut.Start();
            }

            if ((WaitAction == (byte)CVAction.Read_CV_Response) && (!scSettingsHandler.Turntable.turntable_config.ReadAllOK))
            {
                if (!scSettingsHandler.Turntable.turntable_config.ReadAllIsActiv)
                {
                    TSL_Status.Visible = true;
                    TSPB_Status.Visible = true;
                    scSettingsHandler.Turntable.turntable_config.ReadAllIsActiv = true;
                    ConfigCount = scSettingsHandler.Turntable.turntable_config.ConfigList.Count;
                    TSPB_Status.Value = 0;
                    TSPB_Status.Maximum = ConfigCount;

                    TSL_Status.Text = "Read CV's from Node (Config)";
                    if (delang)
                    {
                        TSL_Status.Text = "Liest CV's von Knoten (Config)";
                    }
                }
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: turntable_config.ReadAllIsActiv = " + scSettingsHandler.Turntable.turntable_config.ReadAllIsActiv + "\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: turntable_config.ConfigList.Count = " + scSettingsHandler.Turntable.turntable_config.ConfigList.Count + ", CurrentIndex = " + scSettingsHandler.Turntable.turntable_config.currentIndex + "\n", _NodeAdr, true, true);
                }

                if (scSettingsHandler.Turntable.turntable_config.currentIndex < scSettingsHandler.Turntable.turntable_config.ConfigList.Count)
                {
                    // Each item starts with CVs[0]. An IsInt item then reads CVs[1]. An IsLong
                    // item with CVs[1] above 0 reads CVs[1], CVs[2] and CVs[3] on the next three
                    // calls, driven by ReadSecond, ReadThird and ReadFourth. A Long item therefore
                    // takes four replies, an Int item two and any other item one. currentIndex
                    // advances with the last CV of the item.
                    t_turntable_config t_config = scSettingsHandler.Turntable.turntable_config;
                    // A Long item spans four CVs: its third and fourth follow the second one.
                    if (t_config.ReadFourth)
                    {
                        SendReadCV(t_config.ConfigList[t_config.currentIndex++].CVs[3]);
                        t_config.ReadFourth = false;
                        TSPB_Status.Value = t_config.currentIndex;
                    }
                    else if (t_config.ReadThird)
                    {
                        SendReadCV(t_config.ConfigList[t_config.currentIndex].CVs[2]);
                        t_config.ReadThird = false;
                        t_config.ReadFourth = true;
                    }
                    else if (t_config.ReadSecond && t_config.ConfigList[t_config.currentIndex].IsLong)
                    {
                        SendReadCV(t_config.ConfigList[t_config.currentIndex].CVs[1]);
                        t_config.ReadSecond = false;
                        t_config.ReadThird = true;
                    }
                    else if (scSettingsHandler.Turntable.turntable_config.ReadSecond)
                    {
                        SendReadCV(scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex++].CVs[1]);
                        scSettingsHandler.Turntable.turntable_config.ReadSecond = false;
                        TSPB_Status.Value = scSettingsHandler.Turntable.turntable_config.currentIndex;
                    }
                    else
                    {
                        SendReadCV(scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex].CVs[0]);
                        // CVs[1] is 0 for a "top" or "step_position" that the file does not give as Long
                        if (scSettingsHandler.Turntable.turntable_config.ConfigList[scSettingsHandler.Turntable.turntable_config.currentIndex].IsInt
                            || (t_config.ConfigList[t_config.currentIndex].IsLong && t_config.ConfigList[t_config.currentIndex].CVs[1] > 0))
                        {
                            scSettingsHandler.Turntable.turntable_config.ReadSecond = true;
                        }
                        else
                        {
                            scSettingsHandler.Turntable.turntable_config.currentIndex++;
                            TSPB_Status.Value = scSettingsHandler.Turntable.turntable_config.currentIndex;
                        }
       
                    }
                    if (DebugLevel == 80)
                    {
                        OnRemoteTxtMessage("%%INFO - ReadAllCV: TSPB_Status.Value = " + TSPB_Status.Value + "\n", _NodeAdr, true, true);
                    }
                }
                else
                {
                    // No item left: the config phase ends without a request, so the target block
                    // below runs in this same call.
                    scSettingsHandler.Turntable.turntable_config.ReadAllIsActiv = false;
                    scSettingsHandler.Turntable.turntable_config.ReadAllOK = true;
                }
            }

            // Target phase: five reads per slot, target_CVs[0] to [4], one per call. ReadIndex
            // wraps to 0 and currentIndex advances after the fifth, so 3 slots take 15 replies.
            if ((WaitAction == (byte)CVAction.Read_CV_Response) && (!scSettingsHandler.Turntable.turntable_target.ReadAllOK) && (scSettingsHandler.Turntable.turntable_config.ReadAllOK))
            {

                if (!scSettingsHandler.Turntable.turntable_target.ReadAllIsActiv)
                {
                    scSettingsHandler.Turntable.turntable_target.ReadAllIsActiv = true;
                    TargetCount = scSettingsHandler.Turntable.turntable_target.TargetsList.Count;
                    TSPB_Status.Value = 0;
                    TSPB_Status.Maximum = TargetCount;
                    
                    WriteTargetGUIElement = false;
                    WriteTargetGUIIndex = 0;

                    TSL_Status.Text = "Read CV's from Node (Target)";
                    if (delang)
                    {
                        TSL_Status.Text = "List CV's von Knoten (Abgänge)";
                    }

                }
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: -----------------------------------------------\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: turntable_target.ReadAllIsActiv = " + scSettingsHandler.Turntable.turntable_target.ReadAllIsActiv + "\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: turntable_target.ConfigList.Count = " + scSettingsHandler.Turntable.turntable_target.TargetsList.Count + ", CurrentIndex = " + scSettingsHandler.Turntable.turntable_target.currentIndex + "\n", _NodeAdr, true, true);
                }

                if (scSettingsHandler.Turntable.turntable_target.currentIndex < scSettingsHandler.Turntable.turntable_target.TargetsList.Count)
                {
                    int[] xx = scSettingsHandler.Turntable.turntable_target.TargetsList[(int)scSettingsHandler.Turntable.turntable_target.currentIndex].target_CVs;
                    SendReadCV(xx[scSettingsHandler.Turntable.turntable_target.ReadIndex++]);
                    if (scSettingsHandler.Turntable.turntable_target.ReadIndex >= 5)
                    {
                        scSettingsHandler.Turntable.turntable_target.ReadIndex = 0;
                        scSettingsHandler.Turntable.turntable_target.currentIndex++;
                        TSPB_Status.Value = (int)scSettingsHandler.Turntable.turntable_target.currentIndex;
                    }
                }
                else
                {
                    // Past the last slot: the phase ends with no request sent, so the disable
                    // below goes out in this call.
                    scSettingsHandler.Turntable.turntable_target.ReadAllOK = true;
                    scSettingsHandler.Turntable.turntable_target.ReadAllIsActiv = false;
                }
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: TSPB_Status.Value = " + TSPB_Status.Value + "\n", _NodeAdr, true, true);
                }
            }

            // Both phases done: send vendor disable; its ack refreshes the GUI through
            // SetGUIElements.
            if ((scSettingsHandler.Turntable.turntable_config.ReadAllOK) && (scSettingsHandler.Turntable.turntable_target.ReadAllOK))
            {


                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReadAllCV: send MSG_VENDOR_DISABLE\n", _NodeAdr, true, true);
                }
                OnNewMessage(_NodeAdr, MSG_VENDOR_DISABLE, "MSG_VENDOR_DISABLE", _UID);
                WaitForMSGVendor = true;
                WaitAction = (byte)CVAction.Read_Disable_Ack;
                _TimeOut.Start();
                TSL_Status.Visible = false;
                TSPB_Status.Visible = false;
            }
        }
        /// <summary>
        /// Vendor get for one CV, with its number as length-prefixed ASCII: CV 45 is sent as
        /// 2,'4','5'.
        /// </summary>
        private void SendReadCV(int CVAsInt)
        {
            string CVAsString = Convert.ToString(CVAsInt);
            byte[] bta = new byte[CVAsString.Length + 1];
            bta[0] = Convert.ToByte(CVAsString.Length);
            for (int i = 0; i < CVAsString.Length; i++)
            {
                bta[i + 1] = Convert.ToByte(CVAsString[i]);
            }
            OnNewMessage(_NodeAdr, MSG_VENDOR_GET, "MSG_VENDOR_GET", bta);
            WaitForMSGVendor = true;
            WaitAction = (byte)CVAction.Wait_CV_Answer;
            _TimeOut.Start();
        }

        /// <summary>
        /// Called when the node is gone: tells the user in the UI language and closes the form.
        /// </summary>
        public void NodeLost()
        {
            string pt1 = "The node, which opened this ";
            string pt2 = "'" + MenuName + "'";
            string MsgNodeLost;

            MsgNodeLost = pt1 + pt2 + "-PlugIn was lost.\nThis PlugIn will closed!!";
            if (delang)
            {
                MsgNodeLost = "Der Knoten, für den dieses " + pt2 + "-PlugIn aufgerufen wurde, ist nicht mehr am Bus.\nDieses PlugIn wird geschlossen!!";
            }
            MessageBox.Show(MsgNodeLost);
            Close();
        }
        //Interface-Variablen
        public BiDiBMsgHandler BiDiBmh
        {
            get { return _BiDiBmh; }
            set { _BiDiBmh = value; }
        }
        public byte[] NodeAdr
        {
            get { return _NodeAdr; }
            set { _NodeAdr = value; }
        }
        public byte[] UID
        {
            get { return _UID; }
            set { _UID = value; }
        }
        public bool Running
        {
            get { return _Running; }
            set { _Running = value; }
        }
        public string HexUID
        {
            get { return _HexUID; }
            set { _HexUID = value; }
        }

        public System.Drawing.Image MenuImage
        {
            get { return global::StepControlPlugIn.Properties.Resources.StepControlPlugin; }
        }

        public string MenuName
        {
            get { return MenuNameAnswer; }
        }

        public List<NodeFeature> nfl
        {
            get { return _NodeFeatureList; }
            set { _NodeFeatureList = value; }
        }
        //Interfaceevents
        public event EventHandler<MsgEventArgs> NewMessage
        {
            // NewMessage is the interface name for the handlers stored in NewMsgEvent.
            add { NewMsgEvent += value; }
            remove { NewMsgEvent -= value; }
        }
        public event EventHandler<MsgEventArgs> NewMsgEvent;
        /// <summary>
        /// Raises NewMsgEvent with the address, message number, name and payload; every single node
        /// request in this form goes out here. The handler is copied to a local first, so an
        /// unsubscribe between the null check and the call cannot leave it null.
        /// </summary>
        protected virtual void OnNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            MsgEventArgs e = new MsgEventArgs();
            e._newmessagestring = mname;
            e._newmessageparam = nm;
            e._MsgNum = MsgNum;
            e._adr = adr;

            EventHandler<MsgEventArgs> handler = NewMsgEvent;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// Lets other code send through the same event.
        /// </summary>
        public void OnRemoteNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            OnNewMessage(adr, MsgNum, mname, nm);
        }


        //Interfaceevents
        public event EventHandler<MsgListEventArgs> NewMessageList
        {
            add { NewMsgListEvent += value; }
            remove { NewMsgListEvent -= value; }
        }
        public event EventHandler<MsgListEventArgs> NewMsgListEvent;
        /// <summary>
        /// Raises the list event with a batch of messages; in this form only SendMessageList calls
        /// it.
        /// </summary>
        protected virtual void OnNewMessageList(List<MessageParam> ml)
        {
            MsgListEventArgs e = new MsgListEventArgs();
            e.MessageList = ml;
            EventHandler<MsgListEventArgs> handler = NewMsgListEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        public void SendMessageList(List<MessageParam> ml)
        {
            OnNewMessageList(ml);
        }


        //Interfaceevents
        public event EventHandler<TxtEventArgs> TxtMessage
        {
            add { TxtMsgEvent += value; }
            remove { TxtMsgEvent -= value; }
        }
        public event EventHandler<TxtEventArgs> TxtMsgEvent;
        /// <summary>
        /// Log lines go out through this event with the caller's two flags. That includes lines
        /// from this form and, through OutTextMessage, from the settings and XML handlers.
        /// </summary>
        protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            TxtEventArgs e = new TxtEventArgs();
            e._newmessage = nm;
            e._adr = adr;
            e._TimeStamp = timestamp;
            e._LogToFileAndTextbox = bothlogs;

            EventHandler<TxtEventArgs> handler = TxtMsgEvent;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            OnTxtMessage(nm, adr, timestamp, bothlogs);
        }


        /// <summary>
        /// Modal counterpart to the Show in StartAddOn; it does not run InitAll.
        /// </summary>
        public void StartNodePlugIn()
        {
            ShowDialog();
        }




        //************ Hier treffen alle Events ein *************************************************************************************
        private void TSBExit_Click(object sender, EventArgs e)
        {
            Running = false;
            Close();
        }
        /// <summary>
        /// 500 ms one-shot: the Tick handler stops the timer, and each send starts it again.
        /// </summary>
        private void TimeOutInit()
        {
            _TimeOut.Tick += new EventHandler(TimeOutEvent);
            _TimeOut.Interval = 500;
            _TimeOut.Stop();
        }
        /// <summary>
        /// Only logs the pending WaitAction. No state is reset, and the sequence does not continue
        /// on its own.
        /// </summary>
        private void TimeOutEvent(Object myObject, EventArgs e)
        {
            _TimeOut.Stop();
            string TimeOutMessage = "%%ERROR - StepControl: Timeout during CV-Vendor-Activity '" + Convert.ToString(WaitAction) + "' . No answer from Node in the last 500 ms!!\n";
            OnRemoteTxtMessage(TimeOutMessage, _NodeAdr, true, true);    
        }

        /// <summary>
        /// Clips drawing to _canvas, clears to white and paints _graphicObjects in list order, so
        /// later objects cover earlier ones.
        /// </summary>
        private void PB_Config_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Region region = new Region(_canvas);
            region.Intersect(e.Graphics.Clip);
            e.Graphics.Clip = region;
            e.Graphics.Clear(Color.White);

            foreach (MyGraphicObject _go in _graphicObjects)
            {
                _go.Draw(e.Graphics);
            }
        }

        /// <summary>
        /// Starts a drag. Objects are tested from the last one back, so the topmost wins, and only
        /// the bridge type can be picked. The press point is kept for the move deltas even when
        /// nothing is hit.
        /// </summary>
        private void PB_Config_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - PB_Config_MouseDown: e.Location = " + e.Location.X + ", " + e.Location.Y + "\n", _NodeAdr, true, true);
            }
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - PB_Config_MouseDown: _canvas.X = (" + _canvas.X + ", " + _canvas.Y + "), _canvas.hight = " + _canvas.Height + ", _canvas.Width = " + _canvas.Width + "\n", _NodeAdr, true, true);
            }
            // Presses outside _canvas are ignored and leave the last mouse point unchanged.
            if (_canvas.Contains(e.Location))
            {
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - PB_Config_MouseDown: _canvas.Contains(e.Location)\n", _NodeAdr, true, true);
                }
                for (int i = _graphicObjects.Count - 1; i >= 0; i--)
                {
                    MyGraphicObject _go = _graphicObjects[i];
                    if (DebugLevel == 80)
                    {
                        OnRemoteTxtMessage("%%INFO - PB_Config_MouseDown: _go.GetType() = " + _go.GetType() + "\n", _NodeAdr, true, true);
                    }
                    if (_go.GetType() == typeof(MyRoundTableBridge))
                    {
                        if (DebugLevel == 80)
                        {
                            OnRemoteTxtMessage("%%INFO - PB_Config_MouseDown: _go.GetType() = typeof(MyRoundTableBridge)\n", _NodeAdr, true, true);
                        }
                        if (_go.Hit(e.Location))
                        {
                            if (DebugLevel == 80)
                            {
                                OnRemoteTxtMessage("%%INFO - PB_Config_MouseDown: go.Hit(e.Location)\n", _NodeAdr, true, true);
                            }
                            _movingGraphicObject = _go;
                            break;
                        }
                    }
                }
                _lastMouseLocation = e.Location;
            }
        }

        /// <summary>
        /// Moves the picked object by the mouse delta since the last event: from (100,100) to
        /// (105,98) it moves by (5,−2).
        /// </summary>
        private void PB_Config_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (_movingGraphicObject != null)
            {
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - PB_Config_MouseMove: _movingGraphicObject != null\n", _NodeAdr, true, true);
                }
                _movingGraphicObject.Move(e.X - _lastMouseLocation.X, e.Y - _lastMouseLocation.Y);
                _lastMouseLocation = e.Location;
                Invalidate();
            }
        }

        /// <summary>
        /// Releasing the button ends the drag.
        /// </summary>
        private void PB_Config_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);

            _movingGraphicObject = null;
        }

        /// <summary>
        /// Switches the model to linear (ConfigList[1] = 0), but only from round. ValueOld keeps
        /// the previous type, so WriteAllCV sees the item as changed.
        /// </summary>
        private void buttonLinearTable_Click(object sender, EventArgs e)
        {
            if(scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value == 1)
            {
                scSettingsHandler.Turntable.turntable_config.ConfigList[1].ValueOld = scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value;
                scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value = 0;
                buttonRoundTable.Image = global::StepControlPlugIn.Properties.Resources.RoundTableNotActive;
                buttonLinearTable.Image = global::StepControlPlugIn.Properties.Resources.LinearTable;
                TSB_SaveToNode.Enabled = true;

                DrawTable_Config(PB_Config);
            }
        }

        /// <summary>
        /// Mirror of buttonLinearTable_Click for the round table (value 1).
        /// </summary>
        private void buttonRoundTable_Click(object sender, EventArgs e)
        {

            if(scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value == 0)
            {
                scSettingsHandler.Turntable.turntable_config.ConfigList[1].ValueOld = scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value;
                scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value = 1;
                buttonRoundTable.Image = global::StepControlPlugIn.Properties.Resources.RoundTable;
                buttonLinearTable.Image = global::StepControlPlugIn.Properties.Resources.LinearTableNotActive;
                TSB_SaveToNode.Enabled = true;
                DrawTable_Config(PB_Config);
            }
        }

        private void TSB_SaveToNode_Click(object sender, EventArgs e)
        {
            WriteAllCV();
        }

        private void TSB_ReadFromNode_Click(object sender, EventArgs e)
        {
            ReadAllCV();
        }

        /// <summary>
        /// Forwards text from the settings and XML handlers only at DebugLevel 80.
        /// </summary>
        public void OutTextMessage(object sender, TxtEventArgs e)
        {
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage(e._newmessage, e._adr, e._TimeStamp, e._LogToFileAndTextbox);
            }
        }

        private void dataListView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads the current step (ConfigList[4]) from the node and then adds a stop at it.
        /// Clearing ReadPositionCVActive makes ReadCurrentPositionFromCV open a new vendor session.
        /// </summary>
        private void button_SetCurrentPosition_Click(object sender, EventArgs e)
        {
            ReadPositionCVActive = false;
            AddStupOnPosition = true;
            ReadCurrentPositionFromCV(ReadPositionCVActive);
        }

        /// <summary>
        /// Same read without adding a stop; the result shows in the Current Step label.
        /// </summary>
        private void button_OnlyReadPosition_Click(object sender, EventArgs e)
        {
            ReadPositionCVActive = false;
            AddStupOnPosition = false;
            ReadCurrentPositionFromCV(ReadPositionCVActive);
        }

        /// <summary>
        /// Position read sequence, entered once from a button and then again from the reply
        /// handlers. It sends enable, then after the ack two vendor gets for ConfigList[4].CVs[0]
        /// and CVs[1], then after the second reply a disable.
        /// </summary>
        private void ReadCurrentPositionFromCV(bool Active)
        {
            if(!ReadPositionCVActive)
            {
                ReadPositionCVActive = true;
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReadCurrentPositionFromCV: send MSG_VENDOR_ENABLE\n", _NodeAdr, true, true);
                }
                OnNewMessage(_NodeAdr, MSG_VENDOR_ENABLE, "MSG_VENDOR_ENABLE", _UID);
                WaitForMSGVendor = true;
                ReadPositionCVIndex = 0;
                WaitAction = (byte)CVAction.Read_Pos_Enable_Ack;
                _TimeOut.Start();
            }
            // Each call sends the next of the two CVs. WaitAction is set back to
            // Read_Pos_CV_Response right after SendReadCV because Handle_MSG_VENDOR stores a
            // position reply only in that state.
            if ((WaitAction == (byte)CVAction.Read_Pos_CV_Response) && (ReadPositionCVIndex < 2))
            {
                int[] xx = scSettingsHandler.Turntable.turntable_config.ConfigList[4].CVs;
                SendReadCV(xx[ReadPositionCVIndex++]);
                WaitAction = (byte)CVAction.Read_Pos_CV_Response;
                
            }
            // Set by Handle_MSG_VENDOR once both position CVs have answered.
            if (WaitAction == (byte)CVAction.Read_Pos_DCV_Response)
            {
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - ReadCurrentPositionFromCV: send MSG_VENDOR_DISABLE\n", _NodeAdr, true, true);
                }
                OnNewMessage(_NodeAdr, MSG_VENDOR_DISABLE, "MSG_VENDOR_DISABLE", _UID);
                WaitForMSGVendor = true;
                WaitAction = (byte)CVAction.Read_Pos_Disable_Ack;
                _TimeOut.Start();
            }
        }
    }
}
