// A small plug-in DLL for the monitor (a test aid, not part of the product): PlugInTests compile it;
// by hand (in 001_BiDiBMonitor/bin/Debug): mkdir -p AddOn && mcs -t:library -r:BiDiBLib.dll
//   -r:System.Drawing.dll -r:System.Windows.Forms.dll -out:AddOn/SampleAddOn.dll <this file>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BiDiBLib;

public class SampleAddOn : Form, IBiDiBAddOn
{
    public ListBox Received = new ListBox { Dock = DockStyle.Fill };

    public SampleAddOn()
    {
        Text = MenuName;
        Controls.Add(Received);
        FormClosed += (s, e) => Running = false;
    }

    public BiDiBMsgHandler BiDiBmh { get; set; }
    public byte[] NodeAdr { get; set; }
    public byte[] UID { get; set; }
    public bool Running { get; set; }
    public bool SetBoosterStatusAvailable { get { return false; } }
    public bool SetDCCStatusAvailable { get { return false; } }
    public string HexUID { get; set; }
    public string MenuName { get { return "Sample plug-in"; } }
    public Image MenuImage { get { return new Bitmap(16, 16); } }
    public List<BiDiBSimpleNode> BiDiBSimpleNodeList { get; set; }
    public List<NodeFeature> NodeFeatureList { get; set; }
    public event EventHandler<MsgEventArgs> NewMessage;
    public event EventHandler<MsgListEventArgs> NewMessageList { add { } remove { } }
    public event EventHandler<TxtEventArgs> TxtMessage;

    // asks its node for the software version; the answer comes back through ForwardMessageToPlugIn
    public void StartAddOn()
    {
        Running = true;
        Show();
        TxtMessage(this, new TxtEventArgs { _newmessage = MenuName + " started for node " + string.Join(".", NodeAdr) + "\n", _TimeStamp = true, _LogToFileAndTextbox = true });
        NewMessage(this, new MsgEventArgs { _adr = NodeAdr, _newmessagestring = "MSG_SYS_GET_SW_VERSION", _newmessageparam = new byte[0] });
    }

    public void NodeLost()
    {
        Close();
    }

    public void ForwardMessageToPlugIn(byte[] nm, byte msgnum, int msgpos)
    {
        Received.Items.Add(BiDiBmh.GetMsgString(msgnum));
    }
}
