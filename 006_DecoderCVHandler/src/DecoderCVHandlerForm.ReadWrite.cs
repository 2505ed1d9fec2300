/*
 * Reads and writes decoder CVs over BiDiB, either by POM messages on the main track or on a
 * programming track, as a loop driven by answers. A start method flattens the CV tree into
 * CVListTemp, resets the counters, opens the progress bar and switches the command station state,
 * then calls SendReadNextSubCV or SendWriteNextSubCV. Each of these sends the next CV or batch and
 * returns. VendorMsg then handles the answer or timeout and, according to WaitAction, calls the
 * matching step again, while CVListTempIndex, _TNModel and WaitForMSGVendor keep the position
 * between calls. When the list runs out, reads retry the unanswered CVs until the missing count
 * stops shrinking, and both directions clear WaitAction and restore the command station state.
 */
namespace DecoderCVHandler
{
    using BiDiBLib;
    using BrightIdeasSoftware;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    public partial class DecoderCVHandlerForm : Form
    {
        /// <summary>
        /// Handles the tick of the booster-status wait timer. Stopping it first makes the tick fire
        /// once; StartReading still does nothing unless the booster status is at least 0x80.
        /// </summary>
        private void WaitOfBoosterStatusEvent(object myObject, EventArgs e)
        {
            this._WaitOfBoosterStatus.Stop();
            this.StartReading();
        }

        /// <summary>
        /// Starts a full read of every leaf CV under ReadTree. It runs only when the booster status
        /// is at least 0x80, no answer is pending and a decoder address has been entered; otherwise
        /// the call does nothing.
        /// </summary>
        private void StartReading()
        {
            if (((this._BoosterStatus >= 0x80) && !this.WaitForMSGVendor) && (this.TB_POMAdress.Text.Length > 0))
            {
                this.WaitAction = 0x31;
                // Both batch lists and the batch counter are emptied so that messages left from an
                // earlier, stopped run are not sent with the first batch.
                this.BiDiBMsgList.Clear();
                this.BiDiBMsgPOMReadList.Clear();
                this.BiDiBMsgCount = 0;
                this.CVListTempIndex = 0;
                this.CVListTemp.Clear();
                // With write set to false every leaf goes into CVListTemp. count is the total
                // number of leaves visited, and the call also clears each node's answered flag and
                // resets its SUSI read counter.
                int count = this.InitListSubCV(this.ReadTree, this.CVListTemp, false, 0);
                if (this.DebugLevel > 1)
                {
                    this.OnRemoteTxtMessage(string.Concat(new object[] { "%%StartReading: Count of nodes in PlainNodeList: '", this.CVXHandler.PlainNodeList.Count, "', Overall = ", count, "\n" }), this._NodeAdr, true, true);
                }
                // These four counters drive the retry check at the end of SendReadNextSubCV and
                // must start from zero for each run, or values from an earlier run could end the
                // retries early.
                this.CountOfNoAnswer = 0;
                this.LastCountOfNoAnswers = 0;
                this.NrOfEquelNoAnswers = 0;
                this.AnswerCount = 0;
                // Must follow the filling of CVListTemp, because the progress maximum is taken
                // from its Count.
                this.InitCVProgressBar();
                this.PrepareInterface(true);
                // Sends the first CV or first batch and returns; the rest of the run is driven by
                // answers arriving in VendorMsg.
                this.SendReadNextSubCV();
            }
        }

        /// <summary>
        /// Re-reads whatever CVListTemp already holds, starting from the current CVListTempIndex,
        /// which it does not reset; the caller must fill the list and set the index first. Unlike
        /// StartReading it does not call PrepareInterface, so the command station state is left as
        /// it is.
        /// </summary>
        private void StartReadingCVListTemp()
        {
            if (((this._BoosterStatus >= 0x80) && !this.WaitForMSGVendor) && (this.TB_POMAdress.Text.Length > 0))
            {
                this.WaitAction = 0x31;
                this.BiDiBMsgList.Clear();
                this.BiDiBMsgPOMReadList.Clear();
                this.BiDiBMsgCount = 0;
                this.CountOfNoAnswer = 0;
                this.LastCountOfNoAnswers = 0;
                this.NrOfEquelNoAnswers = 0;
                this.AnswerCount = 0;
                this.InitCVProgressBar();
                this.SendReadNextSubCV();
            }
        }

        /// <summary>
        /// Writes the CVs already placed in CVListTemp, starting from the first entry. It skips the
        /// booster-status check made for reading, leaves the answer counters untouched and does not
        /// call PrepareInterface.
        /// </summary>
        private void StartWritingCVListTemp()
        {
            if (!this.WaitForMSGVendor && (this.TB_POMAdress.Text.Length > 0))
            {
                // WaitAction 0x41 makes VendorMsg call SendWriteNextSubCV after each answer.
                this.WaitAction = 0x41;
                this.BiDiBMsgList.Clear();
                this.BiDiBMsgPOMReadList.Clear();
                this.BiDiBMsgCount = 0;
                this.CVListTempIndex = 0;
                this.InitCVProgressBar();
                this.SendWriteNextSubCV();
            }
        }

        private void TSB_WriteAllCV_Click(object sender, EventArgs e)
        {
            // Both flags are cleared before the guard, so they change even when no write starts.
            this.ReadInfoFromDecoder = false;
            this.CVReadWriteDirect = false;
            if (!this.WaitForMSGVendor && (this.TB_POMAdress.Text.Length > 0))
            {
                this.WaitAction = 0x41;
                this.BiDiBMsgCount = 0;
                this.CVListTempIndex = 0;
                this.CVListTemp.Clear();
                this.CountOfNoAnswer = 0;
                this.LastCountOfNoAnswers = 0;
                this.NrOfEquelNoAnswers = 0;
                this.AnswerCount = 0;
                // With write set to true only leaves whose Value differs from NewValue are
                // collected, while count still counts every leaf. For example, a tree of 40 leaves
                // with 3 edited gives count 40 and 3 entries, so the progress bar runs to 3.
                int count = this.InitListSubCV(this.CVXHandler.TreeData, this.CVListTemp, true, 0);
                if (this.DebugLevel > 1)
                {
                    this.OnRemoteTxtMessage(string.Concat(new object[] { "%%TSB_WriteAllCV_Click: Count of nodes in PlainNodeList: '", this.CVXHandler.PlainNodeList.Count, "', Overall = ", count, "\n" }), this._NodeAdr, true, true);
                }
                this.InitCVProgressBar();
                this.PrepareInterface(true);
                this.SendWriteNextSubCV();
            }
        }

        /// <summary>
        /// Switches the command station state around a run. On start, DSystem id 0 (POM on the main
        /// track) sets GO and id 1 (programming track) sets PROG. On finish, only id 1 is set back
        /// to GO, and any other id sends nothing. The one-byte buffer carries the state as the
        /// MSG_CS_SET_STATE parameter.
        /// </summary>
        private void PrepareInterface(bool StartSequenz)
        {
            byte[] buffer = new byte[1];
            if (StartSequenz)
            {
                switch (this._Interfaces.DSystem.id)
                {
                    case 0:
                        buffer[0] = Convert.ToByte(DCCState.BIDIB_CS_STATE_GO);
                        this.OnNewMessage(this._Interfaces.DSystem.adr, 0x62, "MSG_CS_SET_STATE", buffer);
                        return;

                    case 1:
                        buffer[0] = Convert.ToByte(DCCState.BIDIB_CS_STATE_PROG);
                        this.OnNewMessage(this._Interfaces.DSystem.adr, 0x62, "MSG_CS_SET_STATE", buffer);
                        return;

                    default:
                        return;
                }
            }
            switch (this._Interfaces.DSystem.id)
            {
                case 1:
                    buffer[0] = Convert.ToByte(DCCState.BIDIB_CS_STATE_GO);
                    this.OnNewMessage(this._Interfaces.DSystem.adr, 0x62, "MSG_CS_SET_STATE", buffer);
                    return;
            }
        }

        /// <summary>
        /// Aborts a running sequence. Stopping all four timers keeps a pending tick or timeout from
        /// sending more, and clearing WaitForMSGVendor makes a late answer reaching VendorMsg do
        /// nothing. CVListTemp and its index are kept.
        /// </summary>
        private void TSB_StopCVActivieties_Click(object sender, EventArgs e)
        {
            this._TimeOut.Stop();
            this._TimeNextSendMsg.Stop();
            this._TimeNextSendMsg_Susi.Stop();
            this._TimeNextWriteMsg.Stop();
            this.WaitForMSGVendor = false;
            this.WaitAction = 0;
            this.PrepareInterface(false);
        }

        /// <summary>
        /// Handles the answer for the current CV in _TNModel, or its timeout when AfterTimerOut is
        /// set. Work is done only while WaitForMSGVendor is set: the value is stored, both views
        /// are refreshed, and WaitAction chooses the next step.
        /// </summary>
        public void VendorMsg(byte[] msgparam, int start, bool AfterTimerOut)
        {
            // The timeout timer is stopped on every call, whether or not an answer was awaited.
            this._TimeOut.Stop();
            if (this.WaitForMSGVendor)
            {
                if (!AfterTimerOut)
                {
                    string cvName = "";
                    string cvValue = "";
                    this.WaitForMSGVendor = false;
                    // The payload holds two length-prefixed strings, first the CV name and then
                    // its value, one character per byte, starting at start. For example, bytes
                    // 2,'2','9',1,'6' give name "29" and value "6".
                    int length = msgparam[start++];
                    for (int i = 0; i < length; i++)
                    {
                        cvName = cvName + Convert.ToChar(msgparam[start++]);
                    }
                    length = msgparam[start++];
                    for (int j = 0; j < length; j++)
                    {
                        cvValue = cvValue + Convert.ToChar(msgparam[start++]);
                    }
                    // An empty value is logged and taken as 0.
                    if (cvValue.Length < 1)
                    {
                        string message = "%%ERROR: CV '" + cvName + "' has no value: |" + cvValue + "|. Set to '0'\n";
                        this.OnRemoteTxtMessage(message, this._NodeAdr, true, true);
                        cvValue = "0";
                    }
                    // Only values of four or more characters are compared with 255 and capped to
                    // it; for example, "1024" becomes "255".
                    if (cvValue.Length > 3)
                    {
                        int number = Convert.ToInt32(cvValue);
                        if (number > 0xff)
                        {
                            string message = "%%ERROR: Value for CV '" + cvName + "' is out of range: '" + cvValue + "'. Set to '255'\n";
                            this.OnRemoteTxtMessage(message, this._NodeAdr, true, true);
                            cvValue = "255";
                        }
                    }
                    // A value that is not a number makes Convert.ToInt32 throw here. Parsing and
                    // printing back normalises the text, so "007" becomes "7". Setting NewValue as
                    // well means the CV no longer counts as edited for a later write.
                    int value = Convert.ToInt32(cvValue);
                    this._TNModel.Value = Convert.ToString(value);
                    this._TNModel.NewValue = this._TNModel.Value;
                }
                else
                {
                    // On a timeout the CV shows "---" in both values.
                    this.WaitForMSGVendor = false;
                    this._TNModel.Value = "---";
                    this._TNModel.NewValue = "---";
                }
                this.TLVDecoderCV.RebuildAll(true);
                this.OLV_CVList.BuildList();
                // WaitAction values below 3, and 100, end the run here. 0x20 reads _TNModel again
                // through SendReadCV. 0x31 continues the read list, 4 advances CVListIndex for
                // SendWriteNextCV, and 0x41 continues the CVListTemp write. Any other value leaves
                // nothing running, since WaitForMSGVendor was already cleared.
                if ((this.WaitAction < 3) || (this.WaitAction == 100))
                {
                    string message = "--- Ende ---\n";
                    if (this.DebugLevel > 5)
                    {
                        this.OnRemoteTxtMessage(message, this._NodeAdr, true, true);
                    }
                    this.WaitForMSGVendor = false;
                    this.WaitAction = 0;
                }
                else if (this.WaitAction == 0x20)
                {
                    this.SendReadCV(this._TNModel);
                }
                else
                {
                    if (this.WaitAction == 0x31)
                    {
                        this.SendReadNextSubCV();
                    }
                    if (this.WaitAction == 4)
                    {
                        this.CVListIndex++;
                        this.SendWriteNextCV();
                    }
                    if (this.WaitAction == 0x41)
                    {
                        this.SendWriteNextSubCV();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the progress display for a new run. The maximum is the current Count of
        /// CVListTemp, so the list must be built first; an empty list gives a maximum of 0.
        /// </summary>
        private void InitCVProgressBar()
        {
            this._CVReadWriteStatus.NumberOfCVCurrent = 0;
            this._CVReadWriteStatus.NumberOfCVMax = this.CVListTemp.Count;
            this._CVReadWriteStatus.DTStart = DateTime.Now;
            this.TSPB_CVReadWrite.Maximum = this._CVReadWriteStatus.NumberOfCVMax;
            this.TSPB_CVReadWrite.Value = this._CVReadWriteStatus.NumberOfCVCurrent;
            // SetCVProgressBar increments NumberOfCVCurrent, so it reads 1 right after this reset.
            this.SetCVProgressBar();
        }

        private void SetCVProgressBar()
        {
            this._CVReadWriteStatus.DTCurrent = DateTime.Now;
            this._CVReadWriteStatus.NumberOfCVCurrent++;
            // The bar shows AnswerCount, capped at Maximum because a ToolStripProgressBar throws
            // for a Value above its Maximum.
            if (this.AnswerCount > this.TSPB_CVReadWrite.Maximum)
            {
                this.TSPB_CVReadWrite.Value = this.TSPB_CVReadWrite.Maximum;
            }
            else
            {
                this.TSPB_CVReadWrite.Value = this.AnswerCount;
            }
            // Elapsed time is cut to whole seconds and shown as minutes:seconds; for example,
            // 125.7 s gives "02:05". Only the Minutes and Seconds components are printed, so hours
            // do not appear.
            TimeSpan span = new TimeSpan(0, 0, (int) this._CVReadWriteStatus.DTCurrent.Subtract(this._CVReadWriteStatus.DTStart).TotalSeconds);
            string str = string.Format("{0:00}", span.Minutes) + ":" + string.Format("{0:00}", span.Seconds);
            // delang selects the German status text; otherwise the English one is used.
            if (this.delang)
            {
                this.TSSL_CVReadWrite.Text = " CV " + Convert.ToString(this.AnswerCount) + " von " + Convert.ToString(this._CVReadWriteStatus.NumberOfCVMax) + ", Time: " + str;
            }
            else
            {
                this.TSSL_CVReadWrite.Text = " CV " + Convert.ToString(this.AnswerCount) + " out of " + Convert.ToString(this._CVReadWriteStatus.NumberOfCVMax) + ", Time: " + str;
            }
        }

        /// <summary>
        /// Flattens a CV tree into NewList depth-first, in tree order, and returns ccount plus the
        /// number of leaves visited. Nodes with children are descended into but never added. Each
        /// leaf has answered cleared and ReadCountSUSI reset. In write mode only leaves whose Value
        /// differs from NewValue are added; in read mode all are. NewList is appended to, not
        /// cleared.
        /// </summary>
        private int InitListSubCV(List<t_CV_XMLFile_Handler.CVTreeNode> SubList, List<t_CV_XMLFile_Handler.CVTreeNode> NewList, bool write, int ccount)
        {
            if (this.DebugLevel > 1)
            {
                this.OnRemoteTxtMessage("%%DecoderCVHandler: InitListSubCV - Count of nodes in NewList: '" + NewList.Count + "'\n", this._NodeAdr, true, true);
            }
            foreach (t_CV_XMLFile_Handler.CVTreeNode node in SubList)
            {
                if (node.Children.Count > 0)
                {
                    // The running count is passed down and returned, so leaves at every depth add
                    // to one total.
                    ccount = this.InitListSubCV(node.Children, NewList, write, ccount);
                }
                else
                {
                    int num;
                    ccount++;
                    node.answered = false;
                    node.ReadCountSUSI = 0;
                    // A CV number at or above SusiCVBeginOf gets a counter of 2, so it is read
                    // twice. A CV that does not parse as a number keeps 0 and is not treated as
                    // SUSI here.
                    if (int.TryParse(node.CV, out num) && (num >= this.SusiCVBeginOf))
                    {
                        node.ReadCountSUSI = 2;
                    }
                    if ((node.Value != node.NewValue) || !write)
                    {
                        NewList.Add(node);
                    }
                }
            }
            return ccount;
        }

        /// <summary>
        /// Queues a POM read of _ReadModel's CV in BiDiBMsgList and sends the queue as one batch
        /// once it holds 4 messages or CVListTempIndex has reached the end of CVListTemp. The
        /// caller must advance the index first, so the end test sees the last CV. It returns 1 only
        /// when a batch went out, which ends the caller's loop; 0 tells it to queue the next CV.
        /// With 6 CVs, the batches carry CVs 1–4 and then 5–6.
        /// </summary>
        private int SendPOMReadMsg(t_CV_XMLFile_Handler.CVTreeNode _ReadModel)
        {
            int num = 0;
            // Address 0 would reach every decoder on the track, so it is refused unless
            // POM0Allowed is 1. A non-numeric address makes Convert.ToInt32 throw.
            if ((Convert.ToInt32(this.TB_POMAdress.Text) > 0) || (this.POM0Allowed == 1))
            {
                byte[] buffer = this._BiDiBPOM.MakeReadOneCVParameter(this.TB_POMAdress.Text, _ReadModel.CV, "0");
                if (this.BiDiBMsgCount < 4)
                {
                    MessageParam item = new MessageParam();
                    item.adr = this._Interfaces.DSystem.adr;
                    item.MessageString = "MSG_CS_POM";
                    item.MsgENUM = 0x67;
                    item.Param = buffer;
                    item.ParamCount = Convert.ToByte(buffer.Length);
                    this.BiDiBMsgList.Add(item);
                    this.BiDiBMsgCount++;
                    if ((this.BiDiBMsgCount >= 4) || (this.CVListTemp.Count <= this.CVListTempIndex))
                    {
                        this.SendMessageList(this.BiDiBMsgList);
                        this.BiDiBMsgCount = 0;
                        num = 1;
                        this.BiDiBMsgList.Clear();
                        // The send timer is started after each batch.
                        this._TimeNextSendMsg.Start();
                    }
                }
            }
            else
            {
                // On refusal the user is told, the timeout is stopped, and WaitAction 0 keeps
                // VendorMsg from continuing; 0 is returned.
                string text = "The Decoderaddress is set to '0'.\nThis would affect ALL Decoder on the track.\nThis action is not allowed.";
                if (this.delang)
                {
                    text = "Die Decoderadresse ist '0'.\nDadurch würden ALLE Decoder angesprochen.\nDies ist nicht erlaubt.";
                }
                MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this._TimeOut.Stop();
                this.WaitAction = 0;
            }
            return num;
        }

        /// <summary>
        /// Reads the SUSI CV in _TNModel with one unbatched POM message per call, as often as
        /// ReadCountSUSI allows. Starting from 2, the first call sends, drops the count to 1,
        /// starts _TimeNextSendMsg_Susi and steps CVListTempIndex back, so the next
        /// SendReadNextSubCV call picks the same CV. The second call sends again, drops the count
        /// to 0 and starts _TimeNextSendMsg. At 0 nothing is sent and 0 is returned, so the caller
        /// moves on.
        /// </summary>
        private int SendPOMReadMsg_SUSI()
        {
            int num = 0;
            if (this.DebugLevel > 1)
            {
                this.OnRemoteTxtMessage(string.Concat(new object[] { "%%DecoderCVHandler: SendPOMReadMsg_SUSI() - _TNModel.ReadCountSUSI: '", this._TNModel.ReadCountSUSI, "', _TNModel.CV = ", this._TNModel.CV, "\n" }), this._NodeAdr, true, true);
            }
            if ((Convert.ToInt32(this.TB_POMAdress.Text) > 0) || (this.POM0Allowed == 1))
            {
                if (this._TNModel.ReadCountSUSI != 0)
                {
                    if (this.DebugLevel > 1)
                    {
                        if (this._TNModel.ReadCountSUSI == 1)
                        {
                            this.OnRemoteTxtMessage("%%DecoderCVHandler: SendPOMReadMsg_SUSI() - read it, second time (delay = " + Convert.ToString(this.SusiCVNextReadTimer) + " ms \n", this._NodeAdr, true, true);
                        }
                        else
                        {
                            this.OnRemoteTxtMessage("%%DecoderCVHandler: SendPOMReadMsg_SUSI() - read it\n", this._NodeAdr, true, true);
                        }
                    }
                    byte[] buffer = this._BiDiBPOM.MakeReadOneCVParameter(this.TB_POMAdress.Text, this._TNModel.CV, "0");
                    this.OnNewMessage(this._Interfaces.DSystem.adr, 0x67, "MSG_CS_POM", buffer);
                    this._TNModel.ReadCountSUSI -= 1;
                    if (this._TNModel.ReadCountSUSI == 1)
                    {
                        this._TimeNextSendMsg_Susi.Start();
                        this.CVListTempIndex--;
                    }
                    if (this._TNModel.ReadCountSUSI == 0)
                    {
                        this._TimeNextSendMsg.Start();
                    }
                    num = 1;
                }
                else if (this.DebugLevel > 1)
                {
                    this.OnRemoteTxtMessage("%%DecoderCVHandler: SendPOMReadMsg_SUSI() - don't read again\n", this._NodeAdr, true, true);
                }
            }
            else
            {
                string text = "The Decoderaddress is set to '0'.\nThis would affect ALL Decoder on the track.\nThis action is not allowed.";
                if (this.delang)
                {
                    text = "Die Decoderadresse ist '0'.\nDadurch würden ALLE Decoder angesprochen.\nDies ist nicht erlaubt.";
                }
                MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this._TimeOut.Stop();
                this.WaitAction = 0;
            }
            return num;
        }

        /// <summary>
        /// Writes _TNModel.NewValue by POM and pairs each write with a read of the same CV, kept in
        /// BiDiBMsgPOMReadList. Pairs are batched up to 4, with the same end test as reads, so the
        /// caller must advance CVListTempIndex first. On flush, the writes go out, the timeout
        /// starts, then the matching reads go out and _TimeNextWriteMsg starts. It returns 1 only
        /// on flush.
        /// </summary>
        private int SendPOMWriteMsg()
        {
            int num = 0;
            if ((Convert.ToInt32(this.TB_POMAdress.Text) > 0) || (this.POM0Allowed == 1))
            {
                string text;
                if (this.DebugLevel > 1)
                {
                    text = "%%DB1INFO: SendPOMWriteMsg() If()\n";
                    this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                }
                byte[] buffer = this._BiDiBPOM.MakeWriteOneCVParameter(this.TB_POMAdress.Text, this._TNModel.CV, this._TNModel.NewValue);
                byte[] buffer2 = this._BiDiBPOM.MakeReadOneCVParameter(this.TB_POMAdress.Text, this._TNModel.CV, "0");
                if (this.BiDiBMsgCount < 4)
                {
                    if (this.DebugLevel > 1)
                    {
                        text = "%%DB1INFO: SendPOMWriteMsg() (BiDiBMsgCount < 4)\n";
                        this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                    }
                    MessageParam item = new MessageParam();
                    MessageParam param2 = new MessageParam();
                    item.adr = this._Interfaces.DSystem.adr;
                    item.MessageString = "MSG_CS_POM";
                    item.MsgENUM = 0x67;
                    item.Param = buffer;
                    item.ParamCount = Convert.ToByte(buffer.Length);
                    param2.adr = this._Interfaces.DSystem.adr;
                    param2.MessageString = "MSG_CS_POM";
                    param2.MsgENUM = 0x67;
                    param2.Param = buffer2;
                    param2.ParamCount = Convert.ToByte(buffer2.Length);
                    this.BiDiBMsgList.Add(item);
                    this.BiDiBMsgCount++;
                    this.BiDiBMsgPOMReadList.Add(param2);
                    if ((this.BiDiBMsgCount >= 4) || (this.CVListTemp.Count <= this.CVListTempIndex))
                    {
                        if (this.DebugLevel > 1)
                        {
                            text = "%%DB1INFO: SendPOMWriteMsg() ((BiDiBMsgCount >= 4) || (CVListTemp.Count <= CVListTempIndex))\n";
                            this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                        }
                        this.SendMessageList(this.BiDiBMsgList);
                        this._TimeOut.Start();
                        this.BiDiBMsgCount = 0;
                        num = 1;
                        this.BiDiBMsgList.Clear();
                        // The read-back batch is sent after the write batch, so each CV is read
                        // after it has been written.
                        this.SendMessageList(this.BiDiBMsgPOMReadList);
                        this.BiDiBMsgPOMReadList.Clear();
                        this._TimeNextWriteMsg.Start();
                    }
                }
            }
            else
            {
                // Refusal of address 0 works as in SendPOMReadMsg: message box, timeout stopped,
                // WaitAction cleared, 0 returned.
                string text = "The Decoderaddress is set to '0'.\nThis would affect ALL Decoder on the track.\nThis action is not allowed.";
                if (this.delang)
                {
                    text = "Die Decoderadresse ist '0'.\nDadurch würden ALLE Decoder angesprochen.\nDies ist nicht erlaubt.";
                }
                MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this._TimeOut.Stop();
                this.WaitAction = 0;
            }
            return num;
        }

        /// <summary>
        /// Sends the next read from CVListTemp and returns. Past the end of the list, it checks for
        /// unanswered CVs and either starts another pass or ends the run. The loop walks from
        /// CVListTempIndex until a send returns 1 or the list ends.
        /// </summary>
        private void SendReadNextSubCV()
        {
            string text;
            int state = 0;
            // Both pacing timers are stopped on entry, so a tick that is still pending cannot
            // start a second, overlapping step.
            this._TimeNextSendMsg.Stop();
            this._TimeNextSendMsg_Susi.Stop();
            if (this.DebugLevel > 1)
            {
                text = "%%INFO: CVListTemp.Count = " + this.CVListTemp.Count + ", CVListTempIndex = " + this.CVListTempIndex + "\n";
                this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
            }
            if (this.CVListTemp.Count > this.CVListTempIndex)
            {
                while (state == 0)
                {
                    if (this.CVListTemp[this.CVListTempIndex].NodeName.CompareTo("CV") == 0)
                    {
                        // The index moves past this CV before any send, which the batch end test
                        // in SendPOMReadMsg relies on.
                        this._TNModel = this.CVListTemp[this.CVListTempIndex];
                        this.CVListTempIndex++;
                        // Only rw and ro CVs are read; the others are logged as write-only and
                        // skipped.
                        if ((this._TNModel.ReadWrite.CompareTo("rw") == 0) || (this._TNModel.ReadWrite.CompareTo("ro") == 0))
                        {
                            if (!this._TNModel.answered)
                            {
                                if (this.DebugLevel > 1)
                                {
                                    text = "%%INFO: CV" + this._TNModel.CV + " next to ask for..., SusiCVBeginOf >= " + Convert.ToString(this.SusiCVBeginOf) + "\n";
                                    this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                                }
                                // Id 0 reads by POM: ordinary CVs are batched, and CVs at or above
                                // SusiCVBeginOf are read singly, twice. Id 1 reads one CV per call
                                // on the programming track and waits for it under the timeout. A
                                // CV that is not numeric makes Convert.ToInt32 throw in the id 0
                                // case.
                                switch (this._Interfaces.DSystem.id)
                                {
                                    case 0:
                                        if (Convert.ToInt32(this._TNModel.CV) < this.SusiCVBeginOf)
                                        {
                                            state = this.SendPOMReadMsg(this._TNModel);
                                            break;
                                        }
                                        state = this.SendPOMReadMsg_SUSI();
                                        break;

                                    case 1:
                                    {
                                        byte[] buffer = this._BiDiBTRACK.MakeReadOneCVParameter(2, this._TNModel.CV, "0");
                                        this.OnNewMessage(this._Interfaces.DSystem.adr, 0x6f, "MSG_CS_PROG", buffer);
                                        state = 1;
                                        this._TimeOut.Start();
                                        this.WaitAction = 0x31;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (this.DebugLevel > 1)
                                {
                                    text = "%%INFO: CV" + this._TNModel.CV + " already answered\n";
                                    this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                                }
                                // An already-answered CV sends nothing, and the loop goes on to
                                // the next CV.
                                this._TimeNextSendMsg.Start();
                            }
                            // Set after each readable CV, so the next answer or timeout is handled
                            // in VendorMsg.
                            this.WaitForMSGVendor = true;
                            if (this.DebugLevel > 1)
                            {
                                text = "%%INFO (after activities): CVListTemp.Count = " + this.CVListTemp.Count + ", CVListTempIndex = " + this.CVListTempIndex + "\n";
                                this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                            }
                            // Reaching the end stops this call with state 1, without teardown; the
                            // next call runs the end-of-list check below.
                            if (this.CVListTemp.Count <= this.CVListTempIndex)
                            {
                                state = 1;
                            }
                        }
                        else
                        {
                            text = "%%INFO: CV" + this._TNModel.CV + " is write only and not read from the device.\n";
                            this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                            if (this.CVListTemp.Count <= this.CVListTempIndex)
                            {
                                // A write-only CV at the end gives state 2, which ends the run at
                                // once, without a retry pass.
                                state = 2;
                            }
                        }
                    }
                }
            }
            else
            {
                // Anything still queued is flushed before the check.
                if (this.BiDiBMsgList.Count > 0)
                {
                    this.SendMessageList(this.BiDiBMsgList);
                    this.BiDiBMsgCount = 0;
                    this.BiDiBMsgList.Clear();
                }
                // num2 is the list length before filtering, that is, how many CVs this pass asked
                // for.
                int num2 = this.CVListTemp.Count<t_CV_XMLFile_Handler.CVTreeNode>();
                text = "%%INFO: Check for missing answers.\n";
                this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                // CVListTemp is replaced by the unanswered CVs, so the next pass asks only for
                // them.
                this.CVListTemp = this.CVListTemp.FindAll(delegate (t_CV_XMLFile_Handler.CVTreeNode Item) {
                    return !Item.answered;
                });
                text = string.Concat(new object[] { "%%INFO: ", this.CVListTemp.Count, " missing answers found. CountOfNoAnswer = ", this.CountOfNoAnswer, "\n" });
                this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                if (this.CVListTemp.Count > 0)
                {
                    // NrOfEquelNoAnswers counts consecutive checks that end with the same number
                    // of missing CVs, and resets when that number drops. LastCountOfNoAnswers
                    // starts at 0, so with 5 CVs never answered the first check records 5, the
                    // next checks raise the counter to 1 through 5, and the sixth check ends
                    // reading.
                    if (this.LastCountOfNoAnswers > this.CVListTemp.Count)
                    {
                        this.NrOfEquelNoAnswers = 0;
                    }
                    if (this.LastCountOfNoAnswers == this.CVListTemp.Count)
                    {
                        this.NrOfEquelNoAnswers++;
                    }
                    // SUSI CVs get their two reads again on the retry pass.
                    foreach (t_CV_XMLFile_Handler.CVTreeNode node in this.CVListTemp)
                    {
                        if (Convert.ToInt32(node.CV) >= this.SusiCVBeginOf)
                        {
                            node.ReadCountSUSI = 2;
                        }
                    }
                    if (this.DebugLevel > 1)
                    {
                        text = string.Concat(new object[] { "%%DB1INFO: CVListTemp.Count = ", this.CVListTemp.Count, ", LastCountOfNoAnswers = ", this.LastCountOfNoAnswers, ", NrOfEquelNoAnswers = ", this.NrOfEquelNoAnswers, "\n" });
                        this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                    }
                    this.LastCountOfNoAnswers = this.CVListTemp.Count;
                    // CountOfNoAnswer counts passes in which no CV got an answer. It is only
                    // logged and does not end reading here.
                    if (num2 == this.CVListTemp.Count)
                    {
                        this.CountOfNoAnswer++;
                    }
                    else
                    {
                        this.CountOfNoAnswer = 0;
                    }
                    text = "%%INFO: CountOfNoAnswer = " + this.CountOfNoAnswer + "\n";
                    this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                    if (this.NrOfEquelNoAnswers > 4)
                    {
                        state = 2;
                    }
                    else
                    {
                        // The retry pass starts at index 0 through a recursive call, which sends
                        // the first batch and returns.
                        this.CVListTempIndex = 0;
                        this.SendReadNextSubCV();
                    }
                }
                else
                {
                    // Every CV was answered, so the run ends normally.
                    state = 2;
                }
            }
            if (state == 2)
            {
                // The report appears only when reading gave up with fewer answers than
                // NumberOfCVMax, the list size taken when the progress bar was set up.
                if ((this.NrOfEquelNoAnswers > 4) && (this.AnswerCount != this._CVReadWriteStatus.NumberOfCVMax))
                {
                    string str2 = "-";
                    // ReadInfoFromDecoder selects wording about firmware or decoder-type
                    // detection, and manufacturer ID 0x61 adds a firmware note.
                    if (this.ReadInfoFromDecoder)
                    {
                        str2 = "Only " + Convert.ToString(this.AnswerCount) + " of " + Convert.ToString(this._CVReadWriteStatus.NumberOfCVMax) + " CVs were answered.\n";
                        str2 = str2 + "Firmeware-Version and/or Decodertype are not correcly detected. \nMay be, the related CV's are not availabel in the Firmware-Version of the Decoder.\n";
                        if (this.delang)
                        {
                            str2 = "Nur " + Convert.ToString(this.AnswerCount) + " von " + Convert.ToString(this._CVReadWriteStatus.NumberOfCVMax) + " CVs wurden beantwortet.\n";
                            str2 = str2 + "Die Firmwareversion und/oder der Decoder wurden nicht erkannt.\nEvtl. sind die benötigten CV's in dieser Firmware-Version nicht vorhanden.\n";
                        }
                        if (this.ManufacturerID == 0x61)
                        {
                            if (this.delang)
                            {
                                str2 = str2 + "\nNur die Doehler+Haass Sounddecoder SD16A, SD18A, SD21A mit Firmware 1.05 \nund SD10A mit Firmware 1.07, liefern die benötigten Informationen.\n";
                                str2 = str2 + "Alle anderen Decoder von Doehler+Haass können dies zur Zeit noch nicht.\n";
                            }
                            else
                            {
                                str2 = str2 + "\nYou need Firmware version 1.05 on the Doehler+Haass Sounddecoder SD16A, SD18A, SD21A \nand version 1.07 on SD10A, to read this information.\n";
                                str2 = str2 + "All other Decoder from Doehler+Haass don't supply this information.\n";
                            }
                        }
                    }
                    else
                    {
                        str2 = "Only " + Convert.ToString(this.AnswerCount) + " of " + Convert.ToString(this._CVReadWriteStatus.NumberOfCVMax) + " CVs were answered.\n";
                        str2 = str2 + "May be we ask for CVs, the decoder has not defined.\n";
                        if (this.delang)
                        {
                            str2 = "Nur " + Convert.ToString(this.AnswerCount) + " von " + Convert.ToString(this._CVReadWriteStatus.NumberOfCVMax) + " CVs wurden beantwortet.\n";
                            str2 = str2 + "Evtl. wurden CVs abgefragt, die im Dekoder nicht definiert sind.\n";
                        }
                    }
                    MessageBox.Show(str2);
                    this.RTB_CVMessages.Clear();
                    this.RTB_CVMessages.AppendText(str2);
                    // The CVs still missing are listed in RTB_CVMessages with their number and
                    // description.
                    this.CVListTemp = this.CVListTemp.FindAll(delegate (t_CV_XMLFile_Handler.CVTreeNode Item) {
                        return !Item.answered;
                    });
                    text = "%%INFO: " + this.CVListTemp.Count + " missing answers found. \n";
                    foreach (t_CV_XMLFile_Handler.CVTreeNode node2 in this.CVListTemp)
                    {
                        text = "CV " + string.Format("{0:00}", node2.CV) + ", " + node2.Description + "\n";
                        this.RTB_CVMessages.AppendText(text);
                    }
                }
                // Teardown for both the normal end and giving up: nothing more is awaited, the
                // command station state is restored and the timeout is stopped.
                this.WaitAction = 0;
                this.WaitForMSGVendor = false;
                this.PrepareInterface(false);
                this._TimeOut.Stop();
            }
        }

        /// <summary>
        /// Re-reads one CV by making it the only entry of CVListTemp. For id 0 it resets the
        /// counters and runs the normal read sequence with WaitAction 49, the decimal form of 0x31,
        /// so answers go through SendReadNextSubCV and its end-of-list check. For id 1 it sends one
        /// programming-track read and starts the timeout, without setting WaitAction or calling
        /// PrepareInterface. Other ids send nothing.
        /// </summary>
        private void SendReadCV(t_CV_XMLFile_Handler.CVTreeNode _ReadModel)
        {
            string cV = _ReadModel.CV;
            this.CVListTemp.Clear();
            this.CVListTempIndex = 0;
            // A SUSI CV gets two reads again, and answered is cleared so the CV is read even if it
            // was answered before.
            if (Convert.ToInt32(_ReadModel.CV) >= this.SusiCVBeginOf)
            {
                _ReadModel.ReadCountSUSI = 2;
            }
            _ReadModel.answered = false;
            this.CVListTemp.Add(_ReadModel);
            if (this.TB_POMAdress.Text != null)
            {
                switch (this._Interfaces.DSystem.id)
                {
                    case 0:
                        this.WaitAction = 49;
                        this.CountOfNoAnswer = 0;
                        this.LastCountOfNoAnswers = 0;
                        this.NrOfEquelNoAnswers = 0;
                        this.AnswerCount = 0;
                        this.InitCVProgressBar();
                        this.PrepareInterface(true);
                        this.SendReadNextSubCV();
                        break;

                    case 1:
                    {
                        byte[] buffer = this._BiDiBTRACK.MakeReadOneCVParameter(2, cV, "0");
                        this.OnNewMessage(this._Interfaces.DSystem.adr, 0x6f, "MSG_CS_PROG", buffer);
                        this._TimeOut.Start();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the next write from CVListTemp, or ends the write run when the list is exhausted.
        /// CVs marked rw, h or wo whose Value differs from NewValue are written; all others are
        /// skipped. For id 0, writes are batched by SendPOMWriteMsg and the loop runs until a batch
        /// goes out. For id 1, each call writes one CV on the programming track and waits for its
        /// answer. For id 0 with two changed CVs, both are queued, and the second hits the end, so
        /// the batch is flushed and 1 returned. The next answer calls back with the index past the
        /// end, giving state 2 and teardown.
        /// </summary>
        private void SendWriteNextSubCV()
        {
            string text;
            int state = 0;
            if (this.DebugLevel > 1)
            {
                text = "%%DB1INFO: SendWriteNextSubCV() entry: CVListTempIndex = " + this.CVListTempIndex + ", CVListTemp.Count = " + this.CVListTemp.Count + "\n";
                this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
            }
            if (this.CVListTemp.Count > this.CVListTempIndex)
            {
                // Only CV nodes are handled; any other entry at this index leaves state at 0 without
                // entering the loop, so no end handling runs.
                if (this.CVListTemp[this.CVListTempIndex].NodeName.CompareTo("CV") == 0)
                {
                    while (state == 0)
                    {
                        bool nothingToWrite = false;
                        this._TNModel = this.CVListTemp[this.CVListTempIndex];
                        if (((this._TNModel.ReadWrite.CompareTo("rw") == 0) || (this._TNModel.ReadWrite.CompareTo("h") == 0)) || (this._TNModel.ReadWrite.CompareTo("wo") == 0))
                        {
                            if (this._TNModel.Value.CompareTo(this._TNModel.NewValue) != 0)
                            {
                                // The index moves forward before a write is sent; for a skipped
                                // CV (nothingToWrite set) it moves forward below.
                                this.CVListTempIndex++;
                                switch (this._Interfaces.DSystem.id)
                                {
                                    case 0:
                                        if (this.DebugLevel > 1)
                                        {
                                            text = "%%DB1INFO: SendWriteNextSubCV() DigitalSystemID.BiDiBPom, CV" + this._TNModel.CV + "\n";
                                            this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                                        }
                                        state = this.SendPOMWriteMsg();
                                        break;

                                    case 1:
                                    {
                                        if (this.DebugLevel > 1)
                                        {
                                            text = string.Concat(new object[] { "%%DB1INFO: SendWriteNextSubCV() DigitalSystemID.BiDiBTrack, CV", this._TNModel.CV, ", value = ", this._TNModel.Value, ", NewValue = ", this._TNModel.NewValue, "\n" });
                                            this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                                        }
                                        byte[] buffer = this._BiDiBTRACK.MakeWriteOneCVParameter(4, this._TNModel.CV, this._TNModel.NewValue);
                                        this.OnNewMessage(this._Interfaces.DSystem.adr, 0x6f, "MSG_CS_PROG", buffer);
                                        this.WaitAction = 0x41;
                                        state = 1;
                                        this._TimeOut.Start();
                                        break;
                                    }
                                }
                                // Set after each written CV so VendorMsg handles the answer; it is
                                // set even when a POM write was only queued.
                                this.WaitForMSGVendor = true;
                            }
                            else
                            {
                                nothingToWrite = true;
                            }
                        }
                        else
                        {
                            nothingToWrite = true;
                        }
                        if (nothingToWrite && (this.DebugLevel > 1))
                        {
                            text = "%%D1BINFO: CV" + this._TNModel.CV + " is read only or nothing to write.\n";
                            this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                        }
                        if (nothingToWrite)
                        {
                            this.CVListTempIndex++;
                            if (this.CVListTemp.Count <= this.CVListTempIndex)
                            {
                                // When the list ends on skipped CVs, queued writes and their
                                // read-backs are flushed here, writes first.
                                if (this.BiDiBMsgList.Count > 0)
                                {
                                    this.SendMessageList(this.BiDiBMsgList);
                                    this.BiDiBMsgCount = 0;
                                    this.BiDiBMsgList.Clear();
                                    this.SendMessageList(this.BiDiBMsgPOMReadList);
                                    this.BiDiBMsgPOMReadList.Clear();
                                }
                                state = 2;
                            }
                        }
                        if (this.DebugLevel > 1)
                        {
                            text = "%%DB1INFO: SendWriteNextSubCV() down: CVListTemp.Count = " + Convert.ToString(this.CVListTemp.Count) + " CVListTempIndex = " + Convert.ToString(this.CVListTempIndex) + "\n";
                            this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                        }
                    }
                }
            }
            else
            {
                state = 2;
            }
            // Teardown clears WaitAction and the wait flag and restores the command station state
            // for the programming track.
            if (state == 2)
            {
                if (this.DebugLevel > 1)
                {
                    text = "%%DB1INFO: SendWriteNextSubCV() exit: CVListTemp.Count = " + Convert.ToString(this.CVListTemp.Count) + " CVListTempIndex = " + Convert.ToString(this.CVListTempIndex) + ", cvloop = " + state + "\n";
                    this.OnRemoteTxtMessage(text, this._NodeAdr, true, true);
                }
                this.WaitAction = 0;
                this.WaitForMSGVendor = false;
                this.PrepareInterface(false);
            }
        }

    }
}
