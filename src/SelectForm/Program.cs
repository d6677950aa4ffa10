/*
 * Launcher entry: the SelectForm constructor may already have done its work and disposed the form,
 * so IsDisposed decides whether a message loop starts at all.
 */
using System;
using System.Windows.Forms;

namespace SelectForm
{
    static class Program
    {
        /// <summary>
        /// 启动器入口。前台为受支持的Tekla时构造函数已启动对应程序并关闭窗体，此时不再显示。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            TeklaForm.SelectForm form = new TeklaForm.SelectForm();
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
        }
    }
}
