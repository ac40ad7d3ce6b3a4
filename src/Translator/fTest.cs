/*
 * Runs a step-by-step setup check for the license server and ticks an item in checkedListBox1 as
 * each step passes. In server mode (IsClient false) it stops the service, runs the
 * fTcpListenerTester port check, and verifies that the service is installed, that the content
 * directory and its share exist, and that the service is running. Client mode skips those steps
 * and only locates the server's content directory. Both modes end by connecting a TcpClient to the
 * server, retrying several times, and enable the Done button on success. The starts counter,
 * changed only through StartsF, keeps the list ticks in step with the checks that passed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

namespace Translator
{
    public partial class fTest : Form
    {
        /// <summary>
        /// Index of the last ticked list item; -1 means none, so each StartsF(StartsF() + 1) ticks
        /// the next item in order.
        /// </summary>
        private int starts = -1;

        public fTest()
        {

            InitializeComponent();
        }


        /// <summary>
        /// Set by the one-argument constructor; it decides both the list contents and which checks
        /// RunSetupCheck_NoTaskBar performs.
        /// </summary>
        public bool IsClient;


        public fTest(bool IsClient_)
            : this()
        {
            IsClient = IsClient_;
            // The seven designer items are trimmed as follows. The three RemoveAt(0) calls drop
            // "Please Wait", "Clean Up" and "Program Work Directory Creation". The two RemoveAt(1)
            // calls then drop "Starting of Application Server" and "Creation of Server Data
            // Directory". The client keeps "Installation" and "Sending File", matching its two
            // ticks for the root directory check and the connection test.
            if (IsClient)
            {
                checkedListBox1.Items.RemoveAt(0);

                checkedListBox1.Items.RemoveAt(0);

                checkedListBox1.Items.RemoveAt(0);

                checkedListBox1.Items.RemoveAt(1);

                checkedListBox1.Items.RemoveAt(1);
            }
        }

        private int StartsF()
        {
            return starts;
        }

        /// <summary>
        /// Ticks item n and repaints through DoEvents. A negative n only clears the selection; the
        /// unticking is done by the loop in RunSetupCheck_NoTaskBar. n must stay below Items.Count,
        /// or SetItemChecked throws.
        /// </summary>
        private void StartsF(int n)
        {
            starts = n;

            if (n < 0)
            {
                checkedListBox1.ClearSelected();
            }
            else
            {
                checkedListBox1.SetItemChecked(starts, true);
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Shows an indeterminate taskbar progress indicator while the check runs and clears it
        /// afterwards.
        /// </summary>
        private bool RunSetupCheck()
        {

            Win7Taskbar atb = new Win7Taskbar();
            atb.SetProgressState(this.Handle, TBPF.INDETERMINATE);
            Application.DoEvents();

            bool aR = RunSetupCheck_NoTaskBar();

            // The check can call Close(); the reset is skipped once the form is disposed, because
            // its Handle can no longer be used.
            if (!IsDisposed) atb.SetProgressState(this.Handle, TBPF.NOPROGRESS);

            return aR;
        }

        /// <summary>
        /// Steps run in a fixed order, and each passing step ticks the next list item. Server-mode
        /// ticks are: service stopped 0, listener test 1, installed 2, root directory 3, share 4,
        /// service running 5, connection 6. Client mode ticks 0 for the root directory and 1 for
        /// the connection. The method returns false when a check fails. It returns true when all
        /// steps pass, but also after the missing-share case and after the final connection failure
        /// messages.
        /// </summary>
        private bool RunSetupCheck_NoTaskBar()
        {


            #region Write to list
            // Resets the ticks so that a repeated Setup click starts again from the first item.
            StartsF(-1);

            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, false);
            }
            #endregion


            // May show the fHost dialog when no directory is found; an empty result makes the
            // Directory.Exists check below fail with "Server not running!".
            string RootDirectory = Test_GetRootDirectory();


            if (!IsClient)
            {
                using (cServiceManager aServiceManager = new cServiceManager())
                {
                    aServiceManager.StopService2Methods_OnlycClueLicenceService();
                }
                StartsF(StartsF() + 1);
            }


            #region If not Installed
            if (!IsClient)
            {
                Application.DoEvents();

                cTcpListenerTesterStaticFN.MYTcpListenerTesterCreate();
                // The tester form blocks here as a modal dialog. Its resu is OK only if its own
                // local client reached its listener on the server port and sent data.
                cTcpListenerTesterStaticFN.MYTcpListenerTester.ShowDialog();
                if (cTcpListenerTesterStaticFN.MYTcpListenerTester.resu != System.Windows.Forms.DialogResult.OK)
                {

                    csMessageBoxx.Show(
                      "I didn't get the data, this means that New Clue License Server is not installed. Please install it. Also remember to research all instructions. \n\nI give up:(:(!"
                    + Translate.GetTrans("\n\nPlease manually check these things and than try again. (Maybe a friend will help you.)")
                    , "Translator"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Information
                    , true
                    , string.Empty
                    , false);


                    return false;
                }


                StartsF(StartsF() + 1);
            }



            #endregion


            #region If not installed
            if (!IsClient)
            {
                bool anIsInstalled = false;
                using (cServiceManager aServiceManager = new cServiceManager())
                {
                    anIsInstalled = aServiceManager.IsInstalled_();
                }
                if (anIsInstalled == false)
                {
                    csMessageBoxx.Show("Server is not installed!" + Translate.GetTrans("\n\nPlease manually check these things and than try again. (Maybe a friend will help you.)")
                      , "Translator", MessageBoxButtons.OK, MessageBoxIcon.Information, true, string.Empty, false);
                    Close();
                    // Close() plus false ends the check; button2 stays disabled because
                    // button2_Click re-enables it only on true.
                    return false;
                }
                StartsF(StartsF() + 1);
            }

            #endregion


            #region Root directory exists
            if (!Directory.Exists(RootDirectory))
            {
                csMessageBoxx.Show("Server not running!"
                    + Translate.GetTrans("\nNot found: ")
                    + RootDirectory
                    + "\n\n"
                    + Translate.GetTrans("\n\nPlease manually check these things and than try again. (Maybe a friend will help you.)")

                                  , "Translator", MessageBoxButtons.OK, MessageBoxIcon.Information, true, string.Empty, false);
                Close();
                return false;
            }


            StartsF(StartsF() + 1);
            #endregion


            #region is server already installed
            if (!IsClient)
            {
                // Checks the share through the UNC path \\<this host>\cClueContent\, so the folder
                // must be shared under exactly that name.
                if (!Directory.Exists(@"\\" + Dns.GetHostName() + @"\cClueContent\"))
                {
                    csMessageBoxx.Show("He didn't allowed us to share \"cClueContent\"\n"
                        + Translate.GetTrans("\nNot found: ")
                        + @"\\" + Dns.GetHostName() + @"\cClueContent\"
                                     , "Translator", MessageBoxButtons.OK, MessageBoxIcon.Information, true, string.Empty, false);

                    csMessageBoxx.Show("Select cClueContent to be shared. \n\n"
                                   + Translate.GetTrans("After this application will exit, do all neccecary stuff in shared cClueContent.\n\nBefore anything, copy cClueApplication.exe\n\nThen follow the instructions and RERUN this application again."
                                   ).Replace(csOtherStuff.NetworkServerPortString, csOtherStuff.NetworkServerPortToString())
                        , "Translator", MessageBoxButtons.OK, MessageBoxIcon.Information, true, string.Empty, false);

                    try
                    {
                        // Hands the root directory to the shell so it opens for the user; a
                        // failure to open it is ignored.
                        System.Diagnostics.Process.Start(RootDirectory);
                    }
                    catch { }

                    // Returns true even though later steps were skipped, so button2 is re-enabled
                    // for a rerun after the folder is shared.
                    return true;
                }
                StartsF(StartsF() + 1);
            }
            #endregion


            #region Set up client

            if (IsClient == false)
            {
                // Each pass creates a fresh cServiceManager and leaves once GetServiceStatus
                // reports Running; otherwise it tries a stop-and-start and checks again. A start
                // that throws ends the check with false, and every path disposes the manager
                // before leaving the pass.
                do
                {
                    cServiceManager anServiceManager = new cServiceManager();

                    if (anServiceManager.GetServiceStatus(anServiceManager.ServiceName) == ServiceControllerStatus.Running)
                    {
                        anServiceManager.Dispose();
                        break;
                    }

                    try
                    {
                        anServiceManager.StopService2Methods_AND_StartServiceSC_cClueLicenceService("Starting Application Server...");
                        anServiceManager.Dispose();
                    }
                    catch (System.Exception exc)
                    {
                        anServiceManager.Dispose();
                        csMessageBoxx.Show("Application Server didn't start. " + exc.Message, "Translator", MessageBoxButtons.OK, MessageBoxIcon.Information, true, string.Empty, false);
                        return false;
                    }
                } while (true);

                StartsF(StartsF() + 1);

            }
            #endregion


            #region Service setup complete ok
            {

                // Test_ClientSendClueFileToServer returns its exception instead of throwing, so
                // the result can drive the retries. Null means no exception was raised, not that a
                // connection was made.
                System.Exception exc = Test_ClientSendClueFileToServer(RootDirectory);
                if (exc != null)
                {
                    // Up to six more attempts, each preceded by csOtherStuff.WaitASecond(5), so
                    // seven attempts at most.
                    for (int i = 0; i < 6; i++)
                    {
                        csOtherStuff.WaitASecond(5);
                        exc = Test_ClientSendClueFileToServer(RootDirectory);
                        if (exc == null)
                        {
                            break;
                        }
                    }
                    if (exc != null)
                    {
                        // Only server mode offers the removal; && short-circuits, so a client
                        // never sees the Yes/No question.
                        if (IsClient == false && csMessageBoxx.Show("Server did not respond: " + Translate.GetTrans("\n\nWould you like to remove and reinstall cClue Application Server?")
                            , "Translator", MessageBoxButtons.YesNo
                                                    , MessageBoxIcon.Question, true, string.Empty, false) == DialogResult.Yes)
                        {


                            using (cServiceManager aServiceManager = new cServiceManager())
                            {
                                // Deleting the service ends this run; the user has to reinstall
                                // and press Setup again.
                                aServiceManager.DeleteService_cClueLicenceService();
                            }


                            csMessageBoxx.Show("Cleanup done." + Translate.GetTrans("\n\nPlease manually check these things and than try again. (Maybe a friend will help you.)"), "Translator", MessageBoxButtons.OK, MessageBoxIcon.Information, true, string.Empty, false);

                            Close();
                            return false;
                        }
                        // Reached by clients and by servers that answered No; the detailed sharing
                        // instructions are shown, and the method still returns true below.
                        if (exc != null)
                        {
                            csMessageBoxx.Show("Server did not respond: " + exc.Message
                                          + "\n\n" + Translate.GetTrans("The computer running the Application Server should be in the same workgroup as the user's computers. Run Windows's My Computer on the Application Server's computer. Click on the Application Server's computer's name and open the Documents And Settings folder. Right click on the All Users folder and select Sharing and Security. Select the Share this folder on the network and set the name to the name of the Application Server (or left it be: cClueApplicationServerStorage). Unselect Allow network users to change my files option (if you want to write down). Doing this will make all your documents accessible to network users, make sure your computer doesn't have any important data. Log on as the Administrator if asked for login. Make sure you know the login and password for your computer (type Administrator for login). Right click on the All Users folder again and select Sharing and Security once more. Click the Permissions button. In the Name list select the Everyone group and than allow the everyone group Full Control. (and than just press )" + "\n\nI give up:(:(!").Replace(csOtherStuff.NetworkServerPortString, csOtherStuff.NetworkServerPortToString())
                                          , "Translator", MessageBoxButtons.OK, MessageBoxIcon.Information, true, string.Empty, false);

                        }
                    }
                }
            }
            #endregion


            return true;
        }

        /// <summary>
        /// Connects to the server port with the short timeout. The host is derived from
        /// RootDirectory in client mode and is this machine's name in server mode. On a connection
        /// it ticks the next item, enables Done and disables Setup.
        /// </summary>
        private Exception Test_ClientSendClueFileToServer(string RootDirectory)
        {

            Exception anExc = null;


            try
            {


                string aConncHost;
                if (IsClient)
                {
                    aConncHost = Test_GetConncHost(RootDirectory);
                }
                else
                {
                    aConncHost = Dns.GetHostName();
                }
                TcpClient aTcpClient = cMyTcpClient.GiveMeTcpClient(
                                          csOtherStuff.TCPTimeoutShort
                                        , aConncHost
                                        );

                bool anOnlyIfVerboseModeOn = true;
                csMessageBoxx.Show(anOnlyIfVerboseModeOn
                    , "Trying to connect: "
                      + aConncHost
                      + ":" + csOtherStuff.NetworkServerPort
                      + ". " + "Connected: " + aTcpClient.Connected
                    );


                // The tick depends on Connected, not merely on the absence of an exception.
                if (aTcpClient.Connected)
                {


                    StartsF(StartsF() + 1);

                    button1.Enabled = true; // ok
                    button2.Enabled = false; // install


                }
                aTcpClient.Close();


            }
            catch (System.Exception exc)
            {
                anExc = exc;
            }
            return anExc;

        }

        private string Test_GetConncHost(string RootDirectory)
        {
            // Strips the share path down to the host name. For example, \\SRV\cClueContent\
            // becomes SRV\\ after the first two replacements, and Trim then leaves SRV.
            string aConncHost = RootDirectory;
            aConncHost = aConncHost.Replace(@"\\", string.Empty);
            aConncHost = aConncHost.Replace("cClueContent", string.Empty);
            aConncHost = aConncHost.Replace(cShared.cClueContentOriginalDirectoryName, string.Empty);
            return aConncHost.Trim('\\', '/');
        }

        /// <summary>
        /// Client mode searches the network and server mode builds a local path; a null or empty
        /// result falls back to asking for an address in fHost. The typed address becomes
        /// \\address, and the folder named cShared.cClueContentOriginalDirectoryName is preferred
        /// over cClueContent. If neither exists, the user is told and an empty string is returned.
        /// </summary>
        private string Test_GetRootDirectory()
        {
            string RootDirectory = string.Empty;

            if (IsClient)
            {
                RootDirectory = Test_GetServerDirectoryF();
            }
            else
            {
                RootDirectory = Test_GetHostDirectoryF();
            }


            if (RootDirectory == null)
            {
                RootDirectory = string.Empty;
            }

            if (RootDirectory == string.Empty)
            {
                using (fHost aHostForm = new fHost())
                {
                    aHostForm.button2.Visible = false;
                    aHostForm.ShowDialog();
                    RootDirectory = @"\\" + aHostForm.IpTextBox.Text;

                    #region check
                    {
                        string anOriginalIP = System.IO.Path.Combine(RootDirectory, cShared.cClueContentOriginalDirectoryName);
                        string anotherIP = System.IO.Path.Combine(RootDirectory, "cClueContent");
                        if (System.IO.Directory.Exists(anOriginalIP) == true)
                        {
                            RootDirectory = anOriginalIP;
                        }
                        else if (System.IO.Directory.Exists(anotherIP) == true)
                        {
                            RootDirectory = anotherIP;
                        }
                        else
                        {
                            csMessageBoxx.Show("Does not exist: " + anOriginalIP + "\n or: " + anotherIP);
                            RootDirectory = string.Empty;
                        }
                    }
                    #endregion
                }
            }

            return RootDirectory;
        }


        /// <summary>
        /// Disables Setup during the check so DoEvents calls inside it cannot start a second run.
        /// It is re-enabled only when RunSetupCheck returns true, and the caption goes back to
        /// "Translator" either way.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Text = "Please wait...";
            button2.Enabled = false;
            Application.DoEvents();
            if (RunSetupCheck() == true)
                button2.Enabled = true;
            this.Text = "Translator";

        }
        /// <summary>
        /// Checks this machine first, then each computer that NetworkBrowser lists. For each host
        /// it tries the cClueContent share before the other folder name; the first existing path
        /// wins, and an empty string means none was found.
        /// </summary>
        private string Test_GetServerDirectoryF()
        {
            string RootDirectory = string.Empty;
            NetworkBrowser aNetworkBrowser = new NetworkBrowser();
            System.Collections.ArrayList networkComputers = aNetworkBrowser.getNetworkComputers();
            try
            {
                // If getNetworkComputers returned null, Insert throws; the empty catch swallows
                // that, and the null check below skips the search.
                networkComputers.Insert(0, Dns.GetHostName());
            }
            catch { }

            if (networkComputers != null && networkComputers.Count > 0)
            {
                for (int j = 0; j < networkComputers.Count; j++)
                {
                    string aHostName = Convert.ToString(networkComputers[j]);
                    string aTry1 = @"\\" + aHostName + @"\cClueContent\";
                    string aTry2 = @"\\" + aHostName + @"\" + cShared.cClueContentOriginalDirectoryName;
                    if (Directory.Exists(aTry1) == true)
                    {
                        RootDirectory = aTry1;
                        break;
                    }
                    else if (Directory.Exists(aTry2) == true)
                    {
                        RootDirectory = aTry2;
                        break;
                    }
                }
            }
            return RootDirectory;
        }
        /// <summary>
        /// Takes the root of the drive holding the executable (for example C:\), appends
        /// cShared.cClueContentOriginalDirectoryName, and returns that path after
        /// cUninstallerCommon.ClueServerAppData processes it.
        /// </summary>
        private string Test_GetHostDirectoryF()
        {
            string labelFileNameAndPath =
                csSpecialF.System_Windows_Forms_Application_ExecutablePath;
            labelFileNameAndPath = Path.Combine(Path.GetPathRoot(labelFileNameAndPath), cShared.cClueContentOriginalDirectoryName);

            labelFileNameAndPath = cUninstallerCommon.ClueServerAppData(labelFileNameAndPath);
            return labelFileNameAndPath;
        }

        private void fTest_Load(object sender, EventArgs e)
        {
            // Moves the form to 50 pixels from the top of the screen when it loads.
            this.Top = 50;
        }
    }
}
