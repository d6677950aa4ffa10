namespace TeklaForm
{
    using System.Windows.Forms;
    partial class frmBriteroWizard
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBriteroWizard));
			this.btnExport = new System.Windows.Forms.Button();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblVersionInfo = new System.Windows.Forms.Label();
			this.lblReleaseInfo = new System.Windows.Forms.Label();
			this.lblStatusCaption = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripDropDownButtonlang = new System.Windows.Forms.ToolStripDropDownButton();
			this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fullTabControlFormat = new TeklaForm.FullTabControl();
			this.tabPageTubesT = new System.Windows.Forms.TabPage();
			this.pictureBoxZenrotor = new System.Windows.Forms.PictureBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.grpSelections = new System.Windows.Forms.GroupBox();
			this.cbExportX2T = new System.Windows.Forms.CheckBox();
			this.cbWeld = new System.Windows.Forms.CheckBox();
			this.cbProfile = new System.Windows.Forms.CheckBox();
			this.btnPathSelect = new System.Windows.Forms.Button();
			this.lblFileName = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.rbAssembly = new System.Windows.Forms.RadioButton();
			this.lblPath = new System.Windows.Forms.Label();
			this.rbPart = new System.Windows.Forms.RadioButton();
			this.grpRange = new System.Windows.Forms.GroupBox();
			this.btnEditTable = new System.Windows.Forms.Button();
			this.rbSelectedParts = new System.Windows.Forms.RadioButton();
			this.rbPartsInTable = new System.Windows.Forms.RadioButton();
			this.tabPageFACut = new System.Windows.Forms.TabPage();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SupportVersion = new System.Windows.Forms.ToolTip(this.components);
			this.toolStrip1.SuspendLayout();
			this.fullTabControlFormat.SuspendLayout();
			this.tabPageTubesT.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxZenrotor)).BeginInit();
			this.grpSelections.SuspendLayout();
			this.grpRange.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnExport
			// 
			this.btnExport.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnExport.Location = new System.Drawing.Point(237, 526);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(74, 30);
			this.btnExport.TabIndex = 8;
			this.btnExport.Text = "导出";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblStatus.Location = new System.Drawing.Point(66, 461);
			this.lblStatus.MaximumSize = new System.Drawing.Size(240, 0);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(43, 17);
			this.lblStatus.TabIndex = 14;
			this.lblStatus.Text = "Status";
			this.lblStatus.Visible = false;
			// 
			// lblVersionInfo
			// 
			this.lblVersionInfo.AutoSize = true;
			this.lblVersionInfo.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblVersionInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblVersionInfo.Location = new System.Drawing.Point(102, 552);
			this.lblVersionInfo.Name = "lblVersionInfo";
			this.lblVersionInfo.Size = new System.Drawing.Size(134, 17);
			this.lblVersionInfo.TabIndex = 20;
			this.lblVersionInfo.Text = "柏楚CypWizard V1.0.1";
			// 
			// lblReleaseInfo
			// 
			this.lblReleaseInfo.AutoSize = true;
			this.lblReleaseInfo.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblReleaseInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblReleaseInfo.Location = new System.Drawing.Point(32, 574);
			this.lblReleaseInfo.Name = "lblReleaseInfo";
			this.lblReleaseInfo.Size = new System.Drawing.Size(188, 17);
			this.lblReleaseInfo.TabIndex = 21;
			this.lblReleaseInfo.Text = "发布日期：2023.2.1，支持版本：";
			// 
			// lblStatusCaption
			// 
			this.lblStatusCaption.AutoSize = true;
			this.lblStatusCaption.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblStatusCaption.Location = new System.Drawing.Point(23, 461);
			this.lblStatusCaption.Name = "lblStatusCaption";
			this.lblStatusCaption.Size = new System.Drawing.Size(44, 17);
			this.lblStatusCaption.TabIndex = 22;
			this.lblStatusCaption.Text = "状态：";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonlang});
			this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip1.Location = new System.Drawing.Point(289, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(32, 25);
			this.toolStrip1.TabIndex = 29;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripDropDownButtonlang
			// 
			this.toolStripDropDownButtonlang.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButtonlang.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.sChineseToolStripMenuItem});
			this.toolStripDropDownButtonlang.Image = global::TeklaForm.Properties.Resources.imgLanguage;
			this.toolStripDropDownButtonlang.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButtonlang.Name = "toolStripDropDownButtonlang";
			this.toolStripDropDownButtonlang.Size = new System.Drawing.Size(29, 22);
			this.toolStripDropDownButtonlang.Text = "选择语言";
			// 
			// englishToolStripMenuItem
			// 
			this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
			this.englishToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.englishToolStripMenuItem.Text = "English";
			this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
			// 
			// sChineseToolStripMenuItem
			// 
			this.sChineseToolStripMenuItem.Name = "sChineseToolStripMenuItem";
			this.sChineseToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.sChineseToolStripMenuItem.Text = "简体中文";
			this.sChineseToolStripMenuItem.Click += new System.EventHandler(this.sChineseToolStripMenuItem_Click);
			// 
			// fullTabControlFormat
			// 
			this.fullTabControlFormat.Controls.Add(this.tabPageTubesT);
			this.fullTabControlFormat.Controls.Add(this.tabPageFACut);
			this.fullTabControlFormat.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.fullTabControlFormat.ItemSize = new System.Drawing.Size(54, 22);
			this.fullTabControlFormat.Location = new System.Drawing.Point(-1, 0);
			this.fullTabControlFormat.Name = "fullTabControlFormat";
			this.fullTabControlFormat.SelectedIndex = 0;
			this.fullTabControlFormat.Size = new System.Drawing.Size(326, 458);
			this.fullTabControlFormat.TabIndex = 30;
			this.fullTabControlFormat.Selected += new System.Windows.Forms.TabControlEventHandler(this.fullTabControlFormat_Selected);
			this.fullTabControlFormat.Deselected += new System.Windows.Forms.TabControlEventHandler(this.fullTabControlFormat_Deselected);
			// 
			// tabPageTubesT
			// 
			this.tabPageTubesT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
			this.tabPageTubesT.Controls.Add(this.pictureBoxZenrotor);
			this.tabPageTubesT.Controls.Add(this.lblDescription);
			this.tabPageTubesT.Controls.Add(this.grpSelections);
			this.tabPageTubesT.Controls.Add(this.grpRange);
			this.tabPageTubesT.Location = new System.Drawing.Point(1, 26);
			this.tabPageTubesT.Name = "tabPageTubesT";
			this.tabPageTubesT.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageTubesT.Size = new System.Drawing.Size(321, 430);
			this.tabPageTubesT.TabIndex = 0;
			this.tabPageTubesT.Text = "TubesT";
			// 
			// pictureBoxZenrotor
			// 
			this.pictureBoxZenrotor.Image = global::TeklaForm.Properties.Resources.imgTubesT;
			this.pictureBoxZenrotor.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxZenrotor.Name = "pictureBoxZenrotor";
			this.pictureBoxZenrotor.Size = new System.Drawing.Size(320, 80);
			this.pictureBoxZenrotor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxZenrotor.TabIndex = 16;
			this.pictureBoxZenrotor.TabStop = false;
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblDescription.Location = new System.Drawing.Point(22, 96);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(266, 17);
			this.lblDescription.TabIndex = 17;
			this.lblDescription.Text = "一键导出支持柏楚TubesT套料软件的零件格式。";
			// 
			// grpSelections
			// 
			this.grpSelections.Controls.Add(this.cbExportX2T);
			this.grpSelections.Controls.Add(this.cbWeld);
			this.grpSelections.Controls.Add(this.cbProfile);
			this.grpSelections.Controls.Add(this.btnPathSelect);
			this.grpSelections.Controls.Add(this.lblFileName);
			this.grpSelections.Controls.Add(this.txtPath);
			this.grpSelections.Controls.Add(this.rbAssembly);
			this.grpSelections.Controls.Add(this.lblPath);
			this.grpSelections.Controls.Add(this.rbPart);
			this.grpSelections.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.grpSelections.Location = new System.Drawing.Point(15, 226);
			this.grpSelections.Name = "grpSelections";
			this.grpSelections.Size = new System.Drawing.Size(290, 186);
			this.grpSelections.TabIndex = 28;
			this.grpSelections.TabStop = false;
			this.grpSelections.Text = "导出选项";
			// 
			// cbExportX2T
			// 
			this.cbExportX2T.AutoSize = true;
			this.cbExportX2T.Checked = true;
			this.cbExportX2T.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbExportX2T.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.cbExportX2T.Location = new System.Drawing.Point(158, 55);
			this.cbExportX2T.Name = "cbExportX2T";
			this.cbExportX2T.Size = new System.Drawing.Size(97, 21);
			this.cbExportX2T.TabIndex = 27;
			this.cbExportX2T.Text = "允许导出X2T";
			this.cbExportX2T.UseVisualStyleBackColor = true;
			// 
			// cbWeld
			// 
			this.cbWeld.AutoSize = true;
			this.cbWeld.Checked = true;
			this.cbWeld.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbWeld.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.cbWeld.Location = new System.Drawing.Point(20, 25);
			this.cbWeld.Name = "cbWeld";
			this.cbWeld.Size = new System.Drawing.Size(99, 21);
			this.cbWeld.TabIndex = 13;
			this.cbWeld.Text = "打标焊接位置";
			this.cbWeld.UseVisualStyleBackColor = true;
			// 
			// cbProfile
			// 
			this.cbProfile.AutoSize = true;
			this.cbProfile.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.cbProfile.Location = new System.Drawing.Point(20, 55);
			this.cbProfile.Name = "cbProfile";
			this.cbProfile.Size = new System.Drawing.Size(111, 21);
			this.cbProfile.TabIndex = 23;
			this.cbProfile.Text = "文件按截面分类";
			this.cbProfile.UseVisualStyleBackColor = true;
			// 
			// btnPathSelect
			// 
			this.btnPathSelect.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnPathSelect.Location = new System.Drawing.Point(244, 144);
			this.btnPathSelect.Name = "btnPathSelect";
			this.btnPathSelect.Size = new System.Drawing.Size(40, 23);
			this.btnPathSelect.TabIndex = 26;
			this.btnPathSelect.Text = "选择";
			this.btnPathSelect.UseVisualStyleBackColor = true;
			this.btnPathSelect.Click += new System.EventHandler(this.buttonPathSelect_Click);
			// 
			// lblFileName
			// 
			this.lblFileName.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblFileName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblFileName.Location = new System.Drawing.Point(17, 88);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(68, 17);
			this.lblFileName.TabIndex = 18;
			this.lblFileName.Text = "文件名称：";
			// 
			// txtPath
			// 
			this.txtPath.BackColor = System.Drawing.SystemColors.Window;
			this.txtPath.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.txtPath.Location = new System.Drawing.Point(93, 144);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(145, 23);
			this.txtPath.TabIndex = 25;
			// 
			// rbAssembly
			// 
			this.rbAssembly.Checked = true;
			this.rbAssembly.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.rbAssembly.Location = new System.Drawing.Point(90, 86);
			this.rbAssembly.Name = "rbAssembly";
			this.rbAssembly.Size = new System.Drawing.Size(156, 21);
			this.rbAssembly.TabIndex = 11;
			this.rbAssembly.TabStop = true;
			this.rbAssembly.Text = "构件名 + 零件名 + 数量";
			this.rbAssembly.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbAssembly.UseVisualStyleBackColor = true;
			this.rbAssembly.Click += new System.EventHandler(this.rbAssembly_Click);
			// 
			// lblPath
			// 
			this.lblPath.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblPath.Location = new System.Drawing.Point(17, 146);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(80, 17);
			this.lblPath.TabIndex = 24;
			this.lblPath.Text = "导出文件夹：";
			// 
			// rbPart
			// 
			this.rbPart.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.rbPart.Location = new System.Drawing.Point(90, 111);
			this.rbPart.Name = "rbPart";
			this.rbPart.Size = new System.Drawing.Size(103, 21);
			this.rbPart.TabIndex = 12;
			this.rbPart.Text = "零件名 + 数量";
			this.rbPart.UseVisualStyleBackColor = true;
			this.rbPart.Click += new System.EventHandler(this.rbPart_Click);
			// 
			// grpRange
			// 
			this.grpRange.Controls.Add(this.btnEditTable);
			this.grpRange.Controls.Add(this.rbSelectedParts);
			this.grpRange.Controls.Add(this.rbPartsInTable);
			this.grpRange.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.grpRange.Location = new System.Drawing.Point(15, 126);
			this.grpRange.Name = "grpRange";
			this.grpRange.Size = new System.Drawing.Size(290, 90);
			this.grpRange.TabIndex = 27;
			this.grpRange.TabStop = false;
			this.grpRange.Text = "导出范围";
			// 
			// btnEditTable
			// 
			this.btnEditTable.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEditTable.Location = new System.Drawing.Point(200, 24);
			this.btnEditTable.Name = "btnEditTable";
			this.btnEditTable.Size = new System.Drawing.Size(70, 22);
			this.btnEditTable.TabIndex = 2;
			this.btnEditTable.Text = "编辑表格";
			this.btnEditTable.UseVisualStyleBackColor = true;
			this.btnEditTable.Click += new System.EventHandler(this.buttonEditTable_Click);
			// 
			// rbSelectedParts
			// 
			this.rbSelectedParts.AutoSize = true;
			this.rbSelectedParts.Checked = true;
			this.rbSelectedParts.Location = new System.Drawing.Point(20, 55);
			this.rbSelectedParts.Name = "rbSelectedParts";
			this.rbSelectedParts.Size = new System.Drawing.Size(117, 21);
			this.rbSelectedParts.TabIndex = 1;
			this.rbSelectedParts.TabStop = true;
			this.rbSelectedParts.Text = "Tekla内选中零件";
			this.rbSelectedParts.UseVisualStyleBackColor = true;
			// 
			// rbPartsInTable
			// 
			this.rbPartsInTable.AutoSize = true;
			this.rbPartsInTable.Location = new System.Drawing.Point(20, 25);
			this.rbPartsInTable.Name = "rbPartsInTable";
			this.rbPartsInTable.Size = new System.Drawing.Size(86, 21);
			this.rbPartsInTable.TabIndex = 0;
			this.rbPartsInTable.Text = "表格内零件";
			this.rbPartsInTable.UseVisualStyleBackColor = true;
			this.rbPartsInTable.CheckedChanged += new System.EventHandler(this.rbPartsInTable_CheckedChanged);
			// 
			// tabPageFACut
			// 
			this.tabPageFACut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
			this.tabPageFACut.Location = new System.Drawing.Point(1, 26);
			this.tabPageFACut.Name = "tabPageFACut";
			this.tabPageFACut.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageFACut.Size = new System.Drawing.Size(321, 430);
			this.tabPageFACut.TabIndex = 1;
			this.tabPageFACut.Text = "FACut";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(259, 571);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(20, 20);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 31;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
			// 
			// frmBriteroWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(323, 597);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.fullTabControlFormat);
			this.Controls.Add(this.lblStatusCaption);
			this.Controls.Add(this.lblVersionInfo);
			this.Controls.Add(this.lblReleaseInfo);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.btnExport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBriteroWizard";
			this.ShowIcon = false;
			this.Text = "BriteroWizard";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBriteroWizard_FormClosing);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.fullTabControlFormat.ResumeLayout(false);
			this.tabPageTubesT.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxZenrotor)).EndInit();
			this.grpSelections.ResumeLayout(false);
			this.grpSelections.PerformLayout();
			this.grpRange.ResumeLayout(false);
			this.grpRange.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
        private Button btnExport;
        private RadioButton rbAssembly;
        private RadioButton rbPart;
        private CheckBox cbWeld;
        private Label lblStatus;
        private PictureBox pictureBoxZenrotor;
        private Label lblDescription;
        private Label lblFileName;
        private Label lblVersionInfo;
        private Label lblReleaseInfo;
        private Label lblStatusCaption;
        private CheckBox cbProfile;
        private Label lblPath;
        private TextBox txtPath;
        private Button btnPathSelect;
        private GroupBox grpRange;
        private RadioButton rbSelectedParts;
        private RadioButton rbPartsInTable;
        private Button btnEditTable; 
        private GroupBox grpSelections;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButtonlang;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem sChineseToolStripMenuItem;
        private FullTabControl fullTabControlFormat;
        private TabPage tabPageTubesT;
        private TabPage tabPageFACut;
        private PictureBox pictureBox1;
        private ToolTip SupportVersion;
        private CheckBox cbExportX2T;
    }
}
