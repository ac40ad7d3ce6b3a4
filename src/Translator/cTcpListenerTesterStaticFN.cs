/*
 * Keeps the one listener-tester window and a 1000-slot queue of log lines;
 * MYTcpListenerTesterCreate must run before either is used, and each call empties the queue by
 * resetting ToWrite_n.
 */
namespace Translator
{
    // The TCP listener tester and the log lines its threads write for it.
    public static class cTcpListenerTesterStaticFN
    {
        public struct sToWrite
        {
            public string Text;
            public bool Writed;
            public sToWrite(string Text_)
            {
                Text = Text_;
                Writed = false;
            }
        }

        public static fTcpListenerTester MYTcpListenerTester;
        public static sToWrite[] ToWrite;
        /// <summary>
        /// Stays -1 while no line has been queued.
        /// </summary>
        public static int ToWrite_n = -1;

        public static void MYTcpListenerTesterCreate()
        {
            ToWrite = new sToWrite[1000];
            ToWrite_n = -1;
            MYTcpListenerTester = new fTcpListenerTester();
        }
    }
}
