/*
 * A borderless settings window with a four-button menu on the left. Clicking a menu button marks
 * it as selected, resets the other buttons, and shows that tab's user control in panelUserControl.
 * Each tab control is created on its first click, cached, and later brought to the front again.
 * The five-argument constructor fills the per-button dictionaries that the click and hover
 * handlers look up; the parameterless constructor does not fill them. On Load the window centres
 * itself over the parent's bounds and opens the general tab. Name changes from the account tab are
 * copied into accountData and raised again as updateUserNameEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValraNia.MagicBox.Delegate;

namespace ValraNia.MagicBox.Setting
{
    public partial class SettingForm : Form
    {
        /// <summary>
        /// 父窗体的宽
        /// </summary>
        private int parentWidth = 0;
        /// <summary>
        /// 父窗体的高
        /// </summary>
        private int parentHeight = 0;
        /// <summary>
        /// 父窗体设置中的辅助机器人UserId文件路径
        /// </summary>
        private string userIdPath = string.Empty;
        /// <summary>
        /// 父窗体的位置
        /// </summary>
        private Point parentLocation;

        /// <summary>
        /// 拖动窗体时鼠标按下的位置
        /// </summary>
        private Point mPoint = new Point();

        /// <summary>
        /// Maps each menu button to the 4-pixel strip beside it, which turns green on hover. The
        /// keys also serve as the list of all menu buttons.
        /// </summary>
        private Dictionary<Button, Panel> dicButtonPanels = new Dictionary<Button, Panel>();
        /// <summary>
        /// Tab controls already built, keyed by button, so a control keeps its state when the user
        /// switches tabs and returns.
        /// </summary>
        private Dictionary<Button, UserControl> dicButtonUserControls = new Dictionary<Button, UserControl>();
        /// <summary>
        /// Marks the selected button. The hover handlers skip it, so the colours it had when
        /// clicked stay as its selection highlight.
        /// </summary>
        private Dictionary<Button, bool> dicIsButtonDown = new Dictionary<Button, bool>();

        /// <summary>
        /// Supplies the name, account and token to the account tab, and is updated when that tab
        /// changes the name.
        /// </summary>
        private Models.LoginResponseModel accountData = null;

        /// <summary>
        /// 修改辅助机器人用户名全局事件
        /// </summary>
        public event UpdateShowNameDelegate updateUserNameEvent;

        /// <summary>
        /// Builds only the designer controls. The lookup dictionaries stay empty.
        /// </summary>
        public SettingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this(), so InitializeComponent has created the buttons before InitControl uses
        /// them as dictionary keys.
        /// </summary>
        public SettingForm(int _parentWidth, int _parentHeight, Point _parentLocation, Models.LoginResponseModel _accountData, string _userIdPath) : this()
        {
            InitControl();

            this.parentWidth = _parentWidth;
            this.parentHeight = _parentHeight;
            this.parentLocation = _parentLocation;

            this.accountData = _accountData;
            this.userIdPath = _userIdPath;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            // The keys must be the same buttons that the designer wires to Button_Click,
            // Button_MouseEnter and Button_MouseLeave, because those handlers index these
            // dictionaries with the sender.
            dicButtonPanels.Add(this.btnNormal, this.panelLeft1);
            dicButtonPanels.Add(this.btnAccountInfo, this.panelLeft2);
            dicButtonPanels.Add(this.btnCommunicateUs, this.panelLeft3);
            dicButtonPanels.Add(this.btnAbout, this.panelLeft4);

            // All buttons start unselected. The general tab is selected later, in Load.
            dicIsButtonDown.Add(this.btnNormal, false);
            dicIsButtonDown.Add(this.btnAccountInfo, false);
            dicIsButtonDown.Add(this.btnCommunicateUs, false);
            dicIsButtonDown.Add(this.btnAbout, false);
        }

        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void SettingForm_Load(object sender, EventArgs e)
        {
            CaculateLocation();
            // Passing null is fine because Button_Click never reads its EventArgs.
            Button_Click(this.btnNormal, null);
        }

        /// <summary>
        /// 计算窗体居中位置
        /// </summary>
        private void CaculateLocation()
        {
            // Integer division truncates. For a parent at (100,50) sized 1000x700 and this form at
            // 800x500, the location is (200,150). A parent narrower than the form gives a negative
            // offset, so the form extends past the parent's left edge.
            var nLocationX = this.parentLocation.X + (this.parentWidth - this.Width) / 2;
            var nLocationY = this.parentLocation.Y + (this.parentHeight - this.Height) / 2;
            Location = new Point(nLocationX, nLocationY);
        }

        /// <summary>
        /// 左侧菜单栏Button点击事件
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            // The sender is expected to be one of the four menu buttons.
            var btn = sender as Button;
            // The click itself changes only the text colour. Any background and strip colours come
            // from the hover that came before it.
            btn.ForeColor = Color.FromArgb(3, 190, 142);

            // Buttons are matched by Name rather than by reference, so every button's Name must be
            // unique.
            this.dicButtonPanels.Keys.Where(p => p.Name != btn.Name).ToList().ForEach(item => item.ForeColor = Color.Black);  // 设置其余按键文字颜色
            this.dicIsButtonDown[btn] = true; // 设置当前按键按下状态
            btn.FlatAppearance.MouseDownBackColor = Color.FromArgb(241, 246, 245);   // 当前按键设置鼠标按下颜色
            this.dicIsButtonDown.Keys.Where(p => p.Name != btn.Name).ToList().ForEach(item => this.dicIsButtonDown[item] = false); // 其余按键设置按下状态
            this.dicButtonPanels.Keys.Where(p => p.Name != btn.Name).ToList().ForEach(item => item.BackColor = Color.White);    // 设置其余按键背景颜色
            // Only the other buttons' strips are cleared. The selected button keeps its green
            // strip from the hover.
            this.dicButtonPanels.Keys.Where(p => p.Name != btn.Name).ToList().ForEach(item => this.dicButtonPanels[item].BackColor = Color.White); // 设置其余按键标识颜色

            if (btn.Name == this.btnNormal.Name)
            {
                // The first click creates the tab control and adds it to the host panel. Later
                // clicks only raise the cached control.
                if (!this.dicButtonUserControls.Keys.Contains(this.btnNormal))
                {
                    var ucNormal = new ucNormal(this.userIdPath) { Dock = DockStyle.Fill };
                    this.dicButtonUserControls.Add(this.btnNormal, ucNormal);
                    this.panelUserControl.Controls.Add(ucNormal);
                    ucNormal.BringToFront();
                }
                else
                {
                    this.dicButtonUserControls[this.btnNormal].BringToFront();
                }
            }
            else if (btn.Name == this.btnAccountInfo.Name)
            {
                if (!this.dicButtonUserControls.Keys.Contains(this.btnAccountInfo))
                {
                    // accountData and its data object must be populated here. The host panel is
                    // passed into the account tab as well.
                    var ucAccount = new ucAccountInfo(this.accountData.data.name, this.accountData.data.account, panelUserControl, accountData.data.token) { Dock = DockStyle.Fill };
                    // Subscribed once, because this control is only created once.
                    ucAccount.updateUserNameEvent += UcAccountInfo_updateUserNameEvent;

                    this.dicButtonUserControls.Add(this.btnAccountInfo, ucAccount);
                    this.panelUserControl.Controls.Add(ucAccount);
                    ucAccount.BringToFront();
                }
                else
                {
                    this.dicButtonUserControls[this.btnAccountInfo].BringToFront();
                }
            }
            else if (btn.Name == this.btnCommunicateUs.Name)
            {
                if (!this.dicButtonUserControls.Keys.Contains(this.btnCommunicateUs))
                {
                    var ucCommunicateUs = new ucCommunicateUs() { Dock = DockStyle.Fill };
                    this.dicButtonUserControls.Add(this.btnCommunicateUs, ucCommunicateUs);
                    this.panelUserControl.Controls.Add(ucCommunicateUs);
                    ucCommunicateUs.BringToFront();
                }
                else
                {
                    this.dicButtonUserControls[this.btnCommunicateUs].BringToFront();
                }
            }
            else if (btn.Name == this.btnAbout.Name)
            {
                if (!this.dicButtonUserControls.Keys.Contains(this.btnAbout))
                {
                    var ucAbout = new ucAbout() { Dock = DockStyle.Fill };
                    this.dicButtonUserControls.Add(this.btnAbout, ucAbout);
                    this.panelUserControl.Controls.Add(ucAbout);
                    ucAbout.BringToFront();
                }
                else
                {
                    this.dicButtonUserControls[this.btnAbout].BringToFront();
                }
            }
        }

        private void UcAccountInfo_updateUserNameEvent(string newName)
        {
            // The cached account data is updated before the event is raised, so a tab reopened
            // later still sees the new name.
            this.accountData.data.name = newName;

            // 执行全局修改事件
            updateUserNameEvent(newName);
        }

        /// <summary>
        /// 左侧列表区单个鼠标覆盖事件
        /// </summary>
        private void Button_MouseEnter(object sender, EventArgs e)
        {
            var btn = sender as Button;
            // Hover colours apply only to unselected buttons, so the selected button keeps its
            // highlight.
            if (!this.dicIsButtonDown[btn])
            {
                btn.BackColor = Color.FromArgb(241, 246, 245);
                this.dicButtonPanels[btn].BackColor = Color.FromArgb(3, 190, 142);
            }
        }

        /// <summary>
        /// 左侧列表区单个离开事件
        /// </summary>
        private void Button_MouseLeave(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (!this.dicIsButtonDown[btn])
            {
                btn.BackColor = Color.White;
                this.dicButtonPanels[btn].BackColor = Color.White;
            }
        }

        /// <summary>
        /// 标题栏鼠标按下事件
        /// </summary>
        private void panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores where the cursor grabbed the title bar, relative to the title panel.
            mPoint.X = e.X;
            mPoint.Y = e.Y;
        }

        /// <summary>
        /// 标题栏鼠标移动事件
        /// </summary>
        private void panelTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // MousePosition is in screen coordinates. Subtracting the grab offset keeps the
                // grabbed point under the cursor. For a grab at (40,10) with the cursor at
                // (500,300), the new Location is (460,290).
                Point myPosittion = MousePosition; //窗体的位置为鼠标的位置
                myPosittion.Offset(-mPoint.X, -mPoint.Y); //偏移量
                Location = myPosittion;//窗体标题栏位置随鼠标移动而移动
            }
        }

        /// <summary>
        /// 关闭按钮进入事件
        /// </summary>
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxClose.BackColor = Color.Red;
        }

        /// <summary>
        /// 关闭按钮退出事件
        /// </summary>
        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            // Restores the title bar's white background.
            this.pictureBoxClose.BackColor = Color.White;
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
