/*
 * Controls two Windows services, named by ServiceName and ServiceHName, through ServiceController
 * and an external executable in the system folder. Stopping first waits for client processes to
 * exit while a waiting form runs on its own thread, guarded by csOtherStuff.Waiting_form. It then
 * arms a Forms timer that kills the service executables every five seconds, and sends stop
 * requests through both channels, looping up to ten times until the status reads Stopped. Starting
 * requires both services to be installed. It waits up to a registry-derived timeout and, on
 * timeout, offers to raise that timeout and reboot. A two-minute timer started in the constructor
 * shows a message box on every elapse until Dispose.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Translator
{
    public class cServiceManager : IDisposable
    {
        /// <summary>
        /// Elapsed is raised on a thread-pool thread because no SynchronizingObject is set, so the
        /// message box shows off the UI thread.
        /// </summary>
        System.Timers.Timer t;
        [DllImport("user32.dll", EntryPoint = "ExitWindowsEx", SetLastError = true)]
        static extern int ExitWindowsEx(int p0, int p1);//restart

        /// <summary>
        /// A Windows Forms timer ticks only while its thread pumps messages. Each tick kills the
        /// processes named by ServiceNameExe and ServiceHNameExe.
        /// </summary>
        System.Windows.Forms.Timer forms_timer = new System.Windows.Forms.Timer();
        public string ClueLicenceSettingExe = TamperGuard.be(-883099606);
        public string ServiceNameExe = TamperGuard.be(-883099187);
        public string ServiceName = TamperGuard.be(-883098850);
        public string ServiceHNameExe = TamperGuard.be(-883098764);
        public string ServiceHName = TamperGuard.be(-883098793);
        public cServiceManager()
        {
            t = new System.Timers.Timer(120000);
            t.Elapsed += 
                new System.Timers.ElapsedEventHandler(this.t_Elapsed);
            t.Start();
        }
        /// <summary>
        /// Ensures the Tick handler is attached once; otherwise repeated StartKillTimer calls would
        /// run the kill several times per tick.
        /// </summary>
        bool isKillTimerStarted = false;
        void t_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                csMessageBoxx.Show(
                    TamperGuard.be(-883098697), MessageBoxIcon.Stop
                    ); 
            }
            catch { }
        }
        void StartKillTimer()
        {
            if (!isKillTimerStarted)
            {
                isKillTimerStarted = true;
                forms_timer.Interval = 5000;
                forms_timer.Tick += 
                    new EventHandler(this.forms_timer_Tick);
            }
            forms_timer.Enabled = true;
        }
        void forms_timer_Tick(object sender, EventArgs e)
        {
            string[] ss = new string[2];
            ss[0] = ServiceNameExe;
            ss[1] = ServiceHNameExe;
            // KillThisByName strips extensions, so these names match with or without one.
            csMessageBoxx.KillThisByName(ss);
        }

        public bool IsInstalled_()
        {
            // Both services must exist; if only one is installed, the result is false.
            return IsInstalled_p(ServiceHName) && IsInstalled_p(ServiceName);
        }
        public bool IsInstalled_p(string servN)
        {
            ServiceController service = new ServiceController(servN);
            try
            {
                // throw if no service with the given name is found
                ServiceControllerStatus s = service.Status;
                // Reading Status serves only as a probe, so any exception, not just a missing
                // service, gives false.
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                service.Dispose();
            }
        }

        public void StartServiceSC_cClueLicenceService() { StartServiceSC_cClueLicenceService(string.Empty); }
        /// <summary>
        /// Stops the helper service and then the main one, and shows the waiting form on a new
        /// thread. It then starts the main service with par and the helper without arguments.
        /// Waiting_form is cleared once both loops finish.
        /// </summary>
        public void StopService2Methods_AND_StartServiceSC_cClueLicenceService(string par)
        {
            StopService2Methods_OnlycClueLicenceServiceHelper();
            StopService2Methods_OnlycClueLicenceService();
            csOtherStuff.Waiting_form = true;
            new Thread(new ThreadStart(ShowWaitingForm)).Start();
            if (IsInstalled_p(ServiceName))
            {
                int i = 0;
                while (i < 10)
                {
                    i++;
                    // Each loop makes up to ten attempts and ends once the status is anything but
                    // Stopped. For example, a start that fails silently and stays Stopped gives
                    // ten attempts. An unreadable status reads as PausePending and ends the loop
                    // at once.
                    if (IsServiceStopped(ServiceName))
                        StartServiceSC_cClueLicenceService(par);
                    else
                        break;
                }
            }
            if (IsInstalled_p(ServiceHName))
            {
                int i = 0;
                while (i < 10)
                {
                    i++;
                    if (IsServiceStopped(ServiceHName))
                        SendScCommand(TamperGuard.be(-883099099), ServiceHName, string.Empty);
                    else
                        break;
                }
            }
            csOtherStuff.Waiting_form = false;
        }
        public void StartServiceSC_cClueLicenceService(string par)
        {
            // When both services are installed, the command is dispatched to StartService for
            // ServiceName. Otherwise a Yes/No prompt offers to launch an executable that sits
            // beside this application.
            if (IsInstalled_()) SC_cClueLicenceService(TamperGuard.be(-883099099), par);
            else
                try
                {
                    if (csMessageBoxx.Show(
                        TamperGuard.be(-883099119) 
                        + Translate.GetTrans(TamperGuard.be(-883099134)) 
                        , TamperGuard.be(-883099062)
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Stop, true) == DialogResult.Yes)
                    {
                        // The launch runs on its own thread, and thread_run_cc_as_adm reports any
                        // launch error in its own message box.
                        new Thread(new ThreadStart(this.thread_run_cc_as_adm)).Start();
                    }
                }
                catch { }
        }

        void thread_run_cc_as_adm()
        {
            try
            {
                // The launched path is the running executable's directory combined with a fixed
                // file name.
                string s = csSpecialF.System_Windows_Forms_Application_ExecutablePath;
                s = Path.GetDirectoryName(s);
                s = Path.Combine(s, TamperGuard.be(-883098959));
                Process.Start(s);
            }
            catch (Exception e)
            {
                csMessageBoxx.Show(
                    TamperGuard.be(-883098990)
                    + e.Message, TamperGuard.be(-883099062), MessageBoxButtons.OK, MessageBoxIcon.Stop, true);
            }
        }
        #region service start
        public void StartService_cClueLicenceService() { StartService(ServiceName); }
        public void StartService(string serviceName) { StartService(serviceName, string.Empty); }
        /// <summary>
        /// Writes DWORD 120000 under a LocalMachine subkey and returns true only if SetValue
        /// succeeded. If CreateSubKey is refused, OpenSubKey(string) opens the key read-only, so
        /// SetValue throws and the result stays false.
        /// </summary>
        bool _AddReg_StartupTimeout_120000()
        {
            bool r = false;
            try
            {
                string lMachine = TamperGuard.be(-883098977);
                Microsoft.Win32.RegistryKey key;
                try
                {
                    key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(lMachine);
                }
                catch
                {
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(lMachine);
                }
                try
                {
                    key.SetValue(TamperGuard.be(-883098906), 120000, Microsoft.Win32.RegistryValueKind.DWord);
                    r = true;
                }
                catch { }
                key.Close();
            }
            catch { }


            return r;
        }

        /// <summary>
        /// Reads the same value, with a default and minimum of 30000 ms. A stored 120000 gives
        /// 120000, and a stored 10000 gives 30000. A missing value converts from null to 0 and so
        /// also gives 30000. A missing key throws, and r stays 30000.
        /// </summary>
        int _getStartTimeOut()
        {
            int r = 30000;
            try
            {
                string lMachine = TamperGuard.be(-883098977);
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(lMachine);
                try
                {
                    r = Convert.ToInt32(key.GetValue(TamperGuard.be(-883098906)));
                    r = Math.Max(r, 30000);
                }
                catch { }
                key.Close();
            }
            catch { }


            return r;
        }
        /// <summary>
        /// Installation is checked for both services whatever serviceName is. The wait uses
        /// _getStartTimeOut, and only a ServiceProcess TimeoutException leads to the follow-up
        /// prompts; other errors are ignored.
        /// </summary>
        public void StartService(string serviceName, string par)
        {
            if (IsInstalled_())
            {
                bool timeout = false;
                try
                {
                    using (System.ServiceProcess.ServiceController service
                        = new ServiceController(serviceName))
                    {
                        TimeSpan timeout_ = TimeSpan.FromMilliseconds(_getStartTimeOut());
                        // A null par does not equal string.Empty, so it is passed as a one-element
                        // argument array.
                        if (par == string.Empty) service.Start();
                        else service.Start(new string[] { par });
                        service.WaitForStatus(ServiceControllerStatus.Running, timeout_);
                    }
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    timeout = true;
                }
                catch { }
                // On timeout, the user is asked whether to raise the timeout. If the registry
                // write succeeds, a second prompt offers the reboot. If the write fails, an error
                // box is shown instead.
                if (timeout)
                {
                    try
                    {
                        if (csMessageBoxx.Show(
                            TamperGuard.be(-883098916)
                            + Translate.GetTrans(TamperGuard.be(-883098935))
                            , TamperGuard.be(-883099062)
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Question, true) == DialogResult.Yes)
                        {
                            if (_AddReg_StartupTimeout_120000())
                            {
                                if (csMessageBoxx.Show(
                                    TamperGuard.be(-883098303)
                                    + Translate.GetTrans(TamperGuard.be(-883098190))
                                    , TamperGuard.be(-883099062), MessageBoxButtons.YesNo, MessageBoxIcon.Question, true) == DialogResult.Yes)
                                {
                                    try
                                    {//EWX_REBOOT | EWX_FORCE
                                        // ExitWindowsEx returns zero on failure. Because
                                        // SetLastError is true, the parameterless Win32Exception
                                        // carries that last error as its message.
                                        if (ExitWindowsEx(6, 0) == 0) throw new System.ComponentModel.Win32Exception();
                                    }
                                    catch (Exception e)
                                    {
                                        csMessageBoxx.Show(
                                            TamperGuard.be(-883098236)
                                            + e.Message, TamperGuard.be(-883099062), MessageBoxButtons.OK, MessageBoxIcon.Stop, true);
                                    }
                                }
                            }
                            else
                                csMessageBoxx.Show(
                                    TamperGuard.be(-883098127)
                                    + Translate.GetTrans(TamperGuard.be(-883098142))
                                , TamperGuard.be(-883099062), MessageBoxButtons.OK, MessageBoxIcon.Stop, true);
                        }
                    }
                    catch { }
                }

            }
            else
            {
                // This branch launches the same executable as thread_run_cc_as_adm, but on the
                // calling thread, and any error is swallowed.
                try
                {
                    if (csMessageBoxx.Show(
                        TamperGuard.be(-883098576)
                        + Translate.GetTrans(TamperGuard.be(-883099134))
                        , TamperGuard.be(-883099062)
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question, true) == DialogResult.Yes)
                    {

                        Process.Start(Path.Combine(Path.GetDirectoryName(csSpecialF.System_Windows_Forms_Application_ExecutablePath),
                        TamperGuard.be(-883098959)));
                    }
                }
                catch { }
            }
        }
        #endregion
        #region service remove
        /// <summary>
        /// Both services are stopped first, so the following command is sent to stopped services,
        /// the helper first and then the main one.
        /// </summary>
        public void DeleteService_cClueLicenceService()
        {
            StopService2Methods_OnlycClueLicenceServiceHelper();
            StopService2Methods_OnlycClueLicenceService();
            SendScCommand(TamperGuard.be(-883098563)
                , ServiceHName, string.Empty);
            SendScCommand(TamperGuard.be(-883098563)
                , ServiceName, string.Empty);
        }
        /// <summary>
        /// GetServiceStatus reports PausePending on any error, so a missing or inaccessible service
        /// is not treated as stopped.
        /// </summary>
        public bool IsServiceStopped(string name_)
        {
            return GetServiceStatus(name_) == ServiceControllerStatus.Stopped;
        }
        /// <summary>
        /// Runs the external executable with the stop command, waiting for each run, for at most
        /// ten passes until the helper reads Stopped. It does not use StopService.
        /// </summary>
        public void StopService2Methods_OnlycClueLicenceServiceHelper()
        {
            if (IsInstalled_p(ServiceHName))
            {
                int i = 0;
                Exception e = new Exception();
                while (i < 10)
                {
                    i++;
                    if (!IsServiceStopped(ServiceHName)) RunScExe(TamperGuard.be(-883098578)
                        , ServiceHName, string.Empty, ref e, true);
                    else break;
                }
            }
        }
        /// <summary>
        /// Each pass arms the kill timer, waits for clients, and sends stop through the external
        /// tool for both services. It also sends stop through ServiceController via SendScCommand,
        /// whose command DispatchScCommand maps to StopService. It then calls StopService again and
        /// disarms the kill timer. At most ten passes run, ending early once the status reads
        /// Stopped.
        /// </summary>
        public void StopService2Methods_OnlycClueLicenceService()
        {
            if (IsInstalled_p(ServiceName))
            {
                int i = 0;
                Exception e = new Exception();
                while (i < 10)
                {
                    i++;
                    if (!IsServiceStopped(ServiceName))
                    {
                        // The timer is armed first so its ticks can run while
                        // WaitForClientsToClose pumps messages with Application.DoEvents.
                        StartKillTimer();
                        WaitForClientsToClose();
                        _killNorm_sc_clue_serv0();
                        SendScCommand(TamperGuard.be(-883098578)
                            , ServiceName, string.Empty);
                        RunScExe(TamperGuard.be(-883098578)
                            , ServiceName, string.Empty, ref e, true);
                        RunScExe(TamperGuard.be(-883098578)
                            , ServiceHName, string.Empty, ref e, true);
                        StopService_cClueLicenceService();
                        // WaitForClientsToClose clears this flag on entry, and its loops stop
                        // while it is true.
                        forms_timer_sleep = true;
                        forms_timer.Enabled = false;
                    }
                    else break;
                }
            }
        }
        /// <summary>
        /// Sends the stop command through the external tool to the helper and then the main
        /// service, waiting for each. Errors go into a local and are dropped.
        /// </summary>
        void _killNorm_sc_clue_serv0()
        {
            Exception e = new Exception();
            RunScExe(TamperGuard.be(-883098578)
                , ServiceHName, string.Empty, ref e, true);
            RunScExe(TamperGuard.be(-883098578)
                , ServiceName, string.Empty, ref e, true);
        }
        public void StopService_cClueLicenceService()
        {
            StopService(ServiceName);
        }
        public ServiceControllerStatus GetServiceStatus(string service)
        {
            // PausePending is the value returned when the service cannot be opened or queried.
            ServiceControllerStatus code = ServiceControllerStatus.PausePending;
            try
            {
                using (System.ServiceProcess.ServiceController sc
                    = new System.ServiceProcess.ServiceController(service))
                {
                    code = sc.Status;
                }
            }
            catch { }
            return code;
        }
        /// <summary>
        /// Stops only if the service is not already stopped, waiting up to 10 seconds. Timeouts and
        /// other errors are swallowed, so callers recheck the status, as the stop loops do.
        /// </summary>
        public void StopService(string service)
        {
            try
            {
                using (ServiceController sc = new ServiceController(service))
                {
                    if (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
                    }
                }
            }
            catch { }
        }
        #endregion
        public void SC_cClueLicenceService(string CMD, string par, ref Exception ex)
        {
            // The caller's exception holder is passed through, so an error from RunScExe is stored
            // there.
            DispatchScCommand(CMD, ServiceName, par, ref ex);
        }
        public void SC_cClueLicenceService(string CMD) { SC_cClueLicenceService(CMD, string.Empty); }
        public void SC_cClueLicenceService(string CMD, string par)
        {
            SendScCommand(CMD, ServiceName, par);
        }
        public void SendScCommand(string CMD, string service, string par)
        {
            // A placeholder holder; any error stored in it is discarded.
            Exception e = new Exception();
            DispatchScCommand(CMD, service, par, ref e);
        }
        /// <summary>
        /// Matching ignores case: one command runs StartService, another runs StopService, and any
        /// other command goes to the external executable with waiting enabled.
        /// </summary>
        public void DispatchScCommand(string CMD, string service, string par, ref Exception ex)
        {
            if (CMD.Equals(TamperGuard.be(-883099099), StringComparison.OrdinalIgnoreCase))
            {
                StartService(service, par);
            }
            else
                if (CMD.Equals(TamperGuard.be(-883098578), StringComparison.OrdinalIgnoreCase))
                {
                    StopService(service);
                }
                else RunScExe(CMD, service, par, ref ex);
        }
        void RunScExe(string CMD, string service, string par, ref Exception ex)
        {
            RunScExe(CMD, service, par, ref ex, true);
        }
        void RunScExe(string CMD, string service, string par, ref Exception ex, bool WaitForExit_)
        {
            try
            {
                // Arguments are CMD, separator, service, separator, par; an empty par leaves a
                // trailing separator.
                string arguments = CMD + TamperGuard.be(-883098603) + service + TamperGuard.be(-883098603) + par;
                string pathMyEx
                    = Environment.GetFolderPath(Environment.SpecialFolder.System);
                pathMyEx = Path.Combine(pathMyEx, TamperGuard.be(-883098595));
                ProcessStartInfo startInfo = new ProcessStartInfo(pathMyEx, arguments);
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // The window is hidden, and when WaitForExit_ is true the call blocks until the
                // tool exits. Any exception, such as a missing executable, replaces ex.
                using (Process pr = Process.Start(startInfo))
                    if (WaitForExit_) pr.WaitForExit();
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        void ShowWaitingForm()
        {
            // Runs on its own thread: it applies culture settings, shows fWaiting through ShowMe,
            // and disposes the form even if ShowMe throws.
            new cCultureManager().RunApplication();
            fWaiting f = new fWaiting();
            try
            {
                f.ShowMe();
            }
            finally
            {
                f.Dispose();
            }
        }
        /// <summary>
        /// Shows the waiting form if either client process is running. It then waits, pumping
        /// messages, until each process is gone or forms_timer_sleep becomes true. The settings
        /// process name is built from ClueLicenceSettingExe plus a suffix, while ServiceNameExe is
        /// used as it is.
        /// </summary>
        void WaitForClientsToClose()
        {
            bool ok = false;

            forms_timer_sleep = false;
            try
            {
                if (Process.GetProcessesByName(ClueLicenceSettingExe + TamperGuard.be(-883098610)).Length > 0)
                    ok = true;
            }
            catch
            {
            }
            try
            {
                if (Process.GetProcessesByName(ServiceNameExe).Length > 0)
                    ok = true;
            }
            catch
            {
            }

            if (ok)
            {
                csOtherStuff.Waiting_form = true;
                new Thread(new ThreadStart(ShowWaitingForm)).Start();
            }
            try
            {
                while (Process.GetProcessesByName(ClueLicenceSettingExe + TamperGuard.be(-883098610)).Length > 0 && !forms_timer_sleep)
                {
                    PumpOrSleep();
                }
            }
            catch
            {
            }
            try
            {
                while (Process.GetProcessesByName(ServiceNameExe).Length > 0 && !forms_timer_sleep)
                {
                    PumpOrSleep();
                }
            }
            catch
            {
            }

            // Cleared whether or not the processes exited.
            csOtherStuff.Waiting_form = false;
        }
        void PumpOrSleep()
        {
            // Pending messages are processed without a pause; only if DoEvents throws does the
            // wait sleep 300 ms instead.
            bool done = false;
            try
            {
                Application.DoEvents();
                done = true;
            }
            catch { }
            if (!done)
            {
                try
                {
                    Thread.Sleep(300);
                }
                catch { }
            }
        }
        bool forms_timer_sleep = false;
        /// <summary>
        /// Disables both timers, which stops the periodic message box and the kill ticks.
        /// </summary>
        public void Dispose()
        {
            t.Enabled = false;
            forms_timer.Enabled = false;
        }
    }
}
