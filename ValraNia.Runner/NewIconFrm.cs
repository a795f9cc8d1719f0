/*
 * Shows a small borderless circular icon that stands in for the runner form while the runner is
 * collapsed. NewRunnerFrm creates it with the client type, a vertical position and itself. The
 * constructor places the icon and picks its image. A click makes the runner visible again and
 * closes the icon.
 */
using ValraNia.BLL.OperateHelper;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ValraNia.Runner
{
    public partial class NewIconFrm : Form
    {
        private string clientType = string.Empty;
        private NewRunnerFrm runnerFrm = null;
        public NewIconFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitLocation reads this.Width, so it has to run after InitializeComponent has fixed the
        /// size at 65 by 65.
        /// </summary>
        public NewIconFrm(string _clientType,int _height,NewRunnerFrm _runnerFrm)
            :this()
        {
            this.clientType = _clientType;
            this.runnerFrm = _runnerFrm;
            this.InitLocation(_height);
            this.SetPictureBoxImage();
        }

        private void InitLocation(int height)
        {
            // Aligns the icon's right edge with the primary working area: a right edge of 1920
            // minus a width of 65 gives x = 1855. The y value is the caller's, unchanged.
            int pleft = Screen.PrimaryScreen.WorkingArea.Right - this.Width;
            Point point = new Point(pleft, height);
            this.PointToScreen(point);
            this.Location = point;
        }

        private void SetPictureBoxImage()
        {
            switch (this.clientType)
            {
                case "rpa":
                    circularPictureBox.Image = Properties.Resources.img_appicon_rpa2x;
                    break;
                case "magicbox":
                    circularPictureBox.Image = Properties.Resources.img_appicon_magicbox2x;
                    break;
                // Unrecognised client types fall back to the rpa image, just as the runner does
                // with its style.
                default:
                    circularPictureBox.Image = Properties.Resources.img_appicon_rpa2x;
                    break;
            }
        }

        private void circularPictureBox_Click(object sender, EventArgs e)
        {
            // Closing the icon ends the ShowDialog call in NewRunnerFrm.lblPutOff_Click, and that
            // call then returns.
            this.BeginInvoke(new Action(()=>
            {
                this.runnerFrm.Opacity = 1;
                this.Close();
            }));            
        }
    }
}
