using System;
using System.IO;

namespace Translator
{
    public static class cShared
    {
        // The server's original data folder, and the name it is shared under.
        public const string cClueContentOriginalDirectoryName = "cClueApplicationServerStorage";
    }

    public static class cUninstallerCommon
    {
        // Where the server keeps that folder's data now: the folder of the same name under the common Clue folder.
        public static string ClueServerAppData(string folder)
        {
            // Only the last part of the path is kept: "D:\Data\cClueApplicationServerStorage"
            // gives "<common app data>\Clue\cClueApplicationServerStorage". A path ending in a
            // separator has an empty last part, so it gives the Clue folder itself.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Clue", Path.GetFileName(folder));
        }
    }

    public static class csOtherStuffUI
    {
        // Whether the program's windows stay on top.
        public static bool ImTopMost = false;
    }

    // The client set-up record that csOtherStuff.ClueClientSetup loads and saves.
    [Serializable]
    public class sClueClientSetup
    {
    }
}
