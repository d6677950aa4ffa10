namespace TeklaForm
{
    partial class FormFilterExport
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOnlySpecialBent;
        private System.Windows.Forms.Button btnOnlyNormalBent;
        private System.Windows.Forms.Button btnContainSpecialBent;
        private System.Windows.Forms.Button btnContainNormalBent;
        private System.Windows.Forms.Button btnContainBent;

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
            this.btnOnlySpecialBent = new System.Windows.Forms.Button();
            this.btnOnlyNormalBent = new System.Windows.Forms.Button();
            this.btnContainSpecialBent = new System.Windows.Forms.Button();
            this.btnContainNormalBent = new System.Windows.Forms.Button();
            this.btnContainBent = new System.Windows.Forms.Button();
            this.btnContainSub = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOnlySpecialBent
            // 
            this.btnOnlySpecialBent.Location = new System.Drawing.Point(12, 12);
            this.btnOnlySpecialBent.Name = "btnOnlySpecialBent";
            this.btnOnlySpecialBent.Size = new System.Drawing.Size(253, 23);
            this.btnOnlySpecialBent.TabIndex = 0;
            this.btnOnlySpecialBent.Text = "仅特殊位置弯管";
            this.btnOnlySpecialBent.UseVisualStyleBackColor = true;
            this.btnOnlySpecialBent.Click += new System.EventHandler(this.btnOnlySpecialBent_Click);
            // 
            // btnOnlyNormalBent
            // 
            this.btnOnlyNormalBent.Location = new System.Drawing.Point(12, 51);
            this.btnOnlyNormalBent.Name = "btnOnlyNormalBent";
            this.btnOnlyNormalBent.Size = new System.Drawing.Size(253, 23);
            this.btnOnlyNormalBent.TabIndex = 1;
            this.btnOnlyNormalBent.Text = "仅一般位置弯管";
            this.btnOnlyNormalBent.UseVisualStyleBackColor = true;
            this.btnOnlyNormalBent.Click += new System.EventHandler(this.btnOnlyNormalBent_Click);
            // 
            // btnContainSpecialBent
            // 
            this.btnContainSpecialBent.Location = new System.Drawing.Point(12, 91);
            this.btnContainSpecialBent.Name = "btnContainSpecialBent";
            this.btnContainSpecialBent.Size = new System.Drawing.Size(253, 23);
            this.btnContainSpecialBent.TabIndex = 2;
            this.btnContainSpecialBent.Text = "包含特殊位置弯管";
            this.btnContainSpecialBent.UseVisualStyleBackColor = true;
            this.btnContainSpecialBent.Click += new System.EventHandler(this.btnContainSpecialBent_Click);
            // 
            // btnContainNormalBent
            // 
            this.btnContainNormalBent.Location = new System.Drawing.Point(12, 130);
            this.btnContainNormalBent.Name = "btnContainNormalBent";
            this.btnContainNormalBent.Size = new System.Drawing.Size(253, 23);
            this.btnContainNormalBent.TabIndex = 3;
            this.btnContainNormalBent.Text = "包含一般位置弯管";
            this.btnContainNormalBent.UseVisualStyleBackColor = true;
            this.btnContainNormalBent.Click += new System.EventHandler(this.btnContainNormalBent_Click);
            // 
            // btnContainBent
            // 
            this.btnContainBent.Location = new System.Drawing.Point(12, 173);
            this.btnContainBent.Name = "btnContainBent";
            this.btnContainBent.Size = new System.Drawing.Size(252, 23);
            this.btnContainBent.TabIndex = 4;
            this.btnContainBent.Text = "包含弯管";
            this.btnContainBent.UseVisualStyleBackColor = true;
            this.btnContainBent.Click += new System.EventHandler(this.btnContainBent_Click);
            // 
            // btnContainSub
            // 
            this.btnContainSub.Location = new System.Drawing.Point(12, 202);
            this.btnContainSub.Name = "btnContainSub";
            this.btnContainSub.Size = new System.Drawing.Size(252, 23);
            this.btnContainSub.TabIndex = 5;
            this.btnContainSub.Text = "包含支管造型";
            this.btnContainSub.UseVisualStyleBackColor = true;
            this.btnContainSub.Click += new System.EventHandler(this.btnContainSub_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 231);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(275, 21);
            this.textBox1.TabIndex = 6;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(328, 229);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "选择";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormFilterExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 276);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnContainSub);
            this.Controls.Add(this.btnContainBent);
            this.Controls.Add(this.btnContainNormalBent);
            this.Controls.Add(this.btnContainSpecialBent);
            this.Controls.Add(this.btnOnlyNormalBent);
            this.Controls.Add(this.btnOnlySpecialBent);
            this.Name = "FormFilterExport";
            this.Text = "导出选中的特定情况的零件";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Button btnContainSub;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        #endregion
    }
}
