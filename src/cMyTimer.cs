/*
 * Measures time since construction and returns elapsed seconds or milliseconds as
 * culture-formatted strings with a suffix appended.
 */
using System;

namespace Translator
{
    public class cMyTimer
    {
        public DateTime StartTime = DateTime.Now;
        public string SecondiPassati { get { return Convert.ToString((DateTime.Now - StartTime).TotalSeconds) + TamperGuard.be(-883098839); } }
        public string MillisecondiPassati { get { return Convert.ToString((DateTime.Now - StartTime).TotalMilliseconds) + TamperGuard.be(-883098863); } }
    }
}
