/*
 * Keeps a flat list of tree rows, one per bus node address, and shows it as a hierarchy in a
 * DataTreeListView, which links each row to its parent through the id and parentid keys.
 * InitBiDiBTreeView has to run first, because it seeds the list, stores the view and binds it, and
 * the other methods use the view with no null check. UpdateOrAddNode and RenewAllNodes turn node
 * records into rows and derive both keys from the four address bytes. RemoveNode and
 * DeleteSubNodes drop rows by the same key, and each row's Status picks its icon.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BrightIdeasSoftware;


namespace BiDiBMonitor
{
    /// <summary>
    /// One tree row: id and parentid are packed addresses used by the view as key and parent key,
    /// Status selects the icon, and adr1 to adr4 keep the raw address bytes.
    /// </summary>
    public class BiDiBTreeNode
	{
		private int cid, cparentid;
        private string cViewString;
        private byte cStatus, cadr1, cadr2, cadr3, cadr4;
		
        public int id { get { return cid; } set { cid = value; } }
        public int parentid { get { return cparentid; } set { cparentid = value; } }
        public string ViewString { get { return cViewString; } set { cViewString = value; } }
        public byte Status { get { return cStatus; } set { cStatus = value; } }
        public byte adr1 { get { return cadr1; } set { cadr1 = value; } }
        public byte adr2 { get { return cadr2; } set { cadr2 = value; } }
        public byte adr3 { get { return cadr3; } set { cadr3 = value; } }
        public byte adr4 { get { return cadr4; } set { cadr4 = value; } }
        
	} // endclass BiDiBTreeNode

    class BiDiBTreeHandler
    {
        public List<BiDiBTreeNode> NodeList = new List<BiDiBTreeNode>();

        public BrightIdeasSoftware.DataTreeListView DTLV_BiDiBTree;
        
        
        public DataGridView DGV_BiDiBTree;
        public OLVColumn nameCol = new OLVColumn();
        private BindingSource bs = new BindingSource();
        
        
        /// <summary>
        /// Empties the list and adds a placeholder row with id 0 under the root key 999999, so the
        /// tree has a top entry before any node reports. Status 0x12 matches none of the named
        /// cases in the image getter, so it shows "errorall" in DevMode 11 and "normal" otherwise.
        /// </summary>
        private void initNodeList()
        {
            BiDiBTreeNode tbn = new BiDiBTreeNode();

            NodeList.Clear();
            tbn.Status = 0x12;
            tbn.id = 0;
            tbn.parentid = 999999;
            tbn.ViewString = "Interface ?";
            NodeList.Add(tbn);
            
            if (this.DGV_BiDiBTree != null)
            {
                this.DGV_BiDiBTree.DataSource = NodeList;
                this.DGV_BiDiBTree.AutoGenerateColumns = true;
            }
        }
        
        public string UpdateOrAddNode(BiDiBnode _bn, bool MakeARefresh)
        {
            string ViewString;
            bool UpdateNode = false;
            int parentid;
            int NodeID;
            string s;
            NodeID = Convert.ToInt32(String.Format("{0:X2}",_bn.adr1) + String.Format("{0:X2}",_bn.adr2) + String.Format("{0:X2}",_bn.adr3) + String.Format("{0:X2}",_bn.adr4), 16);
            
            s = "";
            if (_bn.adr2 == 0)
                s = s + "00";
            else
                s = s + String.Format("{0:X2}", _bn.adr1);
            if (_bn.adr3 == 0)
                s = s + "00";
            else
                s = s + String.Format("{0:X2}", _bn.adr2);
            if (_bn.adr4 == 0)
                s = s + "00";
            else
                s = s + String.Format("{0:X2}", _bn.adr3);
            s = s + "00";
            parentid = Convert.ToInt32(s, 16);
           
            if (NodeID == 0)
                parentid = 999999;
            ViewString = BuildViewString(_bn);

            // An existing row keeps its id and parent and only takes the new label; a new row is
            // appended only after all its fields are filled.
            BiDiBTreeNode tbn = this.NodeList.Find(delegate(BiDiBTreeNode Item) { return Item.id == NodeID; });
            if (tbn == null)
            {
                tbn = new BiDiBTreeNode();
                tbn.id = NodeID;
                tbn.parentid = parentid;
                tbn.ViewString = ViewString;
                UpdateNode = true;
            }
            else
            {
                tbn.ViewString = ViewString;
                
            }
            tbn.adr1 = _bn.adr1;
            tbn.adr2 = _bn.adr2;
            tbn.adr3 = _bn.adr3;
            tbn.adr4 = _bn.adr4;
            // An error-free node with ident 1 gets 0xFF instead of LastError, which the image
            // getter shows as "identify".
            tbn.Status = _bn.LastError;
            if ((_bn.LastError == 0) && (_bn.ident == 1))
                tbn.Status = 0xFF;
            if (UpdateNode)
                NodeList.Add(tbn);
            
            if (MakeARefresh)
            {
                DTLV_BiDiBTree.RefreshObjects(NodeList);
                DTLV_BiDiBTree.ExpandAll();
            }
           return ViewString;
        }
        
        
        /// <summary>
        /// Returns the address form when GlobalConfig.TechnicalView is 1, else the name form.
        /// </summary>
        public string BuildViewString(BiDiBnode tbn)
        {
            string ViewString;
            string ViewStringAdr;
            string ViewStringPIDVPIDName;

            ViewStringAdr = "Adr: " + String.Format("{0:X2}", tbn.adr1) + "." + String.Format("{0:X2}", tbn.adr2) + "." + String.Format("{0:X2}", tbn.adr3) + "." + String.Format("{0:X2}", tbn.adr4);
            ViewStringAdr = ViewStringAdr + ", PID: ";
            // PID bytes appear in BitConverter's byte order, which is the platform's.
            byte[] b = BitConverter.GetBytes(tbn.PID);
            if (tbn.NumOfVendorPIDBit == 16)
            {
                ViewStringAdr = ViewStringAdr + String.Format("{0:X2}", b[0]) +" " + String.Format("{0:X2}", b[1])+ " "; 
            }
            else
            {
                // For other widths all whole bytes come first, then the remaining bits of the next
                // byte under a mask. With 12 bits: byteindex 1, bitindex 4, so b[0] is shown, then
                // b[1] & 0x0F.
                int byteindex = tbn.NumOfVendorPIDBit / 8;
                int bitindex = tbn.NumOfVendorPIDBit % 8;
                int i = 0;
                for (; i < byteindex; i++)
                {
                    ViewStringAdr = ViewStringAdr + String.Format("{0:X2}", b[i]) + " ";
                }
                if (bitindex > 0)
                {
                    byte mask = (byte)(0xff >> (8 - bitindex));
                    ViewStringAdr = ViewStringAdr + String.Format("{0:X2}", (b[i] & mask)) + " ";

                }
            }
            ViewStringAdr = ViewStringAdr + "- " + tbn.PName;
            
            ViewStringPIDVPIDName = tbn.PName;
            // When FreeName is exactly "-", the VPID takes its place after the product name.
            if (tbn.FreeName != "-")
            {
                ViewStringPIDVPIDName = ViewStringPIDVPIDName + " - " + tbn.FreeName;
            }
            else
            {
                ViewStringPIDVPIDName = ViewStringPIDVPIDName + " - " + tbn.VPID;
            }
            if (GlobalConfig.TechnicalView == 1)
            {
                ViewString = ViewStringAdr;
            }
            else
            {
                ViewString = ViewStringPIDVPIDName;
            }
            return ViewString;
        }

        /// <summary>
        /// Removes the row with this node's packed address, and when bit 0x80 of ClassID1 is set,
        /// first the rows DeleteSubNodes finds. The view is refreshed only when a row was found.
        /// </summary>
        public void RemoveNode(BiDiBnode  _bn)
        {
            int NodeID;
            NodeID = Convert.ToInt32(String.Format("{0:X2}",_bn.adr1) + String.Format("{0:X2}",_bn.adr2) + String.Format("{0:X2}",_bn.adr3) + String.Format("{0:X2}",_bn.adr4), 16);
            BiDiBTreeNode tbn = this.NodeList.Find(delegate(BiDiBTreeNode Item) { return Item.id == NodeID; });
            if (tbn != null)
            {
                if ((_bn.ClassID1 & 0x80) > 0)
                    DeleteSubNodes(_bn);
                NodeList.Remove(tbn);
                DTLV_BiDiBTree.RefreshObjects(NodeList);
            }
        }
        
        void DeleteSubNodes(BiDiBnode InterfaceNode)
        {
            List<BiDiBnode> __bnl = new List<BiDiBnode>();
            byte[] src = new byte[4];
			src [0] = 0xff;
            src [1] = 0xff;
            src [2] = 0xff;
            src [3] = 0xff;
            if (InterfaceNode.adr1 > 0)
                src[0] = InterfaceNode.adr1;
            if (InterfaceNode.adr2 > 0)
                src[1] = InterfaceNode.adr2;
            if (InterfaceNode.adr3 > 0)
                src[2] = InterfaceNode.adr3;
            if (InterfaceNode.adr4 > 0)
                src[3] = InterfaceNode.adr4;
            __bnl.Clear();
            GlobalData.BiDiBNodeFunc.FindAdrSubNode(src, __bnl);
            
            if (__bnl.Count > 0)
            {
                foreach (BiDiBnode bn in __bnl)
                {
                    int NodeID;
                    NodeID = Convert.ToInt32(String.Format("{0:X2}", bn.adr1) + String.Format("{0:X2}", bn.adr2) + String.Format("{0:X2}", bn.adr3) + String.Format("{0:X2}", bn.adr4), 16);
                    BiDiBTreeNode tbn = this.NodeList.Find(delegate(BiDiBTreeNode Item) { return Item.id == NodeID; });
                    if (tbn != null)
                    {
                        NodeList.Remove(tbn);
                    }
                }
            }
        }

        /// <summary>
        /// Skips the per-call refresh in UpdateOrAddNode and refreshes after each node instead,
        /// without ExpandAll.
        /// </summary>
        public void RenewAllNodes(List<BiDiBnode>lbn)
        {
            foreach (BiDiBnode bn in lbn)
            {
                UpdateOrAddNode(bn, false);
                DTLV_BiDiBTree.RefreshObjects(NodeList);
            }
        }
        
        /// <summary>
        /// The key settings make the bound list read as a tree; root key 999999 equals the parentid
        /// given to id 0, so that row is the top level.
        /// </summary>
        public void InitBiDiBTreeView(DataTreeListView DTLV)
        {
            this.initNodeList();
            DTLV_BiDiBTree = DTLV;
            this.DTLV_BiDiBTree.HideSelection = false;
            
            DataTreeListView.TreeRenderer trender = this.DTLV_BiDiBTree.TreeColumnRenderer;
            trender.LinePen = new Pen(Color.Firebrick, 0.5f);
            trender.LinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            
            BrightIdeasSoftware.RowBorderDecoration rbd = new BrightIdeasSoftware.RowBorderDecoration();
            rbd.BorderPen = new Pen(Color.FromArgb(128, Color.LightSeaGreen), 2);
            rbd.BoundsPadding = new Size(1, 1);
            rbd.CornerRounding = 4.0f;
            this.DTLV_BiDiBTree.UseCellFormatEvents = true;
            this.DTLV_BiDiBTree.FullRowSelect = true;
            this.DTLV_BiDiBTree.HotItemStyle = new HotItemStyle();
            this.DTLV_BiDiBTree.HotItemStyle.Decoration = rbd;
            this.DTLV_BiDiBTree.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            
            // 0x20 gives "errorhw" only in DevMode 11; any unnamed value gives "errorall" in
            // DevMode 11 and "normal" otherwise, so 0x20 outside DevMode 11 also shows "normal".
            nameCol.ImageGetter = delegate(object row)
            {
                byte i = ((BiDiBTreeNode)row).Status;
                if ((i == 0x20) && (GlobalConfig.DevMode == 11))
                    return ("errorhw");
                
                if (i == 0x21) return ("reset");
                if (i == 0x00) return ("normal");
                if (i == 0xff) return ("identify");
                if (GlobalConfig.DevMode == 11)
                    return ("errorall");
                else
                    return ("normal");
            };
            this.DTLV_BiDiBTree.ShowKeyColumns = false;
            this.DTLV_BiDiBTree.KeyAspectName = "id";
            this.DTLV_BiDiBTree.ParentKeyAspectName = "parentid";
            this.DTLV_BiDiBTree.RootKeyValue = 999999;
            this.bs.DataSource = NodeList;
            this.DTLV_BiDiBTree.DataSource = NodeList;
            this.DTLV_BiDiBTree.ExpandAll();
        }
        
    }
}
