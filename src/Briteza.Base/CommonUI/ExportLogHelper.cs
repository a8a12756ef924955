/*
 * Appends one line to Log\<name>.log under the application's base directory, creating the folder
 * first if needed. The line holds the local time as yyyy-MM-dd HH:mm:ss followed by the message.
 * When asked, it then opens the log with Process.Start.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Briteza.Base.CommonUI
{
    public static class ExportLogHelper
    {
        /// <summary>
        /// 追加日志到程序目录下的 Log\{logName}.log
        /// </summary>
        public static void ExprotLog(string _strLogName, string _strMessage, bool _bOpenLog)
        {
            string strLogDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(strLogDir);
            string strLogFile = Path.Combine(strLogDir, _strLogName + ".log");
            File.AppendAllText(strLogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, _strMessage, Environment.NewLine));
            if (_bOpenLog)
            {
                Process.Start(strLogFile);
            }
        }
    }
}
