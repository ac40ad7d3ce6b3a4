using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Translator
{
    // Texts in the user's language, from Languages/<language>.txt beside the exe:
    // one "English<TAB>translation" a line, a line break written as \n.
    public static class Translate
    {
        public static string GetTrans(string text)
        {
            return GetTrans(Thread.CurrentThread.CurrentUICulture.Name, text);
        }
        public static string GetTrans(string cultureName, string text)
        {
            try
            {
                if (string.IsNullOrEmpty(cultureName)) return text;
                string file = Path.Combine(csSpecialF.Application_ExecutableDirectory, "Languages",
                    new CultureInfo(cultureName).TwoLetterISOLanguageName + ".txt");
                if (!File.Exists(file)) return text;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] pair = line.Replace("\\n", "\n").Split('\t');
                    if (pair.Length > 1 && pair[0] == text) return pair[1];
                }
            }
            catch { }
            return text;
        }
    }

    // Gives each thread that asks the UI culture the program started with.
    public class cCultureManager
    {
        static readonly CultureInfo ProgramCulture = Thread.CurrentThread.CurrentUICulture;

        public void RunApplication()
        {
            Thread.CurrentThread.CurrentUICulture = ProgramCulture;
        }
    }
}
