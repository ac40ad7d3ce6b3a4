using System.Collections.Generic;

namespace Translator
{
    // The program's string table: the texts that the other files read by number.
    public static class TamperGuard
    {
        static readonly Dictionary<int, string> texts = new Dictionary<int, string>
        {
            { -883098429, "YES" }, // proxy UI "Yes", automatic updates on, bool params
            { -883098423, "FORCE" }, // proxy UI "Force"
            { -883097803, "NO" }, // proxy UI "No", automatic updates off, bool params
            { -883098475, "Tahoma" }, // DefaultClueFont family
            { -883098495, "/verbose" }, // VerboseMode param
            { -883098381, "/verbose2" }, // VerboseMode2 param
            { -883098398, "/verbosemini" }, // VerboseMiniMode param
            { -883097784, "/" }, // param prefix (GetThisParamValue_)
            { -883097680, "=" }, // param value sign
            { -883097672, "-" }, // dictionary name separator (IsEqualDicts)
            { -883097695, "..." }, // MaxString cut mark
            { -883097684, @"HKEY_LOCAL_MACHINE\" }, // hive prefix stripped by WriteRegistryKey
            { -883098603, " " }, // space (sc args, dates, empty proxy file)
            { -883098558, @"\" }, // removed from server names; per-user snooze sub-folder
            { -883099432, @"\\" }, // UNC prefix
            { -883097822, @"\cClueContent" }, // server share
            { -883097829, @"\cClueApplicationServerStorage" }, // server original share
            { -883098386, "BlockInternet.txt" }, // BlockInternet marker file
            { -883099197, @"\cd.txt" }, // CD edition marker, appended to the exe folder
            { -883097743, "An update is available" }, // update-available menu text
            { -883098111, ": " }, // between socket error and message
            { -883098097, " (" }, // before the socket error number
            { -883097996, ")" }, // after the socket error number
            { -883097718, "The program is already running." }, // already-running message
            { -883097620, "Clue: " }, // its prefix
            { -883097639, "Already running" }, // its title
            { -883097649, "[" }, // debug line date open
            { -883098057, "] " }, // debug line date close
            { -883098052, " (" }, // error line, before the user
            { -883098069, "): " }, // error line, after the user
            { -883098096, "\r\nCall stack:\r\n" }, // error line, before the call stack
            { -883098087, "\r\n" }, // error line end
            { -883097988, "runas" }, // admin verb
            { -883098008, "Could not start the program: " }, // StartProcess failure
            { -883098027, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" }, // uninstall keys
            { -883099062, "Clue" }, // product name: titles, uninstall key, exe base name
            { -883097968, "ClueLicenceService" }, // uninstall key
            { -883097982, "ClueLicenceServiceHelper" }, // uninstall key
            { -883097970, "ClueLicenceSetting" }, // uninstall key
            { -883097859, @"SOFTWARE\Clue" }, // product key
            { -883097889, "DisplayName" }, // value name
            { -883097907, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Clue" }, // uninstall values key
            { -883101429, "DisplayIcon" }, // value
            { -883101318, "DisplayVersion" }, // value
            { -883101336, "Publisher" }, // value
            { -883101347, "UninstallString" }, // value
            { -883101261, "InstallLocation" }, // value
            { -883101275, "URLInfoAbout" }, // value
            { -883101291, "HelpLink" }, // value
            { -883101304, "EstimatedSize" }, // value
            { -883101214, @"SOFTWARE\Clue\MSI" }, // MSI install key
            { -883101663, "InstallationPath" }, // its value
            { -883101671, @"SYSTEM\CurrentControlSet\Services\" }, // services key
            { -883101594, @"^[^@\s]+@[^@\s]+\.[^@\s]+$" }, // e-mail pattern
            { -883099606, "ClueLicenceSetting" }, // ClueLicenceSettingExe (process name)
            { -883098610, "" }, // added to it
            { -883099187, "ClueLicenceService" }, // ServiceNameExe (process name)
            { -883098850, "ClueLicenceService" }, // ServiceName
            { -883098764, "ClueLicenceServiceHelper" }, // ServiceHNameExe (process name)
            { -883098793, "ClueLicenceServiceHelper" }, // ServiceHName
            { -883099099, "start" }, // sc command
            { -883098578, "stop" }, // sc command
            { -883098563, "delete" }, // sc command
            { -883098595, "sc.exe" }, // sc program
            { -883098959, "ClueLicenceServiceSetup.exe" }, // service installer, beside the exe
            { -883098977, @"SYSTEM\CurrentControlSet\Control" }, // service timeout key
            { -883098906, "ServicesPipeTimeout" }, // its value
            { -883098541, "Clue.exe" }, // ClueExe to restart
            { -883098550, "Snooze.dat" }, // snooze file
            { -883098438, ".vshost" }, // removed from the exe base name
            { -883098457, "cClue" }, // replaced by the product name in it
            { -883098839, " s" }, // seconds unit
            { -883098863, " ms" }, // milliseconds unit
            { -883098507, "(no text)" }, // text of an empty message
            { -883098697, "The Clue Licence Service is taking longer than expected. Please wait." }, // 2-minute service watchdog
            { -883099119, "The Clue Licence Service is not installed.\n\n" }, // not installed (StartServiceSC)
            { -883098576, "The Clue Licence Service could not be found.\n\n" }, // not installed (StartService)
            { -883099134, "Would you like to install it now?" }, // translated question after both
            { -883098990, "Could not start the installer: " }, // installer failed
            { -883098916, "The Clue Licence Service did not start in time.\n\n" }, // start timed out
            { -883098935, "Would you like to give services 120 seconds to start?" }, // translated question
            { -883098303, "The start-up time was changed.\n\n" }, // timeout raised
            { -883098190, "It takes effect after a restart. Restart the computer now?" }, // translated question
            { -883098236, "Could not restart the computer: " }, // reboot failed
            { -883098127, "The start-up time could not be changed.\n\n" }, // timeout not raised
            { -883098142, "Please run this program as administrator." }, // translated advice
        };

        public static string be(int n)
        {
            return texts[n];
        }
    }
}
