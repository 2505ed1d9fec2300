/*
 * Declares what an add-on offers its host: settable identity and state such as handler, address,
 * UID and node lists, read-only menu and capability flags, three events that push messages or text
 * outward, and methods for starting it, reporting a lost node and handing it raw message bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BiDiBLib
{
    public interface IBiDiBAddOn
    {
        BiDiBMsgHandler BiDiBmh { get; set; }
        byte[] NodeAdr { get; set; } 
        byte[] UID { get; set; }
        bool Running { get; set; }

        bool SetBoosterStatusAvailable { get; }
        bool SetDCCStatusAvailable { get; }

        string HexUID { get; set; }

        string MenuName { get; }
        Image MenuImage { get; }

        List<BiDiBSimpleNode> BiDiBSimpleNodeList { get; set; }
        List<NodeFeature> NodeFeatureList { get; set; }

        event EventHandler<MsgEventArgs> NewMessage;
        event EventHandler<MsgListEventArgs> NewMessageList;
        event EventHandler<TxtEventArgs> TxtMessage;

        void StartAddOn();

        void NodeLost();

        void ForwardMessageToPlugIn(byte[]nm,byte msgnum,int msgpos);

    }
}
