/*
 * Writes timestamped entries to log.txt and error.txt in the folder held by
 * GlobalSetting.UserSettingPath, and opens either file with the shell's default program. Each
 * entry has the form "\r\nLog Entry : <time> <date>  :<message>" followed by a dash separator on
 * the same line. LogWrite writes only when the Log setting is on, while LogError always writes.
 * Any exception raised while writing is caught and dropped, so logging never throws to its caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WelleVo
{
    public static class LogWriterClass
    {
        /// <summary>
        /// Reread from UserSettingPath on every call, so a later change to that path takes effect
        /// for the next entry.
        /// </summary>
        private static string m_logFolder = "";

        /// <summary>
        /// Log a Message and StackTrace with DateTime
        /// </summary>
        /// <param name="logMessage"></param>
        public static void LogWrite(string logMessage)
        {
            if (!Properties.Settings.Default.Log)
            { return; }
            m_logFolder = GlobalSetting.UserSettingPath;
            string path = m_logFolder + "\\log.txt";
            try
            {
                if (!File.Exists(path))
                {
                    // File.Create returns an open stream, and disposing it right away releases the
                    // handle before the append opens the file.
                    File.Create(path).Dispose();
                }

                string fileText = ("\r\nLog Entry : ");
                fileText += string.Format("{0} {1}", DateTime.Now.ToLongTimeString(),
                  DateTime.Now.ToLongDateString());

                fileText += string.Format("  :{0}", logMessage);
                // The separator is added straight after the message, with no line break before it.
                fileText += "-------------------------------";

                File.AppendAllText(path, fileText);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Log a Message with DateTime
        /// </summary>
        /// <param name="logMessage"></param>
        public static void LogError(string logMessage)
        {
            m_logFolder = GlobalSetting.UserSettingPath;
            string path = m_logFolder + "\\error.txt";
            try
            {
                if (!File.Exists(path))
                {
                    File.Create(path).Dispose();
                }

                string fileText = ("\r\nLog Entry : ");
                fileText += string.Format("{0} {1}", DateTime.Now.ToLongTimeString(),
                  DateTime.Now.ToLongDateString());

                fileText += string.Format("  :{0}", logMessage);
                fileText += "-------------------------------";

                File.AppendAllText(path, fileText);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The outer exception is written as one entry with its message and stack trace. Only the
        /// stack trace of the first inner exception is written, as a second entry, and deeper inner
        /// exceptions are not logged.
        /// </summary>
        public static void LogError(Exception ex)
        {
            LogError(ex.Message + ex.StackTrace);
            if (ex.InnerException != null)
            {
                LogError(ex.InnerException.StackTrace);
            }
        }

        public static void ShowLog()
        {
            m_logFolder = GlobalSetting.UserSettingPath;
            string path = m_logFolder + "\\log.txt";
            if (File.Exists(path) == false)
            {
                // A missing file is reported to the user, and no viewer is started.
                MessageBox.Show("Logfile empty or missing");
                return;
            }
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = path
                }
            };

            process.Start();
            // Blocks the calling thread until the viewer process exits.
            process.WaitForExit();
            process.Dispose();
        }

        public static void ShowErrorLog()
        {
            m_logFolder = GlobalSetting.UserSettingPath;
            string path = m_logFolder + "\\error.txt";
            if (File.Exists(path) == false)
            {
                MessageBox.Show("Logfile empty or missing");
                return;
            }
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = path
                }
            };

            // Blocks the calling thread, like ShowLog, until the viewer exits.
            process.Start();
            process.WaitForExit();
            process.Dispose();
        }
    }
}
