/*
 * Builds the URL on the calling thread from the HomeCallAddress setting, the escaped product
 * version and md5.encrypt of the machine name, then sends one GET from a background thread with a
 * 5000 ms timeout.
 */
using System;
using System.Net;
using System.Threading;
using TeklaForm.Properties;

namespace TeklaForm
{
    /// <summary>
    /// 启动时向服务报告程序版本和本机标识（机器名的md5），服务地址取自设置HomeCallAddress。
    /// 请求在后台线程发出，任何失败都忽略，不会延迟或中断启动。
    /// </summary>
    static class HomeCall
    {
        public static void CallService()
        {
            try
            {
                string url = GlobalSettings.Default.HomeCallAddress + "?version=" + Uri.EscapeDataString(GlobalStrs.PRODUCT_VERSION) +
                    "&machine=" + md5.encrypt(Environment.MachineName);
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                        request.Timeout = 5000;
                        // The response is closed unread to release the connection; an error status
                        // makes GetResponse throw, and the empty catch swallows it.
                        request.GetResponse().Close();
                    }
                    catch
                    {
                    }
                });
                // A background thread cannot keep the process alive if the user quits while the
                // request is pending.
                thread.IsBackground = true;
                thread.Start();
            }
            catch
            {
            }
        }
    }
}
