/*
 * Picks which version-specific program to launch from the Tekla Structures versions that are
 * running. Construction first checks the foreground process: if it is TeklaStructures with a
 * product version starting 2020 or 2022 to 2025, the matching path from SelFormStr is started and
 * the form closes. Otherwise every running TeklaStructures process is read for its version and the
 * radio button for that version is enabled; all buttons start disabled. The confirm button then
 * starts the path for the checked button, warning if it cannot be started, and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelectForm;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;

namespace TeklaForm
{
	public partial class SelectForm : Form
	{
		/// <summary>
		/// 获取进程映像文件路径
		/// </summary>
		[DllImport("psapi.dll", SetLastError = true)]
		static extern uint GetProcessImageFileName(
			[In] IntPtr hProcess,
			[Out] StringBuilder lpImageFileName,
			[In][MarshalAs(UnmanagedType.U4)] int nSize);
		public SelectForm()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it enables radio buttons that are only
			// created there.
			SelectFormExecute();


		}
		/// <summary>
		/// 判断前台进程是否为Tekla,如果前台进程为Tekla则直接执行相应内容
		/// </summary>
		public void SelectFormExecute()
		{
			GetForeGround getForeGround = new GetForeGround();
			if (getForeGround.ForeGroundName == "TeklaStructures")
			{
				// The exe is found by appending its file name to ForeGroundPath. Only the first
				// four characters of ProductVersion are kept, e.g. "2023.0.1" becomes "2023".
				string ForegroundTeklaVersion = FileVersionInfo.GetVersionInfo(getForeGround.ForeGroundPath + @"\TeklaStructures.exe").ProductVersion.Substring(0, 4);
				switch (ForegroundTeklaVersion)
				{									
					case "2020":
                        Process.Start(SelFormStr.TeklaForm2020_0_PATH);                      
                        Close();
						break;
					
					case "2022":
                        Process.Start(SelFormStr.TeklaForm2022_0_PATH);                        
                        Close();
                        break;
                    case "2023":
                        Process.Start(SelFormStr.TeklaForm2023_0_PATH);
                        Close();
                        break;
                    case "2024":
                        Process.Start(SelFormStr.TeklaForm2024_0_PATH);
                        Close();
                        break;
                    case "2025":
                        Process.Start(SelFormStr.TeklaForm2025_0_PATH);
                        Close();
                        break;
                    // Foreground versions not listed here, such as 19.x or 21.x, leave the form
                    // open with every option still disabled, because the process scan in the else
                    // branch does not run.
                    default:
						break;
				}

			}
			else //否则读取所有的Tekla进程根据其版本定制选择
			{
				// Each TeklaStructures instance enables its own button, so several versions can be
				// offered at once; a repeated version just re-enables the same button.
				Process[] MyProcess = Process.GetProcesses();
				foreach (Process process in MyProcess)
				{
					if (process.ProcessName == "TeklaStructures")
					{
						string v = GetBackgroundVersion(process);
						switch (v)
						{
							// Older versions keep four-character prefixes like "19,0", so both
							// comma and dot separators are matched where they appear.
							case "19,0":
								rbnTekla19_0.Enabled = true;
								break;
							case "19,1":
								this.rbnTekla19_1.Enabled = true;
								break;
							case "21,0":
								rbnTekla21_0.Enabled = true;
								break;
							case "21.0":
								rbnTekla21_0.Enabled = true;
								break;
							case "21,1":
								rbnTekla21_1.Enabled = true;
								break;
							case "21.1":
								rbnTekla21_1.Enabled = true;
								break;
							case "2020":
								rbnTekla2020.Enabled = true;
								break;
							
							case "2022":
								rbnTekla2022.Enabled = true;
								break;
							case "2023":
								rbnTekla2023.Enabled = true;
								break;
							case "2024":
								rbnTekla2024.Enabled = true;
								break;
							case "2025":
								rbnTekla2025.Enabled = true;
								break;
							// Unmatched versions, such as 2021, enable nothing.
							default:
							break;
						}
					}
				}
			}

		}
		/// <summary>
		/// 获取进程版本信息
		/// </summary>
		private string GetBackgroundVersion(Process process)
		{
			//获取进程映像文件路径
			StringBuilder str = new StringBuilder(260);
			// Reading process.Handle needs access to the process. The API writes the image path in
			// NT device form, which is why it goes through DevicePathMapper.FromDevicePath before
			// the version lookup. 260 characters is the classic MAX_PATH.
			GetProcessImageFileName(process.Handle, str, str.Capacity);
			//通过返回的路径获取对应版本信息
			string v = FileVersionInfo.GetVersionInfo(DevicePathMapper.FromDevicePath(str.ToString())).ProductVersion.Substring(0, 4);
			return v;
		}

		/// <summary>
		/// 根据自己选择运行指定版本Tekla
		/// </summary>
		private void btnSelVer_Click(object sender, EventArgs e)
		{
			// Only the first checked button in this chain is acted on; the buttons share one group
			// box, so at most one is checked. With none checked, nothing happens and the form
			// stays open.
			if (rbnTekla19_0.Checked)
			{
				// A failed start is caught and reported with the version name filling both
				// placeholders of InstallPlugTips; the form closes whether or not the start
				// succeeded.
				try
				{
					Process.Start(SelFormStr.TeklaForm19_0_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla19.0", "Tekla19.0")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				this.Close();
			}
			else if (rbnTekla19_1.Checked)
			{
				try
				{
					Process.Start(SelFormStr.TeklaForm19_1_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla19.1", "Tekla19.1")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				this.Close();
			}
			else if (this.rbnTekla21_0.Checked)
			{
				try
				{
					Process.Start(SelFormStr.TeklaForm21_0_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla21.0", "Tekla21.0")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}


				this.Close();
			}

			else if (this.rbnTekla21_1.Checked)
			{
				try
				{
					Process.Start(SelFormStr.TeklaForm21_1_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla21.1", "Tekla21.1")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}


				this.Close();
			}
			else if (this.rbnTekla2020.Checked)
			{
				try
				{
					Process.Start(SelFormStr.TeklaForm2020_0_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla2020", "Tekla2020")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}


				this.Close();
			}
			else if (this.rbnTekla2022.Checked)
			{
				try
				{
					Process.Start(SelFormStr.TeklaForm2022_0_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla2022", "Tekla2022")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}


				this.Close();
			}
			else if (this.rbnTekla2023.Checked)
			{
				try
				{
					Process.Start(SelFormStr.TeklaForm2023_0_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla2023", "Tekla2023")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}


				this.Close();
			}
			else if (this.rbnTekla2024.Checked)
			{
				try
				{
					Process.Start(SelFormStr.TeklaForm2024_0_PATH);
				}
				catch
				{
					MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla2024", "Tekla2024")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}


				this.Close();
			}
			else if(this.rbnTekla2025.Checked)
            {
                try
                {
                    Process.Start(SelFormStr.TeklaForm2025_0_PATH);
                }
                catch
                {
                    MessageBox.Show((String.Format(SelFormStr.InstallPlugTips, "Tekla2025", "Tekla2025")), @"BriteroWizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }


                this.Close();
            }

		}
		/// <summary>
		/// 设置背景为透明
		/// </summary>
		private void groupBox1_Paint(object sender, PaintEventArgs e)
		{

			// Fills the group box surface with the form's own BackColor, (243, 243, 247), so it
			// blends with the form.
			e.Graphics.Clear(this.BackColor);
		}
	}
}
