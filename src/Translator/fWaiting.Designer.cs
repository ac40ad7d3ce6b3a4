namespace Translator
{
    partial class fWaiting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fWaiting));
            this.picE = new System.Windows.Forms.PictureBox();
            this.labWait = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picE)).BeginInit();
            this.SuspendLayout();
            // 
            // picE
            // 
            this.picE.Image = global::Translator.Properties.Resources.ellipse1zlk3__1_;
            resources.ApplyResources(this.picE, "pictureBox1");
            this.picE.Name = "pictureBox1";
            this.picE.TabStop = false;
            // 
            // labWait
            // 
            resources.ApplyResources(this.labWait, "labWait");
            this.labWait.Name = "labWait";
            // 
            // fWaiting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labWait);
            this.Controls.Add(this.picE);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fWaiting";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fWaiting_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picE)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picE;
        private System.Windows.Forms.Label labWait;
    }
}
