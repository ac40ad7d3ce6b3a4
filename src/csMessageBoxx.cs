/*
 * Static front end for showing messages through the mMessageBox form. The Show overloads fill in
 * defaults, such as the common title, the OK button, the information icon and no timer, and funnel
 * into the ten-parameter Show. That method writes the text to the desktop error output in
 * configuration mode. Otherwise it shows the form modally or modelessly, unless a per-user snooze
 * record suppresses it. Every Show call appends the call stack to a static log, used as fallback
 * text when a message is empty. The class also finds, kills and restarts processes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Translator
{
    public static class csMessageBoxx
    {
        public static Point FormSetupLocation;
        /// <summary>
        /// Grows for the life of the process. Each overload passed through appends one trace, so a
        /// call that goes through four overloads adds four traces.
        /// </summary>
        static string callStackLog = string.Empty;
        public static Form FormClue;
        /// <summary>
        /// Set during construction and display of the form; a modeless form clears it as soon as
        /// Show returns.
        /// </summary>
        public static bool AMsgIsShowed = false;
        /// <summary>
        /// The getter deserializes the array from the per-user snooze file and returns null on any
        /// error. The setter writes without catching errors.
        /// </summary>
        public static SnoozeInfo[] TheSnoozeInfo
        {
            get
            {
                SnoozeInfo[] s = null;
                try
                {
                    s = (SnoozeInfo[])FileIO.FileStream_DeSerialize_And_Close(GetSnoozeFilePath());
                }
                catch
                {
                }
                return s;
            }
            set
            {
                FileIO.FileStream_Serialize_And_Close(GetSnoozeFilePath(), value);
            }
        }
        #region Show ShowShow ShowShow ShowShow ShowShow ShowShow ShowShow ShowShow Show
        public static DialogResult Show(bool OnlyIfVerboseModeOn, string text_)
        {
            DialogResult r = DialogResult.None;
            LogCallStack();
            // The message is shown when OnlyIfVerboseModeOn is false or VerboseMode is on;
            // otherwise the result is None.
            if (!OnlyIfVerboseModeOn || csOtherStuff.VerboseMode) r = Show(text_, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return r;
        }
        public static DialogResult Show(int Timer_, string text_)
        {
            LogCallStack();
            return Show(Timer_, text_,
                TamperGuard.be(-883099062),
                MessageBoxButtons.OK, MessageBoxIcon.Information, false, false, false, false, string.Empty);
        }
        public static DialogResult Show(string text_, bool ShowSnoozeControl, string SnoozeMD5)
        {
            LogCallStack();
            return Show(-1, text_,
                TamperGuard.be(-883099062),
                MessageBoxButtons.OK, MessageBoxIcon.Information, false, false, false, ShowSnoozeControl, SnoozeMD5);
        }
        public static DialogResult Show(string[] text_)
        {
            LogCallStack();
            string s = string.Empty;
            if (text_ != null && text_.Length > 0)
            {
                // Each element is followed by a newline. A null or empty array gives an empty
                // string, which the final Show replaces with fallback text and the call stack.
                for (int n = 0; n < text_.Length; n++)
                {
                    s += text_[n] + Environment.NewLine;
                }
            }
            return Show(s);
        }
        public static DialogResult Show(string text_)
        {
            LogCallStack();
            return Show(text_, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static DialogResult Show(string text_, MessageBoxIcon icon_)
        {
            LogCallStack();
            return Show(text_, MessageBoxButtons.OK, icon_);
        }
        public static DialogResult Show(string text_, MessageBoxButtons buts, MessageBoxIcon icon_)
        {
            LogCallStack();
            return Show(text_
                , TamperGuard.be(-883099062), buts, icon_);
        }
        public static DialogResult Show(bool CanCutString, string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_)
        {
            LogCallStack();
            return Show(text_, title_, buts, icon_, false, false, CanCutString);
        }
        public static DialogResult Show(string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_)
        {
            LogCallStack();
            return Show(text_, title_, buts, icon_, false, string.Empty, false);
        }
        public static DialogResult Show(string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_, bool TopMost, string SnoozeMD5 = "", bool ShowSnoozeControl = false)
        {
            LogCallStack();
            // A timer of -1 is passed, as in every overload without a Timer_ argument.
            return Show(-1, text_, title_, buts, icon_, TopMost, false, false, ShowSnoozeControl, SnoozeMD5);
        }
        public static DialogResult Show(string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_, bool TopMost, bool OutClickCloseable)
        {
            LogCallStack();
            // CanCutString is always true through this overload.
            return Show(text_, title_, buts, icon_, TopMost, OutClickCloseable, true);
        }
        public static bool IsEmpty(string text_)
        {
            // Only null and "" count as empty; whitespace text is shown as it is.
            bool b = false;
            if (text_ == null) b = true;
            else
                if (text_ == string.Empty) b = true;
            return b;
        }
        public static DialogResult Show(string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_, bool TopMost, bool OutClickCloseable, bool CanCutString)
        {
            LogCallStack();
            return Show(-1, text_, title_, buts, icon_, TopMost, OutClickCloseable, CanCutString);
        }
        public static DialogResult Show(int Timer_, string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_, bool TopMost, bool OutClickCloseable, bool CanCutString, bool ShowSnoozeControl = false, string SnoozeMD5 = "")
        {
            DialogResult r = DialogResult.None;
            LogCallStack();
            if (IsEmpty(text_)) text_ = TamperGuard.be(-883098507)
                + Environment.NewLine + callStackLog;
            // In configuration mode, unless Proxy_UI is Force, nothing is shown: the text is
            // written out and None is returned.
            if (csOtherStuff.Proxy_UI != csOtherStuff.eProxy_UI.Force &&
                csOtherStuff.ConfigurationMode)
                csOtherStuff.WriteError_Clue_Desktop(text_);
            else
            {
                bool show = true;
                // Snooze is consulted only when the control is requested. A missing file or an
                // unknown MD5 still shows the message.
                if (ShowSnoozeControl) show = IsSnoozeElapsed(SnoozeMD5);
                if (show)
                {
                    try
                    {
                        AMsgIsShowed = true;
                        mMessageBox f = new mMessageBox(text_, title_, buts, icon_, CanCutString, ShowSnoozeControl, SnoozeMD5);
                        f.Timer_ = Timer_;
                        f.OutClickCloseable = OutClickCloseable;
                        // The form is topmost when either the caller or csOtherStuffUI.ImTopMost
                        // asks for it.
                        f.TopMost = TopMost || csOtherStuffUI.ImTopMost;
                        // A modeless form returns None at once and is not disposed here; a modal
                        // form returns the user's choice and is disposed.
                        if (OutClickCloseable)
                            f.Show();
                        else
                        {
                            r = f.ShowDialog();
                            f.Dispose();
                        }
                    }
                    catch { r = DialogResult.None; }
                }
                AMsgIsShowed = false;
            }
            return r;
        }
        static bool IsSnoozeElapsed(string SnoozeMD5)
        {
            // The first record whose MD5 matches decides the result through IsElapsed.
            bool r = true;
            SnoozeInfo[] snoozeInfos = TheSnoozeInfo;
            if (snoozeInfos != null && snoozeInfos.Length > 0)
            {
                for (int n = 0; n < snoozeInfos.Length; n++)
                {
                    if (snoozeInfos[n].MD5 == SnoozeMD5)
                    {
                        r = snoozeInfos[n].IsElapsed;
                        break;
                    }
                }
            }
            return r;
        }
        static void LogCallStack()
        {
            callStackLog += GetCallStack() + Environment.NewLine;
        }
        #endregion
        public static string GetCallStack()
        {
            // Lists one method name per frame, innermost first, so the first lines are
            // GetCallStack and its caller. Any failure gives the names collected so far.
            string l = string.Empty;
            try
            {
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
                System.Diagnostics.StackFrame[] f_ = trace.GetFrames();
                if (f_ != null) foreach (System.Diagnostics.StackFrame f in f_)
                        l += f.GetMethod().Name + Environment.NewLine;
            }
            catch { }
            return l;
        }
        public static bool FindProcessByName(string name)
        {
            bool r = false;
            try
            {
                // GetProcessesByName expects a name without extension, so "app.exe" is searched as
                // "app".
                Process[] pr = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(name));
                if (pr != null) if (pr.Length > 0) r = true;
            }
            catch { }
            return r;
        }
        public static void KillThisByName(string[] names_)
        {
            if (
            names_ != null && names_.Length > 0)
                for (int n = 0; n < names_.Length; n++)
                    try
                    {
                        // Lookups and kills are caught separately, so a failure on one name or
                        // process does not stop the rest.
                        Process[] pr = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(names_[n]));
                        if (pr != null) if (pr.Length > 0)
                                for (int i = 0; i < pr.Length; i++)
                                    try
                                    {
                                        pr[i].Kill();
                                    }
                                    catch { }
                    }
                    catch { }
        }
        #region Restart Reset Restart Reset Restart Reset Restart Reset Restart Reset Restart Reset Restart Reset Restart Reset Restart Reset Restart Reset Restart Reset
        public static void KillApplication()
        {
            // Forms are hidden and the process is then killed outright, so no closing events or
            // finally blocks run.
            HideOpenForms();
            KillCurrentProcess();
        }
        static void KillCurrentProcess()
        {
            Process.GetCurrentProcess().Kill();
        }
        public enum ApplicationToRestart { ClueExe = 0, CurrentExe }
        public static void RestartApplication(ApplicationToRestart ApplicationName_Exe)
        {
            RestartApplication(ApplicationName_Exe, string.Empty);
        }
        public static void RestartApplication(ApplicationToRestart ApplicationName_Exe, string parameter)
        {
            string s = string.Empty;
            // ClueExe maps to a fixed file name and CurrentExe to this executable's file name;
            // both are resolved in the application directory.
            if (ApplicationName_Exe == ApplicationToRestart.ClueExe) s = TamperGuard.be(-883098541);
            if (ApplicationName_Exe == ApplicationToRestart.CurrentExe) s = System.IO.Path.GetFileName(
                csSpecialF.System_Windows_Forms_Application_ExecutablePath);
            RestartApplication(s, parameter);
        }
        public static void RestartApplication(string ApplicationName_Exe, string parameter)
        {
            string s = csSpecialF.System_Windows_Forms_Application_ExecutablePath;
            s = Path.GetDirectoryName(s);
            s = Path.Combine(s, ApplicationName_Exe);
            HideOpenForms();
            // The new process is started before the current one is killed. If Process.Start
            // throws, the current process keeps running with its forms hidden.
            Process.Start(s, parameter);
            KillCurrentProcess();
        }
        static void HideOpenForms()
        {
            try
            {
                // Forms are hidden rather than closed, so no close events fire; errors are
                // ignored.
                if (Application.OpenForms != null)
                    if (Application.OpenForms.Count > 0)
                        for (int n = 0; n < Application.OpenForms.Count; n++)
                            Application.OpenForms[n].Visible = false;
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// A snooze record matched by MD5: the message stays suppressed for hour hours after
        /// LastShow. It is serializable so the array can be stored in the snooze file.
        /// </summary>
        [Serializable]
        public struct SnoozeInfo
        {
            public DateTime LastShow;
            public int hour;
            public string MD5;
            public SnoozeInfo(string MD5_, int hour_, DateTime LastShow_)
            {
                MD5 = MD5_;
                hour = hour_;
                LastShow = LastShow_;
            }
            /// <summary>
            /// For example, LastShow 10:00 with hour 4 is elapsed after 14:00; with hour 0 it is
            /// elapsed at any time after LastShow.
            /// </summary>
            public bool IsElapsed { get { return DateTime.Now > LastShow.AddHours(hour); } }
        }
        static string GetSnoozeFilePath()
        {
            string s = string.Empty;
            try
            {
                // The folder is ConfigsFolder plus the executable base name, a separator and the
                // current user name, with the file name combined under it. Any error gives an
                // empty string.
                s =
                    csSpecialF.ConfigsFolder + GetExeBaseName() + TamperGuard.be(-883098558) +
                    Environment.UserName;
                s = Path.Combine(s, TamperGuard.be(-883098550));
            }
            catch { }
            return s;
        }
        static string GetExeBaseName()
        {
            string s = string.Empty;
            s = Path.GetFileNameWithoutExtension(csSpecialF.System_Windows_Forms_Application_ExecutablePath);
            // One substring is removed from the executable's name without extension, and another
            // is replaced by the default message title string.
            s = s.Replace(TamperGuard.be(-883098438)
                , string.Empty);
            s = s.Replace(TamperGuard.be(-883098457)
                , 
                TamperGuard.be(-883099062)
                );
            return s;
        }
    }
}
