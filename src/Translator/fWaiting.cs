/*
 * Shows a topmost waiting form with an indeterminate taskbar progress indicator while
 * csOtherStuff.Waiting_form is true, and refuses to close until that flag clears.
 */
using System.Windows.Forms;

namespace Translator
{
    public partial class fWaiting : Form
    {
        
        public fWaiting()
        {
            InitializeComponent();
        }

        public void ShowMe()
        {
            Visible = true;

            ShowInTaskbar = true;

            TopMost = csOtherStuffUI.ImTopMost;

            Win7Taskbar aTskBr = new Win7Taskbar();
            aTskBr.SetProgressState(this.Handle, TBPF.INDETERMINATE);


            // ShowMe blocks here, pumping messages, until Waiting_form is cleared by code running
            // during DoEvents or on another thread.
            while (csOtherStuff.Waiting_form)
            {
                Application.DoEvents();
            }
            aTskBr.SetProgressState(this.Handle, TBPF.NOPROGRESS);
            

        }

        private void fWaiting_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (csOtherStuff.Waiting_form)
            {
                e.Cancel = true;
            }
        }


    }
}
