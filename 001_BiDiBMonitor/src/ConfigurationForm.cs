/*
 * Shows the program's settings in a tabbed dialog and loads them from the GlobalConfig.bidibc
 * parameter file through the shared cfh handler. On OK it writes them back both to that handler
 * and to the static GlobalConfig fields. The constructor fills each control from the stored
 * values, using a default for each key. While the form is open, the two radio-button handlers keep
 * GlobalConfig.Interface_Technology in step with the chosen interface. The OK handler compares
 * port, baud rate, interface type and IP address with the stored values and asks through a
 * ComPortChanged dialog before writing them, building a code that ConfigReturn exposes. The
 * simulation checkbox and the user-data folder copy take effect at once, without waiting for OK.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using ConfigHandler;
using System.Net;


namespace BiDiBMonitor
{
    public partial class ConfigurationForm : Form
    {
        /// <summary>
        /// Stays 0 unless OK sets it: 1 when a ComPortChanged dialog returns 1, plus 10 for each
        /// view checkbox whose state differs from the stored TechnicalView value.
        /// </summary>
        private int m_ConfigReturn = 0; //Rückkehr-Info zum Aufrufenden form 
        public ConfigFileHandler cfh = GlobalData.cfh;    // the start's handler: one document for the file, which OK also writes through GlobalData.cfh

        public ConfigurationForm()
        {
            // Must run first, because every statement below reads or sets controls that
            // InitializeComponent creates.
            InitializeComponent(); //rufe standard initialisierung auf

            // Opens the parameter file from the UserConfig folder under the program directory, so
            // every later Get/Set call in this form works on that file's contents.
            cfh.OpenXML(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig/"), "GlobalConfig.bidibc"); // öffne Parameterliste

            //COM-Schnittstellen liste erstellen
            foreach (string PortName in SerialPort.GetPortNames())
            {
                // Die comboBox mit der Liste aller verfügbaren Schnittstellen füllen
                comboBoxComPort.Items.Add(PortName);
            }
            // The saved port shows even when it is not among the detected ports.
            string ComPortToSelect = cfh.GetConfigStringValue("Comport", "COM1");
            comboBoxComPort.Text = ComPortToSelect;
          
            // The default "2400" is not offered in the list below, so it is handled as a special
            // case.
            string ComBaudrate = cfh.GetConfigStringValue("Baudrate", "2400");

            comboBoxBaudrate.Items.Add("19200");
            comboBoxBaudrate.Items.Add("115200");
            comboBoxBaudrate.Items.Add("1000000");

            // A stored or defaulted 2400 is shown as 115200. For example, a file with no Baudrate
            // key yields "2400" and the box shows "115200", so OK will then compare "115200" with
            // the stored value.
            if (ComBaudrate == "2400")
            {
                comboBoxBaudrate.Text = "115200";
            }
            else
            {
                comboBoxBaudrate.Text = ComBaudrate;
            }


            // Convert.ToByte throws if the stored number is negative or above 255.
            byte NumLokControls = Convert.ToByte(cfh.GetConfigIntValue("NumberOfLokControls", 1));

            if (NumLokControls > 0)
            {
                // Selects the drop-down entry whose text equals the count. If no entry matches,
                // the selection stays as the designer left it.
                CBLokControls.SelectedItem = Convert.ToString(NumLokControls);
            }

            // Each checkbox follows the same rule: any stored value above 0 checks it, and the
            // second argument is the value used when the key is absent.
            if (cfh.GetConfigIntValue("NodeTreeDelete", 1) > 0)
            {
                NodeTreeDelete.Checked = true;
            }
            if (cfh.GetConfigIntValue("DirectConnect", 0) > 0)
            {
                DirectConnect.Checked = true;
            }
            if (cfh.GetConfigIntValue("LogWindow", 1) > 0)
            {
                LogWindow.Checked = true;
            }
            if (cfh.GetConfigIntValue("LogFile", 0) > 0)
            {
                LogFile.Checked = true;
            }
            if (cfh.GetConfigIntValue("POMLogFile", 0) > 0)
            {
                CB_PomLogFile.Checked = true;
            }


            // 1 means the serial port and 2 the network. Any other value leaves both radio buttons
            // unchecked.
            int InterfaceTechnology = cfh.GetConfigIntValue("InterfaceTechnology", 1);
            if (InterfaceTechnology > 0)
            {
                if (InterfaceTechnology == 1)
                {  // Btn Serialport
                    // Checking a radio button here also runs its CheckedChanged handler, which
                    // enables the matching controls and sets GlobalConfig.Interface_Technology to
                    // the loaded value.
                    RB_SerialPort.Checked = true;
                }

                if (InterfaceTechnology == 2)
                {  // Btn Network
                    RB_Network.Checked = true;
                }
            }
            // The global IP address is updated as soon as the form opens, even if the dialog is
            // later cancelled.
            GlobalConfig.Interface_IPAdress = cfh.GetConfigStringValue("Interface_IPAdress", "127.0.0.1");
            TB_IPAddress.Text = GlobalConfig.Interface_IPAdress;

            // When the key is absent, the default is the UserData folder under the program
            // directory.
            GlobalConfig.UserDataDir = cfh.GetConfigStringValue("UserDataDir", System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData/"));
            RTB_LocationOfUserData.Text = GlobalConfig.UserDataDir;

            if (cfh.GetConfigIntValue("DevMode", 0) > 0)
            {
                CBDeveloperFunctions.Checked = true;
            }

            // Levels 0, 1 and 2 map to none, one or both output checkboxes. Any other stored level
            // leaves both unchecked.
            int traceLvl = cfh.GetConfigIntValue("TraceLevel", 0);
            if (traceLvl == 0)
            {
                CB_UserFriendlyOutput.Checked = false;
                CB_SimpleAndUserFriendlyOutput.Checked = false;

            }
            if (traceLvl == 1)
            {
                CB_UserFriendlyOutput.Checked = true;
                CB_SimpleAndUserFriendlyOutput.Checked = false;

            }
            if (traceLvl == 2)
            {
                CB_UserFriendlyOutput.Checked = true;
                CB_SimpleAndUserFriendlyOutput.Checked = true;
            }

            if (cfh.GetConfigIntValue("SendDCC", 0) > 0)
            {
                CBSendDCCCmd.Checked = true;
            }

            if (cfh.GetConfigIntValue("TechnicalView", 0) > 0)
            {
                TechnicalView.Checked = true;
            }
            if (cfh.GetConfigIntValue("TechnicalFeatureView", 0) > 0)
            {
                CBTechnicalFeatureView.Checked = true;
            }

            if (cfh.GetConfigIntValue("InitSpeedToZero", 0) > 0)
            {
                CBSpeedInit.Checked = true;
            }
            if (cfh.GetConfigIntValue("BoosterAndDccOFF", 1) > 0)
            {
                CBBoosterAndDccOFF.Checked = true;
            }

            if (cfh.GetConfigIntValue("WatchdogActive", 1) > 0)
            {
                CBWatchdogActive.Checked = true;
            }
            if (cfh.GetConfigIntValue("MenuAsBiDiBMsgView", 0) > 0)
            {
                MenuAsBiDiBMsgView.Checked = true;
            }

            // Shows the current runtime flag rather than a stored parameter.
            if (GlobalStatus.simulation)
            {
                CBSimulation.Checked = true;
            }
            else
            {
                CBSimulation.Checked = false;
            }
        }




        //Button OK
        private void button1_Click(object sender, EventArgs e)
        {
            // neu_ values come from the controls, and alt_ values are what the parameter file held
            // before this click.
            String neu_comBox, neu_comBaudrate;
            String alt_comBox, alt_comBaudrate, alt_TechView;
            String neuIpAdress, altIpAdress;
            byte alt_InterfaceTechnology;

            // get current serial port selection (picked or typed)
            Object selectedComPort = comboBoxComPort.Text;
            Object selectedComBaudrate = comboBoxBaudrate.Text;

            // These fallbacks apply when either combo box is empty. Then the port and baud rate
            // compare as COM1 and 2400.
            neu_comBox = "COM1";
            neu_comBaudrate = "2400";
            if ((selectedComPort.ToString() != "") && (selectedComBaudrate.ToString() != ""))
            {
                neu_comBox = selectedComPort.ToString();
                neu_comBaudrate = selectedComBaudrate.ToString();
            }

            // These reads pass no default, unlike the constructor's reads.
            alt_comBox = cfh.GetConfigStringValue("Comport");
            alt_comBaudrate = cfh.GetConfigStringValue("Baudrate");
            alt_TechView = cfh.GetConfigStringValue("TechnicalView");
            altIpAdress = cfh.GetConfigStringValue("Interface_IPAdress");

            // A stored "-" is taken as interface type 0. Any other text must parse as a number
            // from 0 to 255, or Convert.ToByte throws.
            if (cfh.GetConfigStringValue("InterfaceTechnology") == "-")
            {
                alt_InterfaceTechnology = 0;
            }
            else
            {
                alt_InterfaceTechnology = Convert.ToByte(cfh.GetConfigStringValue("InterfaceTechnology"));
            }
            

            // String comparison, so "115200" and a stored "115200 " count as different and trigger
            // the dialog.
            if ((neu_comBox != alt_comBox) || (neu_comBaudrate != alt_comBaudrate))
            {//Comport hat sich geändert, neue com-settings schreiben und mit Neustart.

                ComPortChanged cpc = new ComPortChanged();
                cpc.ShowDialog();
                int rch = cpc.COMPortChangeReturn;

                // The dialog's answer decides both the return code and whether the new port
                // settings are written. An answer of 3 keeps the old values in the file.
                m_ConfigReturn = 0;

                if (rch == 1)
                {
                    m_ConfigReturn = 1;
                }

                if (rch != 3)
                {
                    cfh.SetConfigStringParameter("Comport", neu_comBox);
                    cfh.SetConfigStringParameter("Baudrate", neu_comBaudrate);
                }
            }

            // GlobalConfig.Interface_Technology holds what the radio handlers last set, so any
            // radio choice that differs from the stored type counts as a change here, as does any
            // change in the IP text.
            if ((GlobalConfig.Interface_Technology != alt_InterfaceTechnology) || (TB_IPAddress.Text != altIpAdress))
            {//Schnittstellenart oder IP-Adresse hat sich geändert, neue Einstellungen schreiben und mit Neustart.

                ComPortChanged cpc = new ComPortChanged();
                cpc.ShowDialog();
                int rch = cpc.COMPortChangeReturn;

                // If the port dialog above also ran, this second answer replaces the return code
                // from the first.
                m_ConfigReturn = 0;

                if (rch == 1)
                {
                    m_ConfigReturn = 1;
                }

                if (rch != 3)
                {
                    cfh.SetConfigStringParameter("Interface_IPAdress", TB_IPAddress.Text);
                    // Stores the technology chosen through the radio buttons, not a value read
                    // from the controls directly.
                    cfh.SetConfigIntParameter("InterfaceTechnology",Convert.ToInt32(GlobalConfig.Interface_Technology));
                }
            }

            GlobalConfig.UserDataDir = RTB_LocationOfUserData.Text;
            // "%Userprofile%" anywhere in the text, a lone "-", or an empty box all select the
            // default folder, which is stored as "-" so the file never holds the resolved path.
            if ((GlobalConfig.UserDataDir.Contains("%Userprofile%")) || (GlobalConfig.UserDataDir == "-") || (GlobalConfig.UserDataDir.Length == 0))
            {
                GlobalConfig.UserDataDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData/");
                GlobalData.cfh.SetConfigStringParameter("UserDataDir", "-");
            }
            else
            {
               // The trailing slash is added only to the in-memory path. The file keeps the
               // text exactly as entered.
               if (GlobalConfig.UserDataDir.Substring(GlobalConfig.UserDataDir.Length - 1) != "/") 
               {
                    // For example, "D:\Data" becomes "D:\Data/" for use in memory, while the file
                    // still gets "D:\Data".
                    GlobalConfig.UserDataDir = GlobalConfig.UserDataDir + "/"; 
               }
                cfh.SetConfigStringParameter("UserDataDir", RTB_LocationOfUserData.Text);
            }

            

           // LokControls am Display einstellen
            GlobalConfig.NumberOfLokControls  = Convert.ToByte(CBLokControls.Text);
            // The selected entry's text must parse as a number from 0 to 255, or Convert.ToByte
            // throws before anything below is saved.
            cfh.SetConfigIntParameter("NumberOfLokControls", GlobalConfig.NumberOfLokControls);

            if (CBSendDCCCmd.Checked)
            {
                cfh.SetConfigIntParameter("SendDCC", 1);
                GlobalConfig.SendDCC = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("SendDCC", 0);
                GlobalConfig.SendDCC = 0; ;
            }

            // Developer mode is stored as 11 when on, not as 1.
            if (CBDeveloperFunctions.Checked)
            {
                cfh.SetConfigIntParameter("DevMode", 11);
                GlobalConfig.DevMode = 11; 
            }
            else
            {
                cfh.SetConfigIntParameter("DevMode", 0);
                GlobalConfig.DevMode = 0;
            }

            if (NodeTreeDelete.Checked)
            {
                cfh.SetConfigIntParameter("NodeTreeDelete", 1);
                GlobalConfig.NodeTreeDelete = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("NodeTreeDelete", 0);
                GlobalConfig.NodeTreeDelete = 0;
            }
            if (DirectConnect.Checked)
            {
                cfh.SetConfigIntParameter("DirectConnect", 1);
                GlobalConfig.DirectConnect = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("DirectConnect", 0);
                GlobalConfig.DirectConnect = 0;
            }
            if (LogWindow.Checked)
            {
                cfh.SetConfigIntParameter("LogWindow", 1);
                GlobalConfig.LogWindow = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("LogWindow", 0);
                GlobalConfig.LogWindow = 0;
            }
            if (LogFile.Checked)
            {
                cfh.SetConfigIntParameter("LogFile", 1);
                GlobalConfig.LogFile = 1;
                }
            else
            {
                cfh.SetConfigIntParameter("LogFile", 0);
                GlobalConfig.LogFile = 0;
                }
            if (CB_PomLogFile.Checked)
            {
                cfh.SetConfigIntParameter("POMLogFile", 1);
                GlobalConfig.POMLogFile = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("POMLogFile", 0);
                GlobalConfig.POMLogFile = 0;
            }
            // lang, genauigkeit, Bitmuster/ Binaer
            if (!CB_UserFriendlyOutput.Checked && !CB_SimpleAndUserFriendlyOutput.Checked)
            {
                cfh.SetConfigIntParameter("TraceLevel", 0);
                GlobalConfig.TraceLevel = 0;
            }

            if (CB_UserFriendlyOutput.Checked && !CB_SimpleAndUserFriendlyOutput.Checked)
            {
                cfh.SetConfigIntParameter("TraceLevel", 1);
                GlobalConfig.TraceLevel = 1;
            }
            if (CB_UserFriendlyOutput.Checked && CB_SimpleAndUserFriendlyOutput.Checked)
            {
                cfh.SetConfigIntParameter("TraceLevel", 2);
                GlobalConfig.TraceLevel = 2;
            }

            if (CBSpeedInit.Checked)
            {
                cfh.SetConfigIntParameter("InitSpeedToZero", 1);
                GlobalConfig.InitSpeedToZero = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("InitSpeedToZero", 0);
                GlobalConfig.InitSpeedToZero = 0;
            }
            if (CBBoosterAndDccOFF.Checked)
            {
                cfh.SetConfigIntParameter("BoosterAndDccOFF", 1);
                GlobalConfig.BoosterAndDccOFF = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("BoosterAndDccOFF", 0);
                GlobalConfig.BoosterAndDccOFF = 0;
            }


            // The file keeps 1 or 0, while the global flag is a bool.
            if (CBWatchdogActive.Checked)
            {
                cfh.SetConfigIntParameter("WatchdogActive", 1);
                GlobalConfig.WatchdogActiv = true;
            }
            else
            {
                cfh.SetConfigIntParameter("WatchdogActive", 0);
                GlobalConfig.WatchdogActiv = false;
            }

            if (TechnicalView.Checked)
            {

                // Adds 10 when the box now differs from the stored TechnicalView value. For
                // example, a stored "0" with both view boxes checked adds 20, giving 21 if the
                // port dialog also returned 1.
                if (alt_TechView == "0")
                {
                    m_ConfigReturn = m_ConfigReturn + 10;
                }

                cfh.SetConfigIntParameter("TechnicalView", 1);
                GlobalConfig.TechnicalView = 1;
            }
            else
            {
                if (alt_TechView == "1")
                {
                    m_ConfigReturn = m_ConfigReturn + 10;
                }
                cfh.SetConfigIntParameter("TechnicalView", 0);
                GlobalConfig.TechnicalView = 0;
            }
            if (CBTechnicalFeatureView.Checked)
            {

                // This box is also compared with the stored TechnicalView value, not with
                // TechnicalFeatureView.
                if (alt_TechView == "0")
                {
                    m_ConfigReturn = m_ConfigReturn + 10;
                }

                cfh.SetConfigIntParameter("TechnicalFeatureView", 1);
                GlobalConfig.TechnicalFeatureView = 1;
            }
            else
            {
                if (alt_TechView == "1")
                {
                    m_ConfigReturn = m_ConfigReturn + 10;
                }
                cfh.SetConfigIntParameter("TechnicalFeatureView", 0);
                GlobalConfig.TechnicalFeatureView = 0;
            }

            if (MenuAsBiDiBMsgView.Checked)
            {
                cfh.SetConfigIntParameter("MenuAsBiDiBMsgView", 1);
                GlobalConfig.MenuAsBiDiBView = 1;
            }
            else
            {
                cfh.SetConfigIntParameter("MenuAsBiDiBMsgView", 0);
                GlobalConfig.MenuAsBiDiBView = 0;

            }


            // The caller reads ConfigReturn afterwards.
            Close();
        }

        //Abbrechen Button des config Forms
        private void button2_Click(object sender, EventArgs e)
        {
            // Closes without writing anything, so ConfigReturn stays 0. Changes that already
            // reached GlobalStatus.simulation, GlobalConfig.Interface_IPAdress or the radio
            // handlers' globals remain.
            Close();
        }

        /// <summary>
        /// Read by whoever opened this form, after it has closed.
        /// </summary>
        public int ConfigReturn
        {
            get { return m_ConfigReturn; }
        }

        /// <summary>
        /// Changes the runtime flag as soon as the box is clicked, so Cancel does not undo it.
        /// </summary>
        private void CBSimulation_CheckedChanged(object sender, EventArgs e)
        {
            if (CBSimulation.Checked)
            {
                GlobalStatus.simulation = true;
            }
            else
            {
                GlobalStatus.simulation = false;
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            string currentdir = RTB_LocationOfUserData.Text;
            string defaultDir;
            FolderBrowserDialog folder = new FolderBrowserDialog();
            // Unlike the constructor's default, this path has no trailing slash, and the
            // picked-path comparison below depends on that exact string.
            defaultDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData");

            folder.SelectedPath = currentdir;
            // A stored "-" stands for the default folder, so the browser opens there.
            if (currentdir == "-") { folder.SelectedPath = defaultDir; }
            folder.ShowNewFolderButton = true;

           
            DialogResult result = folder.ShowDialog();
            if (result == DialogResult.OK)
            {
                RTB_LocationOfUserData.Text = folder.SelectedPath;
                // Choosing the default folder is written back as "-", matching how OK stores it.
                if (folder.SelectedPath == defaultDir)
                { RTB_LocationOfUserData.Text = "-"; }
            }
            else
            {
                // On cancel the text is restored, so the copy question below is skipped.
                RTB_LocationOfUserData.Text = currentdir;
            }


            // The user is asked about copying only when the chosen folder differs from the
            // previous text.
            if (RTB_LocationOfUserData.Text != currentdir)
            {
                string msg = "What about the existing userfiles?\nCopy them into new folder?";
                if (GlobalConfig.delang) { msg = "Sollen die Konfigurationsdateien in das neue Verzeichnis kopiert werden?"; }

                DialogResult res_DCvariables = DialogResult.None;
                res_DCvariables = System.Windows.Forms.MessageBox.Show(msg, "???", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res_DCvariables == DialogResult.Yes)
                {
                    // Both ends of the copy resolve "-" to the default folder before
                    // CopyFolder.CopyDirectory runs.
                    if (currentdir == "-") { currentdir = defaultDir; }
                    CopyFolder.CopyDirectory(currentdir , RTB_LocationOfUserData.Text == "-" ? defaultDir : RTB_LocationOfUserData.Text);
                }        
            }
        }

        private void TB_IPAddress_TextChanged(object sender, EventArgs e)
        {
            IPAddress parsedIp;
            TextBox Sender = (TextBox)sender;
            // Only colours the text green or dark red, so OK still accepts an invalid address.
            // TryParse also accepts short forms, for example "1" parses as 0.0.0.1.
            bool result = IPAddress.TryParse(TB_IPAddress.Text, out parsedIp);
            Sender.ForeColor = result ? Color.Green : Color.DarkRed;
        }

        private void RB_SerialPort_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for both the button being checked and the one being unchecked. Only the newly
            // checked one acts, so the previous technology is saved before it is overwritten.
            if (RB_SerialPort.Checked)
            {//alt 0 neu ser(1)
                comboBoxComPort.Enabled = true;
                comboBoxBaudrate.Enabled = true;
                TB_IPAddress.Enabled = false;
                // Keeps the value from before the switch in Interface_Technology_old, then records
                // 1 for the serial port.
                GlobalConfig.Interface_Technology_old = GlobalConfig.Interface_Technology;
                GlobalConfig.Interface_Technology = 1;
            }
        }

        private void RB_Network_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_Network.Checked)
            {//alt0 neu net(2)
                // The network interface disables the port and baud-rate boxes and enables the IP
                // box.
                comboBoxComPort.Enabled = false;
                comboBoxBaudrate.Enabled = false;
                TB_IPAddress.Enabled = true;
                GlobalConfig.Interface_Technology_old = GlobalConfig.Interface_Technology;
                // Keeps the value from before the switch in Interface_Technology_old, then records
                // 2 for the network, which OK later compares with the stored type.
                GlobalConfig.Interface_Technology = 2;
            }
        }

     
    }
}
