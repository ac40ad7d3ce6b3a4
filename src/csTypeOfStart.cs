using System;
using Translator;

namespace ClueTypeSelector
{
    // How the program was started: as the server's set-up check, or in client mode.
    public static class csTypeOfStart
    {
        public enum TypeOfStart { Server, ClientGUI, ClientMSI }

        public static TypeOfStart GetTypeOfStart(string commandLine)
        {
            string[] args = commandLine == string.Empty ? Environment.GetCommandLineArgs() : commandLine.Split(' ');
            if (csOtherStuff.ThereIsThisParam(args, "/clientmsi")) return TypeOfStart.ClientMSI;
            if (csOtherStuff.ThereIsThisParam(args, "/client")) return TypeOfStart.ClientGUI;
            return TypeOfStart.Server;
        }
    }
}
