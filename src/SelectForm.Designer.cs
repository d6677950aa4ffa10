namespace TeklaForm
{
	partial class SelectForm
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbnTekla19_0 = new System.Windows.Forms.RadioButton();
			this.rbnTekla2025 = new System.Windows.Forms.RadioButton();
			this.rbnTekla2024 = new System.Windows.Forms.RadioButton();
			this.rbnTekla2023 = new System.Windows.Forms.RadioButton();
			this.rbnTekla2022 = new System.Windows.Forms.RadioButton();
			this.btnSelVer = new System.Windows.Forms.Button();
			this.rbnTekla21_0 = new System.Windows.Forms.RadioButton();
			this.rbnTekla2020 = new System.Windows.Forms.RadioButton();
			this.rbnTekla21_1 = new System.Windows.Forms.RadioButton();
			this.PanelSelectVersion = new System.Windows.Forms.Panel();
			this.rbnTekla19_1 = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.PanelSelectVersion.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbnTekla19_1);
			this.groupBox1.Controls.Add(this.rbnTekla19_0);
			this.groupBox1.Controls.Add(this.rbnTekla2025);
			this.groupBox1.Controls.Add(this.rbnTekla2024);
			this.groupBox1.Controls.Add(this.rbnTekla2023);
			this.groupBox1.Controls.Add(this.rbnTekla2022);
			this.groupBox1.Controls.Add(this.btnSelVer);
			this.groupBox1.Controls.Add(this.rbnTekla21_0);
			this.groupBox1.Controls.Add(this.rbnTekla2020);
			this.groupBox1.Controls.Add(this.rbnTekla21_1);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(415, 227);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox1_Paint);
			// 
			// rbnTekla19_0
			// 
			this.rbnTekla19_0.AutoSize = true;
			this.rbnTekla19_0.Enabled = false;
			this.rbnTekla19_0.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla19_0.Location = new System.Drawing.Point(23, 38);
			this.rbnTekla19_0.Name = "rbnTekla19_0";
			this.rbnTekla19_0.Size = new System.Drawing.Size(105, 25);
			this.rbnTekla19_0.TabIndex = 6;
			this.rbnTekla19_0.Text = "Tekla 19.0";
			this.rbnTekla19_0.UseVisualStyleBackColor = true;
			// 
			// rbnTekla2025
			// 
			this.rbnTekla2025.AutoSize = true;
			this.rbnTekla2025.Enabled = false;
			this.rbnTekla2025.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla2025.Location = new System.Drawing.Point(285, 145);
			this.rbnTekla2025.Name = "rbnTekla2025";
			this.rbnTekla2025.Size = new System.Drawing.Size(109, 25);
			this.rbnTekla2025.TabIndex = 5;
			this.rbnTekla2025.Text = "Tekla 2025";
			this.rbnTekla2025.UseVisualStyleBackColor = true;
			// 
			// rbnTekla2024
			// 
			this.rbnTekla2024.AutoSize = true;
			this.rbnTekla2024.Enabled = false;
			this.rbnTekla2024.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla2024.Location = new System.Drawing.Point(156, 145);
			this.rbnTekla2024.Name = "rbnTekla2024";
			this.rbnTekla2024.Size = new System.Drawing.Size(109, 25);
			this.rbnTekla2024.TabIndex = 5;
			this.rbnTekla2024.Text = "Tekla 2024";
			this.rbnTekla2024.UseVisualStyleBackColor = true;
			// 
			// rbnTekla2023
			// 
			this.rbnTekla2023.AutoSize = true;
			this.rbnTekla2023.Enabled = false;
			this.rbnTekla2023.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla2023.Location = new System.Drawing.Point(23, 145);
			this.rbnTekla2023.Name = "rbnTekla2023";
			this.rbnTekla2023.Size = new System.Drawing.Size(109, 25);
			this.rbnTekla2023.TabIndex = 4;
			this.rbnTekla2023.Text = "Tekla 2023";
			this.rbnTekla2023.UseVisualStyleBackColor = true;
			// 
			// rbnTekla2022
			// 
			this.rbnTekla2022.AutoSize = true;
			this.rbnTekla2022.Enabled = false;
			this.rbnTekla2022.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla2022.Location = new System.Drawing.Point(285, 91);
			this.rbnTekla2022.Name = "rbnTekla2022";
			this.rbnTekla2022.Size = new System.Drawing.Size(109, 25);
			this.rbnTekla2022.TabIndex = 3;
			this.rbnTekla2022.Text = "Tekla 2022";
			this.rbnTekla2022.UseVisualStyleBackColor = true;
			// 
			// btnSelVer
			// 
			this.btnSelVer.Location = new System.Drawing.Point(177, 177);
			this.btnSelVer.Name = "btnSelVer";
			this.btnSelVer.Size = new System.Drawing.Size(75, 23);
			this.btnSelVer.TabIndex = 0;
			this.btnSelVer.Text = "确认";
			this.btnSelVer.UseVisualStyleBackColor = true;
			this.btnSelVer.Click += new System.EventHandler(this.btnSelVer_Click);
			// 
			// rbnTekla21_0
			// 
			this.rbnTekla21_0.AutoSize = true;
			this.rbnTekla21_0.Enabled = false;
			this.rbnTekla21_0.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla21_0.Location = new System.Drawing.Point(285, 38);
			this.rbnTekla21_0.Name = "rbnTekla21_0";
			this.rbnTekla21_0.Size = new System.Drawing.Size(105, 25);
			this.rbnTekla21_0.TabIndex = 0;
			this.rbnTekla21_0.Text = "Tekla 21.0";
			this.rbnTekla21_0.UseVisualStyleBackColor = true;
			// 
			// rbnTekla2020
			// 
			this.rbnTekla2020.AutoSize = true;
			this.rbnTekla2020.Enabled = false;
			this.rbnTekla2020.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla2020.Location = new System.Drawing.Point(156, 91);
			this.rbnTekla2020.Name = "rbnTekla2020";
			this.rbnTekla2020.Size = new System.Drawing.Size(109, 25);
			this.rbnTekla2020.TabIndex = 2;
			this.rbnTekla2020.Text = "Tekla 2020";
			this.rbnTekla2020.UseVisualStyleBackColor = true;
			// 
			// rbnTekla21_1
			// 
			this.rbnTekla21_1.AutoSize = true;
			this.rbnTekla21_1.Enabled = false;
			this.rbnTekla21_1.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla21_1.Location = new System.Drawing.Point(23, 91);
			this.rbnTekla21_1.Name = "rbnTekla21_1";
			this.rbnTekla21_1.Size = new System.Drawing.Size(105, 25);
			this.rbnTekla21_1.TabIndex = 1;
			this.rbnTekla21_1.Text = "Tekla 21.1";
			this.rbnTekla21_1.UseVisualStyleBackColor = true;
			// 
			// PanelSelectVersion
			// 
			this.PanelSelectVersion.Controls.Add(this.groupBox1);
			this.PanelSelectVersion.Location = new System.Drawing.Point(1, 2);
			this.PanelSelectVersion.Name = "PanelSelectVersion";
			this.PanelSelectVersion.Size = new System.Drawing.Size(419, 232);
			this.PanelSelectVersion.TabIndex = 2;
			// 
			// rbnTekla19_1
			// 
			this.rbnTekla19_1.AutoSize = true;
			this.rbnTekla19_1.Enabled = false;
			this.rbnTekla19_1.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbnTekla19_1.Location = new System.Drawing.Point(156, 38);
			this.rbnTekla19_1.Name = "rbnTekla19_1";
			this.rbnTekla19_1.Size = new System.Drawing.Size(105, 25);
			this.rbnTekla19_1.TabIndex = 7;
			this.rbnTekla19_1.Text = "Tekla 19.1";
			this.rbnTekla19_1.UseVisualStyleBackColor = true;
			// 
			// SelectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(422, 235);
			this.Controls.Add(this.PanelSelectVersion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "SelectForm";
			this.ShowIcon = false;
			this.Text = "选择版本";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.PanelSelectVersion.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbnTekla2022;
		private System.Windows.Forms.Button btnSelVer;
		private System.Windows.Forms.RadioButton rbnTekla21_0;
		private System.Windows.Forms.RadioButton rbnTekla2020;
		private System.Windows.Forms.RadioButton rbnTekla21_1;
		private System.Windows.Forms.Panel PanelSelectVersion;
		private System.Windows.Forms.RadioButton rbnTekla2023;
		private System.Windows.Forms.RadioButton rbnTekla2024;
		private System.Windows.Forms.RadioButton rbnTekla2025;
		private System.Windows.Forms.RadioButton rbnTekla19_0;
		private System.Windows.Forms.RadioButton rbnTekla19_1;
	}
}
