/*
 * Decoder editor window with a tree of decoders and a context menu whose entries depend on where
 * the user right-clicks. The constructor fills CVds with empty Decoder, CV and Category tables
 * through DecHandler. Mouse handling selects the clicked node and stores it in SelNode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Data;



namespace BiDiBMonitor
{
    public partial class DecoderForm : Form
    {

        public Decoder DecHandler = new Decoder();
        /// <summary>
        /// Node last clicked in the tree; null until a click lands on a node.
        /// </summary>
        private TreeNode SelNode;


        public DataSet CVds = new DataSet();


        public DecoderForm()
        {
                InitializeComponent();

                DecHandler.InitDecoderDS(CVds);

        }

       
       private void TVDecoder_MouseDown(object sender, MouseEventArgs e)
       {
           if (e.Button == MouseButtons.Right)
           {

               // Mousepunkt
               Point curPoint = new Point(e.X, e.Y);
               // Node am MousePunkt holen
               TreeNode curNode = TVDecoder.GetNodeAt(curPoint);
               if (curNode != null)
               {
                   SelNode = curNode;
                   TVDecoder.SelectedNode = curNode;
                   TVDecoder.Focus();

                   // Over a node, the new-decoder entry at index 0 is hidden and the folder and CV
                   // entries at indexes 1 and 2 are shown.
                   CMDecoder.Items[0].Visible = false;
                   CMDecoder.Items[1].Visible = true;
                   CMDecoder.Items[2].Visible = true;
                   
                   CMDecoder.Show(TVDecoder, e.Location);
                   
               }
               // Falls schon alles gelöscht, Decoder anlegen
               if (TVDecoder.GetNodeCount(true)<1)
               {
                   // Reached only with an empty tree, where curNode above was null, so both menus
                   // never open on the same click; only the new-decoder entry is offered.
                   CMDecoder.Items[0].Visible = true;
                   CMDecoder.Items[1].Visible = false;
                   CMDecoder.Items[2].Visible = false;
                   CMDecoder.Show(TVDecoder, e.Location);

               }

           }

           if (e.Button == MouseButtons.Left)
           {
               // Mousepunkt
               Point curPoint = new Point(e.X, e.Y);
               // Node am MousePunkt holen
               TreeNode curNode = TVDecoder.GetNodeAt(curPoint);
               if (curNode != null)
               {
                   SelNode = TVDecoder.SelectedNode;
                   TVDecoder.SelectedNode = curNode;
                   TVDecoder.Focus();
                   SelNode = curNode;
               }
           }

       }

       private void CMDecoder_Opening(object sender, CancelEventArgs e)
       {

       }

       private void newDecoderToolStripMenuItem_Click(object sender, EventArgs e)
       {

       }



    }
}
