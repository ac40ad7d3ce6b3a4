/*
 * A custom message box form sizes itself to its measured text and sets its buttons and icon from
 * the standard MessageBoxButtons and MessageBoxIcon values. It can also close itself after a
 * countdown, showing progress on the taskbar, and store a snooze choice in
 * csMessageBoxx.TheSnoozeInfo under the SnoozeMD5 key. The constructor sizes the form, lays out
 * the buttons and picks the icon; a caller may then set Timer_ to start the countdown. Button
 * clicks, loss of focus and the countdown timer all end in _FormClose, which records the snooze
 * entry before closing. NetworkBrowser separately lists computer names through NetServerEnum.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace Translator
{
    public partial class mMessageBox:Form 
    {
        #region "Variable"
        private Label lblInfo;
        private Button cmdOK;
        private Button cmdNo;
        private Button cmdCancel;
        private Button cmdRetry;
        private PictureBox PictureBox1;

        /// <summary>
        /// Set only in Load; WinCloser checks it, so Deactivate or Leave events that fire before
        /// the form has loaded do not close it.
        /// </summary>
        private bool bIsGeladen = false;
        private bool _bSnoozeUsable;

        /// <summary>
        /// -1 means no countdown; Timer_ starts the timers only for values above zero.
        /// </summary>
        private int _iSeconds = -1;
        /// <summary>
        /// When true, losing focus closes the form, and a click copies the button's DialogResult to
        /// the form before closing.
        /// </summary>
        public bool OutClickCloseable;
        /// <summary>
        /// Key compared against each entry's MD5 in csMessageBoxx.TheSnoozeInfo when the form
        /// closes.
        /// </summary>
        string SnoozeMD5 = string.Empty;
        public bool CanCutString = true;
        /// <summary>
        /// Taken at construction, so the seconds shown are counted from creation, not from when
        /// Timer_ was set.
        /// </summary>
        private DateTime tstamp = DateTime.Now;

        private System.Windows.Forms.Timer tmrClose;
        private System.Windows.Forms.Timer tmrSeconds;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The OK caption without the "(Ns)" suffix, saved by Timer_ so each tick can rebuild the
        /// caption.
        /// </summary>
        private string cmdOKText;
        private Label label1;
        private ComboBox cbSnoozeTime;
        Win7Taskbar win7taskbar;
        #endregion

        /// <summary>
        /// Uses text cutting on, no snooze controls and an empty snooze key.
        /// </summary>
        public mMessageBox(string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_)
            : this(text_, title_, buts, icon_, true, false, string.Empty)
        {

        }

        /// <param name="CanCutString_">Splittet text_ ab 3800 Zeichen</param>
        public mMessageBox(string text_, string title_, MessageBoxButtons buts, MessageBoxIcon icon_, bool CanCutString_,bool ShowSnoozeControl_=false,string SnoozeMD5_="")
        {
            this.SnoozeMD5 = SnoozeMD5_;
            _bSnoozeUsable = ShowSnoozeControl_;
            InitializeComponent();

            // Must be set before _SetFormSize, which reads it to decide whether the measured text
            // is cut.
            CanCutString = CanCutString_;

            this.Text = title_;
            lblInfo.Text = text_;

            // The snooze label and combo box need 31 extra pixels of minimum height.
            if (_bSnoozeUsable)
            {
                label1.Visible = true;
                cbSnoozeTime.Visible = true;
                var v = this.MinimumSize;
                this.MinimumSize = new Size(v.Width, v.Height + 31);
            }

            // Sizing runs before the button layout because the YesNoCancel layout compares button
            // positions with this.Width.
            _SetFormSize(text_);

            // Any other value, such as OKCancel or AbortRetryIgnore, falls back to an OK-only
            // layout.
            switch (buts)
            {
                case MessageBoxButtons.OK:
                    _DisableButtons(ButtonChoice.OkOnly);
                    break;
                case MessageBoxButtons.YesNo:
                    _DisableButtons(ButtonChoice.YesNo);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    _DisableButtons(ButtonChoice.YesNoCancel);
                    break;

                case MessageBoxButtons.RetryCancel:
                    _DisableButtons(ButtonChoice.RetryCancel);
                    break;
                default:
                    _DisableButtons(ButtonChoice.OkOnly);
                    break;
            }

            // Error shares the value of Hand, Warning that of Exclamation and Information that of
            // Asterisk, so those get the same images.
            switch (icon_)
            {
                case MessageBoxIcon.Hand:
                    PictureBox1.Image = Properties.Resources.Stop_32x32;
                    break;
                case MessageBoxIcon.Exclamation:
                    PictureBox1.Image = Properties.Resources.Warning_32x32;
                    break;
                case MessageBoxIcon.Asterisk:
                    PictureBox1.Image = Properties.Resources.Info_32x32;
                    break;
                case MessageBoxIcon.None:
                    PictureBox1.Image = Properties.Resources.Info_32x32;
                    break;
                case MessageBoxIcon.Question:
                    PictureBox1.Image = Properties.Resources.Help_32x32;
                    break;
                default:
                    PictureBox1.Image = Properties.Resources.Info_32x32;
                    break;
            }
        }

        /// <summary>
        /// A positive value appends "(Ns)" to OK, sets up taskbar progress, arms tmrClose for
        /// N*1000 ms (10 gives 10000) and starts tmrSeconds for caption updates. Zero or less is
        /// only stored. Reading this.Handle forces creation of the window handle.
        /// </summary>
        public int Timer_
        {
            get
            {
                return _iSeconds;
            }
            set
            {
                _iSeconds = value;
                if (_iSeconds > 0)
                {
                    cmdOKText = cmdOK.Text;
                    cmdOK.Text = cmdOKText + " (" + _iSeconds + "s)";

                    win7taskbar = new Win7Taskbar();
                    win7taskbar.SetProgressState(this.Handle, TBPF.NORMAL);

                    tmrClose.Interval = _iSeconds * 1000;
                    tmrClose.Enabled = true;
                    
                    tmrSeconds.Enabled = true;
                }
            }
        }


        /// <summary>
        /// Only the text used for measuring is cut, to a limit of 3800; lblInfo already holds the
        /// full text.
        /// </summary>
        private void _SetFormSize(string c_)
        {
            string theText = string.Empty;

            if (CanCutString)
            {
                theText = csOtherStuff.MaxString(c_, 3800);
            }
            else
            {
                theText = c_;
            }
            _setFormSize_mothertext(theText);
        }

        /// <summary>
        /// Measures the text on one line, takes half that width capped at 640 px, then measures
        /// again wrapped to that width to get the height. Example: 900 px unwrapped gives we=450
        /// and a form width of 522, while 2000 px gives 1000, capped to 640 and a width of 712.
        /// Height is capped at 530, and the form is centred on the chosen screen.
        /// </summary>
        private void _setFormSize_mothertext(string s_)
        {
            Screen s;

            SizeF MaxString = new SizeF();
            float hi = 0;
            int we = 0;
            using (Graphics theGraphics = lblInfo.CreateGraphics())
            {

                MaxString = theGraphics.MeasureString(s_, lblInfo.Font);
                we = Convert.ToInt32(MaxString.Width / 2);
                we = Math.Min(we, 640);
                MaxString = theGraphics.MeasureString(s_, lblInfo.Font, we);

                hi = MaxString.Height;
            }
            {
                int heinf;

                heinf = Math.Min(Convert.ToInt32(hi), 530);

                this.Width = we + 72;

                this.Height = heinf + 70 + 32; // 32 Höhe des Buttons

                lblInfo.Height = heinf + 32;

                // If looking up the screen of csMessageBoxx.FormClue throws, the form centres on
                // the primary screen.
                try
                {
                    s = Screen.FromControl(csMessageBoxx.FormClue);
                }
                catch (Exception ex)
                {
                    s = Screen.PrimaryScreen;
                }


                this.Top = s.Bounds.Top + (s.Bounds.Height - this.Height) / 2;
                this.Left = s.Bounds.Left + (s.Bounds.Width - this.Width) / 2;
            }
        }

        /// <summary>
        /// OkOnly and the default case only disable No; the Yes variants make OK return Yes.
        /// </summary>
        private void _DisableButtons(ButtonChoice b_)
        {
            switch (b_)
            {
                case ButtonChoice.OkOnly:
                    cmdNo.Enabled = false;
                    break;
                case ButtonChoice.YesNo:
                    cmdOK.DialogResult = DialogResult.Yes;
                    cmdNo.Enabled = true;
                    break;
                case ButtonChoice.YesNoCancel:
                    cmdOK.DialogResult = DialogResult.Yes;
                    cmdNo.Enabled = true;
                    cmdCancel.Visible = true;

                    // Cancel goes 6 px right of No. The loop then shifts all three buttons left in
                    // 6 px steps until Cancel's right edge plus OK's left margin fits within the
                    // form width. Each step shrinks that sum by 12, so the loop ends.
                    cmdCancel.Left = (cmdNo.Left + cmdNo.Width) + 6;

                    while (cmdCancel.Left + cmdCancel.Width + cmdOK.Left > this.Width)
                    {
                        cmdOK.Left -= 6;
                        cmdNo.Left -= 6;
                        cmdCancel.Left -= 6;
                    }

                    // A minimum width of Cancel's right edge plus 12 px keeps Cancel from being
                    // clipped.
                    this.MinimumSize = new Size(cmdCancel.Left + cmdCancel.Width + 12, this.MinimumSize.Height);


                    break;
                // Hides OK and No and shows Cancel and Retry at the positions set from resources.
                case ButtonChoice.RetryCancel:
                    cmdNo.Visible = false;
                    cmdOK.Visible = false;

                    cmdCancel.Visible = true;
                    cmdRetry.Visible = true;


                    break;
                default:
                    cmdNo.Enabled = false;
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mMessageBox));
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdNo = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdRetry = new System.Windows.Forms.Button();
            this.tmrClose = new System.Windows.Forms.Timer(this.components);
            this.tmrSeconds = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cbSnoozeTime = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBox1
            // 
            resources.ApplyResources(this.PictureBox1, "PictureBox1");
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.TabStop = false;
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Image = Properties.Resources.Apply_16x16;
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Click += new System.EventHandler(this.MCancel);
            // 
            // cmdNo
            // 
            resources.ApplyResources(this.cmdNo, "cmdNo");
            this.cmdNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.cmdNo.Image = Properties.Resources.No_16x16;
            this.cmdNo.Name = "cmdNo";
            this.cmdNo.Click += new System.EventHandler(this.MCancel);
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Image = Properties.Resources.Cancel_16x16;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Click += new System.EventHandler(this.MCancel);
            // 
            // cmdRetry
            // 
            resources.ApplyResources(this.cmdRetry, "cmdRetry");
            this.cmdRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.cmdRetry.Image = Properties.Resources.Redo_16x16;
            this.cmdRetry.Name = "cmdRetry";
            this.cmdRetry.Click += new System.EventHandler(this.MCancel);
            // 
            // tmrClose
            // 
            this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
            // 
            // tmrSeconds
            // 
            this.tmrSeconds.Tick += new System.EventHandler(this.tmrSeconds_Tick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbSnoozeTime
            // 
            resources.ApplyResources(this.cbSnoozeTime, "cbSnoozeTime");
            this.cbSnoozeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSnoozeTime.FormattingEnabled = true;
            this.cbSnoozeTime.Items.AddRange(new object[] {
            resources.GetString("cbSnoozeTime.Items"),
            resources.GetString("cbSnoozeTime.Items1"),
            resources.GetString("cbSnoozeTime.Items2"),
            resources.GetString("cbSnoozeTime.Items3"),
            resources.GetString("cbSnoozeTime.Items4"),
            resources.GetString("cbSnoozeTime.Items5"),
            resources.GetString("cbSnoozeTime.Items6")});
            this.cbSnoozeTime.Name = "cbSnoozeTime";
            // 
            // mMessageBox
            // 
            this.AcceptButton = this.cmdOK;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cbSnoozeTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdRetry);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdNo);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.PictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mMessageBox";
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Leave += new System.EventHandler(this.Form1_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }




        #region "Event"

        /// <summary>
        /// Leave and Deactivate both go through WinCloser.
        /// </summary>
        private void Form1_Leave(object sender, EventArgs e)
        {

            WinCloser();

        }

        /// <summary>
        /// Closes only when OutClickCloseable is set and Load has already run.
        /// </summary>
        private void WinCloser()
        {
          
            if (OutClickCloseable)
            {
                if (bIsGeladen)
                {
                    _FormClose();
                }
            }

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            bIsGeladen = true;
            this.ShowInTaskbar = true;


        }

        private void Form1_Deactivate(object sender, EventArgs e)
        {
            WinCloser();
        }

        /// <summary>
        /// Shared Click handler for all four buttons. The cast sits in a try, so a sender that is
        /// not a Button leaves DialogResult unchanged. Without OutClickCloseable the snooze entry
        /// is stored but Close is not called, so closing then depends on the button's own
        /// DialogResult.
        /// </summary>
        private void MCancel(object sender, EventArgs e)
        {
            if (OutClickCloseable)
            {
                try
                {
                    this.DialogResult = ((Button)(sender)).DialogResult;
                }
                catch
                {
                }
                _FormClose(true);
            }
            else
            {
                _FormClose(false);
            }
        }

        /// <summary>
        /// Disabled first so it fires only once; it clears the taskbar progress and closes through
        /// _FormClose, which still records the snooze entry.
        /// </summary>
        private void tmrClose_Tick(object sender, EventArgs e)
        {
            tmrClose.Enabled = false;
            win7taskbar.SetProgressState(this.Handle, TBPF.NOPROGRESS);
            _FormClose();
        }

        /// <summary>
        /// Remaining time is _iSeconds minus the rounded seconds since tstamp. Example: with 10 s
        /// and 3.6 s elapsed, Convert.ToInt32 gives 4, so the caption shows "(6s)" and progress is
        /// 4 of 10.
        /// </summary>
        private void tmrSeconds_Tick(object sender, EventArgs e)
        {

            int cal_seconds = 0;
            int _rem = _iSeconds;
            var s = (DateTime.Now - tstamp).TotalSeconds;

            cal_seconds = _rem - Convert.ToInt32(s);

            cmdOK.Text = cmdOKText + " (" + cal_seconds + "s)";
            win7taskbar.SetProgressValue(this.Handle, _iSeconds - cal_seconds, _iSeconds);

        }


        private void _FormClose()
        {
            _FormClose(true);
        }
        /// <summary>
        /// Stops both timers first so no tick runs against a closing form. With snooze enabled, it
        /// replaces the first entry whose MD5 equals SnoozeMD5 with a new entry (key, hours, now),
        /// or appends one. Either way the array is written back to csMessageBoxx.TheSnoozeInfo.
        /// </summary>
        private void _FormClose(bool formClose_)
        {
            tmrSeconds.Enabled = false;
            tmrClose.Enabled = false;

            if (_bSnoozeUsable)
            {
                int ix = -1;
                var vv = csMessageBoxx.TheSnoozeInfo;

                if (vv != null && vv.Length > 0)
                {
                    for (int f = 0; f < vv.Length; f++)
                    {
                        if (vv[f].MD5 == SnoozeMD5)
                        {
                            ix = f;
                            break;
                        }
                    }
                }

                if (ix > -1)
                {
                    vv[ix] = new csMessageBoxx.SnoozeInfo(SnoozeMD5, GetSnoozeValue(), DateTime.Now);
                    csMessageBoxx.TheSnoozeInfo = vv;
                }
                else
                {
                    int laenge=0;

                    if (vv!=null&&vv.Length > 0)
                    {
                        laenge = vv.Length;
                    }

                    // Grows the array by one; for example, 3 existing entries become a 4-slot
                    // array, 3 are copied and the new entry goes in index 3.
                    csMessageBoxx.SnoozeInfo[] v = new csMessageBoxx.SnoozeInfo[laenge + 1];

                    if (vv != null && vv.Length > 0)
                    {
                        Array.Copy(vv, v, laenge);
                    }


                    v[laenge] = new csMessageBoxx.SnoozeInfo(SnoozeMD5, GetSnoozeValue(), DateTime.Now);

                    csMessageBoxx.TheSnoozeInfo = v;
                }


            
            }
            
            // MCancel passes false when OutClickCloseable is off.
            if (formClose_)
            {
                this.Close();
            }
        }

        /// <returns>Stunden bis zur Wiedervorlage, </returns>
        private int GetSnoozeValue()
        {
            // Maps the combo index to hours: -1 or 0 gives 0, then 1, 3, 7, 24, 72 and 168 for
            // indexes 1 to 6; any other index stays 0.
            int s = 0;
            try
            {
                int v = cbSnoozeTime.SelectedIndex;
                if (v < 1)
                {
                    s = 0; //once
                }
                else if (v == 1)
                {
                    s = 1; //1h
                }
                else if(v==2)
                {
                    s = 3; //3h
                }
                else if(v==3)
                {
                    s = 7; //7h
                }
                else if (v == 4)
                {
                    s = 24;//1day
                }
                else if (v == 5)
                {
                    s = 24 * 3;//3day
                }
                else if (v == 6)
                {
                    s = 24 * 7;//7day
                }
            }
            catch
            {

            }
            return s;
        }

        #endregion
    }

    /// <summary>
    /// Lists the names of machines visible on the network through the Netapi32 server enumeration.
    /// </summary>
    public sealed class NetworkBrowser
    {
        [DllImport("Netapi32", EntryPoint = "NetServerEnum", CharSet = CharSet.Auto, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int NetServerEnum(string ServerNane,// must be null
            int dwLevel, ref IntPtr pBuf, int dwPrefMaxLen, 
            out int dwEntriesRead, out int dwTotalEntries, int dwServerType, string domain,// null for login domain
            out int dwResumeHandle);

        [DllImport("Netapi32", EntryPoint = "NetApiBufferFree", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int NetApiBufferFree(IntPtr pBuf);
        
        /// <summary>
        /// Sequential layout of a level-100 record, an int followed by a wide-string pointer; its
        /// marshaled size is the step between records in the buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct _SERVER_INFO_100
        {
            internal int PlatformId;
            [MarshalAs(UnmanagedType.LPWStr)]internal string ComputerName;
        }

        public NetworkBrowser()
        {
        }

        /// <summary>
        /// Asks for workstation and server types at level 100 with a null domain; the -1 maximum
        /// length lets the API allocate whatever it needs. A non-zero result returns an empty list,
        /// and an exception shows a message and returns null. The buffer is freed in finally on
        /// every path.
        /// </summary>
        public System.Collections.ArrayList getNetworkComputers()
        {
            System.Collections.ArrayList networkComputers=new System.Collections.ArrayList();

            // local fields
            int MAX_PREFERRED_LENGTH=-1;
            int SV_TYPE_WORKSTATION=1;
            int SV_TYPE_SERVER=2;
            IntPtr buffer=IntPtr.Zero;
            IntPtr tmpBuffer=IntPtr.Zero;
            int entriesRead=0;
            int totalEntries=0;
            int resHandle=0;
            int sizeofINFO = System.Runtime.InteropServices.Marshal.SizeOf(typeof(_SERVER_INFO_100));
            
            try
            {
                // call the DLL function
                int result=NetServerEnum(null,
                    100,
                    ref buffer,
                    MAX_PREFERRED_LENGTH,
                    out entriesRead,
                    out totalEntries,
                    SV_TYPE_WORKSTATION | SV_TYPE_SERVER,
                    null,
                    out resHandle);
                if(result==0)
                {
                    // Record i starts at buffer + i*sizeofINFO; ToInt64 keeps the address
                    // arithmetic correct on 64-bit processes.
                    for(int i=0; i<totalEntries; i++)
                    {
                        // get pointer to the buffer
                        tmpBuffer=new IntPtr(buffer.ToInt64() + (i * sizeofINFO));
                        // map the structure to memory area
                        _SERVER_INFO_100 svrInfo=(_SERVER_INFO_100)System.Runtime.InteropServices.Marshal.PtrToStructure(tmpBuffer,typeof(_SERVER_INFO_100));
                        // store the retrieved data
                        networkComputers.Add(svrInfo.ComputerName);
                    }
                }
            }
            catch(System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, "Exception occured", 
                    System.Windows.Forms.MessageBoxButtons.OK,  System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                // release allocated memory
                NetApiBufferFree(buffer);
            }
            return networkComputers;
        }
    }

}
