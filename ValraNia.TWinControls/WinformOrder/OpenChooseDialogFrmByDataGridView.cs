using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.TWinControls.WinformOrder
{
    /// <summary>
    /// 列表选择对话框：在表格中选一项或多项（复选列）；结果在 selectedString 与 selectedButtonName
    /// </summary>
    public class OpenChooseDialogFrmByDataGridView : Form
    {
        /// <summary>The chosen item(s), several joined by ';'; empty unless confirmed.</summary>
        public string selectedString = string.Empty;
        /// <summary>The button that closed the dialog: "确定" or "取消" (also when closed otherwise).</summary>
        public string selectedButtonName = "取消";

        /// <param name="defaultChooseFirst">1: the first item is chosen at the start</param>
        /// <param name="chooseType">0 one item, 1 several items</param>
        /// <param name="chooseList">the items, separated by ';'</param>
        public OpenChooseDialogFrmByDataGridView(string title, int defaultChooseFirst, int chooseType, string chooseList, string instruction)
        {
            bool multiple = chooseType == 1;
            DataGridView grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                ColumnHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White
            };
            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn { Width = 32, AutoSizeMode = DataGridViewAutoSizeColumnMode.None, Visible = multiple };
            grid.Columns.Add(check);
            grid.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true });
            string[] items = (chooseList ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in items) grid.Rows.Add(false, item);
            grid.HandleCreated += (s, e) =>
            {
                grid.ClearSelection();
                if (defaultChooseFirst == 1 && grid.Rows.Count > 0)
                {
                    grid.Rows[0].Selected = true;
                    grid.Rows[0].Cells[0].Value = true;
                }
            };

            Button ok = DialogShell.Build(this, title, 320, grid, instruction);
            ok.Click += (s, e) =>
            {
                grid.EndEdit();
                List<string> chosen = new List<string>();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    if (multiple ? Equals(row.Cells[0].Value, true) : row.Selected) chosen.Add(row.Cells[1].Value.ToString());
                }
                selectedButtonName = "确定";
                selectedString = string.Join(";", chosen);
            };
        }
    }
}
