/*
 * Each version's path is built once, at type initialization, as the launcher's base directory, a
 * version folder and TeklaForm.exe.
 */
using System;
using System.IO;

namespace SelectForm
{
    /// <summary>
    /// 各Tekla版本对应的主程序路径：每个版本一个程序，放在启动器旁以版本命名的文件夹中
    /// </summary>
    public static class SelFormStr
    {
        /// <summary>
        /// The application base of the current domain, i.e. the launcher's folder, so the paths do
        /// not depend on the working directory.
        /// </summary>
        private static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Paths are only composed; nothing here checks that the file exists.
        /// </summary>
        public static readonly string TeklaForm19_0_PATH = Path.Combine(BaseDir, "Tekla19.0", "TeklaForm.exe");
        public static readonly string TeklaForm19_1_PATH = Path.Combine(BaseDir, "Tekla19.1", "TeklaForm.exe");
        public static readonly string TeklaForm21_0_PATH = Path.Combine(BaseDir, "Tekla21.0", "TeklaForm.exe");
        public static readonly string TeklaForm21_1_PATH = Path.Combine(BaseDir, "Tekla21.1", "TeklaForm.exe");
        /// <summary>
        /// From 2020 on the folder is named by the year alone, without the minor number the 19.x
        /// and 21.x folders carry.
        /// </summary>
        public static readonly string TeklaForm2020_0_PATH = Path.Combine(BaseDir, "Tekla2020", "TeklaForm.exe");
        public static readonly string TeklaForm2022_0_PATH = Path.Combine(BaseDir, "Tekla2022", "TeklaForm.exe");
        public static readonly string TeklaForm2023_0_PATH = Path.Combine(BaseDir, "Tekla2023", "TeklaForm.exe");
        public static readonly string TeklaForm2024_0_PATH = Path.Combine(BaseDir, "Tekla2024", "TeklaForm.exe");
        public static readonly string TeklaForm2025_0_PATH = Path.Combine(BaseDir, "Tekla2025", "TeklaForm.exe");

        /// <summary>
        /// {0}和{1}都是版本名称，例如"Tekla2023"
        /// </summary>
        public const string InstallPlugTips = "未找到{0}对应的插件，请先安装{1}版本的BriteroWizard插件！";
    }
}
