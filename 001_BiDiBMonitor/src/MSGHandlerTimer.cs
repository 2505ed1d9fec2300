/*
 * Holds two Windows Forms timers; a private helper sets the run timer's interval in milliseconds.
 */
using System.Windows.Forms;

namespace BiDiBMonitor
{
    class MSGHandlerTimer
    {
        public Timer _RunMSGHandlerTimer = new Timer();
        public Timer _StartMSGHandlerAgainTimer = new Timer();

        private void InitRunMSGHandlerTimer(int msec)
        {
            _RunMSGHandlerTimer.Interval = msec;
        }
    }
}
