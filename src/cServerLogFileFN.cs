/*
 * Appends text to a service log file when logging is enabled. The enabled flag is read from
 * csSpecialF once and cached in static fields. Before writing, the log folder is created once. At
 * most about once a day the file's age is checked, and a file created more than four days ago is
 * deleted so that a new one starts. Errors during folder, delete and write work are swallowed.
 */
using System;
using System.IO;

namespace Translator
{
    public static class  cServerLogFileFN
    {
        public static void Write(string s)
        {
            // The setting is read only on the first call, so later changes are not seen for the
            // life of the process.
            if (!isLogChecked)
            {
                isLogEnabled = csSpecialF.ClueLicenceService_LOG_IsEnabled;
                isLogChecked = true;
            }
            if (isLogEnabled)
                WriteLines(s);
        }
        static bool isLogEnabled = false, isLogChecked = false, isFolderChecked = false;
        static DateTime last_BackUpDate = DateTime.MinValue;
        static void WriteLines(string Lines)
        {
            StreamWriter sw = null;
            // The flag is reset to false before CreateFolder so that a failed creation leaves it
            // false, and the next write tries again.
            if (!isFolderChecked)
            {
                isFolderChecked = true;
                if (!Directory.Exists(csSpecialF.ClueLicenceService_LOG_Folder))
                    try
                    {
                        isFolderChecked = false;
                        FileIO.CreateFolder(csSpecialF.ClueLicenceService_LOG_Folder, true);
                        isFolderChecked = true;
                    }
                    catch { }
            }
            try
            {

                // last_BackUpDate starts at MinValue, so the first write always checks.
                // IsBackupDue then stamps the time, so the next check waits until more than a day
                // has passed.
                if ((DateTime.Now - last_BackUpDate).TotalDays > 1)
                    if (IsBackupDue())
                    {
                        int n = 0;
                        // The delete is retried up to 20 times with no pause between attempts.
                        // Success sets n to 30 to leave the loop.
                        while (n < 20)
                            try
                            {
                                File.Delete(csSpecialF.ClueLicenceService_LOG_File);
                                n = 30;
                            }
                            catch { n++; }
                    }
                // Opens in append mode, which creates the file again if it was just deleted.
                sw = new StreamWriter(csSpecialF.ClueLicenceService_LOG_File, true);
                sw.Write(Lines);
                sw.Close();
            }
            catch { }
            // Disposes the writer when Write threw after the writer was opened.
            if (sw != null)
                sw.Dispose();
        }
        static bool IsBackupDue()
        {
            bool r = false;
            try
            {
                FileInfo fi = new FileInfo(csSpecialF.ClueLicenceService_LOG_File);
                // Uses creation time, not last write. A file created five days ago is deleted even
                // if it was written a minute ago.
                if (fi.Exists)
                    if ((DateTime.Now - fi.CreationTime).TotalDays > 4)
                        r = true;

                last_BackUpDate = DateTime.Now;
            }
            catch { }
            return r;
        }
    }
}
