using System.Windows.Forms;
using BiDiBLib;
using BrightIdeasSoftware;
using System.Windows.Forms.DataVisualization.Charting;

namespace BiDiBMonitor
{
    /// <summary>
    /// Booster measurements for one node, plus the WinForms controls that display them. State
    /// values above 127 (bit 7 set) mean the booster is on.
    /// </summary>
    public class BoosterStatus
    {
        #region "Membervariablen"
        //Booster Status
        public bool Status = false;
        public bool BarStatus = false;

        // Visuals
        public Label LabelMaxCur = new Label();  // zeigt maxcurrent des Boosters
        public Label LabelCur = new Label();    // zeigt current des Boosters
        public Label LabelVol = new Label();     // zeigt Spannung am GLeis
        public Label LabelTemp = new Label();    // zeigt Temperatur
        public PictureBox PicBoxStat = new PictureBox();    // zeigt ein +/- in frei wählbaren Farben
        public Chart CurBarChart = new Chart();     // Graphische Darstellung in MW wie hoch der Strom ist

        /// <summary>
        /// perc is reused: SetBoosterCurMaxValue stores MaxCurrent/100 here, and SetBoosterCurValue
        /// overwrites it with a percentage from 0 to 100.
        /// </summary>
        public double perc = 0;    // Hilfsgroesse für berechnungen für den ChartBalken
        public int MaxCurrent = 0;  // in mA
        public int CurrentValue = 0; // in mA, Vom Booster gemessene/geschaetzte Stromaufnahme
        /// <summary>
        /// Divided by 10 for display, so 153 is shown as 15.3 V.
        /// </summary>
        public int VoltageValue = 0; // in dezi-V
        public int TempValue = 0;  // in Grad C 
        public byte BoosterGridRow = 0; // nicht benutzt
        public byte State = 0; // Status des Boosters, Angaben in BiDiB_Msg
        #endregion
    }
}
