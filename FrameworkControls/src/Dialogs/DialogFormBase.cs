/*
 * A fixed-size, centred dialog laid out in three docked areas: a bordered info banner at the top,
 * a content panel filling the middle, and a button strip at the bottom holding OK and Cancel. The
 * constructor first localizes the button captions, then builds the panels, then the buttons, and
 * wires Enter and Escape to them. Subclasses place their controls through AddContent. The buttons
 * are re-centred on every resize, fonts come from the font service when the form loads, and each
 * paint draws a separator line across the top of the button strip.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Controls.Common;
using Framework.Core.Services;
using Framework.Controls.Dialogs.Preferences;
using Framework.Core.Services.FontService;
using Framework.Core.Services.Resources;
using Framework.Core.Util;

#endregion

namespace Framework.Controls.Dialogs
{
	public class DialogFormBase : System.Windows.Forms.Form
	{
		protected const int CONTROL_DISTANCE = 6;

		protected const int TAB_INDEX_BTN_OK = 800;
		protected const int TAB_INDEX_BTN_CANCEL = 801;

		protected Panel pnlButtons;
		protected Button btnOK;
		protected Button btnCancel;

		protected Panel pnlInfo;

		protected Panel pnlContent;
		protected Label lblInfo;

		protected string BUTTON_OK_TITLE = "OK";
		protected string BUTTON_CANCEL_TITLE = "Cancel";

		private System.ComponentModel.Container components = null;

		public DialogFormBase()
		{
			// Captions must be resolved before InitButtons copies them into the buttons' Text; the
			// field's current value is the fallback when the resource is missing.
			this.BUTTON_OK_TITLE = ResourceService.Instance.GetString("DIALOG_BUTTON_OK", this.BUTTON_OK_TITLE);
			this.BUTTON_CANCEL_TITLE = ResourceService.Instance.GetString("DIALOG_BUTTON_CANCEL", this.BUTTON_CANCEL_TITLE);

			// InitializeComponent must run before InitButtons because the buttons are added to
			// pnlButtons, which it creates.
			InitializeComponent();
			InitButtons();

			this.Resize += new EventHandler(DialogFormBase_Resize);

			// Enter clicks btnOK and Escape clicks btnCancel, so subclasses get both keys by
			// handling those buttons.
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
		}

		public DialogFormBase(string info) : this()
		{
			this.lblInfo.Text = info;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The Fill panel is added first, so it takes whatever space remains after the Top and
		/// Bottom panels dock.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.pnlInfo = new System.Windows.Forms.Panel();
			this.lblInfo = new System.Windows.Forms.Label();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.pnlInfo.SuspendLayout();
			this.SuspendLayout();

			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 327);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(494, 48);
			this.pnlButtons.TabIndex = 900;

			this.pnlInfo.BackColor = System.Drawing.SystemColors.Control;
			this.pnlInfo.Controls.Add(this.lblInfo);
			this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlInfo.Location = new System.Drawing.Point(0, 0);
			this.pnlInfo.Name = "pnlInfo";
			this.pnlInfo.Size = new System.Drawing.Size(494, 52);
			this.pnlInfo.TabIndex = 901;

			this.lblInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
			this.lblInfo.BackColor = System.Drawing.SystemColors.Info;
			this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblInfo.Location = new System.Drawing.Point(4, 4);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(484, 44);
			this.lblInfo.TabIndex = 902;
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContent.Location = new System.Drawing.Point(0, 52);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(494, 275);
			this.pnlContent.TabIndex = 903;

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(494, 375);
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.pnlInfo);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogFormBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DialogBase";
			this.Load += new EventHandler(DialogFormBase_Load);
			this.pnlInfo.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private void InitButtons()
		{
			this.btnOK = new ExButton();
			this.btnOK.Location = new System.Drawing.Point(192, 16);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = TAB_INDEX_BTN_OK;
			this.btnOK.Text = BUTTON_OK_TITLE;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            
			this.btnCancel = new ExButton();
			this.btnCancel.Location = new System.Drawing.Point(192, 16);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = TAB_INDEX_BTN_CANCEL;
			this.btnCancel.Text = BUTTON_CANCEL_TITLE;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;

			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Controls.Add(this.btnCancel);

			ControlLayoutUtil.ArrangeHCenter( new Control[] { this.btnOK, this.btnCancel } );
		}

		protected virtual void DialogFormBase_Resize(object sender, EventArgs e)
		{
			ControlLayoutUtil.ArrangeHCenter( new Control[] { this.btnOK, this.btnCancel } );
		}

		public void SetInfo(string info)
		{
			// The leading spaces indent the text inside the bordered label; the constructor that
			// takes info sets the text without them.
			this.lblInfo.Text = "   " + info;
		}

		/// <summary>
		/// Add content to this dialog
		/// </summary>
		/// <param name="control"></param>
		protected void AddContent(Control control)
		{
			this.pnlContent.Controls.Add(control);
		}

		protected void AddContent(Control[] control)
		{
			this.pnlContent.Controls.AddRange(control);
		}

		private void DialogFormBase_Load(object sender, System.EventArgs e)
		{
			// Setting the form font is inherited by every child that has no font of its own; the
			// banner is then given the title font separately.
			this.Font = FontService.Instance.GlobalTextFont;
			this.lblInfo.Font = FontService.Instance.GlobalTitleFont;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// Draws with a new Graphics from the button panel on each paint, along the panel's top
			// edge, inset 5 pixels from each side.
			DrawUtil.DrawUISeperateLine( this.pnlButtons.CreateGraphics(), 5, 0,  this.pnlButtons.Width-5, 0 );
		}
	}
}
