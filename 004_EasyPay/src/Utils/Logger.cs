/*
 * Appends timestamped lines to a per-day log file in an Easypay folder under the user's temp path,
 * but only while Ativo is true. The public Write methods add a level tag (TRC, DBG, ERR) and pass
 * the text to Log. Log serializes writes within the process with a lock, retries on IO errors and
 * then falls back to a file named with the process id. It swallows every error, so logging never
 * throws to the caller.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace EasyPay.Utils
{
    public class Logger
    {

        public static string AppFolder
        {
            get
            {
                // Adds a backslash only when the temp path does not already end with one.
                return Path.GetTempPath() + (Path.GetTempPath().EndsWith("\\") ? "" : "\\") + "Easypay";
            }
        }

        private static string NomeFicheiro
        {
            get
            {
                // Rebuilt on every call from the product name and today's date, so a new file
                // starts each day.
                return AppFolder + string.Format(@"\{0}.{1}.log", Application.ProductName, DateTime.Now.ToString("yyyyMMdd"));
            }
        }

        private static readonly object _lock = new object();

        /// <summary>
        /// Off by default; nothing is written until a caller sets this to true.
        /// </summary>
        public static bool Ativo = false;

        private static void Log(string message)
        {
            if (!Ativo)
                return;

            // A null message is logged as empty text instead of failing.
            var s = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + " :: " + (message ?? "") + Environment.NewLine;

            // The lock orders writers only within this process; other processes rely on the
            // file-sharing flags in Escreve.
            lock (_lock)
                try
                {
                    if (!Directory.Exists(AppFolder))
                        Directory.CreateDirectory(AppFolder);

                    var file = NomeFicheiro;

                    // Tries three times, 50 ms apart, when the file is busy.
                    for (int retry = 0; retry < 3; retry++)
                    {
                        try
                        {
                            Escreve(file, s);
                            return;
                        }
                        catch (IOException)
                        {
                            Thread.Sleep(50);
                        }
                    }

                    // The fallback replaces the extension, so X.log becomes X.<pid>.log; it gets
                    // no retry of its own.
                    Escreve(Path.ChangeExtension(file, Process.GetCurrentProcess().Id.ToString() + ".log"), s);
                }
                catch (Exception)
                {
                    return;
                }
        }

        private static void Escreve(string strFicheiro, string strLinha)
        {
            // Append creates the file if it is missing. UTF-8 without a BOM keeps byte-order marks
            // from being inserted into the middle of the file on each append.
            using (var fs = new FileStream(strFicheiro, FileMode.Append, FileAccess.Write, FileShare.Read | FileShare.Write | FileShare.Delete))
            using (var sw = new StreamWriter(fs, new UTF8Encoding(false)))
            {
                sw.Write(strLinha);
            }
        }

        public static void WriteTraceBegin(string functionName)
        {
            Log("TRC :: BEGIN :: " + functionName);
        }
        public static void WriteTraceEnd(string functionName)
        {
            Log("TRC :: END :: " + functionName);
        }
        public static void WriteDebug(string message)
        {
            Log("DBG :: " + message);
        }
        internal static void WriteError(Exception ex)
        {
            Log("ERR :: " + ex.ToString());
        }


    }
}
