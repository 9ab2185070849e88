/*
 * Appends one line per error to ErrorLog.txt: local time, then request path, then message. The
 * file sits in App_Data, or in the application's base directory when MapPath gives null. writeEx
 * lets ThreadAbortException pass and hands the full exception text to writeExMsg; callers without
 * a page call writeExMsg directly with null.
 */
using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;
using System.Web.UI;

namespace sybevan
{
    /// <summary>
    /// Appends errors to App_Data/ErrorLog.txt. It never throws, and it passes over the
    /// ThreadAbortException of Response.Redirect(..., true).
    /// </summary>
    public class clsLogWriter
    {
        /// <summary>
        /// One shared lock, so appends from concurrent requests go into the file one at a time.
        /// </summary>
        private static readonly object objLock = new object();

        public static void writeEx(Exception ex, Page page)
        {
            if (ex is ThreadAbortException)
            {
                return;
            }
            writeExMsg(ex.ToString(), page);
        }

        public static void writeExMsg(string strMsg, Page page)
        {
            try
            {
                string strDir = HostingEnvironment.MapPath("~/App_Data") ?? AppDomain.CurrentDomain.BaseDirectory;
                Directory.CreateDirectory(strDir);
                string strPage = page == null ? "" : page.Request.Path;
                lock (objLock)
                {
                    File.AppendAllText(Path.Combine(strDir, "ErrorLog.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMsg + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
