/*
 * Builds a fixed-size modal dialog entirely in code, worded in German or English, warning that the
 * chosen node's track output will be switched to programming mode. Pressing OK sets ResultOK to 1.
 * If the checkbox is ticked, OK also opens decoder_cv_pom.bidibc and writes ShowProgModeWarning =
 * 1. Both buttons carry a DialogResult, so either one closes the dialog when it is shown with
 * ShowDialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ConfigHandler;

namespace DecoderCVHandler
{
    /// <summary>
    /// Warning shown before the programming track is used. ResultOK is 1 after OK, 0 after Cancel;
    /// "do not show again" writes ShowProgModeWarning = 1 to the plug-in's config file.
    /// </summary>
    public class ProgTrackWarning : Form
    {
        public int ResultOK;

        public ProgTrackWarning()
        {
            // The language comes from the UI culture name: "de-DE" or "de-AT" gives German, and
            // any other culture gives English.
            bool de = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de");
            Text = de ? "Programmiergleis" : "Programming track";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 130);
            Label lb = new Label { Location = new Point(12, 12), Size = new Size(396, 50) };
            lb.Text = de ? "Der Gleisausgang des gewählten Knotens wird in den Programmiermodus geschaltet.\nJeder Decoder auf diesem Gleis wird gelesen und geschrieben."
                         : "The track output of the chosen node is switched to programming mode.\nEvery decoder on that track is read and written.";
            CheckBox cb = new CheckBox { Location = new Point(12, 66), AutoSize = true, Text = de ? "Diese Warnung nicht mehr anzeigen" : "Do not show this warning again" };
            Button ok = new Button { Text = "OK", Location = new Point(252, 96), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = de ? "Abbrechen" : "Cancel", Location = new Point(333, 96), DialogResult = DialogResult.Cancel };
            // Cancel has no handler, so ResultOK keeps its default 0 after Cancel, Esc or closing
            // by the title bar.
            ok.Click += delegate
            {
                ResultOK = 1;
                if (cb.Checked)
                {
                    ConfigFileHandler cfh = new ConfigFileHandler();
                    // The file is in the UserConfig folder under the application base directory.
                    // It is written only when OK is clicked with the box ticked, so ticking it and
                    // then cancelling stores nothing.
                    cfh.OpenXML(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig/"), "decoder_cv_pom.bidibc");
                    cfh.SetConfigIntParameter("ShowProgModeWarning", 1);
                }
            };
            // Enter clicks OK, including the config write, and Esc clicks Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { lb, cb, ok, cancel });
        }
    }
}
