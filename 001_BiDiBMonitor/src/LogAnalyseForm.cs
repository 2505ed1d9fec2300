/*
 * Provides a form that steps through a chosen log file, one line at a time or in a run, and parses
 * each line with LogAnalyse using the layout picked in the combo box. Every non-"-" result is
 * raised through the UpdateText event for subscribers. The open StreamReader in LogFile is the
 * shared state. Selecting a file opens it, and reaching end of file closes it and clears it to
 * null. After that, both step methods do nothing until another file is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace BiDiBMonitor
{
    public partial class LogAnalyseForm : Form
    {
        /// <summary>
        /// Message event args wrapper
        /// </summary>
        public class TextEventArgs : EventArgs
        {
            public TextEventArgs(string meldetext)
            {
                Meldung = meldetext;
            }
            public string Meldung { get; set; }
        }

        public StreamReader LogFile;
        LogAnalyse LA = new LogAnalyse();
        /// <summary>
        /// Passed as the human flag. While it is false, the parsers echo every raw line into
        /// RTBLogList.
        /// </summary>
        private bool TechnicalView = false;

        /// <summary>
        /// Notifications event
        /// </summary>
        public event EventHandler<TextEventArgs> UpdateText;
        /// <summary>
        /// Trigger Notification Event
        /// </summary>
        protected virtual void OnUpdateText(TextEventArgs e)
        {
            // The event is copied to a local first so that the null check and the call use the
            // same delegate.
            EventHandler<TextEventArgs> handler = UpdateText;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void LogAnalyseForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                OneForwardButton();
            }

            if (e.KeyCode == Keys.F4)
            {
                OneForwardButton();
            }

        }

        public LogAnalyseForm()
        {
            InitializeComponent();
            InitLogType();
            toolStripLogAnalyse.ImageList = ILButton;
        }

        /// <summary>
        /// Keys 0 to 2 are added in the order the SelectedIndex checks below expect, so the combo
        /// index selects the parser directly.
        /// </summary>
        private void InitLogType()
        {
            Dictionary<byte, string> Loglist = new Dictionary<byte, string>();
            Loglist.Add(0, "BiDiB-Monitor (logfile)");
            Loglist.Add(1, "BiDiB-Wizard");
            Loglist.Add(2, "BiDiB-Monitor (Log from Window)");
            BindingSource source = new BindingSource();
            source.DataSource = Loglist;
            TSCBLogType.ComboBox.DataSource = source;
            TSCBLogType.ComboBox.DisplayMember = "Value";
            TSCBLogType.ComboBox.ValueMember = "Key";
            // Index 0 makes the monitor logfile layout the default.
            TSCBLogType.ComboBox.SelectedIndex = 0;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            OneForwardButton();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            FastForwardButton();
        }

        /// <summary>
        /// Reads and parses exactly one line.
        /// </summary>
        private void OneForwardButton()
        {
            if (LogFile == null)
                return;
            string Inline = LA.GetLine(LogFile);
            // At the end of the file the reader is closed and cleared, and a new file must be chosen.
            if (Inline != null)
            {
                string Output = "-";
                if (TSCBLogType.SelectedIndex == 0)
                    Output = LA.LineAnalysisMonitorLog(RTBLogList, Inline, TechnicalView);
                if (TSCBLogType.SelectedIndex == 1)
                    Output = LA.LineAnalysisWizard(RTBLogList, Inline, TechnicalView);
                if (TSCBLogType.SelectedIndex == 2)
                    Output = LA.LineAnalysisMonitorWindow(RTBLogList, Inline, TechnicalView);
                // The "-" result means nothing was extracted, so no event is raised for it.
                if (Output != "-")
                    OnUpdateText(new TextEventArgs(Output));
            }
            else
            {
                LogFile.Close();
                LogFile = null;
            }
        }

        /// <summary>
        /// Keeps reading until a line that is exactly "#BREAK#" or the end of file. The break line
        /// is consumed and not parsed, so the next call continues after it.
        /// </summary>
        private void FastForwardButton()
        {
            string Inline, Output;
            bool work = true;

            if (LogFile == null)
                return;
            Inline = "-";
            while (work)
            {
                Inline = LA.GetLine(LogFile);
                if (Inline != null)
                {
                    // The match is exact, so a "#BREAK#" with surrounding text is parsed like any
                    // other line.
                    if (Inline == "#BREAK#")
                    {
                        work = false;
                    }
                    else
                    {
                        Output = "-";
                        if (TSCBLogType.SelectedIndex == 0)
                            Output = LA.LineAnalysisMonitorLog(RTBLogList, Inline, TechnicalView);
                        if (TSCBLogType.SelectedIndex == 1)
                            Output = LA.LineAnalysisWizard(RTBLogList, Inline, TechnicalView);
                        if (TSCBLogType.SelectedIndex == 2)
                            Output = LA.LineAnalysisMonitorWindow(RTBLogList, Inline, TechnicalView);
                        if (Output != "-")
                            OnUpdateText(new TextEventArgs(Output));
                    }
                }
                else
                {
                    work = false;
                    LogFile.Close();
                    LogFile = null;
                }
            }
        }

        private void TSBSelectFile_Click(object sender, EventArgs e)
        {
            DialogResult result = OFDLogFile.ShowDialog();
            if (result == DialogResult.OK)
            {
                TBLogFile.Text = OFDLogFile.FileName;
                // Opens the file as soon as it is selected. Reading starts at its first line on
                // the next step.
                LogFile = new StreamReader(TBLogFile.Text);
            }

        }

        /// <summary>
        /// Toggles TechnicalView and sets the button image and tooltip to match the new state:
        /// index 1 with "Human View" when the flag is false, and index 0 with "Technical View" when
        /// it is true.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (TechnicalView == true)
            {
                TechnicalView = false;
                toolStripButton4.ImageIndex = 1;
                toolStripButton4.ToolTipText = "Human View";
            }
            else
            {
                TechnicalView = true;
                toolStripButton4.ImageIndex = 0;
                toolStripButton4.ToolTipText = "Technical View";
            }
        }

        /// <summary>
        /// Wired to the form's KeyDown with KeyPreview on, so F11 steps one line even while a child
        /// control has focus.
        /// </summary>
        private void CheckForShortCut(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11)
                OneForwardButton();
        }

    }
}
