/*
 * A borderless, semi-transparent progress dialog with no control box, centered on screen, that
 * puts a title, percent label, detail label and progress bar into the base dialog's content panel.
 * Callers set the range and step through the constructor or the properties, then call PerformStep
 * once per unit of work, which updates the labels, repaints at once and advances the bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Framework.Core.Util;

namespace Framework.Controls.Dialogs
{
	public class DlgProgress : Framework.Controls.Dialogs.DialogFormBase
	{
		private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ProgressBar progressBar;
        internal System.Windows.Forms.Label lblDetail;
        internal System.Windows.Forms.Label lblTitle;
        internal System.Windows.Forms.Label lblPercent;

        public DlgProgress()
        {
            InitializeComponent();
        }

        #region Windows 窗体设计器生成的代码
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

        [System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblDetail = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPercent = new System.Windows.Forms.Label();
            // room for the base dialog's info and button panels above and below the content,
            // set first so the anchored controls are placed in the content panel's final size
            this.ClientSize = new System.Drawing.Size(432, 216);
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(16, 76);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(396, 23);
            this.progressBar.TabIndex = 0;
            // 
            // lblDetail
            // 
            this.lblDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDetail.Location = new System.Drawing.Point(20, 40);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(392, 28);
            this.lblDetail.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Location = new System.Drawing.Point(20, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(324, 24);
            this.lblTitle.TabIndex = 2;
            // 
            // lblPercent
            // 
            this.lblPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPercent.Location = new System.Drawing.Point(352, 8);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(60, 24);
            this.lblPercent.TabIndex = 3;
            // 
            // DlgProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ControlBox = false;
            this.pnlContent.Controls.Add(this.lblPercent);
            this.pnlContent.Controls.Add(this.lblTitle);
            this.pnlContent.Controls.Add(this.lblDetail);
            this.pnlContent.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DlgProgress";
            this.Opacity = 0.8;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DlgProgress";
            this.Load += new System.EventHandler(this.DlgProgress_Load);
            this.ResumeLayout(false);

        }

		#endregion

		#endregion

        public string Title
        {
            set
            {
                lblTitle.Text = value;
                // Refresh repaints right away, so the new title shows even while the calling
                // thread is busy and no messages are pumped.
                lblTitle.Refresh();
            }
            get
            {
                return lblTitle.Text;
            }
        }

        public int Maximun
        {
            set
            {
                progressBar.Maximum = value;
            }
            get
            {
                return progressBar.Maximum;
            }
        }

        public int Minimun
        {
            set
            {
                progressBar.Minimum = value;
            }
            get
            {
                return progressBar.Minimum;
            }
        }

        public int ProgressStep
        {
            set
            {
                progressBar.Step = value;
            }
            get
            {
                return progressBar.Step;
            }
        }

        /// <summary>
        /// 自动生成进度条。
        /// </summary>
        public DlgProgress(string title, int maximum, int minimum, int progressStep)
        {
            InitializeComponent();
            this.lblTitle.Text = title;
            progressBar.Maximum = maximum;
            progressBar.Minimum = minimum;
            progressBar.Step = progressStep;
            this.Refresh();
        }

        public void PerformStep(string info)
        {
            lblDetail.Text = info;
            // The percent comes from the value before this step advances the bar; with Minimum 0,
            // Maximum 10 and Step 1, the first call uses 0 of 10.
            lblPercent.Text = MathUtil.CalcPercent(this.progressBar.Value, this.progressBar.Maximum);
            // Repaint now so the labels are current before the bar moves.
            this.Refresh();
            progressBar.PerformStep();
        }

        public void Reset()
        {
            // ProgressBar throws ArgumentOutOfRangeException here if Minimum is above 0.
            this.progressBar.Value = 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }

        private void DlgProgress_Load(object sender, System.EventArgs e)
        {
            this.Refresh();
        }

    }
}
