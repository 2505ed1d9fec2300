/*
 * A dialog asks whether to exit and update, and stores the answer as an int eExitUpdate value that
 * the caller reads from ExitUpdateReturn after the form closes.
 */
using System;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public partial class ExitUpdate : Form
    {
        int m_ExitUpdateReturn;

        public ExitUpdate()
        {
            InitializeComponent();
        }

        private void ExitUpdate_Load(object sender, EventArgs e)
        {
            // The default is CancelExit, so closing the window without either button counts as a
            // cancel.
            m_ExitUpdateReturn = (int)eExitUpdate.CancelExit;
        }

        public int ExitUpdateReturn
        {
            get
            {
                return m_ExitUpdateReturn;
            }
        }

        private void buttonUpdateYes_Click(object sender, EventArgs e)
        {
            m_ExitUpdateReturn = (int)eExitUpdate.ExitAndUpdate;
            Close();
        }

        private void buttonUpdateNo_Click(object sender, EventArgs e)
        {
            m_ExitUpdateReturn = (int)eExitUpdate.CancelExit;
            Close();
        }
    }

    public enum eExitUpdate
    {
        Statie = 0,
        ExitAndUpdate = 1,
        CancelExit = 3
    }
}
