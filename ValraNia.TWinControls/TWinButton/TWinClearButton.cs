using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.TWinControls.TWinButton
{
    /// <summary>
    /// 透明平面按钮：无边框、无焦点框（标题栏按钮）
    /// </summary>
    public class TWinClearButton : Button
    {
        public TWinClearButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackColor = Color.Transparent;
            // The button is not selectable, so clicking it never takes focus from other controls.
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override bool ShowFocusCues => false;
    }
}
