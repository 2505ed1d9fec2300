/*
 * Pulls lines from a log reader and extracts the payload part of each line, for three log layouts.
 * GetLine hands one line at a time to one of the LineAnalysis methods. Each of these returns "-"
 * when the line holds no payload, so the caller can tell that case from a real result. Unless the
 * human flag is set, each method also appends the raw line to the given RichTextBox and scrolls it
 * to the end.
 */
using System;
using System.IO;

namespace BiDiBMonitor
{
    class LogAnalyse
    {
        /// <summary>
        /// Returns null when the reader is null or at end of stream, so callers use null as their
        /// stop signal.
        /// </summary>
        public string GetLine(StreamReader LF)
        {
            if (LF != null)
            {
                return LF.ReadLine();
            }

            return null;
        }

        /// <summary>
        /// Only lines containing ": receive " yield output. The payload starts after the last "] :
        /// " and loses its final character. For example, "a] : xyz" has the marker at index 1, so j
        /// = 8 - 6 = 2 and the result is "xy".
        /// </summary>
        public string LineAnalysisWizard(System.Windows.Forms.RichTextBox RTB, string InLine, bool human)
        {
            string Output = "-";
            int i;
            int j;

            i = InLine.LastIndexOf(": receive ");
            if (i > -1)
            {
                i = InLine.LastIndexOf("] : ");
                if (i > -1)
                {
                    // If the line ends right after the marker, j is negative and Output stays "-".
                    j = InLine.Length - (i + 5);
                    if (j >= 0)
                        Output = InLine.Substring(i + 4, j);
                }
            }
            if (!human)
            {
                RTB.AppendText(InLine + "\n");
                RTB.SelectionStart = (RTB.TextLength);
                RTB.ScrollToCaret();
            }
            return Output;
        }

        /// <summary>
        /// For lines starting with "[" that contain "Input  :", the result starts 10 characters
        /// after the marker's start, which is its 8 characters plus two more. The last two
        /// characters of the line are dropped.
        /// </summary>
        public string LineAnalysisMonitorLog(System.Windows.Forms.RichTextBox RTB, string InLine, bool human)
        {
            string Output;
            string tmp;

            // The raw line is kept in tmp for the echo at the end.
            tmp = InLine;
            Output = "-";
            if (InLine.Length > 0 && InLine.Substring(0, 1) == "[")
            {
                int i;
                i = InLine.IndexOf("Input  :");
                if (i > -1)
                {
                    Output = InLine.Substring(i + 10);
                    Output = InLine.Substring(i + 10, Output.Length - 2);
                }
            }
            if (!human)
            {
                RTB.AppendText(tmp + "\n");
                RTB.SelectionStart = (RTB.TextLength);
                RTB.ScrollToCaret();
            }
            return Output;
        }

        /// <summary>
        /// The line is narrowed in three steps: from "IN --- : ", then from "MSG_", then past the
        /// first space. The final character is dropped and "-" is prepended. For example, "[t] IN
        /// --- : MSG_X 01 02;" gives "-01 02".
        /// </summary>
        public string LineAnalysisMonitorWindow(System.Windows.Forms.RichTextBox RTB, string InLine, bool human)
        {
            string Output;
            string tmp;

            tmp = InLine;
            Output = "-";
            if (InLine.Length > 0 && InLine.Substring(0, 1) == "[")
            {
                int i;
                i = InLine.IndexOf("IN --- : ");
                if (i > -1)
                {
                    InLine = InLine.Substring(i);
                    // Above debug level 5 each narrowing step is echoed for tracing.
                    if (GlobalConfig.DebugLevel > 5)
                    {
                        RTB.AppendText("IN Found : " + InLine + "\n");
                        RTB.SelectionStart = (RTB.TextLength);
                        RTB.ScrollToCaret();
                    }
                    i = InLine.IndexOf("MSG_");
                    if (i > -1)
                    {
                        InLine = InLine.Substring(i);
                        if (GlobalConfig.DebugLevel > 5)
                        {
                            RTB.AppendText("IN Found (MSG): " + InLine + "\n");
                            RTB.SelectionStart = (RTB.TextLength);
                            RTB.ScrollToCaret();
                        }
                        i = InLine.IndexOf(" ");
                        if (i > -1)
                        {
                            InLine = InLine.Substring(i + 1);
                            if (GlobalConfig.DebugLevel > 5)
                            {
                                RTB.AppendText("IN Found (pur): " + Output + "\n");
                                RTB.SelectionStart = (RTB.TextLength);
                                RTB.ScrollToCaret();
                            }
                            // If one character is left, the result is "-" plus an empty string,
                            // which is "-" again, so the caller treats it as no payload.
                            if (InLine.Length > 0)
                                Output = "-" + InLine.Substring(0, InLine.Length - 1);
                        }
                    }
                }
            }
            if (!human)
            {
                RTB.AppendText(tmp + "\n");
                RTB.SelectionStart = (RTB.TextLength);
                RTB.ScrollToCaret();
            }
            return Output;
        }
    }
}
