using System;
using System.Windows.Forms;
using System.Resources;

namespace BiDiBMonitor
{
    public partial class ComPortChanged : Form
    {
        /// <summary>
        ///  Status of exit
        ///  1 = clicked "OK" - Button, save all
        ///  2 = clicked "Only save" - Button, no Port change
        ///  3 = Closed with close button, nothing to do
        /// </summary>
        int m_COMPortChangeReturn;
        /// <summary>
        /// Dialog that reports through COMPortChangeReturn which button closed it.
        /// </summary>
        public ComPortChanged()
        {
            InitializeComponent();
        }

        public int COMPortChangeReturn
        {
            get { return m_COMPortChangeReturn; }
        }


        private void ComPortChanged_Load(object sender, EventArgs e)
        {
            // Set on load, so closing through the window button without a click still reports 3.
            m_COMPortChangeReturn=3;

        }

        private void ComChangeOK_Click(object sender, EventArgs e)
        {
            m_COMPortChangeReturn = 1;
            Close();
        }

        private void OnlySave_Click(object sender, EventArgs e)
        {
            // 2 means save without changing the port, as listed on the field above.
            m_COMPortChangeReturn = 2;
            Close();       
        }

        private void ComChangeNotOK_Click(object sender, EventArgs e)
        {
            m_COMPortChangeReturn = 3;
            Close();
        }
    }
}
