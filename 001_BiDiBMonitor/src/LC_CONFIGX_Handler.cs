/*
 * Reads the configuration of every port of one BiDiB node on a thread of its own, asking for one
 * port at a time with MSG_LC_CONFIGX_GET and filling the node's PortList with one PortListItem and
 * its parameters for each port. GetAllPortInfos resets the shared state and prepares the list.
 * ReadEveryPort then walks the port types and port indexes, sending one request and blocking on an
 * AutoResetEvent. Replies posted into a queue reach MessageQueue_Enqueued, which checks each one
 * against the current type and index, parses it and releases the wait; a 1500 ms timer releases
 * the wait instead and ends the scan. Requests and log text leave through events raised to the
 * master, and after the scan each input port is queried for its key state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Timers;
using BiDiBLib;

namespace BiDiBMonitor
{
    /// <summary>
    /// One instance serves one scan: the thread is created in the constructor and NodeToAsk must be
    /// set before Start. The fields below form the scan cursor, which the scanning thread, the
    /// queue handler and the timer callback all share.
    /// </summary>
    public class LC_CONFIGX_Handler
    {
        // Common
        byte[] _NodeAdr = new byte[4];
        private Thread LC_CONFIGX_Handler_Thread;
        /// <summary>
        /// Must be set before Start; the scan reads its address, protocol version, features, debug
        /// level and PortList, and writes its status flags.
        /// </summary>
        public BiDiBnode NodeToAsk;
        /// <summary>
        /// Blocks ReadEveryPort after each request. MessageQueue_Enqueued sets it when a reply is
        /// complete, and the timeout handler sets it on timeout; as an AutoResetEvent, each Set
        /// releases one WaitOne and then resets.
        /// </summary>
        private AutoResetEvent _waitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Supplies PortTypeList, whose entries pair a port enum with the node feature whose value
        /// is the number of ports of that type.
        /// </summary>
        PortTypeHandler _PortTypeH = new PortTypeHandler();

        /// <summary>
        /// Per-request timeout: it is started after each send and stopped when a matching reply
        /// arrives.
        /// </summary>
        System.Timers.Timer
            _Timer_WaitFor_MSG_LC_CONFIGX = new System.Timers.Timer();               // _X_ Timer

        /// <summary>
        /// WaitFor_MSG_LC_CONFIGX is true while a request is outstanding; AllPortsDone marks the
        /// current type as finished; FirstRound picks the first type without advancing;
        /// WaitTimeOut, set by the timer, ends the scan.
        /// </summary>
        bool
            WaitFor_MSG_LC_CONFIGX,
            AllPortsDone,
            FirstRound,
            WaitTimeOut;

        string ErrorMessage,
                ErrorMessageHead;

        /// <summary>
        /// Index into PortTypeList of the type being read; PortIndex below is the next port number
        /// to request within that type.
        /// </summary>
        int PortTypeIndex;

        // Variables to distunguish different ports in a group of i.e. outports
        byte
            PortIndex,
            _SPORTCount = 0,
            _LPORTCount = 0,
            _SERVOCount = 0,
            _SOUNDCount = 0,
            _MOTORCount = 0,
            _ANALOGCount = 0,
            _BACKLIGHTCount = 0,
            _INPUTCount = 0
            ;

        /// <summary>
        /// Replies handed to PostMessage are buffered here; its Enqueued event drives
        /// MessageQueue_Enqueued once the scan has attached the handler.
        /// </summary>
        BiDiBMessageQueue<MessageQueueItem> MessageQueue = new BiDiBMessageQueue<MessageQueueItem>();
        /// <summary>
        /// Feature of the current port type, whose value is the number of ports to request; when it
        /// is null the node lacks that feature and ReadEveryPort skips the type.
        /// </summary>
        private NodeFeature nf;

        /// <summary>
        /// The thread is created here but not started, so event handlers and NodeToAsk can be set
        /// before Start.
        /// </summary>
        internal LC_CONFIGX_Handler()
        {
            LC_CONFIGX_Handler_Thread = new Thread(GetAllPortInfos);
        }

        /// <summary>
        /// A Thread object cannot be started twice, so each new scan needs a new handler.
        /// </summary>
        internal void Start()
        {
            LC_CONFIGX_Handler_Thread.Start();
        }

        /// <summary>
        /// Closes the queue before aborting the thread; GetAllPortInfos also calls this at its own
        /// end.
        /// </summary>
        internal void Abort()
        {
            MessageQueue.Close();
            LC_CONFIGX_Handler_Thread.Abort();
        }

        internal bool IsAlive()
        {
            return LC_CONFIGX_Handler_Thread.IsAlive;
        }

        /// <summary>
        /// Hands a received message to the queue; the scan only looks at it through the Enqueued
        /// handler.
        /// </summary>
        internal void PostMessage(MessageQueueItem message)
        {
            MessageQueue.Submit(message);
        }

        /// <summary>
        /// Thread body. It resets the cursor and the per-type counters so that flat indexes start
        /// at 0, runs the scan, then marks the node as done and asks for input states.
        /// </summary>
        public void GetAllPortInfos()
        {
            nf = null;
            FirstRound = true;
            AllPortsDone = false;
            WaitTimeOut = false;
            _SPORTCount = 0;
            _LPORTCount = 0;
            _SERVOCount = 0;
            _SOUNDCount = 0;
            _MOTORCount = 0;
            _ANALOGCount = 0;
            _BACKLIGHTCount = 0;
            _INPUTCount = 0;

            NodeToAsk.LC_CONFIGX_Running = true; // Bereits abgefragt block further Node probing

            ErrorMessageHead = "%%LC_CONFIGX_Handler: ";

            if (NodeToAsk != null)
            {
                // The address is copied once; every request and log line of this scan uses this
                // array.
                _NodeAdr[0] = this.NodeToAsk.adr1;
                _NodeAdr[1] = this.NodeToAsk.adr2;
                _NodeAdr[2] = this.NodeToAsk.adr3;
                _NodeAdr[3] = this.NodeToAsk.adr4;

                // LC_CONFIGX needs a protocol above V0.5, meaning any major version above 0 or
                // minor 6 and up. For example, V0.5 fails both tests and only logs the refusal,
                // while V0.6 passes.
                if (this.NodeToAsk.pw1 > 0 || this.NodeToAsk.pw2 > 5)
                {
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "---------- Start ---------- at protocol V" + this.NodeToAsk.pw1 + "." + this.NodeToAsk.pw2 + "\n", _NodeAdr, true, true);
                    }
                    // An existing list is emptied rather than replaced, and ports are created
                    // again as replies arrive.
                    if (this.NodeToAsk.PortList != null)
                    {
                        this.NodeToAsk.PortList.Clear();
                    }
                    else
                    {
                        this.NodeToAsk.PortList = new List<PortListItem>();
                    }
                    // An empty type list means there is nothing to ask for, so the request loop is
                    // skipped.
                    _PortTypeH.GeneratePortTypeList();
                    if (_PortTypeH.PortTypeList.Count > 0)
                    {
                        WaitTimeOut = false;
                        //loop through all Port-Types
                        PortTypeIndex = 0;
                        PortIndex = 0;
                        // The timer handler and the Enqueued handler must be in place before
                        // ReadEveryPort sends its first request, or that request's reply or
                        // timeout would not be handled.
                        InitWaitForMessageTimer();
                        //Attach event
                        MessageQueue.Enqueued += new EventHandler(MessageQueue_Enqueued);
                        // Blocks this thread until every type is read or a timeout occurs.
                        ReadEveryPort();
                    }
                    else
                    {
                        if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                        {
                            OnTxtMessage(ErrorMessageHead + "No Portdefintions found in XML-File (ScriptLaguage.bidib)\n", _NodeAdr, true, true);
                        }
                    }
                }
                else
                {
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "LC_CONFIGX-Messages not supported on protocol V" + this.NodeToAsk.pw1 + "." + this.NodeToAsk.pw2 + "\n", _NodeAdr, true, true);
                    }
                }
            }
            else
            {
                if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                {
                    OnTxtMessage(ErrorMessageHead + "Node not defined. \n", _NodeAdr, true, true);
                }
            }

            // These steps run whether the scan ran, was skipped or stopped on a timeout, so
            // Running is cleared and Done is set in each of these cases.
            NodeToAsk.LC_CONFIGX_Done = true;   // Ask for Port-Status at Startup only
            AskForInputStatus(NodeToAsk);
            this.NodeToAsk.LC_CONFIGX_Running = false;

            // Ends the scan by calling Abort, which closes the queue and aborts the handler thread
            // this method runs on.
            Abort();
        }

        /// <summary>
        /// Sends one MSG_LC_KEY_QUERY for each input port in PortList, with the port number as its
        /// only parameter byte. Ports that answered as not available stay in the list and are
        /// queried too.
        /// </summary>
        private void AskForInputStatus(BiDiBnode bn)
        {
            byte[] bl1 = new byte[1];

            if (bn.PortList.Count > 0)
            {
                foreach (PortListItem portitem in bn.PortList)
                {
                    if (portitem.Enum == (int)PortType._INPUT)
                    {
                        bl1[0] = portitem.Number;
                        OnNewMessage(_NodeAdr, (int)MSG.BIDIB_MSG_LC_KEY_QUERY, "MSG_LC_KEY_QUERY", bl1);
                    }
                }
            }
        }

        /// <summary>
        /// Take one Message from the FIFO buffer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageQueue_Enqueued(object sender, EventArgs e)
        {
            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage(ErrorMessageHead + "Enqueued Event started\n", _NodeAdr, true, true);
            }

            // One message is taken per event. A message that is not the expected answer is dropped
            // without releasing ReadEveryPort, so only a later matching reply or the timer ends
            // that wait.
            MessageQueueItem _mqi = new MessageQueueItem();
            if (MessageQueue.Count() > 0)
            {
                _mqi = MessageQueue.GetMessage();
                // Is it an unexpected message?
                int i = _mqi.position;
                byte _msgnenum = _mqi.msgnenum;
                string _hs = BitConverter.ToString(_mqi.message);
                string ReceivedMessageStr = _hs.Replace("-", " ");

                // AllowedAnswers holds the two message types accepted for the request, and
                // ProcessMessage treats index 1 as port not available. The position field points
                // at the port enum inside the message, with the port number after it. A reply must
                // match the current type and the last requested index; PortIndex was incremented
                // when the request was sent, hence PortIndex - 1. For example, after port 3 was
                // requested PortIndex is 4 and the reply must carry 3.
                if ((_mqi.AllowedAnswers[0] == _msgnenum)
                    || (_mqi.AllowedAnswers[1] == _msgnenum))
                {
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "msg: 0x" + string.Format("{0:x2}", _msgnenum)
                                                                    + ", _mqi.AllowedAnswers[0] = " + string.Format("{0:x2}", _mqi.AllowedAnswers[0])
                                                                    + ", _mqi.AllowedAnswers[1] = " + string.Format("{0:x2}", _mqi.AllowedAnswers[1])
                                                                    + "\n", _NodeAdr, true, true);
                    }
                    // Is it the reply to the expected message?
                    // Compare the port enumaration
                    if ((i >= 0) && (i + 1 < _mqi.message.Length)
                        && (_mqi.message[i] == _PortTypeH.PortTypeList[PortTypeIndex].portenum)
                        && (_mqi.message[i + 1] == (byte)(PortIndex - 1)))
                    {
                        if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                        {
                            OnTxtMessage(ErrorMessageHead + "_PortTypeH.PortEnum: 0x" + string.Format("{0:x2}", _PortTypeH.PortTypeList[PortTypeIndex].portenum)
                                                                        + ", PortIndex = " + string.Format("{0:x2}", (byte)(PortIndex - 1))
                                                                        + "\n", _NodeAdr, true, true);
                        }
                        // A port info has been received in response to the previous command
                        // stop the timer
                        _Timer_WaitFor_MSG_LC_CONFIGX.Stop();
                        // change the state of the WaitFor-Flags
                        WaitFor_MSG_LC_CONFIGX = false;
                        WaitTimeOut = false;
                        bool x = false;
                        // Extract the message and put it on the port
                        x = ProcessMessage(_mqi);
                        // ProcessMessage returns true when the parameters reached the 0xFF end
                        // marker. In that case the wait flag and timer are re-armed and
                        // ReadEveryPort stays blocked until another matching reply or the timeout;
                        // otherwise the handle is set and the next request can go out.
                        if (x)
                        {
                            WaitFor_MSG_LC_CONFIGX = true;
                            _Timer_WaitFor_MSG_LC_CONFIGX.Start();
                        }
                        else
                        {
                            _waitHandle.Set();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores one accepted reply in PortList and returns the end-marker result of
        /// ProcessParameter, or false for a not-available reply.
        /// </summary>
        private bool ProcessMessage(MessageQueueItem _mqi)
        {
            byte
                _PortEnum = 0,
                _PortNum = 0;
            bool EndOfList = false;

            // Get the PortEnum and the PortNum from the message
            _PortEnum = _mqi.message[_mqi.position + 0];
            _PortNum = _mqi.message[_mqi.position + 1];
            // The key joins enum and number, so ports of different types with the same number stay
            // apart; for example, enum 0x02 and port 0x05 give 0x0205.
            ushort PortKey = (ushort)((_PortEnum << 8) + _PortNum);
            if (NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage(ErrorMessageHead + "PM: PortKey: 0x" + string.Format("{0:x4}", PortKey)
                                            + ", PortEnum = " + string.Format("{0:x2}", _PortEnum)
                                            + ", PortIndex = " + string.Format("{0:x2}", _PortNum)
                                            + "\n", _NodeAdr, true, true);
            }
            // Search for that port, if no object found create one

            PortListItem _pli = NodeToAsk.PortList.Find(Item => Item.key == PortKey);
            // NewPort is taken before the item is added, so only the first reply for a key assigns
            // a flat index.
            bool NewPort = _pli == null;
            if (_pli == null)
            {
                _pli = new PortListItem();
                _pli.key = PortKey;
                _pli.Number = _PortNum;
                _pli.Enum = _PortEnum;
                if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                {
                    OnTxtMessage(ErrorMessageHead + "PM: NodeToAsk.PortList.Add(_pli)\n", _NodeAdr, true, true);
                }
                NodeToAsk.PortList.Add(_pli);
            }
            // Dissect the list of parameters and put it into the port
            if (_mqi.AllowedAnswers[1] == _mqi.msgnenum)
            {
                if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                {
                    OnTxtMessage(ErrorMessageHead + "PM: MSG_LC_NA\n", _NodeAdr, true, true);
                }
                // A not-available reply marks the port invalid and drops any parameters an earlier
                // reply stored; EndOfList stays false, so the caller releases the wait.
                _pli.ValidPort = false;
                _pli.PortParameterList.Clear();
            }
            else
            {
                _pli.ValidPort = true;
                // Parameters are merged into the existing item, and ProcessParameter may retype
                // the port through parameter 0x81.
                EndOfList = ProcessParameter(_mqi, ref _pli);
            }

            // A port continued in a second reply keeps its flat index.
            if (NewPort)
            {
                // The flat index is assigned after parsing, so a type set by parameter 0x81
                // decides which counter is used.
                SetFlatPortNumber(_pli);
            }

            // Debug, Show values in the port
            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage(ErrorMessageHead + "PM: PortEnum: 0x" + string.Format("{0:x2}", _PortEnum) + ", PortNum = " + string.Format("{0:x2}", _PortNum)
                                                            + ", Num of Params: " + _pli.PortParameterList.Count()
                                                            + "\n", _NodeAdr, true, true);
            }
            return EndOfList;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_mqi"></param>
        /// <param name="_pli"></param>
        /// <returns></returns>
        private bool ProcessParameter(MessageQueueItem _mqi, ref PortListItem _pli)
        {
            // Parses enum/value pairs after the port number until the 0xFF marker or the end of
            // the message, and returns true only if 0xFF was seen. The variable j collects one
            // parameter's value.
            uint j = 0;
            bool EndOfList = false;
            // message[1] is the LENGTH byte, which counts the bytes after itself: the message ends
            // before index LENGTH + 2; clipped to the buffer length so the loop never reads past it.
            int k = _mqi.message[1];
            // For example, a 12-byte buffer with LENGTH 8 gives k = 10, so the last two bytes are
            // not read; LENGTH 20 gives 22, which is clipped to 12.
            k += 2;
            if (k > _mqi.message.Length)
            {
                k = _mqi.message.Length;
            }
            // Skips the port enum and port number that ProcessMessage already read.
            int i = _mqi.position + 2;

            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage(ErrorMessageHead + "PP: " + BitConverter.ToString(_mqi.message) + "\n", _NodeAdr, true, true);
            }

            while ((i < k) && (!EndOfList))
            {
                byte _ParamEnum = _mqi.message[i];
                i++;
                // 0xFF ends the list and carries no value bytes.
                if (_ParamEnum == 0xFF)
                {
                    EndOfList = true;
                }
                else
                {
                    // Find a parameter with that enum
                    PortParamItem pp = _pli.PortParameterList.Find(Item => Item.Enum == _ParamEnum);
                    // The enum decides the value width: below 0x40 one byte, 0x40 to 0x7E two
                    // bytes, and 0x7F and up three bytes. For example, 0x41 followed by bytes 34
                    // 12 gives 0x1234, low byte first.
                    int valueBytes = (_ParamEnum >= 0x7F) ? 3 : ((_ParamEnum >= 0x40) ? 2 : 1);
                    // A parameter whose value bytes would run past k is dropped and parsing stops,
                    // leaving EndOfList false.
                    if (i + valueBytes > k)
                    {
                        break;
                    }
                    // A parameter already in the list takes the value of its own bytes again.
                    if (pp == null)
                    {
                        pp = new PortParamItem();
                        pp.Enum = _ParamEnum;
                        _pli.PortParameterList.Add(pp);
                    }
                    // The values array keeps the raw bytes while j assembles them little-endian
                    // into Value; the first value byte resets j for each parameter.
                    pp.values[0] = _mqi.message[i];
                    j = _mqi.message[i++];
                    if (_ParamEnum >= 0x40)
                    {
                        pp.values[1] = _mqi.message[i];
                        j += (uint)_mqi.message[i++] << 8;
                    }

                    if (_ParamEnum >= 0x7F)
                    {
                        pp.values[2] = _mqi.message[i];
                        j += (uint)_mqi.message[i++] << 16;
                        // Save also the port type Enum, neccessary at Accessories
                        if (_ParamEnum == 0x81)    // always the same Param Num
                        {
                            // The first value byte of parameter 0x81 replaces the port's Enum,
                            // while the key built from the reply's enum stays unchanged.
                            _pli.Enum = pp.values[0];
                        }
                    }
                    pp.Value = j;
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "PP: ParameterEnum: 0x" + string.Format("{0:x2}", pp.Enum)
                                                                    + ", PortNum = " + string.Format("{0:x8}", pp.Value)
                                                                    + ", Num of Params: " + _pli.PortParameterList.Count()
                                                                    + "\n", _NodeAdr, true, true);
                    }
                }
            }
            return EndOfList;
        }

        /// <summary>
        /// Request loop of the scan. Each pass either moves on to the next port type, or sends
        /// MSG_LC_CONFIGX_GET for one port and blocks until the reply handler or the timer releases
        /// it. It stops on a timeout or after the last type, and the return value is always 0.
        /// </summary>
        private byte ReadEveryPort()
        {
            byte _Ret = 0;
            bool BoolPortTypeHandling = false;
            int Value = 0;

            // Search for the NodeFeature
            NodeFeature _nf = new NodeFeature();

            // If the node reports FEATURE_CTRL_PORT_PROGRAMMING with a value above 0, all ports
            // are read in one pass. That value serves as the count and 0 as the type byte, instead
            // of one pass for each PortTypeList entry.
            _nf = NodeToAsk.Fet.Find(Item => Item.FetID == (int)FeatureEnum.FEATURE_CTRL_PORT_PROGRAMMING);      //New coding allows all PortTypes in one pass
            if (_nf != null)
            {
                Value = _nf.value;
                if (Value > 0)
                {
                    BoolPortTypeHandling = true;
                }
            }

            while (true)
            {
                if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                {
                    OnTxtMessage(ErrorMessageHead + "ReadEveryPort() ------------------------------------------ \n", _NodeAdr, true, true);
                }
                // Check WaitFor Flags and Timeout
                if (WaitTimeOut)
                {
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "WaitTimeOut == true\n", _NodeAdr, true, true);
                    }
                    // A single missing reply ends the whole scan, and the remaining ports and
                    // types are not requested.
                    _Timer_WaitFor_MSG_LC_CONFIGX.Stop();
                    break;
                }
                // Test for end of queue and all Ports Type done; the one pass of the
                // port-programming feature covers every type.
                if (!WaitTimeOut
                    && (BoolPortTypeHandling || PortTypeIndex >= ((_PortTypeH.PortTypeList.Count - 1))) && AllPortsDone)
                {
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "PortTypeIndex >= _PortTypeH._PortTypeList.Count\n", _NodeAdr, true, true);
                    }
                    // Finished once the current type is done and is the last one in PortTypeList,
                    // or directly after the single pass in port-programming mode.
                    _Timer_WaitFor_MSG_LC_CONFIGX.Stop();
                    break;
                }
                // On the first pass, or after a type the node has no feature for, the feature for
                // PortTypeIndex is chosen, advancing the index on every pass but the first. A null
                // feature leads to AllPortsDone below and so to the next type.
                if (FirstRound || nf == null)
                {
                    //Select the list of PortType
                    if (FirstRound == false)
                    {
                        PortTypeIndex++;
                    }
                    if (BoolPortTypeHandling)
                    {
                        nf = NodeToAsk.Fet.Find(Item => Item.FetID == (int)FeatureEnum.FEATURE_CTRL_PORT_PROGRAMMING);
                    }
                    else
                    {
                        nf = NodeToAsk.Fet.Find(Item => Item.FetID == _PortTypeH.PortTypeList[PortTypeIndex].portfeature);
                    }
                    AllPortsDone = false;
                    FirstRound = false;
                    WaitFor_MSG_LC_CONFIGX = false;
                    PortIndex = 0;
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "FirstRound == true, PortTypeIndex = " + PortTypeIndex + "\n", _NodeAdr, true, true);
                    }
                }
                else
                {
                    if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                    {
                        OnTxtMessage(ErrorMessageHead + "(1)PortIndex = " + PortIndex + ", PortTypeIndex = " + PortTypeIndex + ", nf.value = " + nf.value + "\n", _NodeAdr, true, true);
                        OnTxtMessage(ErrorMessageHead + "(1)WaitFor_MSG_LC_CONFIGX = " + WaitFor_MSG_LC_CONFIGX
                                                    + ", PortTypeIndex = " + PortTypeIndex
                                                    + ", nf.value = " + nf.value + "\n",
                                                    _NodeAdr, true, true);
                    }
                    // All ports of this type have been requested, so the loop moves to the next
                    // entry and starts its index at 0; a null feature found here is handled by the
                    // branch above on the next pass.
                    if (PortIndex >= nf.value)
                    {
                        PortTypeIndex++;
                        nf = NodeToAsk.Fet.Find(Item => Item.FetID == _PortTypeH.PortTypeList[PortTypeIndex].portfeature);
                        if (nf != null)
                        {
                            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                            {
                                OnTxtMessage(ErrorMessageHead + "(2)PortIndex = " + PortIndex + ", PortTypeIndex = " + PortTypeIndex + ", nf.value = " + nf.value + "\n", _NodeAdr, true, true);
                            }
                        }
                        PortIndex = 0;
                        AllPortsDone = false;
                    }
                }
                // A request is sent only when a feature exists and no reply is outstanding.
                if (nf != null && (!WaitFor_MSG_LC_CONFIGX))
                {
                    if (nf.value > 0)
                    {
                        if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                        {
                            OnTxtMessage(ErrorMessageHead + "PortIndex = " + PortIndex + ", portenum = " + _PortTypeH.PortTypeList[PortTypeIndex].portenum + ", nf.value = " + nf.value + "\n", _NodeAdr, true, true);
                        }
                        byte[] bl1 = new byte[2];
                        //if feature = FEATURE_CTRL_PORT_PROGRAMMING => no query of the PortType
                        if (BoolPortTypeHandling)
                        {
                            bl1[0] = 0;
                        }
                        else
                        {
                            bl1[0] = _PortTypeH.PortTypeList[PortTypeIndex].portenum;
                        }

                        // Post-increment: the request carries the old index, which the reply
                        // handler compares against PortIndex - 1.
                        bl1[1] = PortIndex++;
                        // Spaces consecutive requests by at least 10 ms.
                        Thread.Sleep(10);
                        OnNewMessage(_NodeAdr, (int)MSG.BIDIB_MSG_LC_CONFIGX_GET, "MSG_LC_CONFIGX_GET", bl1);
                        WaitFor_MSG_LC_CONFIGX = true;
                        //start the timeout timer
                        if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
                        {
                            OnTxtMessage(ErrorMessageHead + "_Timer_WaitFor_MSG_LC_CONFIGX.Start()\n", _NodeAdr, true, true);
                        }
                        _Timer_WaitFor_MSG_LC_CONFIGX.Start();
                        // Blocks until MessageQueue_Enqueued sets the handle for the matching
                        // reply, or the timer sets it on timeout.
                        _waitHandle.WaitOne();
                    }
                    else
                    {
                        // A feature value of 0 means the type has no ports; setting PortIndex to 1
                        // makes the check below mark the type as done.
                        PortIndex = 1;
                    }

                    // For example, with nf.value 3, requests go out for ports 0, 1 and 2; after
                    // the third one PortIndex is 3 and the type is done.
                    if (PortIndex >= nf.value)
                    {
                        AllPortsDone = true;
                    }
                }
                else
                {
                    // While a reply is pending the loop polls every 10 ms. With no feature and no
                    // request outstanding, the type counts as done so that the next pass moves on.
                    if (WaitFor_MSG_LC_CONFIGX == true)
                    {
                        Thread.Sleep(10);
                    }
                    else
                    {
                        _Timer_WaitFor_MSG_LC_CONFIGX.Stop();
                        AllPortsDone = true;
                    }
                }
            }
            return _Ret;
        }

        /// <summary>
        /// BiDiB-Messages which address more than one Port, i.e. Input-Port
        /// </summary>
        public event EventHandler<MsgListEventArgs> NewMessageList
        {
            // Plain accessors around the public NewMsgListEvent, so handlers can be added under
            // either name.
            add { NewMsgListEvent += value; }
            remove { NewMsgListEvent -= value; }
        }
        public event EventHandler<MsgListEventArgs> NewMsgListEvent;

        /// <summary>
        /// Raises NewMsgListEvent with the given list and does nothing without subscribers.
        /// </summary>
        protected virtual void OnNewMessageList(List<MessageParam> ml)
        {
            MsgListEventArgs e = new MsgListEventArgs();
            e.MessageList = ml;

            if (NewMsgListEvent != null)
                NewMsgListEvent(this, e);
        }
        
        //
        // Summary:
        //     Binds a new MessageList in case of Message for different input Ports
        //
        // Parameters:
        //   ml:
        //     List of MessageParam, comment, adress, NumOfBytes and actual Message in byte
        public void SendMessageList(List<MessageParam> ml)
        {
            // Lets outside code send a message list through the same event.
            this.OnNewMessageList(ml);
        }

        /// <summary>
        /// BiDiB-Messages which are directly bound with the Master
        /// </summary>
        public event EventHandler<MsgEventArgs> NewMessage
        {
            add { NewMsgEvent += value; }
            remove { NewMsgEvent -= value; }
        }

        public event EventHandler<MsgEventArgs> NewMsgEvent;

        /// <summary>
        /// Transports Messages from LC-Confix to the Master
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="MsgNum"></param>
        /// <param name="mname"></param>
        /// <param name="nm"></param>
        protected virtual void OnNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            // Every request and key query of the scan leaves through this event, so with no
            // subscriber nothing reaches the node.
            MsgEventArgs e = new MsgEventArgs();
            e._newmessagestring = mname;
            e._newmessageparam = nm;
            e._MsgNum = MsgNum;
            e._adr = adr;

            if (NewMsgEvent != null)
                NewMsgEvent(this, e);
        }

        //
        // Summary:
        //     Forwards a new Message to the Master
        //
        // Parameters:
        //   adr:
        //     Address of the Node, 4 bytes
        //   MsgNum:
        //     Number of the message
        //   mname:
        //     Name of the message
        //   nm:
        //     Message parameters in byte
        public void OnRemoteNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            // Lets outside code send a single message to the master through this handler's event.
            this.OnNewMessage(adr, MsgNum, mname, nm);
        }

        /// <summary>
        /// BiDiB-Messages which could influence the master
        /// </summary>
        public event EventHandler<AccessoryReReadArgs> AccessoryReRead
        {
            add { AccessoryReReadEvent += value; }
            remove { AccessoryReReadEvent -= value; }
        }
        public event EventHandler<AccessoryReReadArgs> AccessoryReReadEvent;

        /// <summary>
        /// Raises AccessoryReReadEvent with only the node address; the scan itself does not raise
        /// it.
        /// </summary>
        protected virtual void OnAccessoryReRead(byte[] adr)
        {
            AccessoryReReadArgs e = new AccessoryReReadArgs();
            e._adr = adr;

            if (AccessoryReReadEvent != null)
                AccessoryReReadEvent(this, e);
        }
        //
        // Summary:
        //     When the Node has chnged a Macro-Parameter the Master has to be informed
        //
        // Parameters:
        //   adr:
        //     Address of the Node, 4 bytes
        public void OnRemoteAccessoryReRead(byte[] adr)
        {
            this.OnAccessoryReRead(adr);
        }

        /// <summary>
        /// Text messages for logging
        /// </summary>
        public event EventHandler<TxtEventArgs> TxtMessage
        {
            add { TxtMsgEvent += value; }
            remove { TxtMsgEvent -= value; }
        }
        public event EventHandler<TxtEventArgs> TxtMsgEvent;

        /// <summary>
        /// Transports text messages from LC-Confix to the Master
        /// </summary>
        /// <param name="nm"></param>
        /// <param name="adr"></param>
        /// <param name="timestamp"></param>
        /// <param name="bothlogs"></param>
        protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            // Every log line of the scan goes through here, and timestamp and bothlogs are passed
            // on unchanged as _TimeStamp and _LogToFileAndTextbox.
            TxtEventArgs e = new TxtEventArgs();
            e._newmessage = nm;
            e._adr = adr;
            e._TimeStamp = timestamp;
            e._LogToFileAndTextbox = bothlogs;

            if (TxtMsgEvent != null)
                TxtMsgEvent(this, e);
        }

        //
        // Summary:
        //     Forwards text messages to the Master
        //
        // Parameters:
        //   nm:
        //     String with the information
        //   adr:
        //     Address of the Node, 4 bytes
        public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            // Lets outside code write to the same log through this handler.
            this.OnTxtMessage(nm, adr, timestamp, bothlogs);
        }

        //
        // Summary:
        //     Prepares the Timer for message timeout
        //
        private void InitWaitForMessageTimer()
        {
            // Called once per scan before the first request; since the Elapsed handler is added
            // here, a second call would attach it twice. The 1500 ms interval applies to each
            // request on its own.
            _Timer_WaitFor_MSG_LC_CONFIGX.Elapsed += new ElapsedEventHandler(WaitFor_MSG_LC_CONFIGX_TimerEvent);
            _Timer_WaitFor_MSG_LC_CONFIGX.Interval = 1500;    //1.5 secs for timeout if no answer from the node
            // The timer stays idle until ReadEveryPort starts it with the first request.
            _Timer_WaitFor_MSG_LC_CONFIGX.Stop();
            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage(ErrorMessageHead + " Init _Timer_WaitFor_MSG_LC_CONFIGX.Interval = 500 ms.\n", _NodeAdr, true, true);
            }
        }

        /// <summary>
        /// Timeout path: it clears the wait flag, sets WaitTimeOut so ReadEveryPort breaks out,
        /// closes the queue, and sets the handle to wake the blocked loop. This log line is written
        /// at every debug level.
        /// </summary>
        private void WaitFor_MSG_LC_CONFIGX_TimerEvent(Object myObject, ElapsedEventArgs e)
        {
            _Timer_WaitFor_MSG_LC_CONFIGX.Stop();
            WaitFor_MSG_LC_CONFIGX = false;
            WaitTimeOut = true;
            OnTxtMessage(ErrorMessageHead + " Timeout: No message from Node in the last 500 ms.\n", _NodeAdr, true, true);
            MessageQueue.Close();
            _waitHandle.Set();
        }

        /// <summary>
        /// Gives each newly seen port a running number within its port type, in the order of first
        /// replies. For example, the first three servo ports found get 0, 1 and 2 whatever their
        /// port numbers are; the counters are reset at the start of GetAllPortInfos.
        /// </summary>
        private void SetFlatPortNumber(PortListItem _pli)
        {
            // Assign a Flat Index
            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage("%%FLATINDEX: INPUT = " +  _INPUTCount
                           + ", SPORT = " + _SPORTCount
                           + ", LPORT = " + _LPORTCount
                           + ", SERVO = " + _SERVOCount
                           + ", SOUND = " + _SOUNDCount
                           + ", MOTOR = " + _MOTORCount
                           + ", ANALOG = " + _ANALOGCount
                           + ", BACKLIGHT = " + _BACKLIGHTCount
                           + "\n", _NodeAdr, true, true);
            }

            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage("%%FLATINDEX: _pli.Enum = " + _pli.Enum + ", before _pli.FlatIndex= " + _pli.FlatIndex + "\n", _NodeAdr, true, true);
            }
            // An Enum not listed here leaves FlatIndex unchanged and advances no counter.
            switch (_pli.Enum)
            {
                case (int)PortType._SERVO:
                    _pli.FlatIndex = _SERVOCount++;
                    break;
                case (int)PortType._INPUT:
                    _pli.FlatIndex = _INPUTCount++;
                    break;
                case (int)PortType._SOUND:
                    _pli.FlatIndex = _SOUNDCount++;
                    break;
                case (int)PortType._MOTOR:
                    _pli.FlatIndex = _MOTORCount++;
                    break;
                case (int)PortType._SPORT:       //LPORT before version 18
                    _pli.FlatIndex = _SPORTCount++;
                    break;
                case (int)PortType._LPORT:       //SPORT before Version 18
                    _pli.FlatIndex = _LPORTCount++;
                    break;
                case (int)PortType._ANALOG:
                    _pli.FlatIndex = _ANALOGCount++;
                    break;
                case (int)PortType._BACKLIGHT:
                    _pli.FlatIndex = _BACKLIGHTCount++;
                    break;
                default:
                    break;
            }
            if (this.NodeToAsk.DebugLevel == (int)DBLevel.LC_CONFIGX)
            {
                OnTxtMessage("%%FLATINDEX: after _pli.FlatIndex= " + _pli.FlatIndex + "\n", _NodeAdr, true, true);
            }
        }
    }
}
