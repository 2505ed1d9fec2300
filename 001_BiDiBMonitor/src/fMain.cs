/*
 * Tracks RCPlus decoder discovery for one node and turns incoming MSG_BM_RCPLUS reports into log
 * text, a list of known decoders, and outgoing bind and CV-read requests. Incoming reports go to
 * HandleMSG_BM_RCPLUS, which decodes a five-byte decoder ID with GetDecoderVIDandUID and adds or
 * looks up the decoder by its hex ID string. For locomotive replies it then sends a bind with
 * SendRCPlusBind and queues CV reads with ReadCVsFromDecoderDID. Nothing is transmitted directly:
 * outgoing messages and log lines leave only through the NewMsgEvent, NewMsgListEvent and
 * TxtMsgEvent events. State such as TIDAction, TimerAction, the collision counters and NewAddr is
 * kept in public fields shared with the code that drives the handler. A generated resource
 * accessor class then exposes localized strings by name.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Timers;
using System.Windows.Forms;

using BiDiBLib;
using ConfigHandler;
using System.Xml.XPath;
using System.Diagnostics;

#endregion

namespace BiDiBMonitor
{
  //Put the code into the namespace

  #region -------------------- RCPlusHandler --------------------
  class t_RCPlusHandler
  {

    /// <summary>
    /// Six bytes of the last TID received through SetNewTID, which also derives MUNCentral, CID,
    /// MID and SID from it.
    /// </summary>
    public byte[] TID = new byte[6];
    public byte[] DID = new byte[5];
    public byte[] CID = new byte[5];
    public byte[] MUNCentral = new byte[4];
    public byte[] MUNDecoder = new byte[4];
    public byte SID;
    public byte MID;
    public byte[] _NodeAdr = new byte[4];

    public byte PBit;
    public bool AskForTID;

    public bool ReadyForPingOne_P0;
    public bool ReadyForPingOne_P1;
    /// <summary>
    /// Mode read by SetNewTID: 1 advances SID, 2 advances TID[0], and SendRCPlusUnbindAll sets it
    /// to 3.
    /// </summary>
    public byte TIDAction;
    /// <summary>
    /// Step code set here for the caller to act on: 1 to 4 after a collision report, 0xFF or 2 or
    /// 11 after a ping phase, 0xFF after the byte-array bind.
    /// </summary>
    public byte TimerAction;
    public int CollisionCounter_P0;
    public int CollisionCounter_P1;
    public int NewCounter_P0;
    public int NewCounter_P1;
    /// <summary>
    /// DCC address used by the decoder-based bind; it is overwritten on each such bind, and the
    /// byte-array bind overload increments it.
    /// </summary>
    public ushort NewAddr;
    /// <summary>
    /// A single static generator, so repeated binds do not reuse one time-based seed.
    /// </summary>
    private static readonly Random _RCPlusRandom = new Random();

    public RichTextBox rtb_RCPluslog;

    /// <summary>
    /// Known decoders keyed in practice by DIDStr; AddDIDToDecderList keeps it free of duplicate
    /// IDs.
    /// </summary>
    public List<t_DecoderItem> RCPlusDecoderList = new List<t_DecoderItem>();

    /// <summary>
    /// Clears collision and new-decoder counters for both phases; only the collision counters are
    /// incremented in this class.
    /// </summary>
    public void ResetCounter()
    {
      CollisionCounter_P0 = 0;
      CollisionCounter_P1 = 0;

      NewCounter_P0 = 0;
      NewCounter_P1 = 0;
    }

    /// <summary>
    /// Copies six bytes starting at msg[pos], so msg must have at least pos+6 bytes. MUNCentral
    /// takes TID[0..3], CID takes TID[0..4], MID is TID[4] and SID is TID[5], all before any
    /// TIDAction change.
    /// </summary>
    public void SetNewTID(byte[] msg, int pos)
    {
      TID[0] = msg[pos++];
      TID[1] = msg[pos++];
      TID[2] = msg[pos++];
      TID[3] = msg[pos++];

      TID[4] = msg[pos++];
      TID[5] = msg[pos++];

      // copy MUN
      MUNCentral[0] = TID[0];
      MUNCentral[1] = TID[1];
      MUNCentral[2] = TID[2];
      MUNCentral[3] = TID[3];

      // copy CID and MID/SID
      CID[0] = TID[0];
      CID[1] = TID[1];
      CID[2] = TID[2];
      CID[3] = TID[3];
      CID[4] = TID[4];
      MID = TID[4];
      SID = TID[5];


      // With TIDAction 1, SID goes up by one and wraps from 255 to 0, and the new SID is written
      // back into TID[5]; e.g. TID[5]=0x07 gives SID and TID[5] = 0x08.
      if (TIDAction == 1)
      {
        if (SID == 255){
          SID = 0;
        }
        else
        {
          SID = SID += 1;
        }
        TID[5]= SID;
      }

      // With TIDAction 2, only TID[0] is raised, wrapping 255 to 0; MUNCentral and CID were
      // already copied and keep the old first byte.
      if (TIDAction == 2)
      {
        if (TID[0] == 255)
        {
          TID[0] = 0;
        }
        else
        {
          TID[0] = TID[0] += 1;
        }
      }
    }

    /// <summary>
    /// Dispatches on the RCPLUS opcode; msg[pos..pos+4] holds the decoder ID for the loco and bind
    /// replies. It always returns 0, and opcodes without a case are ignored without logging.
    /// </summary>
    public byte HandleMSG_BM_RCPLUS(byte OCC, byte OPC, byte[] msg, int pos)
    {
      byte rest = 0;
      byte[] newDID = new byte[5] { 0, 0, 0, 0, 0 };

      switch ((RCPLUS)OPC)
      {

        //0 - Bind OK (acknowledge)
        //1 - BM_RCPLUS_BIND_NOK
        //2 - Accessorie accepted (acknowledge)
        //3 - BM_RCPLUS_FIND_NOK
        //4 - BM RCPLUS PING_ONCE_COLLISION (Codierter Zugtest!!)
        //5 - BM RCPLUS PING_ONCE_COLLISION (Codierter Zugtest!!)
        //6 - BM RCPLUS FIND_COLLISION
        //7 - BM RCPLUS FIND_COLLISION
        //8 - BM RCPLUS Found
        //9 - BM RCPLUS Found
        //10- BM RCPLUS found, Railcom accessory decoder
        //11- BM RCPLUS found, Railcom accessory decoder
        //12- BM RCPLUS New Decoder found
        //13- BM RCPLUS New Decoder found
        //14- BM RCPLUS New Accessory Decoder found
        //15- BM RCPLUS New Accessory Decoder found

        case RCPLUS.RC_PONG_NEW_LOCO_P0:

          // The first call fills newDID; the second call inside the log text returns the same
          // string from the same bytes.
          GetDecoderVIDandUID(msg, pos, out newDID);
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS --- New LOCO (P0) at OCC " + OCC + " with DID --- " + GetDecoderVIDandUID(msg, pos, out newDID) + " --- \n", _NodeAdr, true, true);
          // New (true) marks the item NEW_CVS_MISSING; an already listed DID returns the existing
          // item instead, so its stored values survive.
          t_DecoderItem dec0 = AddDIDToDecderList(newDID, true);
          // Bind is sent before the CV reads are queued, and both go out for every loco pong, new
          // or already known.
          SendRCPlusBind(dec0);
          ReadCVsFromDecoderDID(dec0.DID);
          break;

        case RCPLUS.RC_PONG_NEW_LOCO_P1:

          GetDecoderVIDandUID(msg, pos, out newDID);
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS --- New LOCO (P1) at OCC " + OCC + " with DID --- " + GetDecoderVIDandUID(msg, pos, out newDID) + " --- \n", _NodeAdr, true, true);
          t_DecoderItem dec2 = AddDIDToDecderList(newDID, true);
          SendRCPlusBind(dec2);
          ReadCVsFromDecoderDID(dec2.DID);
          break;

        case RCPLUS.RC_PONG_OKAY_LOCO_P0:
          // Here the out argument is filled while the log string is built, which happens before
          // AddDIDToDecderList runs on the next line.
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS --- LOCO OK (P0) at OCC " + OCC + " with DID --- " + GetDecoderVIDandUID(msg, pos, out newDID) + " --- \n", _NodeAdr, true, true);
          t_DecoderItem dec1 = AddDIDToDecderList(newDID, false);
          SendRCPlusBind(dec1);
          ReadCVsFromDecoderDID(dec1.DID);
          break;

        case RCPLUS.RC_PONG_OKAY_LOCO_P1:
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS --- LOCO OK (P1) at OCC " + OCC + " with DID --- " + GetDecoderVIDandUID(msg, pos, out newDID) + " --- \n", _NodeAdr, true, true);
          t_DecoderItem dec3 = AddDIDToDecderList(newDID, false);
          SendRCPlusBind(dec3);
          ReadCVsFromDecoderDID(dec3.DID);
          break;

        case RCPLUS.RC_PONG_NEW_ACCESSORY_P0:
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - New ACCESSOR (P0) at OCC " + OCC + "\n", _NodeAdr, true, true);
          break;
        case RCPLUS.RC_PONG_NEW_ACCESSORY_P1:
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - New ACCESSOR (P1) at OCC " + OCC + "\n", _NodeAdr, true, true);
          break;

        case RCPLUS.RC_PONG_OKAY_ACCESSORY_P0:
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - ACCESSORY OK (P0) at OCC " + OCC + "\n", _NodeAdr, true, true);
          break;
        case RCPLUS.RC_PONG_OKAY_ACCESSORY_P1:
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - ACCESSORY OK (P1) at OCC " + OCC + "\n", _NodeAdr, true, true);
          break;

        // Collision replies only count per phase and set TimerAction 1 to 4 (ping P0, ping P1,
        // find P0, find P1); nothing is resent here.
        case RCPLUS.RC_PING_COLLISION_P0:
          CollisionCounter_P0++;
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - PING Collision (P0) at OCC " + OCC + ", Collisioncount = " + CollisionCounter_P0 + "\n", _NodeAdr, true, true);
          TimerAction = 1;
          break;

        case RCPLUS.RC_PING_COLLISION_P1:
          CollisionCounter_P1++;
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - PING Collision (P1) at OCC " + OCC + ", Collisioncount = " + CollisionCounter_P1 + "\n", _NodeAdr, true, true);
          TimerAction = 2;
          break;

        case RCPLUS.RC_FIND_COLLISION_P0:
          CollisionCounter_P0++;
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - FIND Collision (P0) at OCC " + OCC + ", Collisioncount = " + CollisionCounter_P0 + "\n", _NodeAdr, true, true);
          TimerAction = 3;
          break;

        case RCPLUS.RC_FIND_COLLISION_P1:
          CollisionCounter_P1++;
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - FIND Collision (P1) at OCC " + OCC + ", Collisioncount = " + CollisionCounter_P1 + "\n", _NodeAdr, true, true);
          TimerAction = 4;
          break;

        // Bind acceptance is logged only; the decoder list is not updated.
        case RCPLUS.RC_BIND_ACCEPTED_LOCO:
          GetDecoderVIDandUID(msg, pos, out newDID);
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - LOCO Accepted at OCC " + OCC + " with DID " + GetDecoderVIDandUID(msg, pos, out newDID) + "\n", _NodeAdr, true, true);
          break;
        case RCPLUS.RC_BIND_ACCEPTED_ACCESSORY:
          GetDecoderVIDandUID(msg, pos, out newDID);
          OnTxtMessage("%%RCPLUS: MSG_BM_RCPLUS - ACCESSORY Accepted at OCC " + OCC + " with DID " + GetDecoderVIDandUID(msg, pos, out newDID) + "\n", _NodeAdr, true, true);
          break;
      }
      return rest;
    }

    /// <summary>
    /// Builds a new item from the five ID bytes and returns either it, after adding it, or the
    /// already listed item with the same DIDStr.
    /// </summary>
    public t_DecoderItem AddDIDToDecderList(byte[] DID, bool NewDecoder)
    {
      t_DecoderItem NewDecoder_Item = new t_DecoderItem();

      NewDecoder_Item.DID[0] = DID[0];
      NewDecoder_Item.DID[1] = DID[1];
      NewDecoder_Item.DID[2] = DID[2];
      NewDecoder_Item.DID[3] = DID[3];
      NewDecoder_Item.DID[4] = DID[4];
      // DIDStr prints DID[4], a space, then DID[3] down to DID[0]; e.g. bytes 01 02 03 04 05 give
      // "05 04030201", the same form GetDecoderVIDandUID and FindRCPlusDecoder produce.
      NewDecoder_Item.DIDStr = string.Format("{0:X2}", DID[4]) + " " +
                                           string.Format("{0:X2}", DID[3]) +
                                           string.Format("{0:X2}", DID[2]) +
                                           string.Format("{0:X2}", DID[1]) +
                                           string.Format("{0:X2}", DID[0]);

      // For a decoder reported as known (false), RCPlusStatus is not set here and keeps whatever
      // the new item starts with.
      if (NewDecoder)
      {
        NewDecoder_Item.RCPlusStatus = (byte)RCPlusDecoderStatus.NEW_CVS_MISSING; //erst einmal unbekannt
      }

      NewDecoder_Item.CV1 = NewDecoder_Item.CV29 = NewDecoder_Item.CV17 = NewDecoder_Item.CV18 = 0; // Noch nicht gelesen
      NewDecoder_Item.dccLongAddr = false;
      NewDecoder_Item.CVStatus = 0;
      NewDecoder_Item.DccADDr = 0;

      // Lookup is by string, so two items with equal bytes always match; on a hit the freshly
      // built item is dropped.
      t_DecoderItem newdcoder = FindRCPlusDecoder(NewDecoder_Item.DID);
      if (newdcoder == null)
      {
        RCPlusDecoderList.Add(NewDecoder_Item);
      }
      else
      {
        NewDecoder_Item = newdcoder;
      }
      // Debug level 90 dumps the whole list after each add or lookup.
      if (GlobalConfig.DebugLevel == 90)
      {
        ListAllDecoder();
      }

      return NewDecoder_Item;
    }

    /// <summary>
    /// Rebuilds the same hex string as DIDStr from the bytes and searches by it; List.Find returns
    /// null when nothing matches.
    /// </summary>
    public t_DecoderItem FindRCPlusDecoder(byte[] DID)
    {
      t_DecoderItem DecoderItem = null;

      string DIDStr = string.Format("{0:X2}", DID[4]) + " " +
                                          string.Format("{0:X2}", DID[3]) +
                                          string.Format("{0:X2}", DID[2]) +
                                          string.Format("{0:X2}", DID[1]) +
                                          string.Format("{0:X2}", DID[0]);

      DecoderItem = RCPlusDecoderList.Find(delegate(t_DecoderItem Item) { return Item.DIDStr == DIDStr; });
      return DecoderItem;
    }

    /// <summary>
    /// Same lookup when the caller already has the string form, which must match DIDStr exactly
    /// including the space.
    /// </summary>
    public t_DecoderItem FindRCPlusDecoder(string DIDStr)
    {
      t_DecoderItem DecoderItem = null;

      DecoderItem = RCPlusDecoderList.Find(delegate(t_DecoderItem Item) { return Item.DIDStr == DIDStr; });
      return DecoderItem;
    }

    /// <summary>
    /// Writes one log line per decoder without timestamps and to one log only (both flags false).
    /// </summary>
    public void ListAllDecoder()
    {
      string tmp;
      OnTxtMessage("%%RCPLUS: -------- List of Decoder --------\n", _NodeAdr, false, false);
      OnTxtMessage("%%RCPLUS: --- DID --- 03 29 17 18 ST ADDR. RCPlusStatus \n", _NodeAdr, false, false);
      foreach (t_DecoderItem DecItem in RCPlusDecoderList)
      {
        tmp = "%%RCPLUS: " + DecItem.DIDStr + " ";
        // Each CV value is printed as two hex digits, CVStatus as hex, and DccADDr as five decimal
        // digits, e.g. 3 becomes "00003".
        tmp += string.Format("{0:X2}", DecItem.CV1) + " " +
               string.Format("{0:X2}", DecItem.CV29) + " " +
               string.Format("{0:X2}", DecItem.CV17) + " " +
               string.Format("{0:X2}", DecItem.CV18) + " ";
        tmp += string.Format("{0:X2}", DecItem.CVStatus) + " " +
               string.Format("{0:d5}", DecItem.DccADDr) + " ";

        // A status value without a case adds no name, leaving the line ending after the address.
        switch (DecItem.RCPlusStatus)
        {
          case (byte)RCPlusDecoderStatus.NEW_CVS_MISSING:
            tmp += "NEW_CVS_MISSING"; break;
          case (byte)RCPlusDecoderStatus.OK_CVS_MISSING:
            tmp += "OK_CVS_MISSING"; break;
          case (byte)RCPlusDecoderStatus.NEW_BIND_MISSING:
            tmp += "NEW_BIND_MISSING"; break;
          case (byte)RCPlusDecoderStatus.OK_BIND_MISSING:
            tmp += "OK_BIND_MISSING"; break;
          case (byte)RCPlusDecoderStatus.OK_ACK:
            tmp += "OK_ACK"; break;
          case (byte)RCPlusDecoderStatus.NEW_BIND:
            tmp += "NEW_BIND"; break;
          case (byte)RCPlusDecoderStatus.OK_BIND:
            tmp += "OK_BIND"; break;
          case (byte)RCPlusDecoderStatus.NEW_ACK:
            tmp += "NEW_ACK"; break;
        }

        tmp += "\n";
        OnTxtMessage(tmp, _NodeAdr, false, false);
      }
      return;
    }

    /// <summary>
    /// Logs a MSG_CS_RCPLUS_ACK reply by opcode; unknown opcodes log nothing.
    /// </summary>
    public void DebugMSG_CS_RCPLUS_ACK(byte OPC, byte[] msg, int pos)
    {
      string ack;
      switch ((RCPLUS)OPC)
      {

        case RCPLUS.RC_TID:
          // The six TID bytes are printed from msg[pos+5] down to msg[pos].
          OnTxtMessage("%%RCPLUS: MSG_CS_RCPLUS_ACK - Current TID :  " + string.Format("{0:X2}", msg[pos + 5]) + " " +
                                                                         string.Format("{0:X2}", msg[pos + 4]) + " " +
                                                                         string.Format("{0:X2}", msg[pos + 3]) + " " +
                                                                         string.Format("{0:X2}", msg[pos + 2]) + " " +
                                                                         string.Format("{0:X2}", msg[pos + 1]) + " " +
                                                                         string.Format("{0:X2}", msg[pos]) + "\n", _NodeAdr, true, true);

          break;
        case RCPLUS.RC_PING:
          // The ping reply byte is printed as a decimal number of at least two digits.
          OnTxtMessage("%%RCPLUS: MSG_CS_RCPLUS_ACK - PING time :  " + string.Format("{0:d2}", msg[pos]) + "\n", _NodeAdr, true, true);
          break;

        case RCPLUS.RC_BIND:
          // For BIND and FIND the first byte is an acknowledge code and the next five are the DID,
          // printed in DIDStr order starting at msg[pos+5].
          ack = GetQuittungAsString(msg[pos]);
          ack += " DID = " + string.Format("{0:X2}", msg[pos + 5]) + " " +
                             string.Format("{0:X2}", msg[pos + 4]) +
                             string.Format("{0:X2}", msg[pos + 3]) +
                             string.Format("{0:X2}", msg[pos + 2]) +
                             string.Format("{0:X2}", msg[pos + 1]);

          OnTxtMessage("%%RCPLUS: MSG_CS_RCPLUS_ACK - BIND :  Data = " + ack + "\n", _NodeAdr, true, true);
          break;

        case RCPLUS.RC_PING_ONCE_P0:
          ack = GetQuittungAsString(msg[pos]);
          OnTxtMessage("%%RCPLUS: MSG_CS_RCPLUS_ACK - PING_ONCE_P0 :  Data = " + ack + "\n", _NodeAdr, true, true);
          break;

        case RCPLUS.RC_PING_ONCE_P1:
          ack = GetQuittungAsString(msg[pos]);
          OnTxtMessage("%%RCPLUS: MSG_CS_RCPLUS_ACK - PING_ONCE_P1 :  Data = " + ack + "\n", _NodeAdr, true, true);
          break;

        case RCPLUS.RC_FIND_P0:
          ack = GetQuittungAsString(msg[pos]);
          ack += " DID = " + string.Format("{0:X2}", msg[pos + 5]) + " " +
                             string.Format("{0:X2}", msg[pos + 4]) +
                             string.Format("{0:X2}", msg[pos + 3]) +
                             string.Format("{0:X2}", msg[pos + 2]) +
                             string.Format("{0:X2}", msg[pos + 1]);
          OnTxtMessage("%%RCPLUS: MSG_CS_RCPLUS_ACK - FIND :  Data = " + ack + "\n", _NodeAdr, true, true);
          break;

        case RCPLUS.RC_FIND_P1:
          ack = GetQuittungAsString(msg[pos]);
          ack += " DID = " + string.Format("{0:X2}", msg[pos + 5]) + " " +
                             string.Format("{0:X2}", msg[pos + 4]) +
                             string.Format("{0:X2}", msg[pos + 3]) +
                             string.Format("{0:X2}", msg[pos + 2]) +
                             string.Format("{0:X2}", msg[pos + 1]);
          OnTxtMessage("%%RCPLUS: MSG_CS_RCPLUS_ACK - FIND :  Data = " + ack + "\n", _NodeAdr, true, true);
          break;
      }
    }

    /// <summary>
    /// Maps an acknowledge code to English text; any code not listed yields an empty string.
    /// </summary>
    public string GetQuittungAsString(byte qdata)
    {
      string Quittung = "";
      switch ((t_RCPlusQuittungen)qdata)
      {
        case t_RCPlusQuittungen.RCPLUS_Error:
          Quittung = "Command could not be executed!";
          break;
        case t_RCPlusQuittungen.RCPLUS_Ack_Send:
          Quittung = "Command accepted. Execute soon!";
          break;
        case t_RCPlusQuittungen.RCPLUS_Ack_Timer:
          Quittung = "Command accepted. Execute with delay!";
          break;
        case t_RCPlusQuittungen.RCPLUS_Ack_NoAnswer:
          Quittung = "Command executed! No answer!";
          break;
        case t_RCPlusQuittungen.RCPLUS_Ack_Answer:
          Quittung = "Command executed! Answer from Decoder!";
          break;
      }
      return Quittung;
    }

    /// <summary>
    /// Queues four MSG_CS_POM requests (message number 103) as one list for the same DID, addressed
    /// to node 0.0.0.0. Each 13-byte parameter holds the five DID bytes, then 0x01, then a byte
    /// that differs per request, then six zero bytes.
    /// </summary>
    private void ReadCVsFromDecoderDID(byte[] DID)
    {
      List<MessageParam> list = new List<MessageParam>();
      byte[] CVParam = new byte[13] { DID[0], DID[1], DID[2], DID[3], DID[4], 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
      // The differing byte runs 0, 28, 16, 17 across the four requests, in the same order as the
      // CV1, CV29, CV17, CV18 columns of ListAllDecoder.
      byte[] CVParam2 = new byte[13] { DID[0], DID[1], DID[2], DID[3], DID[4], 0x01, 28, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
      byte[] CVParam3 = new byte[13] { DID[0], DID[1], DID[2], DID[3], DID[4], 0x01, 16, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
      byte[] CVParam4 = new byte[13] { DID[0], DID[1], DID[2], DID[3], DID[4], 0x01, 17, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

      MessageParam param1 = new MessageParam();

      param1.adr[0] = 0;
      param1.adr[1] = 0;
      param1.adr[2] = 0;
      param1.adr[3] = 0;
      param1.MsgENUM = 103;
      param1.MessageString = "MSG_CS_POM";
      param1.Param = CVParam;
      param1.ParamCount = 13;

      list.Add(param1);

      MessageParam param2 = new MessageParam();

      param2.adr[0] = 0;
      param2.adr[1] = 0;
      param2.adr[2] = 0;
      param2.adr[3] = 0;
      param2.MsgENUM = 103;
      param2.MessageString = "MSG_CS_POM";
      param2.Param = CVParam2;
      param2.ParamCount = 13;

      list.Add(param2);

      MessageParam param3 = new MessageParam();

      param3.adr[0] = 0;
      param3.adr[1] = 0;
      param3.adr[2] = 0;
      param3.adr[3] = 0;
      param3.MsgENUM = 103;
      param3.MessageString = "MSG_CS_POM";
      param3.Param = CVParam3;
      param3.ParamCount = 13;

      list.Add(param3);

      MessageParam param4 = new MessageParam();

      param4.adr[0] = 0;
      param4.adr[1] = 0;
      param4.adr[2] = 0;
      param4.adr[3] = 0;
      param4.MsgENUM = 103;
      param4.MessageString = "MSG_CS_POM";
      param4.Param = CVParam4;
      param4.ParamCount = 13;

      list.Add(param4);

      // The list is only delivered if a handler is attached to NewMsgListEvent; otherwise the
      // requests are lost.
      OnNewMessageList(list);
    }

    /// <summary>
    /// Bind with an address supplied by the caller. The 8-byte parameter is opcode 0, five DID
    /// bytes, then the address low byte and high byte.
    /// </summary>
    private void SendRCPlusBind(byte[] DID, string StrDID, int DCCAddr)
    {
      byte[] Param = new byte[8];
      Param[0] = 0; // RCPLUS_BIND
      Param[1] = DID[0];
      Param[2] = DID[1];
      Param[3] = DID[2];
      Param[4] = DID[3];
      Param[5] = DID[4];
      // e.g. DCCAddr 1000 (0x03E8) gives Param[6]=0xE8 and Param[7]=0x03.
      Param[6] = (byte)(DCCAddr & 0x00FF);         // LowByte
      Param[7] = (byte)((DCCAddr & 0xFF00) >> 8);  // HighByte
      // The mask keeps only the low 14 bits of the address, so 0x4000 (16384) is sent as 0.
      Param[7] &= 0x3F;

      if (GlobalConfig.DebugLevel == 90)
      {
        OnTxtMessage("%%RCPLUS: RCPLUS.RC_BIND DID " + StrDID + ", Addr. " + DCCAddr + "\n", _NodeAdr, true, true);
      }

      // Unlike the decoder-based overload, this one raises NewAddr by one and sets TimerAction to
      // 0xFF after sending.
      NewAddr++;
      OnNewMessage(_NodeAdr, 104, "MSG_CS_RCPLUS", Param); // Neue Bind setzen
      TimerAction = 0xFF;
    }

    /// <summary>
    /// Bind using an address from the user device list when this DID is stored there, otherwise a
    /// random one, and stores that address in NewAddr.
    /// </summary>
    private void SendRCPlusBind(t_DecoderItem Decoder)
    {
      Boolean NewDCCAddr = true;
      String Text = "Random";
      byte[] Param = new byte[8];
      Param[0] = 0; // RCPLUS_BIND
      Param[1] = Decoder.DID[0];
      Param[2] = Decoder.DID[1];
      Param[3] = Decoder.DID[2];
      Param[4] = Decoder.DID[3];
      Param[5] = Decoder.DID[4];
      // Matches by DID string; a matching entry whose DIDstr is "00 00000000" is treated as not
      // found.
      DecoderCVHandler.UserDeviceInfo searchUDI = GlobalData._UserDeviceHandler.UserDeviceList.Find(delegate(DecoderCVHandler.UserDeviceInfo _Item) { return _Item.DIDstr == Decoder.DIDStr; });
      if ((searchUDI != null) && (searchUDI.DIDstr != "00 00000000"))
      {
        NewDCCAddr = false;
        // POMAdr must convert to a ushort or Convert.ToUInt16 throws, and no bind is sent.
        NewAddr = Convert.ToUInt16(searchUDI.POMAdr);
        Text = "Known decoder";
      }
      if (NewDCCAddr)
      {
        Random rnd = _RCPlusRandom;
        // Next(4,127) yields 4..126, since the upper bound is exclusive. One shared Random is
        // used for every call.
        NewAddr = Convert.ToUInt16(rnd.Next(4,127));
        if (NewAddr > 59391) NewAddr = 10; // mal so begrenzen
      }
      // Same low and high byte encoding and 14-bit mask as the other overload.
      Param[6] = (byte)(NewAddr & 0x00FF);         // LowByte
      Param[7] = (byte)((NewAddr & 0xFF00) >> 8);  // HighByte
      Param[7] &= 0x3F;

      if (GlobalConfig.DebugLevel == 90)
      {
        OnTxtMessage("%%RCPLUS: RCPLUS.RC_BIND DID " + Decoder.DIDStr + ", Addr. " + NewAddr + ", " + Text + "\n", _NodeAdr, true, true);
      }

      OnNewMessage(_NodeAdr, 104, "MSG_CS_RCPLUS", Param); // Neue Bind setzen
    }

    /// <summary>
    /// Sends a bind whose DID and address bytes are all zero and sets TIDAction to 3.
    /// </summary>
    public void SendRCPlusUnbindAll()
    {
      byte[] Param = new byte[8];
      TIDAction = 3;
      if (GlobalConfig.DebugLevel == 90)
      {
        OnTxtMessage("%%RCPlus: -------------------- RCPLUS.BIND DID = 0.0.0.0 \n", _NodeAdr, true, true);
      }
      Param[0] = 0; // RCPLUS_BIND
      Param[1] = 0x00;
      Param[2] = 0x00;
      Param[3] = 0x00;
      Param[4] = 0x00;
      Param[5] = 0x00;
      Param[6] = 0x00;
      Param[7] = 0x00;
      OnNewMessage(_NodeAdr, 104, "MSG_CS_RCPLUS", Param); // Alle Decoder wieder unbinden
    }

    /// <summary>
    /// Sends a one-byte MSG_CS_RCPLUS whose only byte is the phase value. TimerAction ends as 0xFF,
    /// except phase 4 leaves 2 and phase 5 leaves 11.
    /// </summary>
    public void RCPlusSendPingPhase(byte phase)
    {
      byte[] Param = new byte[1];
      Param[0] = phase;
      OnNewMessage(_NodeAdr, 104, "MSG_CS_RCPLUS", Param); // Ping 
      TimerAction = 0xFF;
      if (phase == 4) { TimerAction = 2; }
      if (phase == 5) { TimerAction = 11; }
    }

    /// <summary>
    /// Copies msg[i..i+4] unchanged into DecoderID and returns them as hex in reverse order with a
    /// space after the first; e.g. bytes 11 22 33 44 55 give "55 44332211". The initial zero string
    /// is always replaced, and msg needs at least i+5 bytes.
    /// </summary>
    public string GetDecoderVIDandUID(byte[] msg, int i, out byte[] DecoderID)
    {
      DecoderID = new byte[5] { 0x00, 0x00, 0x00, 0x00, 0x00 };

      string DID = "00 00000000";
      DecoderID[0] = msg[i];
      DID = string.Format("{0:X2}", msg[i + 4]) + " ";
      DecoderID[1] = msg[i + 1];
      DID += string.Format("{0:X2}", msg[i + 3]);
      DecoderID[2] = msg[i + 2];
      DID += string.Format("{0:X2}", msg[i + 2]);
      DecoderID[3] = msg[i + 3];
      DID += string.Format("{0:X2}", msg[i + 1]);
      DecoderID[4] = msg[i + 4];
      DID += string.Format("{0:X2}", msg[i + 0]);

      return DID;
    }


    /// MESSAGES and EVENTS ///
    /// 
    //
    //Message in der Liste der zu sendenden Messages hinzufügen
    //
    public event EventHandler<MsgListEventArgs> NewMessageList
    {
      // Adding to or removing from NewMessageList changes the public NewMsgListEvent itself, so
      // both names reach the same handlers.
      add { NewMsgListEvent += value; }
      remove { NewMsgListEvent -= value; }
    }

    //diese geschützte Funktion wird vom Event aufgerufen, der vom Benutzer 
    //entsprechend angehängt wird
    public event EventHandler<MsgListEventArgs> NewMsgListEvent;

    /// <summary>
    /// Wraps the list in MsgListEventArgs and raises it with this handler as sender; it does
    /// nothing when no handler is attached.
    /// </summary>
    protected virtual void OnNewMessageList(List<MessageParam> ml)
    {
      MsgListEventArgs Args = new MsgListEventArgs();
      Args.MessageList = ml;
      if (NewMsgListEvent != null)
        NewMsgListEvent(this, Args);
    }


    /// <summary>
    /// Public entry that lets other code push a ready list through the same event.
    /// </summary>
    public void SendMessageList(List<MessageParam> ml)
    {
      OnNewMessageList(ml);
    }

    //
    // Einfache Message, entspricht EchoMessages
    //

    public event EventHandler<MsgEventArgs> NewMessage
    {
      // Forwards to NewMsgEvent, the single event that carries every outgoing single message from
      // this class.
      add { NewMsgEvent += value; }
      remove { NewMsgEvent -= value; }
    }

    //diese geschützte Funktion wird vom Event aufgerufen, der vom Benutzer 
    //entsprechend angehängt wird
    public event EventHandler<MsgEventArgs> NewMsgEvent;

    /// <summary>
    /// Packs the target node address, message number, message name and parameter bytes into
    /// MsgEventArgs; the arrays are passed by reference, not copied.
    /// </summary>
    protected virtual void OnNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
    {
      MsgEventArgs Args = new MsgEventArgs();

      Args._newmessagestring = mname;
      Args._newmessageparam = nm;
      Args._MsgNum = MsgNum;
      Args._adr = adr;

      if (NewMsgEvent != null)
        NewMsgEvent(this, Args);
    }

    /// <summary>
    /// Lets outside code send a message through this handler's subscribers as if the handler had
    /// produced it.
    /// </summary>
    public void OnRemoteNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
    {
      OnNewMessage(adr, MsgNum, mname, nm);
    }


    /// Debug Textmessages

    public event EventHandler<TxtEventArgs> TxtMessage
    {
      add { TxtMsgEvent += value; }
      remove { TxtMsgEvent -= value; }
    }

    //diese geschützte Funktion wird vom Event aufgerufen, der vom Benutzer 
    //entsprechend angehängt wird
    public event EventHandler<TxtEventArgs> TxtMsgEvent;

    /// <summary>
    /// timestamp asks the receiver to prefix a time, and bothlogs asks for output to both the file
    /// and the text box, per the TxtEventArgs field names; nothing is raised without a subscriber.
    /// </summary>
    protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
    {
      TxtEventArgs Args = new TxtEventArgs();

      Args._newmessage = nm;
      Args._adr = adr;
      Args._TimeStamp = timestamp;
      Args._LogToFileAndTextbox = bothlogs;

      if (TxtMsgEvent != null)
        TxtMsgEvent(this, Args);
    }

    /// <summary>
    /// Lets outside code log through this handler's subscribers.
    /// </summary>
    public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
    {
      OnTxtMessage(nm, adr, timestamp, bothlogs);
    }

  }

  #endregion -------------------- RCPlusHandler --------------------

  
}

namespace BiDiBMonitor
{
  //Put the code into the namespace
  
  #region -------------------- Resource List --------------------

  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Resources_en_EN
  {

    /// <summary>
    /// Created on first access to ResourceManager and then reused by every string property.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Null by default, in which case ResourceManager.GetString looks strings up in the current UI
    /// culture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources_en_EN()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          // Reads the "BiDiBMonitor.Resources.en-EN" resources embedded in this class's own
          // assembly.
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BiDiBMonitor.Resources.en-EN", typeof(Resources_en_EN).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      // Setting a culture changes the lookup for every string property of this class, not just
      // one.
      set
      {
        resourceCulture = value;
      }
    }

    internal static string BoosterAddress
    {
      get
      {
        // Each property fetches its string by name and culture on each call; GetString returns
        // null if the name is absent from the resources it finds.
        return ResourceManager.GetString("BoosterAddress", resourceCulture);
      }
    }

    internal static string BoosterCurrent
    {
      get
      {
        return ResourceManager.GetString("BoosterCurrent", resourceCulture);
      }
    }

    internal static string BoosterCurrentBar
    {
      get
      {
        return ResourceManager.GetString("BoosterCurrentBar", resourceCulture);
      }
    }

    internal static string BoosterFreename
    {
      get
      {
        return ResourceManager.GetString("BoosterFreename", resourceCulture);
      }
    }

    internal static string BoosterLineNum
    {
      get
      {
        return ResourceManager.GetString("BoosterLineNum", resourceCulture);
      }
    }

    internal static string BoosterMaxCur
    {
      get
      {
        return ResourceManager.GetString("BoosterMaxCur", resourceCulture);
      }
    }

    internal static string BoosterStatus
    {
      get
      {
        return ResourceManager.GetString("BoosterStatus", resourceCulture);
      }
    }

    internal static string DayDienstag
    {
      get
      {
        return ResourceManager.GetString("DayDienstag", resourceCulture);
      }
    }

    internal static string DayDonnerstag
    {
      get
      {
        return ResourceManager.GetString("DayDonnerstag", resourceCulture);
      }
    }

    internal static string DayFreitag
    {
      get
      {
        return ResourceManager.GetString("DayFreitag", resourceCulture);
      }
    }

    internal static string DayMittwoch
    {
      get
      {
        return ResourceManager.GetString("DayMittwoch", resourceCulture);
      }
    }

    internal static string DayMontag
    {
      get
      {
        return ResourceManager.GetString("DayMontag", resourceCulture);
      }
    }

    internal static string DaySamstag
    {
      get
      {
        return ResourceManager.GetString("DaySamstag", resourceCulture);
      }
    }

    internal static string DaySonntag
    {
      get
      {
        return ResourceManager.GetString("DaySonntag", resourceCulture);
      }
    }
  }

  #endregion -------------------- Resource List --------------------

}
