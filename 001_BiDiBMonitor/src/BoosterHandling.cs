/*
 * Keeps a table of booster rows in step with the booster data held on each node. Rows are
 * BoosterNode objects in BoosterList, matched by comparing their VUID with the node's VPID, and
 * shown in BoosterOLV. BoosterTableInit binds the list and installs the status column's image
 * renderer. NewLine or BoosterInit creates a row. The Set methods turn BoosterState readings into
 * label text, copy it into the matching row and rebuild the view. Current, voltage and temperature
 * refresh only while State is above 127; max current and status refresh in any state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BiDiBLib;
using BrightIdeasSoftware;

namespace BiDiBMonitor
{
    public class BoosterHandling
    {
        #region "Membervariablen"
        /// <summary>
        /// NewLine keeps one row per VPID, but BoosterInit adds rows without that check.
        /// </summary>
        public List<BoosterNode> BoosterList = new List<BoosterNode>();
        public ObjectListView BoosterOLV = new ObjectListView();
        public OLVColumn StatusColumn = new OLVColumn();
        #endregion

        // Löschen aller Boosterlines
        public void DelAllLines()
        {
            BoosterList.Clear();
            BoosterOLV.BuildList();
        }

        public void DelOneLine(BiDiBnode bn) // löscht eine Boosterline
        {
            // Rows carry the node's VPID in VUID; this string comparison is the only key used
            // throughout.
            BoosterNode bnd = BoosterList.Find(delegate(BoosterNode Item)
                                  { return Item.VUID == bn.VPID; }); 
            if (bnd != null)
            {
                // Only the first matching row is removed.
                BoosterList.Remove(bnd); 
                BoosterOLV.BuildList();
            }
        }

        public void NewLine(BiDiBnode bn)
        {
            BoosterNode bnd = BoosterList.Find(delegate(BoosterNode Item)
                                   { return Item.VUID == bn.VPID; });
            if (bnd == null)
            {
                // New rows start with status "0x00", "0" readings and 0 percent; the max current
                // column is filled from BoosterState right away.
                bnd = new BoosterNode(bn.VPID, bn.FreeName, "0x00", "0", "0", "0", "0", 0);
                BoosterList.Add(bnd);
                SetBoosterCurMaxValue(bn);
                BoosterOLV.BuildList();
            }
        }

        #region "Aktualisierung der KacheldarstellungsGUI"

        public void BoosterInit(BiDiBnode bn)
        {
            // With State reset to 0, the current, voltage and temperature setters change nothing
            // until a State above 127 is stored.
            bn.BoosterState.CurrentValue = 0;
            bn.BoosterState.MaxCurrent = 0;
            bn.BoosterState.State = 0;
            // Unlike NewLine, this adds a row even if one with the same VPID already exists.
            BoosterNode bnd = new BoosterNode(bn.VPID, bn.FreeName, "0x00", "0", "0", "0", "0", 0);
            BoosterList.Add(bnd);
            BoosterOLV.BuildList();
        }

        public void BoosterTableInit()
        {
            BoosterOLV.ShowGroups = false;
            // The status column picks its image by the row's Status string, so Status must use the
            // exact "0x" plus two uppercase hex digits form written by SetBoosterStatus.
            StatusColumn.AspectGetter = delegate(object row) { return ((BoosterNode)row).Status; };
            StatusColumn.Renderer = new MappedImageRenderer
                                 (
                                     new Object[] { "0x00" , Properties.Resources.BoosterOFF_00 ,
                                                    "0x01" , Properties.Resources.BoosterOFF_01_BY_SHORT ,
                                                    "0x02" , Properties.Resources.BoosterOFF_02_BY_HOT ,
                                                    "0x03" , Properties.Resources.BoosterOFF_03_BY_NOVCC ,
                                                    "0x04" , Properties.Resources.BoosterOFF_04_BY_ASKFORON ,
                                                    "0x05" , Properties.Resources.BoosterOFF_05_BY_LOCALKEY ,
						                            "0x06" , Properties.Resources.BoosterOFF_06_BY_NODCC ,
						                            "0x80" , Properties.Resources.BoosterON_80 ,
						                            "0x81" , Properties.Resources.BoosterON_81_CUR_LIMIT ,
                                                    "0x82" , Properties.Resources.BoosterON_82_HOT ,
						                            "0x83" , Properties.Resources.BoosterON_83_ASKFORSTOP,
				                                    "0x84" , Properties.Resources.BoosterON_84_BY_LOCALKEY
                                     }
                                );
            BoosterOLV.SetObjects(BoosterList);
        }

        public void SetBoosterCurValue(BiDiBnode bn) // Boosterstrom Anzeigen
        {
            BoosterNode bnd;
            // This only runs when the booster is on and MaxCurrent is positive.
            if ((bn.BoosterState.State > 127) && (bn.BoosterState.MaxCurrent > 0))  // im Betrieb, CurMax ist gültig, nicht bei 0.
            {
                // The MaxCurrent > 0 test above also keeps this division from dividing by zero.
                if (bn.BoosterState.CurrentValue < bn.BoosterState.MaxCurrent)
                {
                    // This is integer division: with MaxCurrent 2500 and CurrentValue 1234, the
                    // result is 123400/2500 = 49%. Readings at or above the maximum are capped at 100.
                    bn.BoosterState.perc = Convert.ToInt32(bn.BoosterState.CurrentValue * 100 / bn.BoosterState.MaxCurrent);
                }
                else
                {
                    bn.BoosterState.perc = 100;
                }

                // CurrentValue 1234 with perc 49 gives "1234 mA, 49 %"; the outer four-character
                // padding has no effect on text that long.
                bn.BoosterState.LabelCur.Text = String.Format("{0,-4}", bn.BoosterState.CurrentValue + " mA, " + String.Format("{0,-3}", bn.BoosterState.perc) + "%");
                bnd = BoosterList.Find(delegate(BoosterNode Item)
                            { return Item.VUID == bn.VPID; });
                if (bnd != null)
                {
                    // perc holds a whole number on this path, so the conversion keeps its value.
                    bnd.CurrentProzent = Convert.ToInt32(bn.BoosterState.perc);
                    bnd.Current = bn.BoosterState.LabelCur.Text;
                    BoosterOLV.BuildList();
                }
            }
        }

        public void SetBoosterVolValue(BiDiBnode bn) // Vout am Booster
        {
            double result;
            BoosterNode bnd;
            if (bn.BoosterState.State > 127)    // braucht man nur im Betrieb
            {
                // VoltageValue is in tenths of a volt: 123 becomes 12.3 and shows as "12.3 V".
                result = Convert.ToDouble(bn.BoosterState.VoltageValue) / 10;
                bn.BoosterState.LabelVol.Text = String.Format("{0:0.0}", result) + " V";
                bnd = BoosterList.Find(delegate(BoosterNode Item)
                { return Item.VUID == bn.VPID; });
                if (bnd != null)
                {
                    bnd.Voltage = bn.BoosterState.LabelVol.Text;
                    BoosterOLV.BuildList();
                }
            }
        }

        public void SetBoosterTempValue(BiDiBnode bn) // Vorzeit Temperatur Boosterplatine
        {
            BoosterNode bnd;
            if (bn.BoosterState.State > 127)
            {
                // The unit is appended before formatting, so the numeric pattern does not apply
                // and 45 simply gives "45 C°".
                bn.BoosterState.LabelTemp.Text = String.Format("{0:####0}", bn.BoosterState.TempValue + " C°");
                bnd = BoosterList.Find(delegate(BoosterNode Item)
                { return Item.VUID == bn.VPID; });
                if (bnd != null)
                {
                    bnd.Temp = bn.BoosterState.LabelTemp.Text;
                    BoosterOLV.BuildList();
                }
            }
        }

        public void SetBoosterCurMaxValue(BiDiBnode bn) // Anzeige Absolutwert Booster dient als Skalenende im Barchart
        {
            BoosterNode bnd;
            // As with temperature, the text is just the number plus the unit: 2500 gives "2500
            // mA".
            bn.BoosterState.LabelMaxCur.Text = String.Format("{0:####0}", bn.BoosterState.MaxCurrent + " mA");
            // Stores one hundredth of MaxCurrent, 25.0 for 2500; SetBoosterCurValue replaces it
            // with a percentage the next time it runs while State is above 127.
            bn.BoosterState.perc = Convert.ToDouble(bn.BoosterState.MaxCurrent) / 100;
            bnd = BoosterList.Find(delegate(BoosterNode Item)
            { return Item.VUID == bn.VPID; });
            if (bnd != null)
            {
                bnd.CurrentMax = bn.BoosterState.LabelMaxCur.Text;
                BoosterOLV.BuildList();
            }
        }
        
       /// <summary>
       /// Runs regardless of State and updates only the row, no label.
       /// </summary>
       public void SetBoosterStatus(BiDiBnode bn)
       {
            
            BoosterNode bnd;
            bnd = BoosterList.Find(delegate(BoosterNode Item)
            { return Item.VUID == bn.VPID; });
            if (bnd != null)
            {
                // X2 pads to two uppercase digits: State 5 gives "0x05" and 129 gives "0x81",
                // matching the keys in the status image map.
                bnd.Status = "0x" + String.Format("{0:X2}", bn.BoosterState.State);
                BoosterOLV.BuildList();
            }
       }
        #endregion
    }
}
