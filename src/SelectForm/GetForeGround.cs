/*
 * Takes a one-time snapshot in the constructor: the foreground window handle, then the owning
 * process id, then the process, its name and the folder of its main executable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SelectForm
{
    /// <summary>
    /// 前台窗口所属进程的名称和程序所在文件夹；没有前台窗口时两者都为空
    /// </summary>
    public class GetForeGround
    {
        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        public string ForeGroundName { get; private set; }
        public string ForeGroundPath { get; private set; }

        public GetForeGround()
        {
            // Set before anything else so the early return for no window also leaves empty
            // strings, never null.
            ForeGroundName = string.Empty;
            ForeGroundPath = string.Empty;
            IntPtr hWnd = GetForegroundWindow();
            if (hWnd == IntPtr.Zero)
            {
                return;
            }
            uint processId;
            // The returned thread id is not used; only the process id written to the out parameter
            // matters.
            GetWindowThreadProcessId(hWnd, out processId);
            try
            {
                Process process = Process.GetProcessById((int)processId);
                ForeGroundName = process.ProcessName;
                // GetDirectoryName drops the executable's file name, so the path is the folder
                // holding it.
                ForeGroundPath = Path.GetDirectoryName(process.MainModule.FileName);
            }
            catch
            {
                // 进程已退出或无权访问时视为没有前台进程
                ForeGroundName = string.Empty;
                ForeGroundPath = string.Empty;
            }
        }
    }
}
