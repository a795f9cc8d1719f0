using System.Windows.Forms;

namespace ValraNia.Runner
{
    /// <summary>
    /// Tells the user how to turn on the Chrome automation extension when its bridge isn't running.
    /// </summary>
    public partial class OpenChromeBridgeSteps : Form
    {
        public OpenChromeBridgeSteps()
        {
            InitializeComponent();
        }
    }
}
