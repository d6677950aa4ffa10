/*
 * Turns a kernel device path into a drive-letter path by asking Windows, for each drive, which
 * device its letter is linked to and matching that device as a prefix.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SelectForm
{
    /// <summary>
    /// 把设备路径（\Device\HarddiskVolumeN\...）转换为盘符路径
    /// </summary>
    public static class DevicePathMapper
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);

        /// <summary>
        /// 没有盘符对应该设备时原样返回
        /// </summary>
        public static string FromDevicePath(string devicePath)
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // drive.Name is like "C:\"; the first two characters give "C:", the form
                // QueryDosDevice expects.
                string driveLetter = drive.Name.Substring(0, 2);
                StringBuilder target = new StringBuilder(260);
                // A zero return means the query failed, so that drive is skipped.
                if (QueryDosDevice(driveLetter, target, target.Capacity) == 0)
                {
                    continue;
                }
                string device = target.ToString();
                // The trailing backslash stops \Device\HarddiskVolume1 from matching a path on
                // \Device\HarddiskVolume10.
                if (devicePath.StartsWith(device + "\\", StringComparison.OrdinalIgnoreCase))
                {
                    // E.g. with C: linked to \Device\HarddiskVolume3,
                    // \Device\HarddiskVolume3\a\b.exe becomes C:\a\b.exe.
                    return driveLetter + devicePath.Substring(device.Length);
                }
            }
            return devicePath;
        }
    }
}
