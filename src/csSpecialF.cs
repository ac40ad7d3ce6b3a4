/*
 * Builds the program's folder and file paths from Windows special folders and the executable's
 * folder. Each property recomputes its path on every read, and none of them creates anything on
 * disk. Machine-wide settings sit under common application data, per-user settings under roaming
 * application data, and several settings files exist in a machine, a per-user and an
 * executable-folder variant.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Translator
{
    // The program's folders and files.
    public static class csSpecialF
    {
        /// <summary>
        /// Folder name shared by the paths under application data and under My Documents.
        /// </summary>
        const string Clue = "Clue";
        static string Common { get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); } }
        static string User { get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); } }
        static string CommonDesktop { get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory); } }
        static string MyDesktop { get { return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); } }

        public static string System_Windows_Forms_Application_ExecutablePath { get { return Application.ExecutablePath; } }
        /// <summary>
        /// Gives the executable's folder without a trailing separator.
        /// </summary>
        public static string Application_ExecutableDirectory { get { return Path.GetDirectoryName(System_Windows_Forms_Application_ExecutablePath); } }

        public static string ConfigsFolderCommon { get { return Path.Combine(Common, Clue, "Configs"); } }
        public static string MiscFolder { get { return Path.Combine(Common, Clue, "Misc"); } }
        public static string ClueLicenceService_LOG_Folder { get { return Path.Combine(Common, Clue, "Log"); } }
        public static string ClueLicenceService_LOG_File { get { return Path.Combine(ClueLicenceService_LOG_Folder, "ClueLicenceService.log"); } }
        /// <summary>
        /// Logging is switched on by the mere presence of LogEnabled.txt; its contents are ignored,
        /// and the check runs again on every read.
        /// </summary>
        public static bool ClueLicenceService_LOG_IsEnabled { get { return File.Exists(Path.Combine(ConfigsFolderCommon, "LogEnabled.txt")); } }

        /// <summary>
        /// Unlike the other folders, this path ends with a separator, so the properties below can
        /// append a file name with a plain +.
        /// </summary>
        public static string ConfigsFolder { get { return Path.Combine(User, Clue, "Configs") + Path.DirectorySeparatorChar; } }
        public static string MiscFolder_UserAppDataPath { get { return Path.Combine(User, Clue, "Misc"); } }
        public static string MyDocuments_Clue_Folder { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Clue); } }

        /// <summary>
        /// The _File, _File2 and _File3 variants here differ only in their folder: common Misc,
        /// per-user Misc and the executable's folder.
        /// </summary>
        public static string ProxyUI_txt_File { get { return Path.Combine(MiscFolder, "ProxyUI.txt"); } }
        public static string ProxyUI_txt_File2 { get { return Path.Combine(MiscFolder_UserAppDataPath, "ProxyUI.txt"); } }
        public static string ProxyUI_txt_File3 { get { return Path.Combine(Application_ExecutableDirectory, "ProxyUI.txt"); } }
        public static string AutomaticUpdates_txt_File { get { return Path.Combine(MiscFolder, "AutomaticUpdates.txt"); } }
        public static string AutomaticUpdates_txt_File2 { get { return Path.Combine(MiscFolder_UserAppDataPath, "AutomaticUpdates.txt"); } }
        public static string AutomaticUpdates_txt_File3 { get { return Path.Combine(Application_ExecutableDirectory, "AutomaticUpdates.txt"); } }
        public static string PreferredServer_txt_File { get { return Path.Combine(MiscFolder, "PreferredServer.txt"); } }
        public static string PreferredServer_txt_File2 { get { return Path.Combine(MiscFolder_UserAppDataPath, "PreferredServer.txt"); } }
        public static string PreferredServer_txt_File3 { get { return Path.Combine(Application_ExecutableDirectory, "PreferredServer.txt"); } }
        /// <summary>
        /// Same file name as PreferredServer_txt_File, but in the per-user Configs folder, not
        /// Misc.
        /// </summary>
        public static string PreferredServer_LocalFolder_txt_File { get { return Path.Combine(ConfigsFolder, "PreferredServer.txt"); } }

        public static string ServerPort_txt_File { get { return Path.Combine(ConfigsFolderCommon, "ServerPort.txt"); } }
        public static string Wait_txt_File { get { return Path.Combine(ConfigsFolderCommon, "Wait.txt"); } }
        public static string ClueClientSetup_db { get { return Path.Combine(ConfigsFolderCommon, "ClueClientSetup.db"); } }
        /// <summary>
        /// Same name as ClueClientSetup_db, but in the per-user Configs folder, not the common one.
        /// </summary>
        public static string ClueClientSetup_db__FromTheClient { get { return ConfigsFolder + "ClueClientSetup.db"; } }
        public static string ConfigProxyFileNULL { get { return ConfigsFolder + "Proxy.txt"; } }
        /// <summary>
        /// Per-machine counterpart of ConfigProxyFileNULL, with the same file name.
        /// </summary>
        public static string ConfigProxyFileNULL2 { get { return Path.Combine(ConfigsFolderCommon, "Proxy.txt"); } }

        /// <summary>
        /// This and the debug file live in a Clue folder under My Documents.
        /// </summary>
        public static string Clue_txt_File { get { return Path.Combine(MyDocuments_Clue_Folder, "Clue.txt"); } }
        public static string Clue_Debug_txt_File { get { return Path.Combine(MyDocuments_Clue_Folder, "Clue_Debug.txt"); } }
        /// <summary>
        /// The all-users and per-user desktops each get an error file and a shortcut with the same
        /// names.
        /// </summary>
        public static string Clue_Error_Desktop_txt { get { return Path.Combine(CommonDesktop, "Clue_Error.txt"); } }
        public static string Clue_Error_MyDesktop_txt { get { return Path.Combine(MyDesktop, "Clue_Error.txt"); } }
        public static string DesktopLnk_AllUser_Clue { get { return Path.Combine(CommonDesktop, "Clue.lnk"); } }
        public static string DesktopLnk_My_Clue { get { return Path.Combine(MyDesktop, "Clue.lnk"); } }
    }
}
