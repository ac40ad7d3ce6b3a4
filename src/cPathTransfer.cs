/*
 * Moves a folder by copying it with FileIO.CopyFolderFromTo, then deleting the origin only if the
 * copy reports success.
 */
using System.IO;

namespace Translator
{
    public class cPathTransfer
    {
        public cPathTransfer()
        {
        }
        void MoveFolder(string origin, string destinaze)
        {
            if (Directory.Exists(origin))
                if (FileIO.CopyFolderFromTo(origin, destinaze, false))
                    try
                    {
                        // A failed delete is swallowed, which leaves the folder in both places.
                        Directory.Delete(origin, true);
                    }
                    catch { }
        }
    }
}
