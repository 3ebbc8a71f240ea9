/*
 * Holds the state of one run, which Main and each converter share, and reports it. Progress and
 * errors go to the Result section of the result INI file, and log lines go to the console and,
 * when open, a UTF-8 log file. Failures in both writers are swallowed, so reporting does not
 * interrupt a conversion.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace AsposeConverter
{
    class StatusFile
    {
        public string m_strSubFormat;
        public string m_strPassword;
        public string m_strPages;
        /// <summary>
        /// Current progress, written to the result file as percent.
        /// </summary>
        public double m_lfPercent;
        public string m_strEnableSplit;
        public string m_strErrorInfo;
        /// <summary>
        /// The second and later inputs, kept in step with m_vtPasswords and m_vtPages.
        /// </summary>
        public List<string> m_vtInputPaths = new List<string>();
        public List<string> m_vtPasswords = new List<string>();
        public List<string> m_vtPages= new List<string>();
        /// <summary>
        /// Total progress of the items already finished, used as the base for the next item.
        /// </summary>
        public double m_lfPrePercent;
        public FileStream m_log = null;
        public ConvertOption m_option;
        public string m_strInputFilePath;
        public string m_strOutputFilePath;
        public string m_strTempPath;
        public string m_strLogPath;

        /// <summary>
        /// Returns false when a write throws, for example while m_option is still unset.
        /// </summary>
        public bool WriteStatusFile()
        {
            try
            {
                Ini.IniHelper.WriteConfig(m_option.ResultFile, "Result", "percent", m_lfPercent.ToString());
                Ini.IniHelper.WriteConfig(m_option.ResultFile, "Result", "error", m_strErrorInfo);
                return true;
            }
            catch
            {
            }
            return false;
        }
        public void WriteLogFile(string content)
        {
            try
            {
                Console.WriteLine(content);
                if (m_log == null) return;

                // Each entry is followed by CRLF and flushed at once, so the text is handed on
                // even if the process exits right after.
                UTF8Encoding utf = new UTF8Encoding();
                byte[] data = utf.GetBytes(content);
                m_log.Write(data, 0, data.Length);

                content = "\r\n";
                data = utf.GetBytes(content);
                m_log.Write(data, 0, data.Length);

                m_log.Flush();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Example: itemPercent 40, idx 1, idxCounts 4 and pre 20 give 40*0.25+20 = 30. With
        /// updatePrePercent true, pre becomes 60 and the reported value is 60. An idxCounts of 0
        /// gives a non-finite value because the division is done in double.
        /// </summary>
        public void SetPercent(int idx, int idxCounts, int itemPercent, bool updatePrePercent = true)
        {
            m_lfPercent = itemPercent * (idx / (double)idxCounts) + m_lfPrePercent;
            if (updatePrePercent)
            {
                m_lfPrePercent += itemPercent;
                m_lfPercent = m_lfPrePercent;
            }
            WriteStatusFile();
        }
        /// <summary>
        /// Clearing m_log makes a second call return at once, and later log lines go to the console
        /// only.
        /// </summary>
        public void Dispose()
        {
            if (m_log == null) return;
            m_log.Flush();
            m_log.Close();
            m_log = null;
        }
    }
}
