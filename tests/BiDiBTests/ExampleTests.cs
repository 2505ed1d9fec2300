/*
 * Runs the example program's FormMain and the library's BiDiBMsgHandler, either over a StandIn on
 * a COM port or with no port at all. The tests check the connect sequence, escaping on the wire,
 * packet CRC and splitting, and message-name lookup. NewExample stores the connection choice in
 * the registry before FormMain is built. Packet frames test bytes so they can be fed straight to
 * ExtractMsg.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBLibBeispiel;
using Microsoft.Win32;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The example program (004) on the library's message handler, against the bus stand-in.
    /// </summary>
    public class ExampleTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static FormMain NewExample(string simulation)
        {
            // The setting is written before the form is created. "x:91:115200" leads to a BiDiB on
            // COM91, as the first test shows, while the packet test uses "none".
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\BiDiBLib\\Beispiel"))
            {
                key.SetValue("simulation", simulation);
            }
            var form = new FormMain();
            form.Show();
            return form;
        }

        static byte[] Packet(params byte[] content)
        {
            // Content length plus three bytes: 0xFE, the content, a CRC-8 over the content only,
            // and 0xFE. Five content bytes, for example, give an eight-byte packet. Inner bytes
            // are not escaped here.
            byte[] p = new byte[content.Length + 3];
            p[0] = 0xFE;
            Buffer.BlockCopy(content, 0, p, 1, content.Length);
            p[content.Length + 1] = BiDiBMsgHandler.Crc8(content, content.Length);
            p[content.Length + 2] = 0xFE;
            return p;
        }

        [Fact]
        public void ConnectShowsMagicAndTheAnswersToTheResetSequence()
        {
            using (var standin = new StandIn("COM91"))
            {
                FormMain form = NewExample("x:91:115200");
                var log = Field<RichTextBox>(form, "RTBLog");
                Assert.Contains("BiDiB at COM91", log.Text);

                Field<Button>(form, "buttonConnect").PerformClick();
                Assert.True(StandIn.PumpUntil(() => log.Text.Contains("MSG_SYS_UNIQUE_ID")), log.Text);
                Assert.Contains("Input  : |FE ", log.Text);
                Assert.Contains("IN --- : MSG_SYS_MAGIC", log.Text);
                Assert.Contains("IN --- : MSG_SYS_PONG", log.Text);

                Field<Button>(form, "buttonExit").PerformClick();
                // Exit must leave the port closed and the form disposed.
                Assert.False(Field<BiDiBMsgHandler>(form, "BiDiBMsg").BiDiBSerPort.BiDiBPort.IsOpen);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void EscapedBytesSurviveTheWayToTheStandInAndBack()
        {
            using (var standin = new StandIn("COM92"))
            {
                var bmh = new BiDiBMsgHandler();
                bmh.Init();
                bmh.InitSerPort("COM92", 115200);
                bmh.BiDiBSerPort.BiDiBPort.Open();
                try
                {
                    // The pings carry 0xFE and 0xFD, the two bytes that must travel escaped, and
                    // each must come back unchanged in its pong.
                    bmh.SendMsgOneParam(new byte[4], "MSG_SYS_PING", 0xFE, false, 1, false);
                    bmh.SendMsgOneParam(new byte[4], "MSG_SYS_PING", 0xFD, false, 2, false);
                    // Two messages must have reached the FIFO.
                    Assert.True(StandIn.PumpUntil(() => bmh.MsgHead == 2));
                    // [count][LEN][0][MSG_NUM][MSG_SYS_PONG][byte][CRC]
                    Assert.Equal(new byte[] { 7, 4, 0, bmh.MsgFiFo[0][3], 0x82, 0xFE }, Sub(bmh.MsgFiFo[0], 6));
                    // The second pong's byte sits at the same index 5.
                    Assert.Equal(0xFD, bmh.MsgFiFo[1][5]);
                }
                finally
                {
                    bmh.BiDiBSerPort.BiDiBPort.Close();
                }
            }
        }

        static byte[] Sub(byte[] a, int n)
        {
            // Copies the first n bytes, so only the fixed part of a FIFO entry is compared.
            byte[] r = new byte[n];
            Array.Copy(a, r, n);
            return r;
        }

        [Fact]
        public void PacketsAreCheckedAndSplitIntoMessages()
        {
            // The check value of CRC-8/MAXIM.
            Assert.Equal(0xA1, BiDiBMsgHandler.Crc8(System.Text.Encoding.ASCII.GetBytes("123456789"), 9));

            FormMain form = NewExample("none");
            var bmh = Field<BiDiBMsgHandler>(form, "BiDiBMsg");
            var log = Field<RichTextBox>(form, "RTBLog");

            // Two messages in one packet: MSG_SYS_PONG and MSG_SYS_MAGIC (its 0xFE escaped on the wire).
            byte[] two = Packet(4, 0, 1, 0x82, 0x11, 5, 0, 0, 0x81, 0xFE, 0xAF);
            byte[] wire = new byte[two.Length + 1];
            int w = 0;
            // Every 0xFE other than the first and last byte becomes 0xFD 0xDE. The wire array has
            // room for exactly one such extra byte.
            for (int i = 0; i < two.Length; i++)
            {
                if (two[i] == 0xFE && i > 0 && i < two.Length - 1) { wire[w++] = 0xFD; wire[w++] = 0xDE; }
                else wire[w++] = two[i];
            }
            bmh.ExtractMsg(wire);
            Assert.Equal(1, bmh.MsgHead);
            Assert.Equal(bmh.MsgHead, bmh.MsgTail);
            Assert.Contains("IN --- : MSG_SYS_PONG", log.Text);
            Assert.Contains("IN --- : MSG_SYS_MAGIC", log.Text);
            // the magic answer started the reset sequence; the port is closed, so nothing went out
            Assert.Contains("OUT -- : MSG_SYS_RESET", log.Text);

            // A packet with a bad CRC is dropped, the next good one is taken.
            byte[] bad = Packet(4, 0, 2, 0x82, 0x22);
            // Flips the lowest bit of the CRC byte, the one just before the closing 0xFE.
            bad[bad.Length - 2] ^= 0x01;
            bmh.ExtractMsg(bad);
            // MsgHead stays at 1, so the bad packet added nothing; the good packet after it moves
            // MsgHead on to 2.
            Assert.Equal(1, bmh.MsgHead);
            bmh.ExtractMsg(Packet(4, 0, 3, 0x82, 0x33));
            Assert.Equal(2, bmh.MsgHead);
            form.Close();
        }

        [Fact]
        public void NamesNotInTheMessageTable()
        {
            var bmh = new BiDiBMsgHandler();
            bmh.Init();
            Assert.Equal(0x81, bmh.GetMessageNum("MSG_SYS_MAGIC"));
            // An unknown name gives number 0, and an unknown number gives false together with the
            // name "-Not valid-".
            Assert.Equal(0, bmh.GetMessageNum("MSG_NO_SUCH_THING"));
            string name;
            Assert.False(bmh.GetMsgString(0x00, out name));
            Assert.Equal("-Not valid-", name);
            // Sending by an unknown name returns an error text beginning with %%ERROR.
            Assert.StartsWith("%%ERROR", bmh.SendMsgNoParam(new byte[4], "MSG_NO_SUCH_THING", true, 0, true));
        }
    }
}
