namespace TeklaForm
{
    partial class frmPartTable
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvPartFilter = new System.Windows.Forms.DataGridView();
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AllSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbFilter = new System.Windows.Forms.ComboBox();
            this.lblFilterRule = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpFilterSetting = new System.Windows.Forms.GroupBox();
            this.dataSetPart = new System.Data.DataSet();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartFilter)).BeginInit();
            this.contextMenuStripGrid.SuspendLayout();
            this.grpFilterSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetPart)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPartFilter
            // 
            this.dgvPartFilter.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvPartFilter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPartFilter.ContextMenuStrip = this.contextMenuStripGrid;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPartFilter.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPartFilter.EnableHeadersVisualStyles = false;
            this.dgvPartFilter.Location = new System.Drawing.Point(10, 64);
            this.dgvPartFilter.Margin = new System.Windows.Forms.Padding(4);
            this.dgvPartFilter.Name = "dgvPartFilter";
            this.dgvPartFilter.RowHeadersVisible = false;
            this.dgvPartFilter.RowTemplate.Height = 23;
            this.dgvPartFilter.Size = new System.Drawing.Size(340, 348);
            this.dgvPartFilter.TabIndex = 0;
            this.dgvPartFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewPartFilter_KeyDown);
            this.dgvPartFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridViewPartFilter_KeyPress);
            // 
            // contextMenuStripGrid
            // 
            this.contextMenuStripGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyToolStripMenuItem,
            this.PasteToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.AllSelectToolStripMenuItem});
            this.contextMenuStripGrid.Name = "contextMenuStrip1";
            this.contextMenuStripGrid.Size = new System.Drawing.Size(101, 92);
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.CopyToolStripMenuItem.Text = "复制";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // PasteToolStripMenuItem
            // 
            this.PasteToolStripMenuItem.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
            this.PasteToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.PasteToolStripMenuItem.Text = "粘贴";
            this.PasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.DeleteToolStripMenuItem.Text = "删除";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // AllSelectToolStripMenuItem
            // 
            this.AllSelectToolStripMenuItem.Name = "AllSelectToolStripMenuItem";
            this.AllSelectToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.AllSelectToolStripMenuItem.Text = "全选";
            this.AllSelectToolStripMenuItem.Click += new System.EventHandler(this.AllSelectToolStripMenuItem_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(9, 420);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 31);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // cbFilter
            // 
            this.cbFilter.BackColor = System.Drawing.SystemColors.Window;
            this.cbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilter.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbFilter.FormattingEnabled = true;
            this.cbFilter.Items.AddRange(new object[] {
            "零件编号+数量",
            "构件编号+数量",
            "构件编号+零件编号+数量"});
            this.cbFilter.Location = new System.Drawing.Point(77, 20);
            this.cbFilter.Margin = new System.Windows.Forms.Padding(4);
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new System.Drawing.Size(253, 25);
            this.cbFilter.TabIndex = 2;
            this.cbFilter.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilter_SelectedIndexChanged);
            // 
            // lblFilterRule
            // 
            this.lblFilterRule.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFilterRule.Location = new System.Drawing.Point(9, 23);
            this.lblFilterRule.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFilterRule.Name = "lblFilterRule";
            this.lblFilterRule.Size = new System.Drawing.Size(68, 17);
            this.lblFilterRule.TabIndex = 3;
            this.lblFilterRule.Text = "筛选规则：";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(277, 420);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 32);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // grpFilterSetting
            // 
            this.grpFilterSetting.Controls.Add(this.lblFilterRule);
            this.grpFilterSetting.Controls.Add(this.cbFilter);
            this.grpFilterSetting.Location = new System.Drawing.Point(10, 0);
            this.grpFilterSetting.Name = "grpFilterSetting";
            this.grpFilterSetting.Size = new System.Drawing.Size(340, 54);
            this.grpFilterSetting.TabIndex = 5;
            this.grpFilterSetting.TabStop = false;
            // 
            // dataSetPart
            // 
            this.dataSetPart.DataSetName = "PartDataSet";
            // 
            // frmPartTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 461);
            this.Controls.Add(this.grpFilterSetting);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvPartFilter);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPartTable";
            this.ShowIcon = false;
            this.Text = "编辑表格";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPartTable_FormClosing);
            this.Shown += new System.EventHandler(this.FormPartTable_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartFilter)).EndInit();
            this.contextMenuStripGrid.ResumeLayout(false);
            this.grpFilterSetting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSetPart)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dgvPartFilter;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox cbFilter;
        private System.Windows.Forms.Label lblFilterRule;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpFilterSetting;
        private System.Data.DataSet dataSetPart;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGrid;
        private System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AllSelectToolStripMenuItem;
    }
}
