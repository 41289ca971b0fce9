/*
 * Writes timestamped messages to a daily log file, appending each message under the current time.
 * The constructors fix the directory and base file name, and every call to write rebuilds the
 * dated file name, opens the file, appends, and closes it again. A static mutex is shared by all
 * instances, so writes from different Log objects in one process go one at a time.
 */
namespace raltaVik.CommonUtil
{
	using System;
	using System.IO;
    using System.Threading;
    using CommonUtil;

	public class Log
	{
        private StreamWriter w;
        private FileStream fs;

        private String FileName;
        private String FullFilePath;

        /// <summary>
        /// Static, so it is held by every Log instance and not per file.
        /// </summary>
        public static Mutex mutex = new Mutex();

        private String m_strFileName;
        private String m_strPath;

        public Log():this("LogFile.txt"){}

        public Log(String logfilename)
        {
            // A null or blank name becomes "LogFile.txt"; any other name is trimmed.
            m_strFileName = returnValidFileName(logfilename);
            m_strPath = ".";
            // Day and month are not zero-padded, so day 5 of month 3 gives a name starting "5_3_"
            // followed by the year and the base name.
            FileName = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year + "_" + m_strFileName;
            FullFilePath = ".\\" + FileName;
        }

        public Log(String logfilepath, String logfilename)
        {
            m_strFileName = returnValidFileName(logfilename);
            m_strPath = returnValidFilePath(logfilepath);
            try
            {
                if ( !Directory.Exists(m_strPath) )
                {
                    // If creating the directory throws, the catch below falls back to the current
                    // directory, so construction itself does not fail on a bad path.
                    Directory.CreateDirectory(m_strPath);
                }
            }
            catch(Exception )
            {
                m_strPath = ".";
            }
            FileName = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year + "_" + m_strFileName;
            FullFilePath = m_strPath + "\\" + FileName;
        }

        private String returnValidFileName (String filename)
        {
            if ( filename == null )
            {
                return "LogFile.txt";
            }
            else if ( filename.Trim() == "" )
            {
                return "LogFile.txt";
            }
            else
            {
                return filename.Trim();
            }
        }

        private String returnValidFilePath(String filepath)
        {
            if ( filepath == null )
            {
                return ".";
            }
            else if ( filepath.Trim() == "" )
            {
                return ".";
            }
            else
            {
                return filepath.Trim();	
            }
        }

		public void write(String strMessage)
		{		
            mutex.WaitOne();
            try
            {
                // The name is rebuilt on every call, so a log that stays open past midnight writes
                // to a new file for the new day.
                FileName = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year + "_" + m_strFileName;
                FullFilePath = m_strPath + "\\" + FileName;
                // OpenOrCreate starts at offset zero, so the Seek below is what makes each message
                // an append instead of an overwrite.
                fs = File.Open(FullFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                w=new StreamWriter(fs);
                w.BaseStream.Seek(0,SeekOrigin.End);
                w.WriteLine("{0}{1}{2}{3}", DateTime.Now.ToLongTimeString(), "\r\n", strMessage, "\r\n");
            }
            catch( Exception )
            {
            }
            finally
            {
                try
                {
                    // Closing the writer also flushes it and closes the underlying FileStream.
                    w.Close();
                }
                catch( Exception )
                {
                }
            }
            mutex.ReleaseMutex();
		}
    }
}
