/*
 * Runs a firmware update of one or several BiDiB nodes as a state machine driven by node replies
 * and timers, and builds its file list from a single hex file or from a zip package described by
 * firmware.xml. Files are picked through BuildUpdateFileList, AnalyseHEX or the checked nodes of
 * the package tree, which fill _MultiUpdateFileList through UpdateFlashFileList or
 * UpdateFlashFileListSimple. StartMultiUpdate fills GlobalFWUpdate.FWUpdateList and calls
 * HandleMultiSWUpdate, which runs again for every reply and every timer tick and dispatches on the
 * current node's UpdateStatus. Each node goes through init, file-type selection, line sending and
 * end of file once per file, then a final step, before the next node is picked. Three timers pace
 * held-back lines, detect three seconds of silence and delay the next node; their Init methods
 * must run once before an update starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using Ionic.Zip;
using System.Xml;
using BiDiBLib;
using BrightIdeasSoftware;

namespace BiDiBMonitor
{
    /// <summary>
    /// Holds one update session in public fields that the owning form sets and reads. Most of the
    /// flow state lives in the static GlobalFWUpdate, which every step below reads and writes, so
    /// the methods depend on it being in step with this object.
    /// </summary>
    public class MultiUpdate
    {
        /// <summary>
        /// Gates the flash work. While it is false, CheckNeededFile stages no file, and
        /// StartMultiUpdate uses it to mark every selected node as needing flash. AnalyseHEX,
        /// AddFlashFileToList and AddSingleFlashFileToList set it. InitMultiUpdate clears it, and
        /// so does a failed file-type check in CheckNeededFile.
        /// </summary>
        public bool FlashFileOK;            // if the file is OK (exist, *.000, whatever)
        /// <summary>
        /// Only marks selected nodes with MFUEEPROMNeeded in StartMultiUpdate and counts toward
        /// enabling the start button in CheckIfEverythingIsOK.
        /// </summary>
        public bool EEPROMFileOK;           // if the file is OK (exist, *.001, whatever)
        /// <summary>
        /// Result of the last BuildUpdateFileList call; it is reset to false when that call starts.
        /// </summary>
        public bool FileListOK;             // if the file is OK (exist, *.001, whatever)
        /// <summary>
        /// True when the node being updated has adr1 == 0. After that node's final step, the
        /// next-node timer raises ReconnectInterface before going on, and the status text announces
        /// the reconnect.
        /// </summary>
        public bool nodeIsAnInterface;      // Is the update node an interface node
        /// <summary>
        /// Read in FinalStep, where it makes even a single-node update wait for the next-node
        /// timer. Also read in the next-node handler, which rewrites the user name on the node it
        /// finds again, and passed along when ReconnectInterface is raised.
        /// </summary>
        public bool reWriteUsername;        // we need another update of the usernode (after auto detect node) 

        // Timer definitions
        public System.Windows.Forms.Timer _MFWUTimeOut = new System.Windows.Forms.Timer();      // Timeout-Timer zur Überwachung der MFWU
        /// <summary>
        /// Holds back a line when the node asks for a wait. SendLine sets its interval to the
        /// requested timeout times 10 ms, and its tick calls HandleMultiSWUpdate again to send the
        /// held line.
        /// </summary>
        public System.Windows.Forms.Timer _MFWUTimer = new System.Windows.Forms.Timer();        // Timer zur Überwachung der MFWU
        /// <summary>
        /// FinalStep starts it so a node has time to restart before the next node, an interface
        /// reconnect or a user-name rewrite. Its interval comes from MFWUTimerNextNode.
        /// </summary>
        public System.Windows.Forms.Timer _MFWUTimerNextNode = new System.Windows.Forms.Timer();// Timer zur Überwachung der MFWU

        /// <summary>
        /// Ordered files for each node, walked by FileIndex. An .xml entry is copied to the CV
        /// directory and skipped. Every other entry is sent as one firmware file to the destination
        /// given by its FileDestination.
        /// </summary>
        public List<MultiUpdateFile> _MultiUpdateFileList = new List<MultiUpdateFile>();        // we can manage multi files in this list
        /// <summary>
        /// One entry per file-bearing XML element, pairing its files with the tree node that
        /// selects them. Entries are matched to tree nodes by Text when the file list is built, so
        /// entries with equal text are found together: the first one by Find, all of them by
        /// FindAll.
        /// </summary>
        public List<UpdateTreeNode> _TreeNodeList = new List<UpdateTreeNode>();                 // we need an tree structure for xml firmware packages

        /// <summary>
        /// Parsed firmware.xml of the current package; every XPath lookup on it goes through nsmgr
        /// and the Firmware prefix.
        /// </summary>
        public XmlDocument _FirmwareUpdateXML = new XmlDocument();

        //=============================================================================

        public string FlashFileName;
        public string EEPROMFileName;
        /// <summary>
        /// The last line actually sent and its counter value, shown in the error report when a node
        /// rejects a line.
        /// </summary>
        public string LastFWLine;
        public float LastFWLineNumber;

        /// <summary>
        /// Third condition of CheckIfEverythingIsOK, next to a file count and a file flag.
        /// </summary>
        public bool NodeSelectionOK;
        public RichTextBox _LogBox;

        /// <summary>
        /// Four-byte bus address of the node being updated. SelectNextNode sets it through GetAdr,
        /// and every update message goes to it.
        /// </summary>
        private byte[] mfuadr = new byte[4];
        /// <summary>
        /// Saves GlobalConfig.DCCOn as it was when the update started, before StartMultiUpdate
        /// clears that flag.
        /// </summary>
        public byte MFUDccStatus;

        /// <summary>
        /// Must be assigned before other members run: nearly every method logs through it without a
        /// null check.
        /// </summary>
        public LogOutpe _LogOutput;             // regular log output
        /// <summary>
        /// Called with false when an update starts, to lock the rest of the GUI, and with true when
        /// the session ends or fails.
        /// </summary>
        public OnOffEe _OnOffElements;          // regular GUI 

        /// <summary>
        /// Controls handed in by the owning form. Some are checked for null before use. TSSL_Flash,
        /// PB_Flash, PB_EEPROM, StartButton and SelectFileButton are used unchecked, and
        /// LeftUpdateResetNode is used unchecked in single mode, so these must be set.
        /// </summary>
        public Label TSSL_Flash;                // Info TSSL_Flash 
        public Label TSSL_EEPROM;               // Info TSSL_Flash 
        public Label TSSL_NodeInProcess;        // Info TSSL_Flash 
        public ToolStripStatusLabel TSSL_NodeCounter;
        public ProgressBar PB_Flash;
        public ProgressBar PB_EEPROM;
        public RichTextBox RTB_UpdatedNodes;
        public Button StartButton;              // "Start"
        public Button SelectFileButton;         // "File.."
        public Button LeftUpdateResetNode;

        /// <summary>
        /// Set from the UI culture of the current thread in StartMultiUpdate and FillTreeNode.
        /// GetNotetext and ShowXMLInfo choose German texts by it, while the status texts elsewhere
        /// follow GlobalConfig.delang.
        /// </summary>
        public bool delang;                     // is selected language german
        /// <summary>
        /// Source list that FillNodeList reads again at the end of a session.
        /// </summary>
        public List<BiDiBnode> _bnl;            // list of bidibnodes
        /// <summary>
        /// When set, the node list is rebuilt from _bnl after the last node is done.
        /// </summary>
        public ObjectListView _lb;              // list of the nodes to update (checked)
        public TreeView _TV_FirmeWare;
        public CheckBox _cb_Restart;
        public CheckBox _cb_ExpertMode;
        public TextBox _TBVendorCV_Version;
        public TextBox _TBVendorCV_Author;
        public TextBox _TBVendorCV_Decribtion;
        public TextBox _TBVendorCV_LastUpdate;
        public TextBox _TB_CurrentFile;
        /// <summary>
        /// Path of the firmware.xml last loaded by AnalyseXML.
        /// </summary>
        public string _FirmwareUpdateXMLFile;

        /// <summary>
        /// Maps the Firmware prefix used in every XPath query; AnalyseXML creates it again for each
        /// loaded package.
        /// </summary>
        public XmlNamespaceManager nsmgr;

        /// <summary>
        /// Position in _MultiUpdateFileList of the next file for the current node. SelectNextNode
        /// resets it to 0, and CheckNeededFile advances it once for a skipped .xml entry and once
        /// for each staged file.
        /// </summary>
        public int FileIndex;                   // start row with "list of all files..."
        public byte PIDFromZip;
        public byte VIDfromZip;

        /// <summary>
        /// Log text returned by the last send, which is passed on to _LogOutput.
        /// </summary>
        private string LogReturn;               // 
        /// <summary>
        /// Line count of the staged file as found by LineCounter. It becomes FWTotalLines, the base
        /// of the progress percentage.
        /// </summary>
        private int FlashLC;                    // count the lines of the flashfile

        /// <summary>
        /// Start the update process for a multi bidib update (or one node update). This process will be routed by results of the acknowledge messages from the nodes. 
        /// First search selected nodes and mark for update for selected file-types, than handle them one by one. 
        /// If all work have been done, than send final message for reset (if selected) or finish the process.
        /// </summary>
        public void StartMultiUpdate(ObjectListView _LB, BiDiBnode SingleNode, string FlashFile, string EEPROMFile)
        {
            // The update starts only if a list item is checked or a single node is given.
            // Otherwise nothing but FWActiveSingle is changed.
            var setupgActive = false;

            GlobalFWUpdate.FWActiveSingle = false;
            if (_LB != null && _LB.CheckedItems.Count > 0)
                setupgActive = true;
            
            // for one single node start Trigger
            if (SingleNode != null)
            {
                // A given node switches the session to single mode, which changes how
                // EndFileUpdate and FinalStep finish. adr1 == 0 marks that node as the interface.
                setupgActive = true;
                nodeIsAnInterface = false;
                if (SingleNode.adr1 == 0) nodeIsAnInterface = true;
                GlobalFWUpdate.FWActiveSingle = true;
            }

            if (setupgActive)
            {
                FlashFileName = FlashFile;
                EEPROMFileName = EEPROMFile;
                delang = false;
                // Any UI culture whose name starts with "de", such as de-DE or de-AT, selects
                // German.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de")) delang = true;

                if (_LB != null)
                    if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MultiUpdate : StartMultiUpdate(), _LB.CheckedItems.Count = " + Convert.ToString(_LB.CheckedItems.Count) + "\n", true, false);

                // Initialize
                byte[] Adr = new byte[4];
                Adr = new byte[4] { 0, 0, 0, 0 };
                if (RTB_UpdatedNodes != null)
                    RTB_UpdatedNodes.Clear();
                if (TSSL_NodeInProcess != null)
                    TSSL_NodeInProcess.Text = "-";
                // The restart box is forced on and locked while the update runs, so RebootNode
                // sends the restart op after each node in a list update.
                if (_cb_Restart != null)
                {
                    _cb_Restart.Checked = true;
                    _cb_Restart.Enabled = false;
                }
             
                GlobalFWUpdate.FWUpdateList = new List<BiDiBnode>();             // to handle the selected nodes
                GlobalFWUpdate.FWUpdateList.Clear();                             // clear the selection
                
                // When both a list and a single node are given, the list wins.
                if (_LB != null)
                {
                    // load selection
                    var Selected = GlobalData.ulist.Where((u, i) => _LB.Items[i].Checked).ToList();
                    // The index i in the Where above pairs the position in GlobalData.ulist with
                    // the row of the list view. This holds because FillNodeList gives the view
                    // exactly ulist through SetObjects; it relies on the rows keeping that order.
                    foreach (UpdateNode n1 in Selected)
                    {
                        // Done flags are reset per node so that a node marked done before is sent
                        // its files again. The need flags follow which file kinds passed their
                        // checks.
                        n1.bnode.MFUFlashOK = false;                                 // reset select-flag for flashfile
                        n1.bnode.MFUEEPROMOK = false;                                // reset select-flag for eepromfile

                        // check what fwupdate are needed now
                        n1.bnode.MFUFlashNeeded = false;
                        n1.bnode.MFUEEPROMNeeded = false;
                        if (FlashFileOK) n1.bnode.MFUFlashNeeded = true;
                        if (EEPROMFileOK) n1.bnode.MFUEEPROMNeeded = true;
                        GlobalFWUpdate.FWUpdateList.Add(n1.bnode);
                    }
                }
                else if (SingleNode != null)
                {
                    // Single mode sets only the flash need flag; SelectNextNode resets MFUFlashOK
                    // for this node later.
                    GlobalFWUpdate.FWUpdateList.Clear();                              // clear the selection
                    SingleNode.MFUFlashNeeded = true;
                    GlobalFWUpdate.FWUpdateList.Add(SingleNode);
                }
                
                // The DCC state is saved before the stop message below is sent and
                // GlobalConfig.DCCOn is cleared.
                MFUDccStatus = GlobalConfig.DCCOn;
                // A null file name gives a count of 0, so the label reads "0 of 0 lines" until
                // CheckNeededFile counts the first real file.
                InitMultiUpdateFileCounter(null);
                
                // first: stop DCC-data-out
                LogReturn = (GlobalMsg.BiDiBmh.SendMsgOneParam(Adr, 98, "MSG_CS_SET_STATE", 0, true, GlobalData.BiDiBNodeFunc.NextMsgNum(Adr, _LogBox), GlobalStatus.simulation));
                _LogOutput(LogReturn, true, true);
                _OnOffElements(false);          // Dev-Menu timing fix (BiDiB-Monitor-file: ButtonAPI_Click)
                if (LeftUpdateResetNode != null)
                    LeftUpdateResetNode.Enabled = false;

                GlobalConfig.DCCOn = 0;         // also turn off flag in GlobalConfig.
                // FWListIndex 0 with FWActive false makes the call below run SelectNextNode, pick
                // the first list entry and start it at status 0.
                GlobalFWUpdate.FWListIndex = 0;   // start with frist node
                GlobalFWUpdate.FWMultiActive = true;          // start, but wait for done
                GlobalFWUpdate.FWActive = false;
                StartButton.Enabled = false;

                HandleMultiSWUpdate(0x00, 0x00, true);
            }
        }
        /// <summary>
        /// Init multi-file-counter.
        /// </summary>
        /// <param name="flashfile"></param>
        private void InitMultiUpdateFileCounter(string flashfile)
        {
            FlashLC = 0;

            // Lines are counted only for a real file while FlashFileOK holds; otherwise FlashLC
            // stays 0.
            if (FlashFileOK && flashfile != null)
                FlashLC = LineCounter(flashfile);          // count lines from Flashfile

            if (GlobalConfig.delang)
                TSSL_Flash.Text = " 0 von " + FlashLC + " Zeilen ";
            else
                TSSL_Flash.Text = " 0 of " + FlashLC + " lines ";

            GlobalFWUpdate.FWTotalLines = 0;
            GlobalFWUpdate.FWCurLines = 1;
            GlobalFWUpdate.FWPercent = 0;
        }

        /// <summary>
        /// counts the lines in given file.
        /// </summary>
        /// <param name="FileToCount"></param>
        /// <returns></returns>
        private int LineCounter(string FileToCount)
        {
            // Counts lines by reading the file to its end. A file with three lines ending in a
            // newline gives 3. A missing file is logged and gives 0.
            int linecounter = 0;

            if (File.Exists(FileToCount))
            {
                using (StreamReader sr = new StreamReader(FileToCount))
                {
                    while (sr.ReadLine() != null)
                    {
                        linecounter++;
                    }
                }
                return linecounter;
            }
            else
            {
                _LogOutput("++ MFWUpdate: %%ERRROR, File not found " + FileToCount + "\n", true, false);
                return linecounter;
            }
        }

        // =========================================================================================
        // This module is called, if a feedback is received. 
        // _state != 0 = statedinformations send by node (see enum ERR_CODES in the firmware doc).  
        // _timeout = time in sec (if value > 0) the module will wait before next message/linesend will start.
        // =========================================================================================
        public void HandleMultiSWUpdate(byte state, byte timeout, bool goon)
        {
            // Every reply or tick first stops the silence timer. Each send step restarts it, so it
            // fires only when a sent message gets no answer within three seconds.
            _MFWUTimeOut.Stop();
            var sendIt = false;
            if (GlobalConfig.DebugLevel > 5)
            {
                if (GlobalFWUpdate.FWNode != null)
                    _LogOutput("++ MFWUpdate: HandleMulti FWNode.UpdateStatus = " + GlobalFWUpdate.FWNode.UpdateStatus + ", State = " + state + ", GlobalFWUpdate.FWMultiActive = " + GlobalFWUpdate.FWMultiActive + ", goon=" + goon + "\n", true, false);
                else
                    _LogOutput("++ MFWUpdate: HandleMulti FWNode.UpdateStatus = ---, State = " + state + ", GlobalFWUpdate.FWMultiActive = " + GlobalFWUpdate.FWMultiActive + ", goon=" + goon + "\n", true, false);
            }
            
            // eventually prepare new telegram
            if (!goon)
            {
                // goon is false only when the timeout handler calls. NoGoon closes the open file
                // and ends the whole session, not just the current node.
                NoGoon(true);
                return;
            }

            // FWActive is false at the session start and after each FinalStep, so this is where
            // the next node is picked. When the list is used up, FWNode stays null and the else
            // branch below ends the session.
            if (!GlobalFWUpdate.FWActive)
            { 
                SelectNextNode();
              
                GlobalFWUpdate.FWActive = true;
                if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: HandleMulti GlobalFWUpdate.FWActive = " + GlobalFWUpdate.FWActive + "\n", true, false);
            }

            if (GlobalFWUpdate.FWNode != null)
            {
                if (GlobalConfig.DebugLevel > 5)
                    _LogOutput("++ MFWUpdate: HandleMulti FWNode.UpdateStatus = " + GlobalFWUpdate.FWNode.UpdateStatus + ", State = " + state + "\n", true, false);

                // Stay with FWNode and do something special                .
                if (state != 0xFF)
                {
                    // Status 0 is a fresh node: the first file is staged and the init op is sent.
                    // Status 7 is another file staged by EndFileUpdate, 2 sends the file type, 4
                    // sends or resends a line, 6 finishes a file and 9 follows a restart request.
                    // Status 1, 3 and 5 are set after a send; a call arriving while one of them is
                    // current falls to default and does nothing more.
                    switch (GlobalFWUpdate.FWNode.UpdateStatus)
                    {
                        case 0:
                            // When no file is staged, InitUpdate(false) sends nothing and status
                            // stays 0.
                            sendIt = CheckNeededFile();
                            InitUpdate(sendIt);
                            break;
                        case 7:
                            InitUpdate(true);
                            break;
                        case 2:         // Firmware-Update verteilen                ;
                            SetFileType(state, timeout);
                            break;
                        case 4:         // Firmware-Update verteilen
                            SendLine(state, timeout);
                            break;
                        case 6:
                            EndFileUpdate(state, timeout);
                            break;
                        case 9:
                            FinalStep(state, timeout, GlobalFWUpdate.FWActiveSingle);
                            break;
                        default:
                            break;
                    }
                }
                else EndFileUpdate(state, timeout);
            }
            else
            {
                // that was the last node so update GUI buttonstatus
                _OnOffElements(true);
                // End of session: the GUI is unlocked, both flags are cleared and the node list is
                // rebuilt when a list view is attached.
                if (TSSL_NodeInProcess != null)
                    TSSL_NodeInProcess.Text = "-";
                StartButton.Enabled = true;
                GlobalFWUpdate.FWActive = false;
                GlobalFWUpdate.FWMultiActive = false;
                if (_lb != null)
                    FillNodeList(_bnl, _lb);
            }
        }

        /// <summary>
        /// send last oertinent information and request final reboot.
        /// </summary>
        /// <param name="_state"></param>
        /// <param name="_timeout"></param>
        /// <param name="SingleUpdate"></param>
        private void FinalStep(byte _state, byte _timeout, bool SingleUpdate)
        {
            // On error, _timeout carries the node's error code. It is shown in a dialog and in hex
            // in the results box, and the file that is still open is closed.
            if (_state == 0xFF)
            {
                FWUpdateError(_timeout);
                if (RTB_UpdatedNodes != null)
                    AddNodeVPIDToTextbox(true, _timeout);       // fehlerhaft

                GlobalFWUpdate.FWFile.Close();
                GlobalFWUpdate.FWFile.Dispose();
            }
            else
            {
                if (RTB_UpdatedNodes != null)
                    AddNodeVPIDToTextbox(false, _timeout);     // success
            }

            // FWActive false makes the next HandleMultiSWUpdate call pick the next node.
            GlobalFWUpdate.FWActive = false;
            PB_Flash.Value = 0;
            PB_EEPROM.Value = 0;

            if (TSSL_NodeInProcess != null)
            {
                // Single mode restarts the node here. RebootNode sends the restart op in single
                // mode whatever the box says.
                if (GlobalFWUpdate.FWActiveSingle)
                {
                    if (GlobalConfig.delang)
                        TSSL_NodeInProcess.Text = "Der Knoten wird neu gestartet. Der Updatevorgang wurde beendet.";
                    else
                        TSSL_NodeInProcess.Text = "The node will be restarted. The Update will been finished.";

                    // Restart
                    RebootNode();
                    if (LeftUpdateResetNode != null)
                        LeftUpdateResetNode.Enabled = false;
                }
                else
                {
                    if (GlobalConfig.delang)
                        TSSL_NodeInProcess.Text = "Nächster Knoten wird in einigen Sekunden bearbeitet.";
                    else
                        TSSL_NodeInProcess.Text = "Wait some seconds, till next node will start.";
                }
                // The interface text replaces whichever text was set just above.
                if (nodeIsAnInterface)
                {
                    if (GlobalConfig.delang)
                        TSSL_NodeInProcess.Text = "Es handelt sich im den Hostinterface-Knoten. Neu verbinden in 5 Sek.";
                    else
                        TSSL_NodeInProcess.Text = "The Node is an interface. We will reconnect in 5 Sec.";
                }
            }

            // List updates, interface nodes and user-name rewrites wait for the next-node timer so
            // the node can restart first. A plain single update goes on at once: FWListIndex is
            // then 1 of 1, so no node is found and the session ends.
            if (!SingleUpdate || nodeIsAnInterface || reWriteUsername)
            {
                _MFWUTimerNextNode.Start();

                // end OK so stop timer
                _MFWUTimeOut.Stop();
            }
            else
                HandleMultiSWUpdate(0x00, 0, true);
        }

        /// <summary>
        /// check multiflashcounter for next file and reload Data. If no other File is needed, reset this node.
        /// </summary>
        private void EndFileUpdate(byte _state, byte _timeout)
        {
            if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: EndFileUpdate FWMode(6) = " + GlobalFWUpdate.FWNode.UpdateStatus + ", State = " + _state + "\n", true, true);

            // State 0 means the file finished normally. Example: with the list [a.000.hex,
            // b.001.hex], after a FileIndex is 1 of 2, so b is staged, status becomes 7 and the
            // init op is sent again. After b, FileIndex is 2, flash is marked done and
            // CheckNeededFile returns false.
            if (_state == 0)
            {
                // first check if we have to install an other file first
                if (FileIndex >= _MultiUpdateFileList.Count)
                {
                    GlobalFWUpdate.FWNode.MFUFlashNeeded = false;
                    GlobalFWUpdate.FWNode.MFUFlashOK = true;
                }
                if (CheckNeededFile())
                {
                    GlobalFWUpdate.FWNode.UpdateStatus = 7;
                    HandleMultiSWUpdate(_state, 0, true);
                }
                else
                {
                    // Single mode leaves the node in update mode and hands the restart to the user
                    // through the reset button. List mode calls RebootNode, which moves the node
                    // to status 9.
                    if(GlobalFWUpdate.FWActiveSingle)
                    {
                        LeftUpdateResetNode.Enabled = true;
                        SelectFileButton.BackColor = Color.LightGreen;
                        SelectFileButton.Enabled = true;
                    }
                    else
                        RebootNode();
                }
            }
            // An error reply finishes the node through FinalStep, which reports the code.
            if (_state == 0xFF)
                FinalStep(_state, _timeout, GlobalFWUpdate.FWActiveSingle);
        }

        /// <summary>
        /// Add node name and version to interface textbox.
        /// </summary>
        private void AddNodeVPIDToTextbox(bool error, byte ErrCode)
        {
            // Appends one line per node in Courier New 9: the VPID in green on success, or in red
            // plus ", 0xNN" on error, so code 3 gives ", 0x03". The selection font and colour are
            // set before SelectedText so that they style the inserted text.
            string ErrS = "";
            Font courier9Font = new Font("Courier New", 9, FontStyle.Regular);
            RTB_UpdatedNodes.SelectionFont = courier9Font;
            if (!error)
                RTB_UpdatedNodes.SelectionColor = Color.DarkGreen;
            else
            {
                ErrS = ", 0x" + String.Format("{0:X2}", ErrCode);
                RTB_UpdatedNodes.SelectionColor = Color.Red;
            }
            RTB_UpdatedNodes.SelectedText = (GlobalFWUpdate.FWNode.VPID + ErrS) + "\n";
        }

        /// <summary>
        /// If an error happends on the node, this Method will handle the needed informations and log it.
        /// </summary>
        /// <param name="ErrCode"></param>
        private void FWUpdateError(byte ErrCode)
        {
            string ErrMsg;
            string ErrText = "";

            // Names the error constant for the six known codes; any other code leaves only the
            // line details. Then it adds the number and text of the last line sent, logs the
            // report and shows it in a modal box that blocks until dismissed.
            ErrMsg = "0x" + String.Format("{0:X2}", ErrCode);
            switch (ErrCode)
            {
                case ((byte)SW_ERRCODE.ERR_NO_DEST):
                    ErrText = "%%FWUPDATEERR: BIDIB_FW_UPDATE_ERROR_NO_DEST (" + ErrMsg + ") on Node: " + GlobalFWUpdate.FWNode.VPID + "\n";
                    break;
                case ((byte)SW_ERRCODE.ERR_RECORD):
                    ErrText = "%%FWUPDATEERR: BIDIB_FW_UPDATE_ERROR_RECORD (" + ErrMsg + ") on Node: " + GlobalFWUpdate.FWNode.VPID + "\n";
                    break;
                case ((byte)SW_ERRCODE.ERR_ADDR):
                    ErrText = "%%FWUPDATEERR: BIDIB_FW_UPDATE_ERROR_ADDR (" + ErrMsg + ") on Node: " + GlobalFWUpdate.FWNode.VPID + "\n";
                    break;
                case ((byte)SW_ERRCODE.ERR_CHECKSUM):
                    ErrText = "%%FWUPDATEERR: BIDIB_FW_UPDATE_ERROR_CHECKSUM (" + ErrMsg + ") on Node: " + GlobalFWUpdate.FWNode.VPID + "\n";
                    break;
                case ((byte)SW_ERRCODE.ERR_SIZE):
                    ErrText = "%%FWUPDATEERR: BIDIB_FW_UPDATE_ERROR_SIZE (" + ErrMsg + ") on Node: " + GlobalFWUpdate.FWNode.VPID + "\n";
                    break;
                case ((byte)SW_ERRCODE.ERR_APPCRC):
                    ErrText = "%%FWUPDATEERR: BIDIB_FW_UPDATE_ERROR_APPCRC (" + ErrMsg + ") on Node: " + GlobalFWUpdate.FWNode.VPID + "\n";
                    break;
            }
            ErrText += "In line " + LastFWLineNumber + "\n";
            ErrText += "FW-Line: " + LastFWLine + "\n";

            _LogOutput(ErrText, true, true);
            MessageBox.Show(ErrText, "Firmware-Update error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Send restart mesage if box is checked or a single node is updated.
        /// </summary>
        private void RebootNode()
        {
 
            // The restart op goes out when the box is checked or in single mode, and then the
            // silence timer runs. Status 9 is set either way, so the next reply is handled by
            // FinalStep.
            var RebootMacro = false;
            if (_cb_Restart != null) if (_cb_Restart.Checked) RebootMacro = true;
            if (GlobalFWUpdate.FWActiveSingle) RebootMacro = true;
            if (RebootMacro)
            {
                LogReturn = GlobalMsg.BiDiBmh.SendMsgOneParam(mfuadr, 0x0F, "MSG_FW_UPDATE_OP", 0x01, true, GlobalData.BiDiBNodeFunc.NextMsgNum(mfuadr, _LogBox), GlobalStatus.simulation);
                _LogOutput(LogReturn, true, true);
                _MFWUTimeOut.Start();
            }
            GlobalFWUpdate.FWNode.UpdateStatus = 9;
        }
        
        /// <summary>
        /// Next line of current firmwarefile will be send.
        /// </summary>
        /// <param name="_state"></param>
        /// <param name="_timeout"></param>
        private void SendLine(byte _state, byte _timeout)
        {
            // State 2: read and send the next line, or close the file when it is used up.
            if (_state == 2)
            {          // (BIDIB_FW_UPDATE_SW_OP) see statics.cs, SWUpdateStrings
                if (!GlobalFWUpdate.FWFile.EndOfStream)
                {
                    GlobalFWUpdate.FWLine = GlobalFWUpdate.FWFile.ReadLine();
                    if (GlobalConfig.DebugLevel == 100) _LogOutput("%%FW-Line: " + GlobalFWUpdate.FWLine + "\n", true, false);

                    GlobalFWUpdate.FWCurLines++;                                                      // percent of Lines
                    GlobalFWUpdate.FWPercent = (GlobalFWUpdate.FWCurLines / (GlobalFWUpdate.FWTotalLines / 100));   //
                    if (GlobalConfig.delang)
                        GlobalFWUpdate.FWStatusLabel.Text = (int)(GlobalFWUpdate.FWCurLines) + " von " + (int)GlobalFWUpdate.FWTotalLines + " Zeilen";
                    else
                        GlobalFWUpdate.FWStatusLabel.Text = (int)(GlobalFWUpdate.FWCurLines) + " of " + (int)GlobalFWUpdate.FWTotalLines + " Lines";
                    if (GlobalFWUpdate.FWPercent < 100)
                        GlobalFWUpdate.FWProgressBar.Value = (int)(GlobalFWUpdate.FWPercent);
                    else
                        GlobalFWUpdate.FWProgressBar.Value = 100;

                    /// send Line to BiDiB
                    /// the string of Lines in the Firmwarefile is set ASCII-String (!)
                    /// we also use 0x03 for sign as start of text

                    byte[] outdata = new byte[64];
                    // Each line is sent as its ASCII bytes behind a leading 0x03 byte, so a
                    // 43-character line becomes a 44-byte payload with 0x03 first.
                    byte[] FVersion = new byte[1];
                    FVersion[0] = Convert.ToByte(0x03);
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    outdata = ascii.GetBytes(GlobalFWUpdate.FWLine);            // the string of the line
                    byte[] output = new byte[outdata.Length + FVersion.Length];

                    Buffer.BlockCopy(FVersion, 0, output, 0, FVersion.Length);  // first add 0x03 to the stream
                    Buffer.BlockCopy(outdata, 0, output, FVersion.Length, outdata.Length);
                    int len = output.Length;
                    /// now send message with line
                    if (_timeout == 0)
                    {
                        // With no wait requested, the line goes out at once and is kept for the
                        // error report.
                        LogReturn = GlobalMsg.BiDiBmh.SendMsgMultiParam(mfuadr, 0x0F, len, output, true, GlobalData.BiDiBNodeFunc.NextMsgNum(mfuadr, _LogBox), GlobalStatus.simulation);
                        _MFWUTimeOut.Start();
                        _LogOutput(LogReturn, true, false);
                        LastFWLine = GlobalFWUpdate.FWLine;
                        LastFWLineNumber = GlobalFWUpdate.FWCurLines;
                    }
                    else
                    {
                        // With a wait requested, the line already read stays in FWLine and the
                        // counters stay advanced. The line timer fires after _timeout × 10 ms, so
                        // 20 gives 200 ms. The 0xA0 branch below sends the held line without
                        // reading further.
                        GlobalFWUpdate.FWTimerOn = 1;
                        _MFWUTimer.Interval = ((_timeout * 10));
                        _MFWUTimer.Start();
                    }
                }
                else
                {   // end of file, and we want to close the update mode
                    // End of file: op 0x04 goes out, the file is closed and status 5 waits for the
                    // node's answer.
                    LogReturn = GlobalMsg.BiDiBmh.SendMsgOneParam(mfuadr, 0x0F, "MSG_FW_UPDATE_OP", 0x04, true, GlobalData.BiDiBNodeFunc.NextMsgNum(mfuadr, _LogBox), GlobalStatus.simulation);
                    _MFWUTimeOut.Start();
                    _LogOutput(LogReturn, true, true);

                    GlobalFWUpdate.FWFile.Close();
                    GlobalFWUpdate.FWFile.Dispose();
                    GlobalFWUpdate.FWNode.UpdateStatus = 5;
                }
            }
            // Sends the held FWLine unchanged, framed the same way as above, and restarts the
            // silence timer.
            if (_state == 0xA0)
            {
                GlobalFWUpdate.FWTimerOn = 0;

                ASCIIEncoding ascii = new ASCIIEncoding();
                byte[] outdata = new byte[64];
                byte[] FVersion = new byte[1];
                FVersion[0] = Convert.ToByte(0x03);

                outdata = ascii.GetBytes(GlobalFWUpdate.FWLine);

                byte[] output = new byte[outdata.Length + FVersion.Length];
                Buffer.BlockCopy(FVersion, 0, output, 0, FVersion.Length);
                Buffer.BlockCopy(outdata, 0, output, FVersion.Length, outdata.Length);

                int len = output.Length;

                LogReturn = GlobalMsg.BiDiBmh.SendMsgMultiParam(mfuadr, 0x0F, len, output, true, GlobalData.BiDiBNodeFunc.NextMsgNum(mfuadr, _LogBox), GlobalStatus.simulation);
                _MFWUTimeOut.Start();
                _LogOutput(LogReturn, true, true);
            }
        }

        /// <summary>
        /// Set filetype (in message of bidib select flashflasche or eepromflasche for next lines)
        /// </summary>
        /// <param name="_state"></param>
        /// <param name="_timeout"></param>
        private void SetFileType(byte _state, byte _timeout)
        {
            // Only state 0 goes on. With no wait requested, op 0x02 is sent with FWFileType from
            // CheckNeededFile. Status becomes 3 in both cases.
            if (_state == 0)
            {
                if (_timeout == 0)
                {
                    LogReturn = GlobalMsg.BiDiBmh.SendMsgTwoParam(mfuadr, 0x0F, "MSG_FW_UPDATE_OP", 0x02, GlobalFWUpdate.FWFileType, true, GlobalData.BiDiBNodeFunc.NextMsgNum(mfuadr, _LogBox), GlobalStatus.simulation);
                    _MFWUTimeOut.Start();
                    _LogOutput(LogReturn, true, true);
                }
                GlobalFWUpdate.FWNode.UpdateStatus = 3;
            }
        }

        /// <summary>
        /// First message to bidib for setting all active for firmware update.  
        /// </summary>
        /// <param name="_GoAhead"></param>
        private void InitUpdate(bool _GoAhead)
        {
            // Opens the staged file for reading; it is closed at end of file, by NoGoon, or by
            // FinalStep on error. Payload: op 0 followed by the node's seven identity bytes, so k
            // ends at 8 and is sent as the length. Status 1 marks that init was sent.
            byte k = 0;
            byte[] outdata = new byte[64];              //  

            if (_GoAhead)
            {
                GlobalFWUpdate.FWFile = new StreamReader(GlobalFWUpdate.FWUpdateFile);    // open file for reading
                GlobalFWUpdate.FWNode.UpdateStatus = 1;   // Start Update, 0 = OP-Code

                outdata[k++] = 0;                   // OP Code
                outdata[k++] = GlobalFWUpdate.FWNode.ClassID1;
                outdata[k++] = GlobalFWUpdate.FWNode.ClassID2;
                outdata[k++] = GlobalFWUpdate.FWNode.VendorID;
                outdata[k++] = GlobalFWUpdate.FWNode.ProducerID1;
                outdata[k++] = GlobalFWUpdate.FWNode.ProducerID2;
                outdata[k++] = GlobalFWUpdate.FWNode.ProducerID3;
                outdata[k++] = GlobalFWUpdate.FWNode.ProducerID4;

                if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: InitUpdate() Adr = " + Convert.ToString(mfuadr[0]) + "." + Convert.ToString(mfuadr[1]) + "." + Convert.ToString(mfuadr[2]) + "." + Convert.ToString(mfuadr[3]) + " \n", true, false);
                
                LogReturn = GlobalMsg.BiDiBmh.SendMsgMultiParam(mfuadr, 0x0F, k, outdata, true, GlobalData.BiDiBNodeFunc.NextMsgNum(mfuadr, _LogBox), GlobalStatus.simulation);
                _MFWUTimeOut.Start();
                _LogOutput(LogReturn, true, true);
                if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: InitUpdate() FWNode.UpdateStatus = " + GlobalFWUpdate.FWNode.UpdateStatus + "\n", true, false);
            }
        }
        /// <summary>
        /// Check if are more files as flash or eeprom to install on a device.
        /// </summary>
        /// <returns></returns>
        private bool CheckNeededFile()
        {
            // Stages the next file for the current node and returns true only if one was staged
            // while FlashFileOK still holds. It returns false when flash is not needed, is already
            // done, or the list is used up.
            bool retVal = false;
            if (FlashFileOK)
            {
                if (GlobalFWUpdate.FWNode.MFUFlashNeeded && !GlobalFWUpdate.FWNode.MFUFlashOK)
                { 
                    ///// Flash
                    if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: _MultiUpdateFileList.Count: " + _MultiUpdateFileList.Count + " \n", true, false);
                    if (FileIndex < _MultiUpdateFileList.Count)
                    {
                        int Filetyp;
                        // is there an xml file in the list, than copy this file to the vendordir, because we want to load the cv's, if network is ready.
                        if (System.IO.Path.GetExtension(_MultiUpdateFileList.ElementAt(FileIndex).Filename) == ".xml")
                        {
                            string FileName = System.IO.Path.GetFileName(_MultiUpdateFileList.ElementAt(FileIndex).Filename);
                            Directory.CreateDirectory(GlobalConfig.BaseAndCVXmlDir);
                            File.Copy(_MultiUpdateFileList.ElementAt(FileIndex).Filename,
                                 GlobalConfig.BaseAndCVXmlDir + FileName, true);
                            FileIndex++;
                        }

                        ///
                        if (FileIndex < _MultiUpdateFileList.Count)
                        {
                            // Staging sets the update file, file type, line counts, progress bar
                            // and status label in GlobalFWUpdate; InitUpdate then opens that file.
                            GlobalFWUpdate.FWUpdateFile = _MultiUpdateFileList.ElementAt(FileIndex).Filename;
                            Filetyp = _MultiUpdateFileList.ElementAt(FileIndex).FileDestination;
                            FileIndex++;
                            InitMultiUpdateFileCounter(GlobalFWUpdate.FWUpdateFile);
                            _LogOutput("++ MFWUpdate: GlobalFWUpdate.FWUpdateFile: " + GlobalFWUpdate.FWUpdateFile + ", FlashType: " + Convert.ToString(Filetyp) + "\n", true, true);
                            if (_TB_CurrentFile != null) _TB_CurrentFile.Text = Path.GetFileName(GlobalFWUpdate.FWUpdateFile);

                            GlobalFWUpdate.FWStatusLabel = TSSL_Flash;

                            // The type comes from the entry's FileDestination. A value out of
                            // range clears FlashFileOK, so this call and later calls return false.
                            if (Filetyp >= 0x00 && Filetyp <= 0xFF)
                                GlobalFWUpdate.FWFileType = Convert.ToByte(Filetyp);           // Flashfle = 0 or convert according to Filename "xxx.AA.hex"
                            else
                                FlashFileOK = false;

                            GlobalFWUpdate.FWTotalLines = FlashLC;
                            GlobalFWUpdate.FWCurLines = 0;

                            GlobalFWUpdate.FWProgressBar = PB_Flash;
                            GlobalFWUpdate.FWProgressBar.Value = 0;
                            if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: CheckNeededFile(), Flash todo \n", true, false);

                            retVal = FlashFileOK;
                        }
                    }
                    else retVal = false;
                }
            }
            return retVal;
        }

        private void SelectNextNode()
        {
            if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: SelectNextNode() FWListIndex " + Convert.ToString(GlobalFWUpdate.FWListIndex) + "\n", true, false);
            // FWNode is cleared first so that the caller sees null once the list is used up.
            GlobalFWUpdate.FWNode = null;
            if (GlobalFWUpdate.FWListIndex < GlobalFWUpdate.FWUpdateList.Count)
            {
                // For each node: FileIndex 0, status 0, done flags reset and the address looked up
                // again. The counter then shows, for example, "002/005" after the second of five
                // nodes.
                FileIndex = 0;
                GlobalFWUpdate.FWNode = GlobalFWUpdate.FWUpdateList[GlobalFWUpdate.FWListIndex];
                if (GlobalConfig.DebugLevel > 5) _LogOutput("++ MFWUpdate: SelectNextNode() Noder: " + GlobalFWUpdate.FWNode.PName + ", " + GlobalFWUpdate.FWNode.HexUID + ", GlobalFWUpdate.FWActive = " + GlobalFWUpdate.FWActive + "\n", true, false);

                nodeIsAnInterface = false;
                if (GlobalFWUpdate.FWNode.adr1 == 0) nodeIsAnInterface = true;

                GlobalFWUpdate.FWNode.UpdateStatus = 0;                                     // Set to 0 for normal stepping
                GlobalFWUpdate.FWNode.MFUFlashOK = false;         // reset select vpid flag for firmware update
                GlobalFWUpdate.FWNode.MFUEEPROMOK = false;        // dito
                if (TSSL_NodeInProcess != null)
                    TSSL_NodeInProcess.Text = GlobalFWUpdate.FWNode.PName + " (" + GlobalFWUpdate.FWNode.FreeName + "), " + GlobalFWUpdate.FWNode.VPID;
                PB_Flash.Value = 0;
                PB_EEPROM.Value = 0;

                mfuadr = GlobalData.BiDiBNodeFunc.GetAdr(GlobalFWUpdate.FWNode);

                GlobalFWUpdate.FWListIndex++;
                if (TSSL_NodeCounter != null)
                    TSSL_NodeCounter.Text = String.Format("{0:000}", GlobalFWUpdate.FWListIndex) + "/" + String.Format("{0:000}", GlobalFWUpdate.FWUpdateList.Count);
            }
        }

        /// <summary>
        /// Update failed, so close filestream, send log information and close message.
        /// </summary>
        /// <param name="TimeOut"></param>
        private void NoGoon(bool TimeOut)
        {
            // Ends the whole session: the file is closed, both flags are cleared and status is set
            // to 1. It uses FWFile and FWNode without checks, so both must be set.
            GlobalFWUpdate.FWFile.Close();
            GlobalFWUpdate.FWFile.Dispose();
            GlobalFWUpdate.FWActive = false;
            GlobalFWUpdate.FWMultiActive = false;
            GlobalFWUpdate.FWNode.UpdateStatus = 1;

            if (TimeOut)
            {
                // A timeout writes the status label and shows the node's HexUID in a modal box; a
                // call with false skips the message and only unlocks the GUI.
                GlobalFWUpdate.FWStatusLabel.Text = "ERROR: Update timeout ";
                if (GlobalConfig.delang)
                    MessageBox.Show("%%ERROR: Timeout! Keine Antwort von Node '" + GlobalFWUpdate.FWNode.HexUID + "' in den letzten 3 Sekunden.");
                else
                    MessageBox.Show("%%ERROR: Timeout! Node '" + GlobalFWUpdate.FWNode.HexUID + "' does't answer within the last 3 sec.");
            }
            _OnOffElements(true);           // Dev-Menu timing update
        }


        private void ReWriteUserName(BiDiBnode reWriteNode, string freeName)
        {
            NodeFeature nodefeature_userName = new NodeFeature();
            // Feature 252 gives the maximum length of the user name; without it nothing is sent.
            nodefeature_userName = reWriteNode.Fet.Find(delegate(NodeFeature item)
            {
                return item.FetID == 252;
            });

            if (nodefeature_userName != null)
            {
                byte[] name = new byte[nodefeature_userName.value + 1];
                byte[] appData = new byte[nodefeature_userName.value + 4];
                byte[] Adr = new byte[4];
                Adr[0] = reWriteNode.adr1;
                Adr[1] = reWriteNode.adr2;
                Adr[2] = reWriteNode.adr3;
                Adr[3] = reWriteNode.adr4;

                // The name is cut to the smaller of its length and that maximum. For "Gleis1" with
                // a maximum of 24, len is 6 and the payload is 9 bytes.
                int len = nodefeature_userName.value;   // max len
                if (freeName.Length < nodefeature_userName.value)
                    len = freeName.Length;

                // ISO-8859-1 uses one byte per character, so the encoded bytes number exactly len.
                Encoding isoLatin = Encoding.GetEncoding("ISO-8859-1");
                name = isoLatin.GetBytes(freeName.Substring(0, len));

                // Payload layout: namespace 0x00, parameter id 0x01, the length byte, then the
                // name bytes; appData has room for the maximum plus these three bytes.
                appData[0] = 0x00;              // Namespace
                appData[1] = 0x01;              // paraID
                appData[2] = (byte)len;         // parameter
                for (int i = 0; i < len; i++)
                    appData[i + 3] = name[i];

                // Sent with message type 0x1A and length len + 3.
                LogReturn = GlobalMsg.BiDiBmh.SendMsgMultiParam(Adr, 0x1A, len + 3, appData, true, GlobalData.BiDiBNodeFunc.NextMsgNum(Adr, _LogBox), GlobalStatus.simulation);
            }
        }

        /// <summary>
        ///  Define Timer MFWUTimer
        /// </summary>
        /// <param name="msec"></param>
        public void MFWUTimerNextNode(int msec, string Action)
        {
            // Adds the tick handler and sets the delay. Call it once: each call adds another
            // handler, and one tick would then run the next-node step more than once.
            _MFWUTimerNextNode.Tick += new EventHandler(MFWUTimerNextNodeEvent);
            _MFWUTimerNextNode.Interval = msec;
            _LogOutput("%%INFO: Waittime for next node of FW-" + Action + " : " + msec + " msec\n", true, true);
        }

        private void MFWUTimerNextNodeEvent(Object myObject, EventArgs e)
        {
            // Stopped first so that it fires once per FinalStep.
            _MFWUTimerNextNode.Stop();

            // For an interface node, ReconnectInterface is raised with the node's FreeName, and
            // the session flags are then ended through NoGoon(false).
            if (nodeIsAnInterface)
            {
                _MFWUTimeOut.Stop();
                // event process to reconnect to an interface node
                // reconnect to an interface
                // reconnect is depended on reWriteUsername. If the device isn't an automagic-device it's not needed
                ReconnectToInterface(true, GlobalFWUpdate.FWNode.FreeName, reWriteUsername);
                // update messages
                NoGoon(false);              // User Timeout == false
            }
            else if (reWriteUsername && GlobalFWUpdate.FWNode.MFUEEPROMNeeded)
            {
                // The node is looked up again through FindUniqueID before the name is written; if
                // it is not found, nothing is sent.
                BiDiBnode newNode = GlobalData.BiDiBNodeFunc.FindUniqueID(GlobalFWUpdate.FWNode);
                if (newNode != null)
                    ReWriteUserName(newNode, GlobalFWUpdate.FWNode.FreeName);
            }

            // List mode goes on with the next node even after the interface branch above. Single
            // mode ends the session without a timeout message.
            if (!GlobalFWUpdate.FWActiveSingle)
                HandleMultiSWUpdate(0x00, 0, true);
            else
            {
                _MFWUTimeOut.Stop();
                NoGoon(false);
            }
        }

        /// <summary>
        /// Forwards to ReconnectInterfaceEvent, so subscribing to either gets the same calls.
        /// </summary>
        public event EventHandler<ReconnectInterfaceEventArgs> ReconnectInterface
        {
            add { ReconnectInterfaceEvent += value; }
            remove { ReconnectInterfaceEvent -= value; }
        }
        public event EventHandler<ReconnectInterfaceEventArgs> ReconnectInterfaceEvent;
        /// <summary>
        /// The values travel in the public _doIt, _freeName and _reWriteUN fields.
        /// </summary>
        public class ReconnectInterfaceEventArgs : EventArgs
        {
            private bool doIt;
            private string freeName;
            private bool reWriteUN;

            public ReconnectInterfaceEventArgs(bool doIt, string freeName, bool reWriteUN)
            {
                _doIt = doIt;
                _freeName = freeName;
                _reWriteUN = reWriteUN;
            }
            public ReconnectInterfaceEventArgs() { }

            public bool _doIt;
            public string _freeName;
            public bool _reWriteUN;
        }

        /// <summary>
        /// Raises ReconnectInterfaceEvent when something has subscribed; with no subscriber nothing
        /// happens.
        /// </summary>
        protected virtual void ReconnectToInterface(bool doit, string freeName, bool reWriteUN)
        {
            ReconnectInterfaceEventArgs args = new ReconnectInterfaceEventArgs();
            args._doIt = doit;
            args._freeName = freeName;
            args._reWriteUN = reWriteUsername;
            if (ReconnectInterfaceEvent != null)
                ReconnectInterfaceEvent(this, args);
        }
        

        /// <summary>
        ///  Define Timer MFWUTimer
        /// </summary>
        /// <param name="msec"></param>
        public void MFWUTimerInit(int msec, string Action)
        {
            // Adds the tick handler and sets a start interval. SendLine sets Interval again for
            // each wait, and calling this more than once adds the handler again.
            _MFWUTimer.Tick += new EventHandler(MFWUEvent);
            _MFWUTimer.Interval = msec;
            _LogOutput("%%INFO: Waittime for next line of FW-" + Action + " : " + msec + " msec\n", true, true);
        }
        
        /// <summary>
        /// Add subroutine MFWUEvent to MFWUEvent-Handler
        /// </summary>
        private void MFWUEvent(Object myObject, EventArgs e)
        {
            // Fires once per wait, then sends the held line through the normal dispatch.
            _MFWUTimer.Stop();
            HandleMultiSWUpdate((byte)MultiHandlerStatus.MFW_UPDATE_SENDLINEWAIT, 0, true);      // the line that waited
        }


        /// <summary>
        ///  Define Timer MFWUTimeOut
        /// </summary>
        public void MFWUTimeOutInit(string Action)
        {
            // Three-second silence limit. The timer stays stopped until the first send starts it,
            // and each call adds the handler again.
            _MFWUTimeOut.Tick += new EventHandler(MFWUTimeOutEvent);
            _MFWUTimeOut.Interval = 3000;               // 3 Sekunden
            _MFWUTimeOut.Stop();
            _LogOutput("%%INFO: Timer for responce timeout on FW-" + Action + " : 3000 msec\n", true, true);
        }
        
        /// <summary>
        /// Add subroutine MFWUEvent to MFWUEvent-Handler
        /// </summary>
        private void MFWUTimeOutEvent(Object myObject, EventArgs e)
        {
            // goon false makes HandleMultiSWUpdate end the session through NoGoon(true); the state
            // value passed here is not used on that path.
            _MFWUTimeOut.Stop();
            _LogOutput("%%ERROR: Timeout during firmware update. No answer from Node in the last 3 Sec.\n", true, true);
            HandleMultiSWUpdate(0x06, 0, false);        // Exception
        }
        
        /// <summary>
        /// Method to list all available nodes with latest sw in a ObjectListview.
        /// </summary>
        /// <param name="bnl"></param>
        /// <param name="lb"></param>
        public void FillNodeList(List<BiDiBnode> bnl, ObjectListView lb)
        {
            // Lists only the nodes whose feature 0xFE has value 1. ulist is cleared and rebuilt,
            // and ids count from 0 in list order.
            int id = 0;         // id of the lb_selected items in a newly created list
            GlobalData.ulist.Clear();
            NodeFeature nodefeature_boost_on = new NodeFeature();
            foreach (BiDiBnode n in bnl)
            {
                nodefeature_boost_on = n.Fet.Find(delegate(NodeFeature item)
                {
                    return item.FetID == 0xFE;          // find latest node software
                });

                if (nodefeature_boost_on != null && nodefeature_boost_on.value == 1)
                {
                    UpdateNode un = new UpdateNode();
                    un.bnode = n;
                    // Version example: sw1..sw3 of 1, 2, 3 gives "01.02.03". PName is padded on
                    // the right to 25 characters and the version to 8, so the columns line up.
                    string sw = String.Format("{0:d2}", n.sw1) + "." + String.Format("{0:d2}", n.sw2) + "." + String.Format("{0:d2}", n.sw3);
                    un.NodeString = String.Format("{0,-25}", n.PName) + " " + n.VPID + ", V " + String.Format("{0,-8}", sw) + ", (" + n.FreeName + ")";
                    if (GlobalConfig.DebugLevel > 4 && GlobalConfig.DebugLevel < 30)
                        _LogOutput("%%DB4INFO: " + un.NodeString + " added to MultiUpdateList\n", true, true);
                    un.id = id++;
                    GlobalData.ulist.Add(un);
                }
            }
            // The binding source and the list view both get the same ulist, so row i stays
            // ulist[i], as StartMultiUpdate expects.
            GlobalData.MultiUpdateBdgSource.DataSource = GlobalData.ulist;
            lb.SetObjects(GlobalData.ulist);
        }
        /// <summary>
        /// Init variables vor Multi-FWU.
        /// </summary>
        public void InitMultiUpdate()
        {
            // Clears the file flags, the node flag and the file list before a new selection.
            FlashFileOK = false;                      // we want to know if file selected
            EEPROMFileOK = false;
            NodeSelectionOK = false;
            _MultiUpdateFileList.Clear();
        }
        /// <summary>
        /// Check if all needed is OK
        /// </summary>
        /// <param name="StartUpdateButton"></param>
        ///              
        public void CheckIfEverythingIsOK(Button StartUpdateButton, int filecount)
        {
            // The button turns green and enabled only with filecount > 0, a file flag set and a
            // node selection. Every other case turns it grey and disabled.
            if (filecount > 0)
            {
                if (FlashFileOK || EEPROMFileOK)
                {
                    if (NodeSelectionOK)
                    {
                        StartUpdateButton.Enabled = true;
                        StartUpdateButton.BackColor = Color.LightGreen;
                    }
                    else
                    {
                        StartUpdateButton.Enabled = false;
                        StartUpdateButton.BackColor = Color.LightGray;
                    }
                }
                else
                {
                    StartUpdateButton.Enabled = false;
                    StartUpdateButton.BackColor = Color.LightGray;
                }
            }
            else
            {
                StartUpdateButton.Enabled = false;
                StartUpdateButton.BackColor = Color.LightGray;
            }
        }

        public bool BuildUpdateFileList(String ZIPFileName, bool zfile)
        {
            // For a zip, every entry is extracted into the zip's own folder, overwriting existing
            // files. Only a firmware.xml at that level counts. The file list is cleared, but the
            // XML path fills only the tree; files reach the list later from the checked tree
            // nodes. Other files go to AnalyseHEX.
            FileListOK = false;
            string extractPath = Path.GetDirectoryName(ZIPFileName);
            if (zfile)
            {
                _MultiUpdateFileList.Clear();
                using (ZipFile zip = ZipFile.Read(ZIPFileName))
                {
                    // here, we extract every entry, but we could extract conditionally based on entry name, size, date, checkbox status, etc.  
                    foreach (ZipEntry e in zip)
                    {
                        e.Extract(extractPath, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                if (File.Exists(extractPath + "/firmware.xml"))
                {
                    AnalyseXML(extractPath + "/firmware.xml");
                    FileListOK = true;
                }
            }
            else
            {
                FileListOK = AnalyseHEX(ZIPFileName);
            }
            return FileListOK;
        }

        public void AnalyseXML(string ZipFileXML)
        {
            // Load throws on a missing or malformed file. The Firmware prefix must be registered
            // before any query below.
            _FirmwareUpdateXML.Load(ZipFileXML);
            nsmgr = new XmlNamespaceManager(_FirmwareUpdateXML.NameTable);
            nsmgr.AddNamespace("Firmware", "http://www.bidib.org/schema/firmware");

            ShowXMLInfo();
            _FirmwareUpdateXMLFile = ZipFileXML;
            // In expert mode each file gets its own tree node; otherwise files attach to their
            // parent node, so checking the parent selects them.
            if (!_cb_ExpertMode.Checked)
            {
                FillTreeNode(Path.GetDirectoryName(ZipFileXML), false);
            }
            else
            {
                FillTreeNode(Path.GetDirectoryName(ZipFileXML), true);
            }
        }

        // fill tree node with nodes. Replace existing node with new one!
        // Fill global List of nodes with its filenames
        public void FillTreeNode(string filepath, bool expert)
        {
            delang = false;
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de")) delang = true;

            // The tree and _TreeNodeList are cleared together so they stay in step. Without a
            // FirmwareDefinition element, both stay empty.
            _TV_FirmeWare.Nodes.Clear();                // cleanup tree
            _TreeNodeList.Clear();                      // clear list of infos of nodes

            // look for Firmwaredefinition 
            XmlNode xnFirmwareDef = _FirmwareUpdateXML.SelectSingleNode("/Firmware:Firmware/Firmware:FirmwareDefinition", nsmgr);

            if (xnFirmwareDef != null)
            {
                if (GlobalConfig.DebugLevel > 5) _LogOutput("FirmwareXML: 'FirmwareDefinition' found\n", true, true);

                TreeNode tnNode = new TreeNode();              // Rootnode of the Structure
                tnNode.Checked = false;
                tnNode.Name = "Firmware";
                tnNode.Text = "Firmware";

                _TV_FirmeWare.Nodes.Add(tnNode);
                _TV_FirmeWare.SelectedNode = tnNode;

                // search Firmwaredefinition for type==DeviceNode, SimpleNode, FirmwareNode
                XmlNodeList xnl1 = _FirmwareUpdateXML.SelectNodes("/Firmware:Firmware/Firmware:FirmwareDefinition/*", nsmgr);
                if (xnl1 != null)
                {
                    if (GlobalConfig.DebugLevel > 5) _LogOutput("FirmwareXML: 'FirmwareDefinition/*' found\n", true, true);
                    AnalyseXMLNodeList(xnl1, _TV_FirmeWare.SelectedNode, null, delang, nsmgr, filepath, expert);
                }
            }
        }

        /// <summary>
        /// called from Openfiledialog for firmware updating
        /// </summary>
        /// <param name="xnl"></param>
        private void AnalyseXMLNodeList(XmlNodeList xnl, TreeNode CurrentTreeNode, NewTreeNode CurrentNewTreeNode, bool delang, XmlNamespaceManager _nsmgr, string filepath, bool expert)
        {
            // Walks one level of XML children and calls itself for DeviceNode and SimpleNode
            // children. File entries land in _TreeNodeList, and the tree grows under
            // CurrentTreeNode.
            foreach (XmlNode xn in xnl)                 // iterate trough all nodes
            {
                // A CvFilename element becomes a one-file entry with its path joined to the
                // package folder.
                if (xn.Name.CompareTo("CvFilename") == 0)
                {
                    MultiUpdateFile mufl = new MultiUpdateFile();            // we need an filelist to manage forth filenames, more lists, more files in one list
                    mufl.Filename = filepath + "/" + xn.InnerText;

                    UpdateTreeNode utn = new UpdateTreeNode();               // we need a list of checked xml files for install (see above), every xml-file has own list!
                    utn.mufl = new List<MultiUpdateFile>();
                    utn.tn = new TreeNode();
                    utn.mufl.Clear();
                    utn.tn.Text = "CV-XML File";
                    utn.mufl.Add(mufl);
                    // In expert mode the entry gets its own child node titled "CV-XML File".
                    // Otherwise it takes the current tree node itself, so it matches that node's
                    // text.
                    if (expert) CurrentTreeNode.Nodes.Add(utn.tn);
                    else utn.tn = CurrentTreeNode;
                    _TreeNodeList.Add(utn);
                }
                if (xn.Name.CompareTo("Node") == 0)
                {
                    // Node elements without an xsi:type attribute are skipped, and so are their
                    // children.
                    if (xn.Attributes["xsi:type"] != null)
                    {
                        // The title comes from Comment and is then replaced by a Nodetext in the
                        // chosen language. The children are read under the new node.
                        if (xn.Attributes["xsi:type"].Value == "DeviceNode")
                        {
                            if (GlobalConfig.DebugLevel > 5) _LogOutput("FirmwareXML: 'FirmwareDefinition/*' found\n", true, true);
                            _LogOutput("xsi:type = DeviceNode\n", true, true);
                            MultiUpdateFile mufl = new MultiUpdateFile();            // we need an filelist to manage forth filenames, more lists, more files in one list

                            UpdateTreeNode utn = new UpdateTreeNode();               // we need a list of checked xml files for install (see above), every xml-file has own list!
                            utn.mufl = new List<MultiUpdateFile>();
                            utn.tn = new TreeNode();
                            utn.mufl.Clear();
                            utn.tn.Name = "DeviceNode";

                            // Comment?
                            if (xn.Attributes["Comment"] != null)
                                utn.tn.Text = xn.Attributes["Comment"].Value;
                            GetNotetext(null, utn.tn, xn, _nsmgr);
                            CurrentTreeNode.Nodes.Add(utn.tn);
                            XmlNodeList xnl2 = xn.ChildNodes;
                            AnalyseXMLNodeList(xnl2, utn.tn, null, delang, _nsmgr, filepath, expert);
                        }
                        // Plain grouping node titled "SimpleNode" unless a Nodetext in the chosen
                        // language is present.
                        if (xn.Attributes["xsi:type"].Value == "SimpleNode")
                        {
                            if (GlobalConfig.DebugLevel > 5) _LogOutput("FirmwareXML: 'FirmwareDefinition/*' found\n", true, true);
                            _LogOutput("xsi:type = SimpleNode\n", true, true);
                            
                            // create a treenode, change parent node, load filenames, add filenames, store list
                            TreeNode tn = new TreeNode();
                            tn.Name = "SimpleNode";
                            tn.Text = "SimpleNode";
                            
                            GetNotetext(null, tn, xn, _nsmgr);
                            CurrentTreeNode.Nodes.Add(tn);
                            XmlNodeList xnl2 = xn.ChildNodes;
                            AnalyseXMLNodeList(xnl2, tn, null, delang, _nsmgr, filepath, expert);
                        }
                        // Comment goes to Name, not Text; Text is "No Title" until a Nodetext in
                        // the chosen language replaces it.
                        if (xn.Attributes["xsi:type"].Value == "FirmwareNode")
                        {
                            if (GlobalConfig.DebugLevel > 5) _LogOutput("FirmwareXML: 'FirmwareDefinition/*' found\n", true, true);
                            _LogOutput("xsi:type = FirmwareNode\n", true, true);
                            MultiUpdateFile mufl = new MultiUpdateFile();            // we need an filelist to manage forth filenames, more lists, more files in one list
                            UpdateTreeNode utn = new UpdateTreeNode();               // we need a list of checked xml files for install (see above), every xml-file has own list!
                            utn.mufl = new List<MultiUpdateFile>();
                            utn.tn = new TreeNode();
                            utn.mufl.Clear();
                            if (xn.Attributes["Comment"] != null)
                                utn.tn.Name = xn.Attributes["Comment"].Value;
                            utn.tn.Text = "No Title";
                            GetNotetext(null, utn.tn, xn, _nsmgr);
                            // DestinationNumber is parsed as decimal, so "1" gives 1. If it is
                            // absent the value is 0, and a value above 255 throws.
                            if (xn.Attributes["DestinationNumber"] != null)
                                mufl.FileDestination = Convert.ToByte(xn.Attributes["DestinationNumber"].Value);
                            else
                                mufl.FileDestination = 0x00;

                            // The Filename child is relative to the package folder.
                            XmlNode xn0 = xn.SelectSingleNode("Firmware:Filename", _nsmgr);
                            if (xn0 != null)
                            {
                                // add path to base filename
                                mufl.Filename = filepath + "/" + xn0.InnerText;
                            }
                            utn.mufl.Add(mufl);
                            if (expert) CurrentTreeNode.Nodes.Add(utn.tn);
                            else utn.tn = CurrentTreeNode;
                            _TreeNodeList.Add(utn);

                        }
                    }
                    // The tree is expanded after each Node element so that new entries are
                    // visible.
                    _TV_FirmeWare.ExpandAll();
                }
            }
        }

        private void AnalyseXMLNode(XmlNode AnaNode, TreeNode CurrentTreeNode, NewTreeNode CurrentListNode, XmlNamespaceManager _nsmgr)
        {
            if (AnaNode.Name.CompareTo("Node") == 0 && AnaNode.Attributes["xsi:Type"].Value == "DeviceNode")
                GetNotetext(CurrentListNode, CurrentTreeNode, AnaNode, _nsmgr);
            if (AnaNode.Name.CompareTo("Node") == 0 && AnaNode.Attributes["xsi:Type"].Value == "SimpleNode")
                GetNotetext(CurrentListNode, CurrentTreeNode, AnaNode, _nsmgr);
            if (AnaNode.Name.CompareTo("Node") == 0 && AnaNode.Attributes["xsi:Type"].Value == "FirmwareNode")
                GetNotetext(CurrentListNode, CurrentTreeNode, AnaNode, _nsmgr);
        }
        /// <summary>
        /// Fill Notetext in the right language
        /// </summary>
        /// <param name="_ntn"></param>
        /// <param name="_tn"></param>
        /// <param name="_xn"></param>
        /// <param name="_nsmgr"></param>
        private void GetNotetext(NewTreeNode _ntn, TreeNode _tn, XmlNode _xn, XmlNamespaceManager _nsmgr)
        {
            // Looks up both language variants of Nodetext and reads their Text attribute. The tree
            // text takes the one that matches delang; if that one is absent, the earlier text
            // stays.
            string xmlstring = "Firmware:Nodetext[@Lang='de-DE']";
            XmlNode _xnde = _xn.SelectSingleNode(xmlstring, _nsmgr);
            xmlstring = "Firmware:Nodetext[@Lang='en-EN']";
            XmlNode _xnen = _xn.SelectSingleNode(xmlstring, _nsmgr);

            // NewTreeNode fields get "-" when a language is absent; every call shown here passes
            // null for it.
            if (_xnde != null)
            {
                if (_ntn != null) _ntn.TextDE = _xnde.Attributes["Text"].Value;
                if (delang) _tn.Text = _xnde.Attributes["Text"].Value;
            }
            else
            {
                if (_ntn != null) _ntn.TextDE = "-";
            }

            if (_xnen != null)
            {
                if (_ntn != null) _ntn.TextEN = _xnen.Attributes["Text"].Value;
                if (!delang) _tn.Text = _xnen.Attributes["Text"].Value;
            }
            else
            {
                if (_ntn != null) _ntn.TextEN = "-";
            }
        }

        /// <summary>
        /// print all nodes from a list.
        /// </summary>
        public void ListTreeNodeList()
        {
            // Logs one numbered line per entry, starting at 1, with its text and file count.
            int count = 1;
            foreach (UpdateTreeNode utn in _TreeNodeList)
            {
                _LogOutput(Convert.ToString(count) + ". UTN.tn.text: " + utn.tn.Text + ", utn.mufl.Count: " + utn.mufl.Count + "\n", true, true);
                count++;
            }
        }

        public bool AnalyseHEX(string HexFilePath)
        {
            bool retval = false;
            MultiUpdateFile mufl;
            // Example: "node.000.hex" gives type 0. A name without three trailing digits gives
            // 0xFF, which is rejected with a message box.
            byte FlashType = GetFlashTypeFromFilename(HexFilePath);
            _LogOutput("AnalyseHEX: " + HexFilePath + ", Updated for Type 0x" + String.Format("{0:X2}",FlashType) + "\n", true, true);
            if (FlashType == 0xFF)
            {
                string errtext = "Flashfilename contains no valid information of FlashType (like *.000.hex)\n";
                if (GlobalConfig.delang)
                    errtext = "Der Filename enthält keine Information über den Flashtype (z.B. *.000.hex)\n";
                FlashFileOK = false;
                MessageBox.Show(errtext);
            }
            else
            {
                // Keeps one entry per destination. Choosing x.000.hex and then y.000.hex leaves
                // one entry that points to y. FlashFileOK is set only when a new entry is added.
                mufl = _MultiUpdateFileList.Find(Item => Item.FileDestination == FlashType);
                if (mufl != null)
                {
                    // refresh hex filename
                    mufl.Filename = HexFilePath;
                }
                else
                {
                    //new list item
                    mufl = new MultiUpdateFile();
                    mufl.FileDestination = FlashType;
                    mufl.Filename = HexFilePath;
                    _MultiUpdateFileList.Add(mufl);
                    FlashFileOK = true;
                    _LogOutput("UpdateFile added to list: " + mufl.Filename + ", Type: 0x" + String.Format("{0:X2}", mufl.FileDestination) + "\n", true, true);
                    _LogOutput("UpdateFile added to list: " + _MultiUpdateFileList.Count + "\n", true, true);
                }
                retval = true;

            }
            return retval;
        }

        /// <summary>
        /// create filllist of active xml files for install
        /// </summary>
        /// <param name="inList"></param>
        /// <param name="clean"></param>
        public void AddFlashFileToList(List<MultiUpdateFile> inList, bool clean)
        {
            // Appends the entries in order. A non-empty input sets FlashFileOK; this method never
            // clears it.
            if (clean) _MultiUpdateFileList.Clear();
            if (inList.Count > 0) FlashFileOK = true;
            foreach (MultiUpdateFile mufl in inList)
            {
                _MultiUpdateFileList.Add(mufl);
                _LogOutput("UpdateFile added to list: " + mufl.Filename + ", Type: 0x" + String.Format("{0:X2}", mufl.FileDestination) + "\n", true, true);
                _LogOutput("UpdateFile added to list: " + _MultiUpdateFileList.Count + "\n", true, true);
            }
        }

        /// <summary>
        /// Add a MultiUpdateFile to the global list.
        /// </summary>
        /// <param name="SingleFile"></param>
        /// <param name="clean"></param>
        public void AddSingleFlashFileToList(MultiUpdateFile SingleFile, bool clean)
        {
            // With clean, the list is emptied even when SingleFile is null; a null file adds
            // nothing.
            if (clean) _MultiUpdateFileList.Clear();
            if(SingleFile != null)
            {
                FlashFileOK = true;
                _MultiUpdateFileList.Add(SingleFile);
                _LogOutput("UpdateFile added to list: " + SingleFile.Filename + ", Type: 0x" + String.Format("{0:X2}", SingleFile.FileDestination) + "\n", true, true);
                _LogOutput("UpdateFile added to list: " + _MultiUpdateFileList.Count + "\n", true, true);
            }
        }

        public void UpdateFlashFileList(TreeNode rootTreeNode, bool expert)
        {
            // Rebuilds the list from the checked descendants of rootTreeNode; the root itself is
            // not matched.
            _MultiUpdateFileList.Clear();

            if (rootTreeNode.Nodes.Count > 0)
            {
                if (GlobalConfig.DebugLevel > 5) _LogOutput("UpdateFlashFileList: Count = " + rootTreeNode.Nodes.Count + "\n", true, true);
                UpdateFlashChildNodes(rootTreeNode, expert);
            }
            if (GlobalConfig.DebugLevel > 5) _LogOutput("UpdateFlashChildNodes: _MultiUpdateFileList.Count = " + _MultiUpdateFileList.Count + "\n", true, true);
        }

        public void UpdateFlashFileListSimple(TreeNode rootTreeNode, bool expert)
        {
            List<UpdateTreeNode> HTN = new List<UpdateTreeNode>();
            {
                // Matches every entry with the same text, including the root's. In non-expert mode
                // the files share their parent's tree node, so checking that node adds all of
                // them. Nothing is cleared here, so the caller must start with an empty list.
                HTN = _TreeNodeList.FindAll(Item => Item.tn.Text == rootTreeNode.Text);
                if (HTN != null && rootTreeNode.Checked)
                {
                    foreach (var h in HTN)
                    {
                        if (GlobalConfig.DebugLevel > 5) _LogOutput("%%AfterCheck: " + h.tn.Text + ", Count: " + h.mufl.Count + "\n", true, true);
                        AddFlashFileToList(h.mufl,false);
                    }
                }
            }
            if (rootTreeNode.Nodes.Count > 0)
            {
                foreach (TreeNode tn in rootTreeNode.Nodes)
                {
                    // Visits every descendant, checked or not, so checked nodes below an unchecked
                    // parent still count.
                    UpdateFlashFileListSimple(tn, expert);
                }
            }
        }

        public void UpdateFlashChildNodes(TreeNode tn, bool expert)
        {
            if (GlobalConfig.DebugLevel > 5) _LogOutput("UpdateFlashChildNodes: _TreeNodeList.Count = " + _TreeNodeList.Count + "\n", true, true);

            UpdateTreeNode HTN;
            foreach (TreeNode ntn in tn.Nodes)
            {
                if (GlobalConfig.DebugLevel > 5) _LogOutput("UpdateFlashChildNodes: ntn.Text = " + ntn.Text + "\n", true, true);
                // Takes the first entry with the same text; the child's checked state decides, and
                // the recursion below runs whether it is checked or not.
                HTN = _TreeNodeList.Find(Item => Item.tn.Text == ntn.Text);
                if (HTN != null)
                {
                    if (GlobalConfig.DebugLevel > 5) _LogOutput("UpdateFlashChildNodes: Text = " + ntn.Text + "\n", true, true);
                    if (ntn.Checked)
                    {
                        if (GlobalConfig.DebugLevel > 5) _LogOutput("UpdateFlashChildNodes: Checked\n", true, true);
                        foreach (MultiUpdateFile mufl in HTN.mufl)
                        {
                            _LogOutput("UpdateFlashChildNodes: UpdateFile added to list: " + mufl.Filename + ", Type: 0x" + String.Format("{0:X2}", mufl.FileDestination) + "\n", true, true);
                            AddFlashFileToList(HTN.mufl,false);
                        }
                    }
                }
                if (ntn.Nodes.Count > 0)
                {
                    UpdateFlashChildNodes(ntn, expert);
                }
            }
        }

        public byte GetFlashTypeFromFilename(string FullFileName)
        {
            byte FlashType = 0xFF;
            string FileName,
            NumTypeString;
            int NumType;

            // Reads the last three characters of the name without extension as a decimal number.
            // "app.010.hex" becomes "app.010", then "010", then type 10.
            FileName = System.IO.Path.GetFileNameWithoutExtension(FullFileName);
            NumTypeString = FileName.Substring(FileName.Length - 3);

            if (Int32.TryParse(NumTypeString, out NumType))
            {
                _LogOutput("GetFlashTypeFromFilename: " + FullFileName + ", FlashType: 0x" + String.Format("{0:X2}", NumType) + "\n", true, true);
                // 255 is excluded because 0xFF means no valid type.
                if (NumType >= 0 && NumType < 0xFF)
                {
                    FlashType = (byte)NumType;
                }
            }
            return FlashType;
        }
        //========================================================================
        /// <summary>
        /// after open XML firmware file, this data should shown in this two textboxes.
        /// </summary>
        private void ShowXMLInfo()
        {
            var datetext = "-";
            // The text boxes change only when a Version element exists; they reset to "-" first.
            XmlNode xnFirmwareVersion = _FirmwareUpdateXML.SelectSingleNode("/Firmware:Firmware/Firmware:Version", nsmgr);
            if (xnFirmwareVersion != null)
            {
                if (_TBVendorCV_Version != null) _TBVendorCV_Version.Text = "-";
                if (_TBVendorCV_Author != null) _TBVendorCV_Author.Text = "-";
                if (_TBVendorCV_Decribtion != null) _TBVendorCV_Decribtion.Text = "-";
                datetext = "-";
                if (xnFirmwareVersion.Attributes["Version"] != null && _TBVendorCV_Version != null)
                { _TBVendorCV_Version.Text = xnFirmwareVersion.Attributes["Version"].Value; }
                // The lower-case attribute wins over the capitalised one because it is checked
                // second; the same holds for Author and Description.
                if (xnFirmwareVersion.Attributes["version"] != null && _TBVendorCV_Version != null)
                { _TBVendorCV_Version.Text = xnFirmwareVersion.Attributes["version"].Value; }

                if (xnFirmwareVersion.Attributes["Author"] != null && _TBVendorCV_Author != null)
                    _TBVendorCV_Author.Text = xnFirmwareVersion.Attributes["Author"].Value;
                if (xnFirmwareVersion.Attributes["author"] != null && _TBVendorCV_Author != null)
                    _TBVendorCV_Author.Text = xnFirmwareVersion.Attributes["author"].Value;

                if (xnFirmwareVersion.Attributes["Description"] != null && _TBVendorCV_Decribtion != null)
                    _TBVendorCV_Decribtion.Text = xnFirmwareVersion.Attributes["Description"].Value;
                if (xnFirmwareVersion.Attributes["description"] != null && _TBVendorCV_Decribtion != null)
                    _TBVendorCV_Decribtion.Text = xnFirmwareVersion.Attributes["description"].Value;

                if (xnFirmwareVersion.Attributes["Lastupdate"] != null) datetext = xnFirmwareVersion.Attributes["Lastupdate"].Value;
                // "LastUpdate" wins over "Lastupdate" when both exist.
                if (xnFirmwareVersion.Attributes["LastUpdate"] != null) datetext = xnFirmwareVersion.Attributes["LastUpdate"].Value;

                // Reads the first eight characters as YYYYMMDD and reorders them as DD.MM.YYYY in
                // German or DD-MM-YYYY otherwise. Shorter texts are shown as they are.
                if (datetext.Length >= 8)
                {
                    if (delang)
                        datetext = datetext.Substring(6, 2) + "." + datetext.Substring(4, 2) + "." + datetext.Substring(0, 4);
                    else
                        datetext = datetext.Substring(6, 2) + "-" + datetext.Substring(4, 2) + "-" + datetext.Substring(0, 4);
                }

                if (_TBVendorCV_LastUpdate != null) _TBVendorCV_LastUpdate.Text = datetext;
            }

        }

        // Delegates *************************************

        // Declare the delegate (if using non-generic pattern).
        public delegate void LogOutpe(string logtxt, bool wt, bool allout);

        // delegate for OnOff GUI-ENements
        public delegate void OnOffEe(bool status);
    }
}
