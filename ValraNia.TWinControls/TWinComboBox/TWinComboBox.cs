using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.TWinControls.TWinComboBox
{
    /// <summary>
    /// 下拉框：平面样式，自绘项目（ItemHeight 有效），选中项为绿色底
    /// </summary>
    public class TWinComboBox : ComboBox
    {
        public TWinComboBox()
        {
            FlatStyle = FlatStyle.Flat;
            // Owner drawing makes OnDrawItem run. Fixed mode uses one ItemHeight for every item.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            using (SolidBrush back = new SolidBrush(selected ? Color.FromArgb(3, 190, 142) : BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            // Index is -1 when there is no item to draw, so only the background is filled.
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, selected ? Color.White : ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
