/*
 * A dialog for editing the owner wizard's part list as one of three tables: part number with
 * count, assembly number with count, or assembly and part number with count. The filter combo box
 * picks which table the grid is bound to, and each change of it clears that table and rebinds. On
 * Shown, the saved filter index is restored and the owner's table is merged into the table that
 * matches its type. OK writes the chosen type and table back to the owner and saves the index for
 * the current file format. Copy, paste and delete move the selected cells through the clipboard as
 * tab- and line-separated text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TeklaForm.Properties;

namespace TeklaForm
{
    public partial class frmPartTable : Form
    {
        public frmPartTable()
        {
            // Must run before InitializeGridDataSet, which writes to the combo box items and menu
            // items created here.
            this.InitializeComponent();
            this.InitializeGridDataSet();
            LanguageHelper.LoadLanguage(this, GetType());
        }

        private void FormPartTable_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            var mainForm = Owner as frmBriteroWizard;
            var partExcel = mainForm.GetPartExcel();
            // The combo box item order must match the PartInfoType values, since the selected
            // index is cast straight to the type.
            partExcel.Type = (PartInfoType)cbFilter.SelectedIndex;
            partExcel.PartTable = EnabledDataTable();
            // The filter index is stored per file format, and FormPartTable_Shown reads it back
            // from the same store.
            if (mainForm.GetFormat() == FileFormat.Tekla2TubesT)
            {
                TubesTSettings.Default.PartFilterIndex = cbFilter.SelectedIndex;
                TubesTSettings.Default.Save();
            }
            else
            {
                FACutSettings.Default.PartFilterIndex = cbFilter.SelectedIndex;
                FACutSettings.Default.Save();
            }

            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeGridDataSet()
        {
            // Replaces the three combo box items in place, so their order stays tied to the
            // PartInfoType values that EnabledDataTable compares against.
            if (GlobalSettings.Default.DefaultLanguage == "en-US")
            {
                cbFilter.Items[0] = "Part number + Number";
                cbFilter.Items[1] = "Assembly number + Number";
                cbFilter.Items[2] = "Assembly number + Part number + Number";

                CopyToolStripMenuItem.Text = "Copy";
                PasteToolStripMenuItem.Text = "Paste";
                DeleteToolStripMenuItem.Text = "Delete";
                AllSelectToolStripMenuItem.Text = "Select All";
            }
            else
            {
                cbFilter.Items[0] = "零件编号+数量";
                cbFilter.Items[1] = "构件编号+数量";
                cbFilter.Items[2] = "构件编号+零件编号+数量";

                CopyToolStripMenuItem.Text = "复制";
                PasteToolStripMenuItem.Text = "粘贴";
                DeleteToolStripMenuItem.Text = "删除";
                AllSelectToolStripMenuItem.Text = "全选";
            }
            // One table per filter rule. Column names come from LocaleStrs, so they also serve as
            // the grid's header text.
            dataSetPart.Tables.Add(new DataTable("Table_Part"));
            dataSetPart.Tables.Add(new DataTable("Table_Assembly"));
            dataSetPart.Tables.Add(new DataTable("Table_AssemblyAndPart"));
            dataSetPart.Tables["Table_Part"].Columns.Add(LocaleStrs.SPartNum);
            dataSetPart.Tables["Table_Part"].Columns.Add(LocaleStrs.SCount);
            dataSetPart.Tables["Table_Assembly"].Columns.Add(LocaleStrs.SAssemblyNum);
            dataSetPart.Tables["Table_Assembly"].Columns.Add(LocaleStrs.SCount);
            dataSetPart.Tables["Table_AssemblyAndPart"].Columns.Add(LocaleStrs.SAssemblyNum);
            dataSetPart.Tables["Table_AssemblyAndPart"].Columns.Add(LocaleStrs.SPartNum);
            dataSetPart.Tables["Table_AssemblyAndPart"].Columns.Add(LocaleStrs.SCount);
            LanguageHelper.LoadLanguage(this, GetType());
            // Runs after the label text is set, because the layout is measured from that text.
            AdjustFrame();
        }

        private DataTable EnabledDataTable()
        {
            // Any index that is neither PartNum nor AssemblyNum, including -1 when nothing is
            // selected, falls through to the combined table.
            if (cbFilter.SelectedIndex == (int)PartInfoType.PartNum)
            {
                return dataSetPart.Tables["Table_Part"];
            }

            if (cbFilter.SelectedIndex == (int)PartInfoType.AssemblyNum)
            {
                return dataSetPart.Tables["Table_Assembly"];
            }

            return dataSetPart.Tables["Table_AssemblyAndPart"];
        }

        private void comboBoxFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            var dt = EnabledDataTable();
            // Switching rules discards whatever rows the newly chosen table held before it is
            // shown.
            dt.Rows.Clear();
            LoadDataTable(dt, dgvPartFilter);
        }

        private void LoadDataTable(DataTable dt, DataGridView dgv)
        {
            // Clearing DataSource first makes the grid rebind even when dt is the table it already
            // shows.
            dgv.DataSource = null;
            dgv.DataSource = dt;
        }

        private void dataGridViewPartFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Ctrl+V arrives as character 22 and Backspace as character 8, so both are handled
            // here rather than in KeyDown.
            if (e.KeyChar == 22)
            {
                PasteData();
            }
            else if (e.KeyChar == 8)
            {
                DeleteData();
            }
        }

        private void dataGridViewPartFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete produces no KeyPress character, so it is caught as a key code here instead.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteData();
            }
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyData();
        }

        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteData();
        }

        private void AllSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dgvPartFilter.SelectAll();
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 复制操作，微软原版以复制所有行的方式处理，该方法重新修改为仅复制选择的单元格，并且复制格式不存在空行
        /// </summary>
        private void CopyData()
        {
            var cs = dgvPartFilter.SelectedCells;
            if (cs == null || cs.Count == 0)
            {
                return;
            }

            int rowStart;
            int rowEnd;
            int columnStart;
            int columnEnd;
            // Copies the bounding rectangle of the selection, so unselected cells inside it are
            // copied too. For example, selecting only (row 0, col 0) and (row 1, col 1) copies all
            // four cells as "a\tb\r\nc\td\r\n". Every line, including the last, ends with "\r\n",
            // and a DBNull cell becomes an empty field.
            GetCellsRange(cs, out rowStart, out rowEnd, out columnStart, out columnEnd);
            var str = string.Empty;
            for (var i = rowStart; i < rowEnd + 1; i++)
            {
                for (var j = columnStart; j < columnEnd + 1; j++)
                {
                    str += Convert.ToString(dgvPartFilter[j, i].Value);
                    if (j != columnEnd)
                    {
                        str += "\t";
                    }
                }

                str += "\r\n";
            }

            Clipboard.SetText(str);
        }

        /// <summary>
        /// 获取选中单元格矩形范围
        /// </summary>
        private void GetCellsRange(DataGridViewSelectedCellCollection selCells, out int rowStart, out int rowEnd,
            out int columnStart, out int columnEnd)
        {
            // Needs at least one selected cell, because index 0 is read unchecked. Both callers
            // return early on an empty selection.
            rowStart = selCells[0].RowIndex;
            rowEnd = selCells[0].RowIndex;
            columnStart = selCells[0].ColumnIndex;
            columnEnd = selCells[0].ColumnIndex;

            for (var i = 1; i < selCells.Count; i++)
            {
                rowStart = Math.Min(rowStart, selCells[i].RowIndex);
                rowEnd = Math.Max(rowEnd, selCells[i].RowIndex);
                columnStart = Math.Min(columnStart, selCells[i].ColumnIndex);
                columnEnd = Math.Max(columnEnd, selCells[i].ColumnIndex);
            }
        }

        private void DeleteData()
        {
            var cs = dgvPartFilter.SelectedCells;
            for (var i = 0; i < cs.Count; i++)
            {
                // Only cell values are blanked. The rows themselves stay in the table.
                cs[i].Value = DBNull.Value;
            }
        }
        
        private void AddStringToDataTable(ref DataTable dt, List<DataRow> rows, string str, int row, int column)
        {
            // Fields that fall right of the table's last column are dropped silently.
            if (column > dt.Columns.Count - 1)
            {
                return;
            }

            // Past the rows that the grid showed, rows are taken from the table's end: rows are
            // appended one at a time as the paste reaches the row just past the end. This holds
            // because pasting moves down one row per line.
            if (row == rows.Count)
            {
                if (row == dt.Rows.Count)
                {
                    dt.Rows.Add();
                }

                rows.Add(dt.Rows[row]);
            }

            rows[row][column] = str;
            // The grid is rebound after every written cell so it shows rows that were just
            // appended.
            LoadDataTable(dt, dgvPartFilter);
        }

        private void PasteData()
        {
            var txt = Clipboard.GetText();
            if (string.IsNullOrEmpty(txt) ||
                dgvPartFilter.CurrentCell == null ||
                dgvPartFilter.SelectedCells == null ||
                dgvPartFilter.SelectedCells.Count == 0)
            {
                return;
            }

            int rowStart;
            int rowEnd;
            int columnStart;
            int columnEnd;
            GetCellsRange(dgvPartFilter.SelectedCells, out rowStart, out rowEnd, out columnStart, out columnEnd);

            var width = 1;
            var pos = 0;
            // Counts the fields on the first line, one more than its tabs, stopping at the first
            // "\n" or at the end of the text. For example, "A\tB\r\nC\tD" gives a width of 2.
            for (; txt.Substring(pos, 1) != "\n"; pos++)
            {
                if (txt.Substring(pos, 1) == "\t")
                {
                    width++;
                }

                if (pos == txt.Length - 1)
                {
                    break;
                }
            }
            
            // The hint does not stop the paste. With a width of 2 pasted at column 1 of a
            // two-column table, the hint is shown and AddStringToDataTable drops the second field.
            if (columnStart + width > dgvPartFilter.ColumnCount)
            {
                MessageBox.Show(this, LocaleStrs.SIgnoreDataOutOfRange, LocaleStrs.SHint);
            }

            // The paste starts at the top-left cell of the selection's bounding rectangle,
            // whatever the selection's shape.
            var rowIndex = rowStart;
            var columnIndex = columnStart;

            var dt = EnabledDataTable();
            // The grid shows the table's rows in the order of its view, which a click on a column
            // header sorts. They are taken in that order before the paste changes and re-sorts them;
            // the grid's new-row line is not a row of the table yet.
            var rows = new List<DataRow>();
            foreach (DataRowView rowView in dt.DefaultView)
            {
                if (!rowView.IsNew)
                {
                    rows.Add(rowView.Row);
                }
            }
            var str = string.Empty;
            for (var i = 0; i < txt.Length; i++)
            {
                var character = txt.Substring(i, 1);
                if (character == "\t")
                {
                    // A tab ends a field even when the field is empty, so empty fields between
                    // tabs blank their target cells.
                    AddStringToDataTable(ref dt, rows, str, rowIndex, columnIndex);
                    columnIndex++;
                    str = string.Empty;
                }
                else if (character == "\r")
                {
                    // A "\r" not followed by "\n" is neither added to the field nor treated as a
                    // line break, so it is skipped.
                    if (i + 1 < txt.Length && txt.Substring(i + 1, 1) == "\n")
                    {
                        i++;
                        AddStringToDataTable(ref dt, rows, str, rowIndex, columnIndex);
                        rowIndex++;
                        columnIndex = columnStart;
                        str = string.Empty;
                    }
                }
                else if (character == "\n")
                {
                    AddStringToDataTable(ref dt, rows, str, rowIndex, columnIndex);
                    rowIndex++;
                    columnIndex = columnStart;
                    str = string.Empty;
                }
                else
                {
                    str += character;
                }
            }

            // Text after the last line break is written as the final field. A trailing line break
            // leaves str empty, so no extra row is appended, but an empty last field on an
            // unterminated line is not written either.
            if (!string.IsNullOrEmpty(str))
            {
                AddStringToDataTable(ref dt, rows, str, rowIndex, columnIndex);
            }

            // No cell is current after a paste. The rebinding above can leave the grid's new-row
            // line current, and leaving the grid from there then fails under Mono.
            dgvPartFilter.CurrentCell = null;
        }

        private void FormPartTable_Shown(object sender, EventArgs e)
        {
            // Setting SelectedIndex fires comboBoxFilter_SelectedIndexChanged, which clears and
            // binds the selected table. This happens before the merge, so the merged rows are not
            // cleared.
            if ((Owner as frmBriteroWizard).GetFormat() == FileFormat.Tekla2TubesT)
            {
                cbFilter.SelectedIndex = TubesTSettings.Default.PartFilterIndex;

            }
            else
            {
                cbFilter.SelectedIndex = FACutSettings.Default.PartFilterIndex;

            }
            // The owner's table is merged into the table for the owner's stored type, which need
            // not be the one the restored filter index selects.
            switch ((Owner as frmBriteroWizard).GetPartExcel().Type)
            {
                case PartInfoType.PartNum:
                    dataSetPart.Tables["Table_Part"].Merge((Owner as frmBriteroWizard).GetPartExcel().PartTable);
                    break;
                case PartInfoType.AssemblyNum:
                    dataSetPart.Tables["Table_Assembly"]
                        .Merge((Owner as frmBriteroWizard).GetPartExcel().PartTable);
                    break;
                case PartInfoType.PartNumAndAssemblyNum:
                    dataSetPart.Tables["Table_AssemblyAndPart"]
                        .Merge((Owner as frmBriteroWizard).GetPartExcel().PartTable);
                    break;
            }
            // Rebinds the grid so that the merged rows show (Mono's grid doesn't show them otherwise).
            LoadDataTable(EnabledDataTable(), dgvPartFilter);
        }

        private void AdjustFrame()
        {
            // The label is sized to its text, the combo box starts at the label's right edge, and
            // it fills the group box up to 9 pixels from its right edge. For example, a 68-pixel
            // label at left 9 puts the combo box at left 77 with a width of 340 - 77 - 9 = 254.
            lblFilterRule.Size = TextRenderer.MeasureText(lblFilterRule.Text,lblFilterRule.Font);
            cbFilter.Left = lblFilterRule.Right ;
            cbFilter.Width = grpFilterSetting.Width-cbFilter.Left -9;
        }
    }
}
