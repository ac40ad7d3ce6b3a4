/*
 * Wraps file and folder operations so that most of them swallow exceptions and report failure
 * through a return value or an empty result. Folder creation is shared: the write, serialize and
 * folder-copy helpers create the target folder through CreateFolder with ThrowErrors true, so a
 * failure there lands in their own catch. Deserialization and the single-file copy let every
 * exception reach the caller.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Translator
{
    // Small file helpers; none of them shows UI.
    public static class FileIO
    {
        public static void CreateFolder(string folder, bool ThrowErrors)
        {
            // Errors are never logged here; they are rethrown only when ThrowErrors is true.
            CreateFolderIfNotExists(folder, ThrowErrors, false);
        }
        public static void CreateFolderIfNotExists(string folder, bool ThrowErrors, bool WriteErrors)
        {
            try
            {
                // CreateDirectory also succeeds on an existing folder, so the Exists check only
                // skips a needless call.
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            }
            catch (Exception e)
            {
                if (WriteErrors) csOtherStuff.WriteError_Clue_Documents(e);
                // A bare throw keeps the original stack trace for the caller.
                if (ThrowErrors) throw;
            }
        }
        public static string StreamReader_ReadLine_And_Close(string file)
        {
            // The flag is discarded, so callers of this overload cannot tell a missing, unreadable
            // or empty file from a blank first line.
            bool isRead = false;
            return StreamReader_ReadLine_And_Close(file, ref isRead);
        }
        public static string StreamReader_ReadLine_And_Close(string file, ref bool isRead)
        {
            string line = null;
            try
            {
                using (StreamReader sr = new StreamReader(file))
                    line = sr.ReadLine();
            }
            catch { }
            // A missing file, a read error and a file with no lines all leave line null and give
            // an empty string with isRead untouched. A blank first line also gives an empty
            // string, but sets isRead to true. isRead is never reset to false, so the caller must
            // initialise it.
            if (line == null) return string.Empty;
            isRead = true;
            return line;
        }
        public static bool StreamWriter_Write_And_Close(string file, bool append, object value, bool createFolder)
        {
            try
            {
                // A folder error is rethrown into the catch below, so the method returns false and
                // writes nothing.
                if (createFolder) CreateFolder(Path.GetDirectoryName(file), true);
                using (StreamWriter sw = new StreamWriter(file, append))
                    sw.Write(value);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static void FileStream_Serialize_And_Close(string file, object o)
        {
            try
            {
                // A folder error is rethrown into the empty catch, so every failure here is
                // silent.
                CreateFolder(Path.GetDirectoryName(file), true);
                // FileMode.Create truncates an existing file before writing.
                using (FileStream fs = new FileStream(file, FileMode.Create))
                    new BinaryFormatter().Serialize(fs, o);
            }
            catch { }
        }
        public static object FileStream_DeSerialize_And_Close(string file)
        {
            // There is no catch, so missing-file, access and format errors all reach the caller.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                return new BinaryFormatter().Deserialize(fs);
        }
        public static bool CopyFolderFromTo(string from, string to, bool overwrite)
        {
            try
            {
                CreateFolder(to, true);
                // Files are copied before subfolders. A failed FileCopy jumps to the catch and
                // returns false, which can leave a partial copy behind.
                foreach (string f in Directory.GetFiles(from))
                    FileCopy(f, Path.Combine(to, Path.GetFileName(f)), overwrite);
                foreach (string d in Directory.GetDirectories(from))
                    if (!CopyFolderFromTo(d, Path.Combine(to, Path.GetFileName(d)), overwrite)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static void FileCopy(string from, string to, bool overwrite)
        {
            // With overwrite false, an existing target makes File.Copy throw.
            File.Copy(from, to, overwrite);
        }
        public static void DeleteFile(string file)
        {
            try
            {
                // Deleting a missing file is not an error for File.Delete; every other error is
                // swallowed.
                File.Delete(file);
            }
            catch { }
        }
    }
}
