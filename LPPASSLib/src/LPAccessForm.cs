using System;
using System.Windows.Forms;

namespace LPPASSLib
{
    /// <summary>
    /// The access table window: one LPAccessEditControl filling the form. The opener calls
    /// LPControl.Init with its data-server client and module before showing it.
    /// </summary>
    public partial class LPAccessForm : Form
    {
        public LPAccessForm()
        {
            InitializeComponent();
        }

        public LPAccessEditControl LPControl
        {
            get { return lpAccessEditControl; }
        }
    }
}
