/*
 * A form that shows decoder description files in a TreeListView, grouped under vendor root nodes,
 * and lets the user add or remove user-defined decoder files. DecoderHandler loads the system
 * index (data/decoder/DecoderIndex.bidib) and the user index
 * (UserData/decoder/DecoderIndexUser.bidib), and the tree is built from its VendorList_local.
 * Adding copies a chosen .bidib file into UserData/decoder/<VendorID>/ and registers it in the
 * user index XML, creating the vendor element from DCCManufacturer.xml when needed. Removing
 * deletes the XML entry and moves the file into a timestamped backup folder. After either action
 * both indexes are reloaded, the tree is rebuilt and ListsAreChanged is set for the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Drawing.Drawing2D;

using BiDiBLib;

using BrightIdeasSoftware;
using ConfigHandler;		// Config



namespace DecoderCVHandler
{
	public class CVXmlHandler : System.Windows.Forms.Form
	{
		/// <summary>
		/// Single handler instance whose vendor lists are refilled on every reload and read by
		/// InitTreeData.
		/// </summary>
		DecoderHandler _DecoderHandler	= new DecoderHandler();
		
		/// <summary>
		/// Node under the last right-click, or null; Remove_Decoder_Click reads it.
		/// </summary>
		DecoderTreeNode _TN_Decoder;
		
		/// <summary>
		/// True when the UI culture name starts with "de" (e.g. "de-DE"), which switches the column
		/// headers to German.
		/// </summary>
		bool delang;
		
		List<DecoderTreeNode> _DecoderTree = new List<DecoderTreeNode>();
		
		// Ini-Section
		string DecoderIndexUser_File;
		//==============
		string UserDataDir, DataDir;
		/// <summary>
		/// Starts false and becomes true only after an add or remove menu action, so the owner can
		/// tell whether the decoder lists need reloading.
		/// </summary>
		public bool ListsAreChanged;
		/// <summary>
		/// In-memory copy of the user index, replaced by each LoadDecoderIndexUser call and saved
		/// back to DecoderIndexUser_File after edits.
		/// </summary>
		System.Xml.XmlDocument UserIndexXML;
		
		
		private System.ComponentModel.IContainer components;
		private BrightIdeasSoftware.TreeListView TLV_Decoder;
		private System.Windows.Forms.ImageList IL_XMLHandler;
		private System.Windows.Forms.ContextMenuStrip CM_DecoderXml;
		private System.Windows.Forms.ToolStripMenuItem CM_ADD_Decoder;
		private System.Windows.Forms.ToolStripMenuItem CM_Remove_Decoder;
		
		
		public CVXmlHandler()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			
			InitializeComponent();
			
			string CurrUICulture;
			
			CurrUICulture = Thread.CurrentThread.CurrentUICulture.Name;
			if (CurrUICulture.StartsWith("de"))
				delang = true;
			else
			    delang = false;

			DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/");
			UserDataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData/");
            // Pathnames for XML-Files
			DecoderIndexUser_File = UserDataDir + "decoder/DecoderIndexUser.bidib";
			
			ListsAreChanged = false;
			// System index is loaded before the user index, and both are loaded before
			// InitTreeData reads the handler's lists.
			LoadDecoderIndex();
			
			LoadDecoderIndexUser(out UserIndexXML);
			
			_DecoderHandler._CB_Decoder = null;
			_DecoderHandler._CB_Vendor = null;
			
			// BuildTreeView must run first: it sets the columns and getters that the Roots
			// assignment in InitTreeData depends on.
			BuildTreeView();
			InitTreeData();
		}
		
		
		
		
		
		void BuildTreeView()
		{
			TLV_Decoder.Clear();
			
			// define Functions which provide the TreeStructure for TreeListView
			TLV_Decoder.CanExpandGetter = new BrightIdeasSoftware.TreeListView.CanExpandGetterDelegate(
			        delegate(Object x) {
			           // Nodes with an empty Children list show no expander.
			           return ((DecoderTreeNode)x).Children.Count > 0;
			        });
			
			TLV_Decoder.ChildrenGetter = new BrightIdeasSoftware.TreeListView.ChildrenGetterDelegate(
			        delegate(Object x) {
			           // Returns the live list, so the children shown are whatever InitTreeData or
			           // MakeDecoderList put there.
			           return ((DecoderTreeNode)x).Children;
			        });
			
			TLV_Decoder.HideSelection = true;
			
			TreeListView.TreeRenderer renderer = this.TLV_Decoder.TreeColumnRenderer; // "renderer".. ;-)
			renderer.LinePen = new Pen(Color.Firebrick, 0.5f);
			renderer.LinePen.DashStyle = DashStyle.Dot;
			
			// add a border around hot row
			RowBorderDecoration rbd = new RowBorderDecoration();
			rbd.BorderPen = new Pen(Color.FromArgb(128, Color.LightSeaGreen), 2.0f);
			rbd.BoundsPadding = new Size(1, 1);
			rbd.CornerRounding = 4.0f;
			
			TLV_Decoder.UseCellFormatEvents = true;
			TLV_Decoder.FullRowSelect = true;
			TLV_Decoder.HotItemStyle = new HotItemStyle();
			TLV_Decoder.HotItemStyle.Decoration = rbd;
			
			// register event handler
			TLV_Decoder.FormatCell += TLV_Decoder_FormatCell;
			TLV_Decoder.CellRightClick += TLV_Decoder_CellRightClick;
			TLV_Decoder.CellClick += TLV_Decoder_CellClick;
			
			
			// Build columns for the TreeView
			var tc_decoder   = new BrightIdeasSoftware.OLVColumn("Decoder"  , "Decoder");
			tc_decoder.AspectGetter = new BrightIdeasSoftware.AspectGetterDelegate(x => {return ((DecoderTreeNode)x).Name ; });
			tc_decoder.Sortable = false;
			tc_decoder.Width = 200;
			tc_decoder.IsEditable = false;
			
			tc_decoder.ImageGetter = new BrightIdeasSoftware.ImageGetterDelegate(
			            delegate(Object row)
			            {
			            	// Matching is case-insensitive and by substring: "System" gives
			            	// systemtype, "User" gives usertype, and vendor nodes ("Vendor") fall
			            	// through to treenode; the keys must match the names given to
			            	// IL_XMLHandler.
			            	string tmp = ((DecoderTreeNode)row).DefinedBy.ToUpperInvariant();
			            	
			            	if (tmp.Contains("SYSTEM"))
			            		return "systemtype";
			            	if (tmp.Contains("USER"))
			            		return "usertype";
			            	return "treenode";
			            } );
			string tnd = "Date", tna = "Author", tnf = "Fileversion", tnn = "Filename";
			if (delang)
			{
				tnd = "Datum"; tna = "Autor"; tnf = "Dateiversion"; tnn = "Dateiname";
			}
			
			var tc_date      = new BrightIdeasSoftware.OLVColumn(tnd        , tnd);
			tc_date.Sortable = false;
			tc_date.IsEditable = false;
			tc_date.Width = 75;
			tc_date.AspectGetter = new BrightIdeasSoftware.AspectGetterDelegate(x => { return ((DecoderTreeNode)x).Lastchange; });
			var tc_author    = new BrightIdeasSoftware.OLVColumn(tna, tna);
			tc_author.Sortable = false;
			tc_author.IsEditable = false;
			tc_author.Width = 100;
			tc_author.AspectGetter = new BrightIdeasSoftware.AspectGetterDelegate(x => { return ((DecoderTreeNode)x).Author; });
			var tc_fileversion    = new BrightIdeasSoftware.OLVColumn(tnf  , tnf);
			tc_fileversion.Sortable = false;
			// Only the file version column is marked editable; the others are read-only.
			tc_fileversion.IsEditable = true;
			tc_fileversion.Width = 75;
			tc_fileversion.AspectGetter = new BrightIdeasSoftware.AspectGetterDelegate(x => { return ((DecoderTreeNode)x).FileVersion; });
			var tc_filename    = new BrightIdeasSoftware.OLVColumn(tnn  , tnn);
			tc_filename.Sortable = false;
			tc_filename.Width = 200;
			tc_filename.IsEditable = false;
			tc_filename.AspectGetter = new BrightIdeasSoftware.AspectGetterDelegate(x => { return ((DecoderTreeNode)x).Filename; });
			
			// add created columns
			this.TLV_Decoder.Columns.Add(tc_decoder);
			this.TLV_Decoder.Columns.Add(tc_date);
			this.TLV_Decoder.Columns.Add(tc_author);
			this.TLV_Decoder.Columns.Add(tc_fileversion);
			this.TLV_Decoder.Columns.Add(tc_filename);
			
			// Dont forget this, or you could face to either empty TreeView or crash! ;-(
			this.TLV_Decoder.ClearObjects();
			_DecoderTree.Clear();
		}
		
		
		
		
		void InitTreeData()
		{
			// Clearing first lets the method be called again after each add or remove without
			// duplicating vendor nodes.
			_DecoderTree.Clear();
			
			DecoderTreeNode vNode;
			
			foreach (VendorInfo VL_entr in _DecoderHandler.VendorList_local)
			{
				// Placeholder arguments; only id, Name and DefinedBy are then set for a vendor
				// node.
				vNode = new DecoderTreeNode(0, "", "", "", false, "", true, 0, "", "", "", "", "");
				vNode.id = VL_entr.id;
				vNode.Name = VL_entr.Name;
				vNode.DefinedBy = "Vendor";
				
				if (VL_entr.DecoderList.Count > 0)
				{
					// add decoder info
					vNode.Children.Clear();
					
					MakeDecoderList(VL_entr.DecoderList, vNode);
				}
				_DecoderTree.Add(vNode);
			}
			
			
			// assign data to TreeListView
			this.TLV_Decoder.Roots = _DecoderTree;
			// Vendor nodes are expanded at once so all decoders are visible after each rebuild.
			this.TLV_Decoder.ExpandAll();
		}
		
		
		
		
		void MakeDecoderList(List<DecoderInfo> dinfo, DecoderTreeNode dtn)
		{
			DecoderTreeNode dNode;
			
			foreach (DecoderInfo entr in dinfo)
			{
				dNode = new DecoderTreeNode(0, "", "", "", false, "", true, 0, "", "", "", "", "");
				
				dNode.id = entr.id;
				dNode.Name = entr.Name;
				dNode.DefinedBy = entr.DefinedBy;
				dNode.FileVersion = entr.FileVersion;
				// Only the file name is shown, e.g. a path ending in "\foo.bidib" is shown as
				// "foo.bidib".
				dNode.Filename = Path.GetFileName(entr.Filename);
				dNode.Author = entr.Author;
				dNode.Lastchange = entr.Lastchange;
				// Keeping VendorID on the decoder node lets Remove_Decoder_Click find the owning
				// Vendor element in the user index.
				dNode.VendorID = entr.VendorID;
				
				dtn.Children.Add(dNode);
			}
		}
		
		
		void TLV_Decoder_Click(object sender, System.EventArgs e)
		{
			
		}
		
		
		void TLV_Decoder_FormatCell(object sender, FormatCellEventArgs e)
		{
			
		}
		
		
		void TLV_Decoder_CellRightClick(object sender, BrightIdeasSoftware.CellRightClickEventArgs e)
		{
			// Reset on every right-click so a click on empty space leaves no stale target and
			// shows no menu.
			_TN_Decoder = null;
			
			if (e.Model != null && e.ListView != null)
			{
				// Items[0] is Add and Items[1] is Remove, by the AddRange order in
				// InitializeComponent; exactly one is made visible.
				CM_DecoderXml.Items[0].Visible = false;
				CM_DecoderXml.Items[1].Visible = false;
				
				_TN_Decoder = (DecoderTreeNode)e.Model;

				// Exact, case-sensitive comparison: only user decoders offer Remove, while system
				// decoders and vendor nodes offer Add.
				if (_TN_Decoder.DefinedBy == "User")
					CM_DecoderXml.Items[1].Visible = true;
				else
					CM_DecoderXml.Items[0].Visible = true;
				
				e.MenuStrip = CM_DecoderXml;
			}
		}
		
		
		void TLV_Decoder_CellClick(object sender, BrightIdeasSoftware.CellClickEventArgs e)
		{
			
		}
		
		
		void CM_ADD_Decoder_Click(object sender, EventArgs e)
		{
			ADD_Decoder_Click();
			
			// Both indexes are reloaded so the handler's lists reflect the saved XML before the
			// tree is rebuilt; ListsAreChanged is set even if the file dialog was cancelled.
			LoadDecoderIndex();
			LoadDecoderIndexUser(out UserIndexXML);
			InitTreeData();
			ListsAreChanged = true;
		}
		
		
		void CM_Remove_Decoder_Click(object sender, EventArgs e)
		{
			Remove_Decoder_Click(_TN_Decoder);
			
			LoadDecoderIndex();
			LoadDecoderIndexUser(out UserIndexXML);
			InitTreeData();
			ListsAreChanged = true;
		}
		
		
		void Remove_Decoder_Click(DecoderTreeNode dtn)
		{
			DateTime dt = new DateTime();
			
			// Looks up the vendor by its Id attribute, e.g. VendorID 13 selects Vendor[@Id='13'].
			XmlNode xev = UserIndexXML.SelectSingleNode("/DecoderVendor/Vendor[@Id='" + Convert.ToString(dtn.VendorID) + "']");
			if (xev != null)
			{
				string decName = dtn.Name;
				XmlNodeList xnl = xev.SelectNodes("*");
				
				foreach (XmlNode xd in xnl)
				{
					// The XML Name plus " (U)" must equal the tree node name, so an entry named
					// "X" matches a node shown as "X (U)".
					if (xd.Attributes["Name"].Value + " (U)" == decName)
					{
						xev.RemoveChild(xd);
						
						string history = UserDataDir + "decoder/removed";
						
						if (Directory.Exists(history) == false)
						{
							Directory.CreateDirectory(history);
						}
						
						dt = DateTime.Now;
						string fname = UserDataDir + "decoder/" + Convert.ToString(dtn.VendorID) + "/" + xd.Attributes["File"].Value;
						// The file is moved, not deleted: UserData/decoder/<VendorID>/<File>
						// becomes UserData/decoder/removed/<File>_ followed by a timestamp to the
						// millisecond, so repeated removals of the same name do not collide.
						File.Move(fname, history + "/" + xd.Attributes["File"].Value + "_" + dt.ToString("yyyyMMddHHmmssfff"));
						
						UserIndexXML.Save(DecoderIndexUser_File);
					}
				}
			}
		}
		
		
		void ADD_Decoder_Click()
		{
			string file_path = String.Empty;
			
			// create an empty decoder info
			DecoderInfo di = new DecoderInfo();
			
			// Proceeds only if the user vendor list could be filled from the freshly loaded index.
			if (LoadDecoderIndexUser(out UserIndexXML))
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();  
				
				openFileDialog1.Filter = "BiDiB files (*.bidib)|*.bidib|All files (*.*)|*.*";  
				openFileDialog1.RestoreDirectory = true;
				
				if (openFileDialog1.ShowDialog() == DialogResult.OK)  
				{
					file_path=openFileDialog1.FileName;
					if (file_path != "")
					{
						di.Filename = file_path;
						// Fills di from the chosen file, including VendorID and DecoderName, which
						// the code below depends on.
						_DecoderHandler.ReadDecoderFileInfo(di, "User", false);
						
						// check if VendorID is known
						VendorInfo viL = _DecoderHandler.VendorList_user.Find(Item => Item.id == di.VendorID);
						// Vendor not yet in the user index: a new Vendor element is needed. If the
						// id is also missing from the manufacturer list, nothing is added or
						// copied.
						if (viL == null)
						{
							// check BiDiB-Manufacturerlist
							AddVendorToUserIndexXML(di, UserIndexXML);
							UserIndexXML.Save(DecoderIndexUser_File);
						}
						else
						{
							XmlNode ven = UserIndexXML.SelectSingleNode("/DecoderVendor/Vendor[@Id='" + Convert.ToString(di.VendorID) + "']");
							if (ven != null)
							{
								AppendNewDecoder(di, ven as XmlElement, UserIndexXML);
								UserIndexXML.Save(DecoderIndexUser_File);
							}
						}
					}
					else
					{
						MessageBox.Show("Filename is empty!");
					}
				}
			}
		}
		
		
		void AddVendorToUserIndexXML(DecoderInfo di, XmlDocument uidx)
		{
			// Reloads the manufacturer list from data/DCCManufacturer.xml on each call; the vendor
			// name is taken from there.
			if (_DecoderHandler.FillDCCVendorList(DataDir, "DCCManufacturer.xml"))
			{
				// check if VendorID is known
				DCCVendorInfo vi_DCC = _DecoderHandler.DCCVendorList.Find(Item => Item.id == di.VendorID);
				if (vi_DCC != null)
				{
					XmlNode vList = uidx.SelectSingleNode("/DecoderVendor");
					
					if (vList != null)
					{
						XmlElement iNode = uidx.CreateElement("Vendor");
						
						XmlAttribute aid = uidx.CreateAttribute("Id");
						aid.Value = Convert.ToString(di.VendorID);
						iNode.Attributes.Append(aid);
						
						XmlAttribute aname = uidx.CreateAttribute("Name");
						aname.Value = vi_DCC.Name;
						iNode.Attributes.Append(aname);
						
						// The decoder child is attached before the vendor element joins the root,
						// so the vendor is never added without its decoder.
						AppendNewDecoder(di, iNode, uidx);
						
						vList.AppendChild(iNode);
					}
				}
			}
		}
		
		/////////////////////
		void AppendNewDecoder(DecoderInfo di, XmlElement xmle, XmlDocument uidx)
		{
			// add new decoder element to vendor entry
			XmlElement dNode = uidx.CreateElement("Decoder");
			
			// The resulting element has the form <Decoder Name="..." File="..."/>, with File
			// holding only the file name, as Remove_Decoder_Click expects.
			XmlAttribute aname = uidx.CreateAttribute("Name");
			aname.Value = di.DecoderName;
			
			XmlAttribute afile = uidx.CreateAttribute("File");
			afile.Value = Path.GetFileName(di.Filename);
			
			dNode.Attributes.Append(aname);
			dNode.Attributes.Append(afile);
			xmle.AppendChild(dNode);
			
			// just for save, make directory if not exists
			string tp = Path.GetDirectoryName(DecoderIndexUser_File) + "/" + di.VendorID + "/";
			if (Directory.Exists(tp) == false)
			{
				Directory.CreateDirectory(tp);
			}
			
			// copy file to directory
			File.Copy(di.Filename, tp + Path.GetFileName(di.Filename), true);
		}
		
	    bool LoadDecoderIndexUser(out XmlDocument xd)
		{
			bool rc = false;
			
			// The handler's user base directory is set on every load, before FillVendorList uses
			// it.
			_DecoderHandler.DecoderUserBaseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData/decoder/");
			
			xd = null;

			string iuser = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "UserData/decoder/DecoderIndexUser.bidib");
			// On first use, creates the folder and an index with an empty <DecoderVendor> root, so
			// the load below and later XPath lookups find a valid document.
			if (File.Exists(iuser) == false)
			{
				XmlDocument doc = new XmlDocument();
				if (Directory.Exists(System.IO.Path.GetDirectoryName(iuser)) == false)
				{
					Directory.CreateDirectory(System.IO.Path.GetDirectoryName(iuser));
				}
				
				doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><DecoderVendor></DecoderVendor>");
				doc.Save(iuser);
			}

			xd = new XmlDocument();
			xd.Load(iuser);
			
			// The result reflects only the handler's parse of the same file; xd is loaded whatever
			// this returns.
			rc = _DecoderHandler.FillVendorList(_DecoderHandler.DecoderUserBaseDir, "DecoderIndexUser.bidib", "User");
			
			return rc;
		}
		//-----
		bool LoadDecoderIndex()
		{
			bool rc = false;
			
			_DecoderHandler.DecoderBaseDir = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data/decoder/");
			
			// Tags entries from the shipped index with "System", which the tree icon and context
			// menu use.
			rc = _DecoderHandler.FillVendorList(_DecoderHandler.DecoderBaseDir, "DecoderIndex.bidib", "System");
			
			return rc;
		}
		
		
		/////////////////////////
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Creates the tree list view, the image list whose keys treenode, systemtype and usertype
		/// are used by the ImageGetter, and the context menu whose Add-then-Remove item order the
		/// right-click handler relies on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CVXmlHandler));
			this.TLV_Decoder = new BrightIdeasSoftware.TreeListView();
			this.IL_XMLHandler = new System.Windows.Forms.ImageList(this.components);
			this.CM_DecoderXml = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.CM_ADD_Decoder = new System.Windows.Forms.ToolStripMenuItem();
			this.CM_Remove_Decoder = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.TLV_Decoder)).BeginInit();
			this.CM_DecoderXml.SuspendLayout();
			this.SuspendLayout();
			// 
			// TLV_Decoder
			// 
			this.TLV_Decoder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TLV_Decoder.HideSelection = false;
			this.TLV_Decoder.LargeImageList = this.IL_XMLHandler;
			this.TLV_Decoder.Location = new System.Drawing.Point(0, 0);
			this.TLV_Decoder.Name = "TLV_Decoder";
			this.TLV_Decoder.OwnerDraw = true;
			this.TLV_Decoder.ShowGroups = false;
			this.TLV_Decoder.Size = new System.Drawing.Size(788, 403);
			this.TLV_Decoder.SmallImageList = this.IL_XMLHandler;
			this.TLV_Decoder.TabIndex = 0;
			this.TLV_Decoder.UseCompatibleStateImageBehavior = false;
			this.TLV_Decoder.View = System.Windows.Forms.View.Details;
			this.TLV_Decoder.VirtualMode = true;
			this.TLV_Decoder.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.TLV_Decoder_CellClick);
			this.TLV_Decoder.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.TLV_Decoder_CellRightClick);
			this.TLV_Decoder.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.TLV_Decoder_FormatCell);
			this.TLV_Decoder.Click += new System.EventHandler(this.TLV_Decoder_Click);
			// 
			// IL_XMLHandler
			// 
			this.IL_XMLHandler.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IL_XMLHandler.ImageStream")));
			this.IL_XMLHandler.TransparentColor = System.Drawing.Color.Transparent;
			this.IL_XMLHandler.Images.SetKeyName(0, "treenode");
			this.IL_XMLHandler.Images.SetKeyName(1, "systemtype");
			this.IL_XMLHandler.Images.SetKeyName(2, "usertype");
			// 
			// CM_DecoderXml
			// 
			this.CM_DecoderXml.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CM_ADD_Decoder,
            this.CM_Remove_Decoder});
			this.CM_DecoderXml.Name = "CM_DecoderXml";
			this.CM_DecoderXml.Size = new System.Drawing.Size(165, 48);
			// 
			// CM_ADD_Decoder
			// 
			this.CM_ADD_Decoder.Name = "CM_ADD_Decoder";
			this.CM_ADD_Decoder.Size = new System.Drawing.Size(164, 22);
			this.CM_ADD_Decoder.Text = "Add Decoder";
			this.CM_ADD_Decoder.Click += new System.EventHandler(this.CM_ADD_Decoder_Click);
			// 
			// CM_Remove_Decoder
			// 
			this.CM_Remove_Decoder.Name = "CM_Remove_Decoder";
			this.CM_Remove_Decoder.Size = new System.Drawing.Size(164, 22);
			this.CM_Remove_Decoder.Text = "Remove Decoder";
			this.CM_Remove_Decoder.Click += new System.EventHandler(this.CM_Remove_Decoder_Click);
			// 
			// CVXmlHandler
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(788, 403);
			this.Controls.Add(this.TLV_Decoder);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CVXmlHandler";
			this.Text = "Managing CV-XML-Files";
			((System.ComponentModel.ISupportInitialize)(this.TLV_Decoder)).EndInit();
			this.CM_DecoderXml.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
