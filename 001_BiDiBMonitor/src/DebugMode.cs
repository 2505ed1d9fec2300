/*
 * Form built entirely by InitializeComponent, with no logic of its own.
 */
using System.Windows.Forms;
using System.Resources;

namespace BiDiBMonitor
{
    public partial class DebugMode : Form
    {
       
        public DebugMode()
        {
            InitializeComponent();
        }


    }
}
