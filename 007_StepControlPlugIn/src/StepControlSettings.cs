/*
 * Keeps the turntable model that this plug-in reads from and writes to the decoder, and derives UI
 * state from it. InitTurntableConfig fills Turntable from a CV tree by looking up keywords: config
 * entries, up to 48 target entries and a fixed set of 10 accessory entries. FillTargetList then
 * turns the target entries into numbered display rows in TargetList. ChangeActiveTarget moves the
 * single "current" flag between those rows, and SetTableType picks button images from the
 * table-type config value. InitReadAllCV and InitWriteAllCV reset the progress flags before a full
 * read or write. Log text goes out through OnTxtMessage to whoever subscribed to TxtMessage or
 * TxtMsgEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BiDiBLib;

namespace StepControlPlugIn
{
  public class StepControlSettings
  {
    /// <summary>
    /// Shared model filled by InitTurntableConfig; the other methods read it and reset its read and
    /// write progress fields.
    /// </summary>
    public t_turntable Turntable = new t_turntable();
    /// <summary>
    /// Display rows rebuilt from Turntable.turntable_target.TargetsList by FillTargetList;
    /// ChangeActiveTarget indexes into this list by position.
    /// </summary>
    public List<t_TargetList_Item> TargetList = new List<t_TargetList_Item>();

    /// <summary>
    /// Chooses which of the two buttons shows its "active" image. A table type of 0 marks the
    /// linear button active and the round one inactive, and 1 does the reverse. Any other value
    /// leaves both images as they were.
    /// </summary>
    public void  SetTableType(Button RoundButton, Button LinearButton)
    {
      // Index 1 holds the "tabletype" entry only when both "actual_aspect" and "tabletype" were
      // found by InitTurntableConfig, because entries are appended only for keywords present. Its
      // Value starts at 1 there, so the round button shows as active until a different value is
      // stored.
      if (Turntable.turntable_config.ConfigList[1].Value == 0)
      {
        RoundButton.Image = global::StepControlPlugIn.Properties.Resources.RoundTableNotActive;
        LinearButton.Image = global::StepControlPlugIn.Properties.Resources.LinearTable;
      }
      if (Turntable.turntable_config.ConfigList[1].Value == 1)
      {
        RoundButton.Image = global::StepControlPlugIn.Properties.Resources.RoundTable;
        LinearButton.Image = global::StepControlPlugIn.Properties.Resources.LinearTableNotActive;
      }
    }

    /// <summary>
    /// Rebuilds TargetList from the model's target entries in list order. It stops at the first
    /// entry whose position is 0xFFFF or higher, so that entry acts as an end marker. Each accepted
    /// entry is also flagged valid in the model.
    /// </summary>
    public void FillTargetList()
    {
      // Row numbers are 1-based and count only the rows actually added, not the target slot
      // numbers.
      int num = 1;
      // Cleared first so that repeated calls replace the rows instead of appending duplicates.
      TargetList.Clear();
      OnTxtMessage("%%INFO: FillTargetList() Turntable.turntable_target.TargetsList.Count = " + Convert.ToString(Turntable.turntable_target.TargetsList.Count) + "\n", new byte[4], true, true);
      foreach (t_turntable_target_item ttti in Turntable.turntable_target.TargetsList)
      {
        t_TargetList_Item item = new t_TargetList_Item();
        // Position is compared as an unsigned value. Example: positions 100, 200, 0xFFFF, 300 give
        // rows 1 and 2 only, because the break on 0xFFFF skips the 300 entry as well.
        if (ttti.position < 0xffff)
        {
          OnTxtMessage("%%INFO: FillTargetList() ttti.Item = " + (object)ttti.Item + ", ttti.position = " + Convert.ToString(ttti.position) + "\n", new byte[4], true, true);
          // Right-aligned in an 8-character field, e.g. 1200 becomes "    1200", so the column
          // lines up in the display.
          item.Position = string.Format("{0,8}", (object)ttti.position);
          // Rows built here come from the model, so they are not new.
          item.num = num++;
          item.NewItem = false;
          item.polarity = false;
          // Only a stored polarity of exactly 1 maps to true; 0 and any other byte map to false.
          if (ttti.polarity == 1)
            item.polarity = true;
          item.GotoAspectAllow = true;
          // The target whose slot number equals the "actual_aspect" value (config index 0) is the
          // current one, so it cannot be chosen as a goto destination. Every other row stays
          // allowed.
          if (Turntable.turntable_config.ConfigList[0].Value == (int)ttti.Item)
            item.GotoAspectAllow = false;
          // Links the row to its model entry, so later changes through the row reach the same
          // object that the model holds.
          item.turntable_target_item = ttti;
          ttti.valid = true;
          TargetList.Add(item);
        }
        else
        {
          // The end-marker entry is still logged, so the log shows where the list was cut off.
          OnTxtMessage("%%INFO: FillTargetList() ttti.Item = " + (object)ttti.Item + ", ttti.position = " + Convert.ToString(ttti.position) + "\n", new byte[4], true, true);
          break;
        }
      }
    }

    /// <summary>
    /// Makes the row at list index aspect the current one. It first re-allows the first row found
    /// with GotoAspectAllow false, then blocks the given row. Example: with row 1 current,
    /// ChangeActiveTarget(3) re-allows row 1 and blocks row 3. The argument is a TargetList index,
    /// not a target slot number. An index outside the list makes the List indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void ChangeActiveTarget(int aspect)
    {
      // Find returns only the first match, so if several rows were blocked, only that one is
      // re-allowed.
      t_TargetList_Item item = TargetList.Find(Item => Item.GotoAspectAllow == false);
      if (item != null)
        item.GotoAspectAllow = true;
      TargetList[aspect].GotoAspectAllow = false;
    }

    /// <summary>
    /// Resets all read-progress state before a full CV read: the done and active flags and the
    /// current index for config, targets and accessories. It also clears the staged flags (second,
    /// third and fourth for config, second for accessories) and the target read index. Progress
    /// values left over from an earlier read would otherwise carry into the new one.
    /// </summary>
    public void InitReadAllCV()
    {
      Turntable.turntable_config.ReadAllOK = false;
      Turntable.turntable_config.ReadAllIsActiv = false;
      Turntable.turntable_config.currentIndex = (byte)0;
      Turntable.turntable_config.ReadSecond = false;
      Turntable.turntable_config.ReadThird = false;
      Turntable.turntable_config.ReadFourth = false;
      Turntable.turntable_target.ReadAllOK = false;
      Turntable.turntable_target.ReadAllIsActiv = false;
      Turntable.turntable_target.currentIndex = (byte)0;
      Turntable.turntable_target.ReadIndex = (byte)0;
      Turntable.turntable_accessory.ReadAllOK = false;
      Turntable.turntable_accessory.ReadAllIsActiv = false;
      Turntable.turntable_accessory.currentIndex = (byte)0;
      Turntable.turntable_accessory.ReadSecond = false;
    }

    /// <summary>
    /// Write-side counterpart of InitReadAllCV. It clears the done and active flags, the current
    /// indexes, the target write index and the staged write flags, so that a full write starts from
    /// the first entry.
    /// </summary>
    public void InitWriteAllCV()
    {
      Turntable.turntable_config.WriteAllOK = false;
      Turntable.turntable_config.WriteAllIsActiv = false;
      Turntable.turntable_config.currentIndex = 0;
      Turntable.turntable_config.WriteSecond = false;
      Turntable.turntable_config.WriteThird = false;
      Turntable.turntable_config.WriteFourth = false;
      Turntable.turntable_target.WriteAllOK = false;
      Turntable.turntable_target.WriteAllIsActiv = false;
      Turntable.turntable_target.currentIndex = (byte)0;
      Turntable.turntable_target.WriteIndex = (byte)0;
      Turntable.turntable_accessory.WriteAllOK = false;
      Turntable.turntable_accessory.WriteAllIsActiv = false;
      Turntable.turntable_accessory.currentIndex = (byte)0;
      Turntable.turntable_accessory.WriteSecond = false;
    }

    /// <summary>
    /// Rebuilds the whole model from the CV tree: config entries, target entries and accessory
    /// entries, each list cleared first. Each keyword is looked up with Find, so only the first
    /// node with that keyword counts, and a missing keyword simply adds no entry. Convert.ToInt32
    /// throws FormatException if a node's CV or high text is not numeric.
    /// </summary>
    public void InitTurntableConfig(List<t_CV_XMLFile_Handler.CVTreeNode> CVList)
    {
      // Config entries are appended in the order of the lookups below, so a list index matches a
      // setting only if every earlier keyword was present.
      Turntable.turntable_config.ConfigList.Clear();
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode1 = CVList.Find(Item => Item.CVKeyword == "actual_aspect");
      if (cvTreeNode1 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)0;
        turntableConfigItem.CVKeyword = "actual_aspect";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        // CVs[0] is the node's own CV number. CVs[1] stays 0 unless the node's vtype is "Int", in
        // which case it takes the CV number from the node's high field.
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode1.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode1.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode1.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode2 = CVList.Find(Item => Item.CVKeyword == "tabletype");
      if (cvTreeNode2 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)1;
        turntableConfigItem.CVKeyword = "tabletype";
        turntableConfigItem.IsInt = false;
        // Unlike the other settings, tabletype starts with Value 1, which SetTableType shows as a
        // round table.
        turntableConfigItem.Value = 1;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode2.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode2.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode2.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode3 = CVList.Find(Item => Item.CVKeyword == "need_homing");
      if (cvTreeNode3 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)2;
        turntableConfigItem.CVKeyword = "need_homing";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode3.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode3.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode3.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode4 = CVList.Find(Item => Item.CVKeyword == "top");
      if (cvTreeNode4 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)3;
        turntableConfigItem.CVKeyword = "top";
        // IsLong is set before the vtype check, so this entry counts as long even when the node's
        // vtype is not "Long".
        turntableConfigItem.IsLong = true;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode4.CV);
        turntableConfigItem.CVs[1] = 0;
        // A "Long" value spans four consecutive CVs starting at the node's CV. Example: CV 40
        // gives CVs 40, 41, 42 and 43. For any other vtype, CVs[1] stays 0 and CVs[2] and CVs[3]
        // are not set here.
        if (cvTreeNode4.vtype == "Long")
        {
          turntableConfigItem.IsLong = true;
          turntableConfigItem.CVs[1] = turntableConfigItem.CVs[0] + 1;
          turntableConfigItem.CVs[2] = turntableConfigItem.CVs[0] + 2;
          turntableConfigItem.CVs[3] = turntableConfigItem.CVs[0] + 3;
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode5 = CVList.Find(Item => Item.CVKeyword == "backlash");
      if (cvTreeNode5 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        // Slot number 5 is added before step_position's slot 4, so list order and Item numbers
        // differ from this point on; code that needs a particular setting should match Item or
        // CVKeyword rather than assume index order.
        turntableConfigItem.Item = (byte)5;
        turntableConfigItem.CVKeyword = "backlash";
        // IsInt is already true before the vtype check, so with a non-"Int" vtype the entry still
        // counts as Int, with CVs[1] left at 0.
        turntableConfigItem.IsInt = true;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode5.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode5.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode5.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode6 = CVList.Find(Item => Item.CVKeyword == "step_position");
      if (cvTreeNode6 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        // Same four-consecutive-CV layout as "top" when the vtype is "Long".
        turntableConfigItem.Item = (byte)4;
        turntableConfigItem.CVKeyword = "step_position";
        turntableConfigItem.IsLong = true;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode6.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode6.vtype == "Long")
        {
          turntableConfigItem.IsLong = true;
          turntableConfigItem.CVs[1] = turntableConfigItem.CVs[0] + 1;
          turntableConfigItem.CVs[2] = turntableConfigItem.CVs[0] + 2;
          turntableConfigItem.CVs[3] = turntableConfigItem.CVs[0] + 3;
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode7 = CVList.Find(Item => Item.CVKeyword == "speed");
      if (cvTreeNode7 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)6;
        turntableConfigItem.CVKeyword = "speed";
        // As with backlash, IsInt is preset to true, independent of the node's vtype.
        turntableConfigItem.IsInt = true;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode7.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode7.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode7.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode8 = CVList.Find(Item => Item.CVKeyword == "homing_ratio");
      if (cvTreeNode8 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)7;
        turntableConfigItem.CVKeyword = "homing_ratio";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode8.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode8.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode8.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode9 = CVList.Find(Item => Item.CVKeyword == "accel");
      if (cvTreeNode9 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)8;
        turntableConfigItem.CVKeyword = "accel";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode9.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode9.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode9.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode10 = CVList.Find(Item => Item.CVKeyword == "decel");
      if (cvTreeNode10 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)9;
        turntableConfigItem.CVKeyword = "decel";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode10.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode10.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode10.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode11 = CVList.Find(Item => Item.CVKeyword == "fast_decel");
      if (cvTreeNode11 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)10;
        turntableConfigItem.CVKeyword = "fast_decel";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode11.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode11.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode11.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode12 = CVList.Find(Item => Item.CVKeyword == "r_sense");
      if (cvTreeNode12 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)11;
        turntableConfigItem.CVKeyword = "r_sense";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode12.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode12.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode12.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode13 = CVList.Find(Item => Item.CVKeyword == "current_accel");
      if (cvTreeNode13 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)12;
        turntableConfigItem.CVKeyword = "current_accel";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode13.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode13.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode13.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode14 = CVList.Find(Item => Item.CVKeyword == "current_moving");
      if (cvTreeNode14 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)13;
        turntableConfigItem.CVKeyword = "current_moving";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode14.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode14.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode14.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode15 = CVList.Find(Item => Item.CVKeyword == "current_stopped");
      if (cvTreeNode15 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)14;
        turntableConfigItem.CVKeyword = "current_stopped";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode15.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode15.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode15.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode16 = CVList.Find(Item => Item.CVKeyword == "hold_after_move");
      if (cvTreeNode16 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)15;
        turntableConfigItem.CVKeyword = "hold_after_move";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode16.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode16.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode16.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode17 = CVList.Find(Item => Item.CVKeyword == "start_delay");
      if (cvTreeNode17 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)16;
        turntableConfigItem.CVKeyword = "start_delay";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode17.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode17.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode17.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode18 = CVList.Find(Item => Item.CVKeyword == "sound");
      if (cvTreeNode18 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)17;
        turntableConfigItem.CVKeyword = "sound";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode18.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode18.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode18.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode19 = CVList.Find(Item => Item.CVKeyword == "sound_start_delay");
      if (cvTreeNode19 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)18;
        turntableConfigItem.CVKeyword = "sound_start_delay";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode19.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode19.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode19.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode20 = CVList.Find(Item => Item.CVKeyword == "sound2");
      if (cvTreeNode20 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)19;
        turntableConfigItem.CVKeyword = "sound2";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode20.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode20.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode20.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      t_CV_XMLFile_Handler.CVTreeNode cvTreeNode21 = CVList.Find(Item => Item.CVKeyword == "move_bit_location");
      if (cvTreeNode21 != null)
      {
        t_turntable_config_item turntableConfigItem = new t_turntable_config_item();
        turntableConfigItem.Item = (byte)20;
        turntableConfigItem.CVKeyword = "move_bit_location";
        turntableConfigItem.IsInt = false;
        turntableConfigItem.Value = 0;
        turntableConfigItem.CVs[0] = Convert.ToInt32(cvTreeNode21.CV);
        turntableConfigItem.CVs[1] = 0;
        if (cvTreeNode21.vtype == "Int")
        {
          turntableConfigItem.IsInt = true;
          turntableConfigItem.CVs[1] = Convert.ToInt32(cvTreeNode21.high);
        }
        Turntable.turntable_config.ConfigList.Add(turntableConfigItem);
      }
      // Targets are looked up for slots 0 to 47 by keyword suffix. A slot gets an entry only if
      // both its target_polarity_ and target_position_ keywords exist. Missing slots leave gaps,
      // so a target's list index can differ from its slot number.
      Turntable.turntable_target.TargetsList.Clear();
      for (int i = 0; i < 48; ++i)
      {
        t_CV_XMLFile_Handler.CVTreeNode cvTreeNode22 = CVList.Find(Item => Item.CVKeyword == "target_polarity_" + Convert.ToString(i));
        if (cvTreeNode22 != null)
        {
          // Each new target starts as not valid with polarity 0 and position 0. FillTargetList
          // later flags it valid once it becomes a row.
          t_turntable_target_item turntableTargetItem = new t_turntable_target_item();
          turntableTargetItem.Item = i;
          turntableTargetItem.valid = false;
          turntableTargetItem.Action = false;
          turntableTargetItem.SendAspectMsg = false;
          turntableTargetItem.polarity = (byte)0;
          turntableTargetItem.position = 0U;
          turntableTargetItem.CVKeyword_Polarity = "target_polarity_" + Convert.ToString(i);
          // Slot 0 of target_CVs holds the polarity CV, and slots 1 to 4 hold the position CVs.
          turntableTargetItem.target_CVs[0] = Convert.ToInt32(cvTreeNode22.CV);
          turntableTargetItem.target_int = 3;
          t_CV_XMLFile_Handler.CVTreeNode cvTreeNode23 = CVList.Find(Item => Item.CVKeyword == "target_position_" + Convert.ToString(i));
          if (cvTreeNode23 != null)
          {
            // The four position CVs come from the first four children of the position node's
            // parent, in child order. Without a parent, the target is still added, but
            // CVKeyword_Position and target_CVs[1..4] are not set here.
            if (cvTreeNode23.Parent != null)
            {
              turntableTargetItem.CVKeyword_Position = "target_position_" + Convert.ToString(i);
              turntableTargetItem.target_CVs[1] = Convert.ToInt32(cvTreeNode23.Parent.Children[0].CV);
              turntableTargetItem.target_CVs[2] = Convert.ToInt32(cvTreeNode23.Parent.Children[1].CV);
              turntableTargetItem.target_CVs[3] = Convert.ToInt32(cvTreeNode23.Parent.Children[2].CV);
              turntableTargetItem.target_CVs[4] = Convert.ToInt32(cvTreeNode23.Parent.Children[3].CV);
            }
            Turntable.turntable_target.TargetsList.Add(turntableTargetItem);
          }
        }
      }
      // The accessory list always has exactly 10 entries, numbered 0 to 9, with no aspects and
      // aspect 0 current. It does not depend on the CV tree.
      Turntable.turntable_accessory.AccessoryList.Clear();
      for (int index = 0; index < 10; ++index)
      {
        t_turntable_accessory_item turntableAccessoryItem = new t_turntable_accessory_item();
        turntableAccessoryItem.Item = (byte)index;
        turntableAccessoryItem.AspectCount = (byte)0;
        turntableAccessoryItem.CurrentAspect = (byte)0;
        Turntable.turntable_accessory.AccessoryList.Add(turntableAccessoryItem);
      }
    }

    /// <summary>
    /// Public event that adds and removes handlers on TxtMsgEvent, so subscribing to either event
    /// reaches the same handler list.
    /// </summary>
    public event EventHandler<TxtEventArgs> TxtMessage
    {
      add
      {
        TxtMsgEvent += value;
      }
      remove
      {
        TxtMsgEvent -= value;
      }
    }

    /// <summary>
    /// Backing event that OnTxtMessage raises. It is public as well, so handlers may also be
    /// attached to it directly.
    /// </summary>
    public event EventHandler<TxtEventArgs> TxtMsgEvent;

    /// <summary>
    /// Packs the message text, the address bytes, the timestamp flag and the flag for logging to
    /// both file and textbox into a TxtEventArgs. It raises TxtMsgEvent with this object as sender.
    /// With no subscribers the message is dropped without error.
    /// </summary>
    protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
    {
      TxtEventArgs e = new TxtEventArgs();
      e._newmessage = nm;
      e._adr = adr;
      e._TimeStamp = timestamp;
      e._LogToFileAndTextbox = bothlogs;
      if (TxtMsgEvent != null)
        TxtMsgEvent((object)this, e);
    }

    /// <summary>
    /// Public pass-through, so that code outside this class can send text through the same event
    /// path that the class's own log lines use.
    /// </summary>
    public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
    {
      OnTxtMessage(nm, adr, timestamp, bothlogs);
    }
  }
}
