/*
 * A dialog that edits the model clock settings. On load it fills the hour, minute, weekday and
 * factor lists and selects the values held in GlobalConfig. OK copies the selections back to
 * GlobalConfig and writes them under Software\BiDiB-Monitor in the current user's registry. Cancel
 * closes the dialog without changing anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BiDiBMonitor
{
    public partial class ModelClockSetup : Form
    {
        public ModelClockSetup()
        {
            InitializeComponent();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching GlobalConfig or the registry.
            Close();
        }

        /// <summary>
        /// Keys 0 to 6 stand for Monday to Sunday, as the German names in the list show.
        /// </summary>
        private void ModelClockSetup_Load(object sender, EventArgs e)
        {
            Dictionary<byte, string> weekday = new Dictionary<byte, string>();
            weekday.Add(0, "Montag");
            weekday.Add(1, "Dienstag");
            weekday.Add(2, "Mittwoch");
            weekday.Add(3, "Donnerstag");
            weekday.Add(4, "Freitag");
            weekday.Add(5, "Samstag");
            weekday.Add(6, "Sonntag");
            // Each item's index equals its value, so the stored hour selects index i directly; for
            // example, ClockStartHour 7 selects item 7.
            for (int i=0;i<24;i++)
            {
                comboBoxEndeHour.Items.Add(i);
                if (i == GlobalConfig.ClockEndeHour)
                {
                    comboBoxEndeHour.SelectedIndex = i;
                }
                comboBoxStartHour.Items.Add(i);
                if (i == GlobalConfig.ClockStartHour)
                {
                    comboBoxStartHour.SelectedIndex = i;
                }
            }
            // Minutes 0 to 59 are matched the same way, with the index equal to the value.
            for (int i = 0; i < 60; i++)
            {
                comboBoxEndeMin.Items.Add(i);
                if (i == GlobalConfig.ClockEndeMin)
                {
                    comboBoxEndeMin.SelectedIndex = i;
                }
                comboBoxStartMin.Items.Add(i);
                if (i == GlobalConfig.ClockStartMin)
                {
                    comboBoxStartMin.SelectedIndex = i;
                }
            }

            // Tage einfügen
            BindingSource inputSourcetag = new BindingSource();
            inputSourcetag.DataSource = weekday;
            comboBoxWeekday.DataSource = inputSourcetag;
            comboBoxWeekday.DisplayMember = "Value";
            comboBoxWeekday.ValueMember = "Key";
            comboBoxWeekday.SelectedValue = GlobalConfig.ClockWeekday;

            for (int i = 1; i < 32; i++)
            {
                comboBoxFaktor.Items.Add(i);
                if (i == GlobalConfig.ClockFaktor)
                {
                    // The factor list starts at 1, so the index is one less than the value; for
                    // example, ClockFaktor 10 selects index 9.
                    comboBoxFaktor.SelectedIndex = i - 1;
                }
            }

            checkBoxEndless.Checked = false;
            // Only 1 checks the box; any other stored value leaves it unchecked.
            if (GlobalConfig.ClockEndless == 1)
            {
                checkBoxEndless.Checked = true;
            }
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void comboBoxWeekday_SelectedChangeCommitted(object sender, EventArgs e)
        {
            byte _wkday = ((KeyValuePair<byte, string>)comboBoxWeekday.SelectedItem).Key;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A list without a selection (its stored value was out of range) keeps the stored value.
            if (comboBoxEndeHour.SelectedIndex >= 0) GlobalConfig.ClockEndeHour = Convert.ToByte(comboBoxEndeHour.Text);
            if (comboBoxEndeMin.SelectedIndex >= 0) GlobalConfig.ClockEndeMin = Convert.ToByte(comboBoxEndeMin.Text);
            if (comboBoxStartHour.SelectedIndex >= 0) GlobalConfig.ClockStartHour = Convert.ToByte(comboBoxStartHour.Text);
            if (comboBoxStartMin.SelectedIndex >= 0) GlobalConfig.ClockStartMin = Convert.ToByte(comboBoxStartMin.Text);
            if (comboBoxFaktor.SelectedIndex >= 0) GlobalConfig.ClockFaktor = Convert.ToByte(comboBoxFaktor.Text);
            // The weekday is read from the bound KeyValuePair's key, not from the shown name.
            if (comboBoxWeekday.SelectedItem != null) GlobalConfig.ClockWeekday = ((KeyValuePair<byte, string>)comboBoxWeekday.SelectedItem).Key;

            // CreateSubKey opens the key, or creates it if it is missing.
            RegistryKey rkk = Registry.CurrentUser.CreateSubKey("Software\\BiDiB-Monitor");
            rkk.SetValue("ClockEndeHour", GlobalConfig.ClockEndeHour);
            rkk.SetValue("ClockEndeMin", GlobalConfig.ClockEndeMin);
            rkk.SetValue("ClockStartHour", GlobalConfig.ClockStartHour);
            rkk.SetValue("ClockStartMin", GlobalConfig.ClockStartMin);
            rkk.SetValue("ClockFaktor", GlobalConfig.ClockFaktor);
            rkk.SetValue("ClockWeekday", GlobalConfig.ClockWeekday);
            if (checkBoxEndless.Checked)
            {
                // Written as 1 or 0, matching the check on load.
                rkk.SetValue("ClockEndless", 1);
                GlobalConfig.ClockEndless = 1;
            }
            else
            {
                rkk.SetValue("ClockEndless", 0);
                GlobalConfig.ClockEndless = 0;
            }
            rkk.Close();
            
            // Closes only after every value has been written and the key has been closed.
            Close();
        }
    }
}
