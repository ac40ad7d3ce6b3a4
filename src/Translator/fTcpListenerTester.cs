/*
 * Checks that a TCP listener can receive data on csOtherStuff.NetworkServerPort by opening one on
 * all addresses and connecting to it from this same machine. Loading the form starts the listener
 * thread. After Start, that thread launches a client thread that sends one byte, and the first
 * accepted socket's data sets resu to OK and clears Running. Load spins on DoEvents until Running
 * is false, then moves the messages that the worker threads queued in
 * cTcpListenerTesterStaticFN.ToWrite into listBox1. The Running flag is shared by the UI thread
 * and both workers.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Translator
{
    public partial class fTcpListenerTester : Form
    {
        /// <summary>
        /// Stays No unless a received message holds at least one byte, so every failure path
        /// reports No to the code that opened this form.
        /// </summary>
        public DialogResult resu = System.Windows.Forms.DialogResult.No;

        /// <summary>
        /// Ends both the accept loop and the Load wait loop; it is cleared after the first accepted
        /// connection, when the server thread ends, or when the form closes.
        /// </summary>
        bool Running = true;
        TcpListener server;

        public fTcpListenerTester()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the client on its own thread so the listener thread can go on to AcceptSocket while
        /// the connection is made.
        /// </summary>
        private void TryTcp()
        {
            System.Threading.Thread aThread = new System.Threading.Thread(TryTcpThread);
            aThread.Start();
        }

        private void TryTcpThread()
        {
            try
            {
                #region not async
                TcpClient tclient = cMyTcpClient.GiveMeTcpClient(
                      csOtherStuff.TCPTimeoutShort
                      , Dns.GetHostName()
                      );

                bool anOnlyIfVerboseModeOn = true;
                csMessageBoxx.Show(
                  anOnlyIfVerboseModeOn
                  , "Trying to connect: " + Dns.GetHostName()
                  + ":" + csOtherStuff.NetworkServerPort
                  + ". " + "Connected: " + tclient.Connected                      
                  );

                WriteThread(
                    "Trying to connect: "
                  + Dns.GetHostName()
                  + ":" + csOtherStuff.NetworkServerPort
                  + ". " + "Connected: " + tclient.Connected
                  );

                if (tclient.Connected)
                {
                    using (Stream stream = tclient.GetStream())
                    {
                        // The receiver ignores the byte's value and only checks that the count is
                        // above zero, so this single byte gives length 1 and resu OK.
                        stream.WriteByte(4);
                        stream.Close();
                    }
                }

                tclient.Close();
                #endregion
            }
            catch (System.Exception exc)
            {
                WriteThread(exc.Message);
            }
        }


        private void DoTCPServerThread()
        {
            try
            {
                #region Start server
                WriteThread(
                    "Starting tcp listener on: "
                  + Dns.GetHostName()
                  + ":" + csOtherStuff.NetworkServerPort
                  );

                server = new TcpListener(IPAddress.Any, csOtherStuff.NetworkServerPort);
                // Keeps other sockets from binding the same port; if the port is already taken,
                // Start throws and the outer catch logs the message.
                server.ExclusiveAddressUse = true;

                #endregion
                // Start comes before TryTcp so the listening socket exists when the client
                // connects; the pending connection waits in the backlog until AcceptSocket takes
                // it.
                server.Start();
                TryTcp();
                WriteThread("Started.");
                // ReceiveFromSocket clears Running after one socket, so the loop normally runs
                // once; an AcceptSocket exception is logged and the loop tries again while Running
                // holds.
                while (Running)
                {
                    try
                    {
                        ReceiveFromSocket(server.AcceptSocket());
                    }
                    catch (System.Exception exc)
                    {
                        WriteThread(exc.Message);
                    }
                }
                server.Stop();
            }
            catch (System.Exception exc)
            {
                WriteThread(exc.Message);
            }

            // Also clears Running on the failure path, so the Load wait loop ends even when the
            // listener never started.
            Running = false;
        }

        private void ReceiveFromSocket(System.Net.Sockets.Socket socket)
        {
            try
            {
                WriteThread("Getting data from socket ...");
                byte[] aByte = new Byte[9999999];
                // A single Receive call reads whatever has arrived, up to the buffer size;
                // received is 0 when the peer closed without sending anything.
                int received = socket.Receive(aByte);
                using (MemoryStream memoryStream = new MemoryStream(aByte, 0, received))
                {
                    long length = memoryStream.Length;
                    WriteThread("Received bytes: " + length);
                    memoryStream.Close();
                    if (length > 0)
                    {
                        WriteThread("Recieved data on listener.");
                        this.resu = System.Windows.Forms.DialogResult.OK;
                    }
                }
            }
            catch (System.Exception exc)
            {
                WriteThread("Listener crashed :( " + exc.Message);
            }

            if (socket != null)
            {
                try
                {
                    socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                }
                catch { }
                try
                {
                    socket.Close();
                }
                catch { }

            }

            // Runs whether or not the receive succeeded, so only one accepted connection is
            // handled.
            Running = false; // exit!
        }

        private void WriteThread(string text)
        {
            // Interlocked.Increment returns the new counter value, so messages from the listener
            // and client threads each land in their own slot, and ToWrite_n names the last slot
            // written.
            cTcpListenerTesterStaticFN.ToWrite[System.Threading.Interlocked.Increment(ref cTcpListenerTesterStaticFN.ToWrite_n)] = new cTcpListenerTesterStaticFN.sToWrite(text);
        }

        private void fTcpListenerTester_FormClosed(object sender, FormClosedEventArgs e)
        {
            Running = false;
            // Stopping the listener makes a blocked AcceptSocket throw, which lets the server
            // thread see Running false and leave its loop.
            if (server != null) server.Stop();
        }

        private void fTcpListenerTester_Load(object sender, EventArgs e)
        {
            // Making the form visible and pumping messages once lets it paint before the busy wait
            // below.
            this.Visible = true;
            Application.DoEvents();

            System.Threading.Thread aThread1 = new System.Threading.Thread(DoTCPServerThread);
            aThread1.Start();

            // Keeps the UI thread handling messages while the workers run; Load does not return
            // until Running is false.
            while (Running)
            {
                Application.DoEvents();
            }

            // Reads slots 0 through ToWrite_n and skips entries already flagged Writed, so no
            // message is added to the list twice.
            int aCou = cTcpListenerTesterStaticFN.ToWrite_n + 1;
            if (aCou > 0)
            {
                for (int j = 0; j < aCou; j++)
                {
                    if (cTcpListenerTesterStaticFN.ToWrite[j].Writed == false)
                    {
                        listBox1.Items.Add(cTcpListenerTesterStaticFN.ToWrite[j].Text);
                        cTcpListenerTesterStaticFN.ToWrite[j].Writed = true;
                    }
                }
            }
        }
    }
}
