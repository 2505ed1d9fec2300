using BiDiBLib;

namespace BiDiBMonitor
{
	public partial class FormVendorCV : System.Windows.Forms.Form
	{
		private void BuildObjectView()
		{
			OLV_CVList.UseCellFormatEvents = true;
			OLV_CVList.FullRowSelect = true;
			OLV_CVList.HotItemStyle = new BrightIdeasSoftware.HotItemStyle();
			OLV_CVList.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.TLVVendorCV_CellClick);
			OLV_CVList.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.TLVVendorCV_FormatCell);
			OLV_CVList.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.TLVVendorCV_RightClickEvent);
			OLV_CVList.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.TLVVendorCV_CellToolTipShowing);
		}

		private void BuildTreeView()
		{
			TLVVendorCV.CanExpandGetter = (object x) => (x as t_CV_XMLFile_Handler.CVTreeNode).Children.Count > 0;
			TLVVendorCV.ChildrenGetter = (object x) => (x as t_CV_XMLFile_Handler.CVTreeNode).Children;
			TLVVendorCV.HideSelection = true;
			BrightIdeasSoftware.TreeListView.TreeRenderer Renderer = TLVVendorCV.TreeColumnRenderer;

			Renderer.LinePen = new System.Drawing.Pen(System.Drawing.Color.Firebrick,(float)0.5);
			Renderer.LinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

			var rowBorderDecoration = new BrightIdeasSoftware.RowBorderDecoration
			{
				BorderPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(128, System.Drawing.Color.LightSeaGreen), (float)2.0),
				BoundsPadding = new System.Drawing.Size(1, 1),
				CornerRounding = 4.0f
			};
			TLVVendorCV.UseCellFormatEvents = true;
			TLVVendorCV.FullRowSelect = true;
			TLVVendorCV.HotItemStyle = new BrightIdeasSoftware.HotItemStyle();
			TLVVendorCV.HotItemStyle.Decoration = rowBorderDecoration;
			TLVVendorCV.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
			TLVVendorCV.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.TLVVendorCV_FormatCell);
			TLVVendorCV.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.TLVVendorCV_RightClickEvent);
			TLVVendorCV.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.TLVVendorCV_CellClick);
			TLVVendorCV.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.TLVVendorCV_CellEditStarting);
			TLVVendorCV.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.TLVVendorCV_CellEditFinishing);
			TLVVendorCV.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.TLVVendorCV_CellToolTipShowing);

			var colCV = new BrightIdeasSoftware.OLVColumn("CV", "CV")
			{
				AspectGetter = (object x) => (x as t_CV_XMLFile_Handler.CVTreeNode).CV,
				Sortable = false,
				Width = 150
			};
			colCV.IsEditable = false;

			string coldesc = "Description";
			string colval = "Value";
			string colnew = "New value";
			string colread = "read / write";
			if (GlobalConfig.delang)
			{
				coldesc = "Beschreibung";
				colval = "Wert";
				colnew = "neuer Wert";
				colread = "read / write";
			}
			var colDesc = new BrightIdeasSoftware.OLVColumn(coldesc, coldesc);
			colDesc.ImageGetter = delegate(object row)
			{
				var track = (t_CV_XMLFile_Handler.CVTreeNode)row;
				System.String type = track.vtype.ToUpperInvariant();
				if (type.Contains("TREENODE"))
				{
					return "treenode";
				}
				if (type.Contains("RADIO"))
				{
					return "bitr";
				}
				if (type.Contains("BIT"))
				{
					return "bit";
				}
				if (type.Contains("INTPARENT"))
				{
					return "intparent";
				}
				if (type.Contains("ADRPARENT"))
				{
					return "adrparent";
				}
				if (type.Contains("LONGPARENT"))
				{
					return "longparent";
				}
				return "normal";
			};
			colDesc.Sortable = false;
			colDesc.IsEditable = false;
			colDesc.Width = 250;
			colDesc.AspectGetter = (object x) => (x as t_CV_XMLFile_Handler.CVTreeNode).Description;

			var colVal = new BrightIdeasSoftware.OLVColumn(colval, colval);
			colDesc.Sortable = false;
			colVal.IsEditable = false;
			colVal.Width = 100;
			colVal.AspectGetter = (object x) => (x as t_CV_XMLFile_Handler.CVTreeNode).Value;
			
			var colNew = new BrightIdeasSoftware.OLVColumn(colnew, colnew);
			colDesc.Sortable = false;
			colNew.IsEditable = true;
			colNew.Width = 100;
			colNew.AspectGetter = (object x) => (x as t_CV_XMLFile_Handler.CVTreeNode).NewValue;
			
			var colRead = new BrightIdeasSoftware.OLVColumn(colread, colread);
			colDesc.Sortable = false;
			colRead.Width = 100;
			colRead.IsEditable = false;
			colRead.AspectGetter = (object x) => (x as t_CV_XMLFile_Handler.CVTreeNode).ReadWrite;
			

			TLVVendorCV.Columns.Add(colDesc);
			TLVVendorCV.Columns.Add(colCV);
			TLVVendorCV.Columns.Add(colVal);
			TLVVendorCV.Columns.Add(colNew);
			TLVVendorCV.Columns.Add(colRead);

			CVXHandler.TreeData.Clear();
			CVXHandler.CVList.Clear();
			CVXHandler.InitTreeData(GlobalConfig.BaseAndCVXmlDir + curnode.CVXmlFile, TBVendorCV_Decribtion.Text);

			TLVVendorCV.Roots = CVXHandler.TreeData;
			TLVVendorCV.Expand(CVXHandler.TreeData[0]);
			
			OLV_CVList.SetObjects(CVXHandler.CVList);
			OLV_CVList.BuildList();

		}

		private void TLVVendorCV_FormatCell(object sender, BrightIdeasSoftware.FormatCellEventArgs e)
		{
			if (e.Model != null && e.ListView != null)
			{
				// Handle normal CV's
				var tn = (t_CV_XMLFile_Handler.CVTreeNode)e.Model;
				if (tn.NodeName.CompareTo("CV") == 0)
				{
					var temp = CVXHandler.CVList.Find(item => item.CV == tn.CV);
					if (temp != null)
					{
						temp.changed = false;
						if (tn.Value.CompareTo("---") == 0)
						{
							e.SubItem.BackColor = System.Drawing.Color.LightBlue;
						}
						else
						if (tn.Value.CompareTo(tn.NewValue) == 0)
						{
							e.SubItem.BackColor = System.Drawing.Color.White;
							if (tn.ReadWrite.CompareTo("ro") == 0)
							{
								e.SubItem.BackColor = System.Drawing.Color.Gainsboro;
							}

							if (tn.ReadWrite.CompareTo("wo") == 0)
							{
								e.SubItem.BackColor = System.Drawing.Color.LightYellow;
							}
						}
						else
						{
							e.SubItem.BackColor = System.Drawing.Color.NavajoWhite;
							temp.changed = true;
						}
					}
				}
				// handle GBM16T Terminal Reverse assignment
				if (tn.ReadWrite.CompareTo("gt") == 0)
				{
					e.SubItem.BackColor = System.Drawing.Color.LemonChiffon;
				}
			}
		}

		private void TLVVendorCV_CellEditStarting(object sender, BrightIdeasSoftware.CellEditEventArgs e)
		{
			int i;
			var data = (t_CV_XMLFile_Handler.CVTreeNode)e.RowObject;
			if (data.ReadWrite.CompareTo("ro") == 0)
			{
				e.Cancel = true;
				return;
			}
			var colnew = "New value";
			if (delang)
			{
				colnew = "neuer Wert";
			}
			if (e.Column.Text != colnew)
			{
				e.Cancel = true;
				return;
			}

			if (data.low.CompareTo("-") == 0)
			{
				var cb = new System.Windows.Forms.ComboBox();
				cb.Bounds = e.CellBounds;
				cb.Font = ((BrightIdeasSoftware.ObjectListView)sender).Font;
				cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				if (data.values.CompareTo("-") == 0)
				{
					System.String MinS = data.min;
					System.String MaxS = data.max;

					if ((MinS.CompareTo("-") == 0) & (MaxS.CompareTo("-") == 0))
					{
						//Type was set to Byte without a declaration of a min/max in the Handler
						cb.DataSource = bytesource;
					}
					else
					{
						if (MinS.CompareTo("-") == 0) MinS = "0";
						if (MaxS.CompareTo("-") == 0) MaxS = "255";

						var Min = System.Convert.ToByte(MinS);
						var Max = System.Convert.ToByte(MaxS);
						if ((Min == 0) & (Max == 0))
						{
							cb.DataSource = bytesource;
						}
						else
						{
							byte temp = 0;
							var b = new byte[Max - Min + 1];
							for (i = Min; i <= Max; i++)
							{
								b[temp++] = System.Convert.ToByte(i);
							}
							cb.DataSource = b;
						}
					}
				}
				else
				{
					var s = data.values;
					var byts = new byte[255];

					var next = s.IndexOf(";", 0);
					i = 0;
					System.String str;
					while (next > -1)
					{
						str = s.Substring(0, next);
						if (str.Length > 0)
						{
							byts[i++] = System.Convert.ToByte(str);
						}
						s = s.Substring(next + 1);
						next = s.IndexOf(";", 0);
					}
					// add rest of string
					if (s.Length > 0)
					{
						byts[i++] = System.Convert.ToByte(s);
					}

					// copy the stuff to an Array with the correct length
					var becopy = new byte[i];
					for (var k = 0; k < i; k++)
					{
						becopy[k] = byts[k];
					}
					cb.DataSource = becopy;
				}
				cb.SelectedItem = (System.Convert.ToByte(e.Value));
				cb.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
				cb.Tag = e.RowObject;
				_TNModel = (t_CV_XMLFile_Handler.CVTreeNode)e.RowObject;
				e.Control = cb;
			}
			else
			{
				e.Cancel = true;
				return;
			}


		}

		private void cb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var cb = (System.Windows.Forms.ComboBox)sender;
			var data = (t_CV_XMLFile_Handler.CVTreeNode)cb.Tag;
			data.NewValue = System.Convert.ToString(cb.SelectedItem);
		}

		private void TLVVendorCV_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e)
		{
			var data = (t_CV_XMLFile_Handler.CVTreeNode)e.RowObject;
			if (data.ReadWrite.CompareTo("ro") == 0)
			{
				e.Cancel = true;
				return;
			}
			var colnew = "New value";
			if (delang)
			{
				colnew = "neuer Wert";
			}
			if (e.Column.Text != colnew)
			{
				e.Cancel = true;
				return;
			}

			((System.Windows.Forms.ComboBox)e.Control).SelectedIndexChanged -=
				new System.EventHandler(cb_SelectedIndexChanged);

			((BrightIdeasSoftware.ObjectListView)sender).RefreshItem(e.ListViewItem);
			e.Cancel = true;
		}

		private void TLVVendorCV_RightClickEvent(object sender, BrightIdeasSoftware.CellRightClickEventArgs e)
		{
			if (!curnode.WaitForMSGVendor & 0 == WaitAction)
				if (e.Model != null && e.ListView != null)
				{
					this.CMSVenodrCV.Items[0].Visible = false;
					this.CMSVenodrCV.Items[1].Visible = false;
					this.CMSVenodrCV.Items[2].Visible = false;
					this.CMSVenodrCV.Items[3].Visible = false;
					_TNModel = (t_CV_XMLFile_Handler.CVTreeNode)e.Model;
					if (_TNModel.NodeName.CompareTo("CV") == 0)
					{
						this.CMSVenodrCV.Items[0].Visible = true;
						if (_TNModel.ReadWrite.CompareTo("wo") == 0)
							this.CMSVenodrCV.Items[0].Visible = false;
						this.CMSVenodrCV.Items[1].Visible = false;
						if (_TNModel.ReadWrite.CompareTo("rw") == 0 || _TNModel.ReadWrite.CompareTo("h") == 0 || _TNModel.ReadWrite.CompareTo("wo") == 0)
						{
							this.CMSVenodrCV.Items[1].Visible = true;
						}
						e.MenuStrip = this.CMSVenodrCV;
					}
					else
					{
						this.CMSVenodrCV.Items[2].Visible = true;
						this.CMSVenodrCV.Items[3].Visible = true;
						e.MenuStrip = this.CMSVenodrCV;
					}
				}
			return;
		}

		private void TLVVendorCV_CellClick(object sender, BrightIdeasSoftware.CellClickEventArgs e)
		{
			if (e.Model != null && e.ListView != null)
			{
				TC_CVInput_RemovePages();
				if (((t_CV_XMLFile_Handler.CVTreeNode)e.Model).NodeName.CompareTo("CV") == 0)
				{
					ReverserCVActiv = false;
					_SelModel = (t_CV_XMLFile_Handler.CVTreeNode)e.Model;
					if (_SelModel.ReadWrite.CompareTo("ro") != 0)
					{
						if (_SelModel.vtype.CompareTo("Byte") == 0)
						{
							HandleByte(_SelModel, false);
						}
						if (_SelModel.vtype.CompareTo("SignedChar") == 0)
						{
							HandleSignedChar(_SelModel, false);
						}
						if (_SelModel.vtype.CompareTo("Int") == 0)
						{
							HandleInt(_SelModel, false);
						}
						if (_SelModel.vtype.CompareTo("Long") == 0)
						{
							HandleLong(_SelModel, false, true);
						}
						if (_SelModel.vtype.CompareTo("Bit") == 0)
						{
							HandleBit(_SelModel, false);
						}
						if (_SelModel.vtype.CompareTo("Radio") == 0)
						{
							HandleBitRadiobutton(_SelModel, false);
						}
						if (_SelModel.vtype.CompareTo("GBM16TReverser") == 0)
						{
							HandleGBM16TReverser(_SelModel,false);
						}
						if (_SelModel.vtype.StartsWith("DCC_ADDR_RG")) // Handle DCC_ADDR_RGL and DCC_ADDR_RGH the same way!
						{
							HandleDCC_ADDR_RG(_SelModel,false);
						}
					}
				}
				// Handle LONG CV's
				if (((t_CV_XMLFile_Handler.CVTreeNode)e.Model).vtype.CompareTo("LONGPARENT") == 0)
				{
					ReverserCVActiv = false;
					_SelModel = (t_CV_XMLFile_Handler.CVTreeNode)e.Model;
					HandleLong(_SelModel, false, true);
				}
			}
		}

		private void TLVVendorCV_CellToolTipShowing(object sender, BrightIdeasSoftware.ToolTipShowingEventArgs e)
		{
			if (e.Model != null)
			{
				var tn = (t_CV_XMLFile_Handler.CVTreeNode)e.Model;
				if (tn.NodeName.CompareTo("CV") == 0)
				{
					e.Text = "";
					if ((tn.ToolTip.CompareTo("-") != 0) & (tn.ToolTip.Length > 0))
					{
						{
							e.Text = tn.ToolTip;
						}
					}
					else
					{
						e.Text = "";
					}
				}
			}
		}

		private void HandleDCC_ADDR_RG(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
		{
			var s = "-";
			ValidKeys = "0123456789" + '\b';
			CVOffset = System.Convert.ToInt32(thisnode.offset);
			var LowCV = System.Convert.ToInt16(_SelModel.CV);
			var l = System.Convert.ToInt32(thisnode.low) + CVOffset;
			var ls = System.Convert.ToString(l);
			var h = System.Convert.ToInt32(thisnode.high) + CVOffset;
			var hs = System.Convert.ToString(h);
			if ((thisnode.CV.CompareTo(ls) == 0) || (thisnode.CV.CompareTo(hs) == 0))
			{
				CV_DCC_ADDR_RGLow = SearchCV(System.Convert.ToString(l));
				if (CV_DCC_ADDR_RGLow == null || CV_DCC_ADDR_RGLow.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + ls + " not found or value not set.";
				}
				CV_DCC_ADDR_RGHigh = SearchCV(System.Convert.ToString(h));
				if (CV_DCC_ADDR_RGHigh == null || CV_DCC_ADDR_RGHigh.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + hs + " not found or value not set.";
				}
				if (s.CompareTo("-") == 0)
				{
					SetInhibit();
					if (false == AlreadyOpen)
					{
						TC_CVInput.TabPages.Add(TP_CVInhibit);
						TC_CVInput.SelectedTab = TP_CVInhibit;
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(s);
					return;
				}

			}
			else
			{
				var t = "%%ERROR: CV" + _SelModel.CV + " is not part of the Inhibit CV's. XML has the wrong definition.";
				if (GlobalConfig.delang)
				{
					t = "%%ERROR: CV" + _SelModel.CV +
						" ist nicht Teil der CV's, die für die Inhibit-Einstellungen der Kehrschleife des GBM16T verwendet werden. Bitte XML-File prüfen.";
				}
				System.Windows.Forms.MessageBox.Show(t);
			}
		}

		private void SetInhibit()
		{
			InhibitEventEnabled = false;

			LabelDCC_ADDR_RG_Low.Text = CV_DCC_ADDR_RGLow.Description + " (" + CV_DCC_ADDR_RGLow.CV + ")";
			labelDCC_ADDR_RG_High.Text = CV_DCC_ADDR_RGHigh.Description + " (" + CV_DCC_ADDR_RGHigh.CV + ")";

			TB_DCC_ADDR_RG_High.Text = CV_DCC_ADDR_RGHigh.Value;
			TB_DCC_ADDR_RG_Low.Text = CV_DCC_ADDR_RGLow.Value;
			var d = (System.Convert.ToByte(CV_DCC_ADDR_RGHigh.Value) * 256 + System.Convert.ToByte(CV_DCC_ADDR_RGLow.Value)) / 2;

			TBInhibitON.Text = System.Convert.ToString(d);
			LastGoodInhibitOnValue = TBInhibitON.Text;

			// Get Min's/Max's:
			CV_DCC_ADDR_RG_min = System.Convert.ToInt32(CV_DCC_ADDR_RGLow.min) + System.Convert.ToInt32(CV_DCC_ADDR_RGHigh.min) * 256;
			CV_DCC_ADDR_RG_max = System.Convert.ToInt32(CV_DCC_ADDR_RGLow.max) + System.Convert.ToInt32(CV_DCC_ADDR_RGHigh.max) * 256;
			var e = System.Convert.ToByte(CV_DCC_ADDR_RGLow.Value) & (byte)0x01;
			if (e == 0)
			{
				RBInhibitON_R.Checked = true;
			}
			else
			{
				RBInhibitON_G.Checked = true;
			}
			
			InhibitEventEnabled = true;
		}

		private void TB_TextInhibitONChangedEvent(object sender, System.EventArgs e)
		{
			int i;
			byte AL = 0, AH = 0;
			bool OK = false;

			if (InhibitEventEnabled == true)
			{
				if (TBInhibitON.Text.Length > 0)
				{
					bool parsed = int.TryParse(TBInhibitON.Text, out i);
					if(!parsed || (i > CV_DCC_ADDR_RG_max) || (i < CV_DCC_ADDR_RG_min))
					{
						TBInhibitON.Text = this.LastGoodInhibitOnValue;
						System.Windows.Forms.MessageBox.Show("Value '" + System.Convert.ToString(i) + "' is out of range " +
							System.Convert.ToString(CV_DCC_ADDR_RG_min) + " - "  +
							System.Convert.ToString(CV_DCC_ADDR_RG_max) + " !!");
					}
					else
					{	
						if (i > 32767)
						{
							i = 32767;
							TBInhibitON.Text = System.Convert.ToString(i);
						}
						LastGoodInhibitOnValue = TBInhibitON.Text;
						i = i *2;
						AH = System.Convert.ToByte(i / 256);
						AL = System.Convert.ToByte(i - (AH * 256));
						if (RBInhibitON_G.Checked)
						{
							AL = System.Convert.ToByte(AL | 0x01);
						}
						else
						{
							AL = System.Convert.ToByte(AL & ~0x01);
						}
						OK = true;
					}
				}
				else
				{
					OK = true;
				}
				if (OK)
				{
					TB_DCC_ADDR_RG_High.Text = System.Convert.ToString(AH);
					TB_DCC_ADDR_RG_Low.Text = System.Convert.ToString(AL);
					CV_DCC_ADDR_RGHigh.NewValue = TB_DCC_ADDR_RG_High.Text;
					CV_DCC_ADDR_RGLow.NewValue = TB_DCC_ADDR_RG_Low.Text;
					TLVVendorCV.RebuildAll(true);
					OLV_CVList.BuildList();
					
				}
			}
		}

		private void HandleGBM16TReverser(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
		{
			int d;
			var s = "-";
			CVOffset = System.Convert.ToInt32(thisnode.offset);
			var LowCV = System.Convert.ToInt16(_SelModel.CV);
			d = LowCV - CVOffset;

			if ((d == 46) || (d == 47) || (d == 48) || (d == 49) || (d == 50) || (d == 65) || (d == 66) )
			{
				CV46_ReverserMode = SearchCV(System.Convert.ToString(CVOffset + 46));
				if (CV46_ReverserMode == null || CV46_ReverserMode.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 46) + " not found or value not set.";
				}
				CV47_ReverserOnLow = SearchCV(System.Convert.ToString(CVOffset + 47));
				if (CV47_ReverserOnLow == null || CV47_ReverserOnLow.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 47) + " not found or value not set.";
				}
				CV48_ReverserOnHigh = SearchCV(System.Convert.ToString(CVOffset + 48));
				if (CV48_ReverserOnHigh == null || CV48_ReverserOnHigh.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 48) + " not found or value not set.";
				}
				CV49_ReverserOffLow = SearchCV(System.Convert.ToString(CVOffset + 49));
				if (CV49_ReverserOffLow == null || CV49_ReverserOffLow.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 49) + " not found or value not set.";
				}
				CV50_ReverserOffHigh = SearchCV(System.Convert.ToString(CVOffset + 50));
				if (CV50_ReverserOffHigh == null || CV50_ReverserOffHigh.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 50) + " not found or value not set.";
				}
				CV65_ReverserPrioLow = SearchCV(System.Convert.ToString(CVOffset + 65));
				if (CV65_ReverserPrioLow == null || CV65_ReverserPrioLow.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 65) + " not found or value not set.";
				}
				CV66_ReverserPrioHigh = SearchCV(System.Convert.ToString(CVOffset + 66));
				if (CV66_ReverserPrioHigh == null || CV66_ReverserPrioHigh.Value.CompareTo("---") == 0)
				{
					s = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 66) + " not found or value not set.";
				}

				if (s.CompareTo("-") == 0)
				{
					ReverserCVActiv = true;
					if (false == AlreadyOpen)
					{
						InitCheckBoxArrays(true);
					}
					SetReverserCheckBoxes();
					if (false == AlreadyOpen)
					{
						TC_CVInput.TabPages.Add(TP_CVTerminal_Loop);
						CB_OCCRange.SelectedIndexChanged -= (CB_OCCRange_SelectedIndexChanged);
						switch (CVOffset)
						{
							case 10000:
								CB_OCCRange.SelectedItem = "GBM16T-0 (0...15)";
								OCCMin = 0;
								OCCMax = 15;
								break;
							case 20000:
								CB_OCCRange.SelectedItem = "GBM16T-1 (16...31)";
								OCCMin = 16;
								OCCMax = 31;
								break;
							case 30000:
								CB_OCCRange.SelectedItem = "GBM16T-2 (32...47)";
								OCCMin = 32;
								OCCMax = 47;
								break;
							default:
								CB_OCCRange.SelectedItem = "GBM16T-0 (0...15)";
								OCCMin = 0;
								OCCMax = 15;
								break;  
						}
						CB_OCCRange.SelectedIndexChanged += (CB_OCCRange_SelectedIndexChanged);
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(s);
					return;
				}

			}
			else
			{
				var t = "%%ERROR: CV" + _SelModel.CV + " is not part of the Reverser CV's. XML has the wrong definition.";
				if (GlobalConfig.delang)
				{
					t = "%%ERROR: CV" + _SelModel.CV +
						" ist nicht Teil der CV's, die für die Konfiguration der Kehrschleifen des GBM16T verwendet werden. Bitte XML-File prüfen.";
				}
				System.Windows.Forms.MessageBox.Show(t);
				return;
			}
		}

		private void SetReverserCheckBoxes()
		{
			if (CV46_ReverserMode.Value.CompareTo("---") != 0)
			{
				ComboCheckEventEnabled = false;
				var temp = System.Convert.ToInt32(CV46_ReverserMode.Value);
				if (temp > 3)
				{
					CBReverserMode.SelectedIndex = 0;
				}
				else
				{
					CBReverserMode.SelectedIndex = temp;
				}
				ComboCheckEventEnabled = true;
				GetReverserOnFromCVs();
				GetReverserOffFromCVs();
				GetReverserPrioFromCVs();

				CheckEventEnabled = false;
				SetCheckBoxes();
				CheckEventEnabled = true;

				PrioCheckEventEnabled = false;
				SetPrioCheckBoxes();
				PrioCheckEventEnabled = true;


			}
		}


	}
}
