/*
 * Appends timestamped lines to daily text files in the directory named by the LogPath app setting,
 * creating that directory when it does not exist.
 */
using System;

namespace Eps.WebService
{
    /// <summary>
    /// Txt文档帮助类
    /// </summary>
    public class TxtHelper
    {
        /// <summary>
        /// 锁
        /// </summary>
        static private object _lockObj = new object();

        /// <summary>
        /// 获取日志文件存放路径
        /// </summary>
        private static string GetLogDirectory()
        {
            //文件存放路径
            return path;
        }
        /// <summary>
        /// 日志文件存放根路径
        /// </summary>
        public static string path = System.Configuration.ConfigurationManager.AppSettings["LogPath"];

        /// <summary>
        /// 写入文档文件
        /// </summary>
        /// <param name="fileName">文档名称</param>
        /// <param name="result">写入内容</param>
        public static void WriteTxt(string fileName, string result)
        {
            // The date is appended to the name, so "Sync" writes to Sync followed by today's
            // yyyy-MM-dd and ".txt", giving one file per day; an empty name uses the
            // "WebAPIService" prefix.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = "WebAPIService" + System.DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
            }
            else
            {
                fileName = fileName + System.DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
            }

            // The lock covers directory creation and the write, so concurrent calls in this
            // process do not interleave lines.
            lock (_lockObj.GetType())
            {
                //日志文件存放路径
                string logDirectory = GetLogDirectory();
                System.IO.DirectoryInfo logDir = new System.IO.DirectoryInfo(logDirectory);

                if (!logDir.Exists)
                {
                    logDir.Create();
                }

                //将错误信息输出到TXT文件中
                var logStream = new System.IO.StreamWriter(logDirectory + "\\" + fileName, true);
                // Each line starts with the local time in the current culture's format.
                logStream.WriteLine(System.DateTime.Now.ToString() + ":    " + result);
                // The true flag opens the file in append mode, and the writer is closed on every
                // call so the file is not held between writes.
                logStream.Close();
            }
        }
    }
}
