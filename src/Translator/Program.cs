/*
 * Sets the Windows Forms rendering defaults before any window exists, applies the start-up UI
 * culture to this thread, then shows fTest modally.
 */
using System;
using System.Windows.Forms;

namespace Translator
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new cCultureManager().RunApplication();
            fTest f = new fTest(csOtherStuff.IMACLIENT);
            csMessageBoxx.FormClue = f;
            f.ShowDialog();
        }
    }
}
