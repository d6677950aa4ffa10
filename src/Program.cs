/*
 * Entry of the exporter: the form is constructed before any message loop, and Application.Run is
 * reached only when form.IsActive is true; otherwise Main returns at once.
 */
using System;
using System.Windows.Forms;

namespace TeklaForm
{
    static class Program
    {
        /// <summary>
        /// 程序入口。未连接到模型时窗体构造函数已给出提示，此时不显示窗体。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmBriteroWizard form = new frmBriteroWizard();
            if (form.IsActive)
            {
                Application.Run(form);
            }
        }
    }
}
