using System;
using System.IO;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    /// <summary>
    /// Firmware update of the checked nodes from a firmware package (zip with firmware.xml and
    /// its *.NNN.hex files) or from one *.NNN.hex file. The controller MultiUpdate does the work;
    /// the main window hands it each MSG_FW_UPDATE_STAT.
    /// </summary>
    public partial class MultiFirmwareUpdate : Form
    {
        private readonly MultiUpdate MU;

        public MultiFirmwareUpdate(MultiUpdate mu)
        {
            InitializeComponent();
            MU = mu;
            olvColumn1.AspectName = "id";
            olvColumn2.AspectGetter = o => ((UpdateNode)o).bnode.HexUID;
            OLVcolName.AspectName = "NodeString";
            // the nodes are picked by their check boxes, which the list's own drawing shows
            DeviceList.OwnerDraw = false;
            DeviceList.ItemChecked += (s, e) => DeviceList_SelectedIndexChanged(s, e);
        }

        private void MultiUpdate_Load(object sender, EventArgs e)
        {
            MU.TSSL_Flash = TSSL_Flash; MU.TSSL_EEPROM = TSSL_EEPROM; MU.TSSL_NodeInProcess = TSSL_NodeInProcess; MU.TSSL_NodeCounter = TSSL_NodeCounter;
            MU.PB_Flash = PB_Flash; MU.PB_EEPROM = PB_EEPROM; MU.RTB_UpdatedNodes = RTB_UpdatedNodes;
            MU.StartButton = StartButton; MU.SelectFileButton = SelectFileButton; MU.LeftUpdateResetNode = LeftUpdateResetNode;
            MU._bnl = GlobalData.NodeList; MU._lb = DeviceList; MU._TV_FirmeWare = tv_File; MU._cb_Restart = cb_Restart; MU._cb_ExpertMode = cb_ExpertMode;
            MU._TBVendorCV_Version = TB_Version; MU._TBVendorCV_Author = TB_Author; MU._TBVendorCV_Decribtion = TB_Desription;
            MU._TBVendorCV_LastUpdate = TB_LastUpdate; MU._TB_CurrentFile = TB_CurrentFile;
            MU.InitMultiUpdate();
            MU.FillNodeList(GlobalData.NodeList, DeviceList);
            LeftUpdateResetNode.Enabled = false;
            FileListChanged();
        }

        private void MultiFirmwareUpdate_Activated(object sender, EventArgs e)
        {
            // nodes may have come or gone since; a choice already made stays
            if (!GlobalFWUpdate.FWMultiActive && DeviceList.CheckedItems.Count == 0)
                MU.FillNodeList(GlobalData.NodeList, DeviceList);
        }

        private void SelectFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Firmware (*.zip, *.hex)|*.zip;*.hex|All files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
                SelectFile(ofd.FileName);
        }

        /// <summary>
        /// A zip is unpacked next to itself and its firmware.xml shown in the tree, whose checked
        /// entries make the file list; a hex file is the file list itself.
        /// </summary>
        private void SelectFile(string file)
        {
            bool zip = Path.GetExtension(file).ToLower() == ".zip";
            MU.InitMultiUpdate();
            tv_File.Nodes.Clear();
            FileNameBox.Text = file;
            if (!MU.BuildUpdateFileList(file, zip) && zip)
                MU._LogOutput("%%ERROR: no firmware.xml in " + file + "\n", true, true);
            FileListChanged();
        }

        private void tv_File_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode tn in e.Node.Nodes)
                tn.Checked = e.Node.Checked;
            MU._MultiUpdateFileList.Clear();
            if (cb_ExpertMode.Checked)
                MU.UpdateFlashFileList(tv_File.Nodes[0], true);
            else
                MU.UpdateFlashFileListSimple(tv_File.Nodes[0], false);
            FileListChanged();
        }

        private void cb_ExpertMode_CheckedChanged(object sender, EventArgs e)
        {
            if (tv_File.Nodes.Count > 0)
            {
                MU.FillTreeNode(Path.GetDirectoryName(MU._FirmwareUpdateXMLFile), cb_ExpertMode.Checked);
                MU._MultiUpdateFileList.Clear();
                FileListChanged();
            }
        }

        private void DeviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            FileListChanged();
        }

        private void FileListChanged()
        {
            if (GlobalFWUpdate.FWMultiActive)
                return;
            MU.NodeSelectionOK = DeviceList.CheckedItems.Count > 0;
            MU.CheckIfEverythingIsOK(StartButton, MU._MultiUpdateFileList.Count);
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            MU.StartMultiUpdate(DeviceList, null, FileNameBox.Text, EEPROMFileNameBox.Text);
        }

        /// <summary>
        /// Enabled after the last file of a single node's update: the node leaves the update mode.
        /// </summary>
        private void LeftUpdateResetNode_Click(object sender, EventArgs e)
        {
            if (GlobalFWUpdate.FWActive && GlobalFWUpdate.FWNode != null)
            {
                GlobalFWUpdate.FWNode.UpdateStatus = (byte)MultiHandlerStatus.MFW_UPDATE_EXIT;
                MU.HandleMultiSWUpdate(0, 0, true);
            }
        }

        private void UpdateCloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MultiUpdateFormIsClosing(object sender, FormClosingEventArgs e)
        {
            // not while an update runs
            e.Cancel = GlobalFWUpdate.FWMultiActive && e.CloseReason == CloseReason.UserClosing;
        }

        private void MultiUpdateFormClosed(object sender, FormClosedEventArgs e)
        {
            MU._lb = null;
        }
    }
}
