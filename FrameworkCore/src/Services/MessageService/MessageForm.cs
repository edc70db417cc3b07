/*
 * Shows a modal message dialog on one shared form and returns which button closed it as an
 * ExDialogResult. The Show overloads fill missing arguments from defaults and all end in the full
 * string-array overload. That overload sets the caption, sizes the form for the detail state,
 * appends the message lines and picks the icons. It then selects and lays out the buttons, widens
 * the form if needed and blocks in ShowDialog. Button clicks and letter keys store a result and
 * close the form, and the Closing handler clears the message text. Because the form is reused, the
 * message text, detail flag, result and Accept/Cancel buttons are shared state that each Show must
 * set again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Framework.Core.Services.ImageService;
using Framework.Core.Services.FontService;
using Framework.Core.Util;
using Framework.Core.Services.Resources;

namespace Framework.Core.Services.MessageService
{
	/// <summary>
	/// A single reusable dialog: the form is created once through Instance and shown again for
	/// every message, so per-call state has to be reset between shows.
	/// </summary>
	public sealed class MessageForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the shared form that Instance returns. Instance builds a new form only while this
		/// is null, and being public it can also be replaced from outside.
		/// </summary>
		public static MessageForm messageForm = null;

		/// <summary>
		/// Must equal the number of buttons stored in buttonList in the constructor.
		/// </summary>
		private const int BUTTON_AMOUNT					= 10;
		/// <summary>
		/// Used twice: StretchForm uses it as the side margin for the button row, and ShowDetail
		/// subtracts it together with the detail box height when collapsing.
		/// </summary>
		private const int MIN_DISTANCE_TO_BORDER		= 16;

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label messageIcon;
		private System.Windows.Forms.Label msgField;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnRetry;
		private System.Windows.Forms.Button btnIgnore;
		private System.Windows.Forms.Button btnYesToAll;
		private System.Windows.Forms.Button btnNoToAll;
		private System.Windows.Forms.Panel pnlShow;
		private System.Windows.Forms.Panel pnlButton;
		private System.Windows.Forms.Button btnShowDetail;
		private System.Windows.Forms.TextBox msgDetailField;

		/// <summary>
		/// These start as built-in labels and are overwritten once in the constructor with resource
		/// strings. They are fields rather than constants so that those lookups can replace them.
		/// </summary>
		private string RES_DIALOG_BUTTON_OK = "OK(&O)";
		private string RES_DIALOG_BUTTON_CANCEL = "Cancel(&C)";
		private string RES_BUTTON_SHOW_DETAIL = "Show detail(&D)";
		private string RES_BUTTON_HIDE_DETAIL = "Hide detail(&D)";
		private string RES_BUTTON_NO_TO_ALL = "No to all";
		private string RES_BUTTON_YES_TO_ALL = "Yes to all";
		private string RES_BUTTON_IGNORE = "Ignore(&I)";
		private string RES_BUTTON_RETRY = "Retry(&R)";
		private string RES_BUTTON_ABORT = "Abort(&A)";
		private string RES_BUTTON_NO = "No(&N)";
		private string RES_BUTTON_YES = "Yes(&Y)";

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Baselines read once in the constructor: Show resets Width to originalFormWidth before
		/// every layout, and ShowDetail derives both heights from originalFormHeight.
		/// </summary>
		private int originalFormWidth = 0;
		private int originalFormHeight = 0;
		private int detailFieldHeight = 0;
		/// <summary>
		/// Read by ShowDetail to pick the expanded or collapsed height; flipped by the detail
		/// button and reset by the string-array overloads.
		/// </summary>
		private bool isShowDetail = false;

		/// <summary>
		/// Lists every button that ShowButtons may hide, so a button missing from this array keeps
		/// whatever Visible and Enabled state it had.
		/// </summary>
		private System.Windows.Forms.Control[] buttonList = new System.Windows.Forms.Control[BUTTON_AMOUNT];
		/// <summary>
		/// Holds the buttons chosen for the current Show, in the order ChooseButtons lists them;
		/// the layout calls and StretchForm work on this order.
		/// </summary>
		private System.Windows.Forms.Control[] showedButtonArray = null;
		/// <summary>
		/// Written by the click handlers and read by Show after ShowDialog returns; Show sets it to
		/// Cancel just before opening the dialog.
		/// </summary>
		private ExDialogResult dialogResult;

		/// <summary>
		/// The button texts are looked up before InitializeComponent because the designer code
		/// copies these fields into the button Text properties; each lookup falls back to the
		/// built-in label when the resource key yields nothing else.
		/// </summary>
		private MessageForm()
		{
			RES_DIALOG_BUTTON_OK = ResourceService.Instance.GetString("DIALOG_BUTTON_OK", RES_DIALOG_BUTTON_OK);
			RES_DIALOG_BUTTON_CANCEL = ResourceService.Instance.GetString("DIALOG_BUTTON_CANCEL", RES_DIALOG_BUTTON_CANCEL);
			RES_BUTTON_SHOW_DETAIL = ResourceService.Instance.GetString("DIALOG_BUTTON_SHOW_DETAIL", RES_BUTTON_SHOW_DETAIL);
			RES_BUTTON_HIDE_DETAIL = ResourceService.Instance.GetString("DIALOG_BUTTON_HIDE_DETAIL", RES_BUTTON_HIDE_DETAIL);
			RES_BUTTON_NO_TO_ALL = ResourceService.Instance.GetString("DIALOG_BUTTON_NO_TO_ALL", RES_BUTTON_NO_TO_ALL);
			RES_BUTTON_YES_TO_ALL = ResourceService.Instance.GetString("DIALOG_BUTTON_YES_TO_ALL", RES_BUTTON_YES_TO_ALL);
			RES_BUTTON_IGNORE = ResourceService.Instance.GetString("DIALOG_BUTTON_IGNORE", RES_BUTTON_IGNORE);
			RES_BUTTON_RETRY = ResourceService.Instance.GetString("DIALOG_BUTTON_RETRY", RES_BUTTON_RETRY);
			RES_BUTTON_ABORT = ResourceService.Instance.GetString("DIALOG_BUTTON_ABORT", RES_BUTTON_ABORT);
			RES_BUTTON_NO = ResourceService.Instance.GetString("DIALOG_BUTTON_NO", RES_BUTTON_NO);
			RES_BUTTON_YES = ResourceService.Instance.GetString("DIALOG_BUTTON_YES", RES_BUTTON_YES);

			InitializeComponent();

			// Sizes are captured from the designer layout, so they describe the full form with the
			// detail box expanded; ShowDetail relies on this baseline.
			this.detailFieldHeight = this.msgDetailField.Height;
			this.originalFormHeight = this.Height;

			// Slots 0 to 9 fill the array exactly, so adding a button needs a new slot here and a
			// larger BUTTON_AMOUNT.
			this.buttonList[0] = this.btnOK;
			this.buttonList[1] = this.btnCancel;
			this.buttonList[2] = this.btnYes;
			this.buttonList[3] = this.btnNo;
			this.buttonList[4] = this.btnAbort;
			this.buttonList[5] = this.btnRetry;
			this.buttonList[6] = this.btnIgnore;
			this.buttonList[7] = this.btnYesToAll;
			this.buttonList[8] = this.btnNoToAll;
			this.buttonList[9] = this.btnShowDetail;

			// The icon service is initialised here, before any Show asks it for the dialog icons.
			IconService.Instance.InitializeService();
			// The width is captured before Instance assigns the default font, so it is the
			// designer width that Show restores on each call.
			this.originalFormWidth = this.Width;
		}

		/// <summary>
		/// Lazily creates the one shared form and applies the default font only on first creation;
		/// later calls return the same form with whatever state the last Show left behind.
		/// </summary>
		public static MessageForm Instance
		{
			get
			{
				if (messageForm == null)
				{
					messageForm = new MessageForm();
					// The font is set on the form only, after construction; child controls that do
					// not set their own Font take it from the form.
					messageForm.Font = FontService.FontService.DEFUALT_FONT;
				}
				
				return messageForm;
			}
		}

		/// <summary>
		/// Used as the message by the parameterless Show.
		/// </summary>
		private string defaultMessage = "Default Message. Specify it!";
		public string DefaultMessage
		{
			get
			{
				return this.defaultMessage;
			}
			set
			{
				this.defaultMessage = value;
			}
		}

		/// <summary>
		/// Used as the caption by every overload that takes no caption argument.
		/// </summary>
		private string defaultCaption = "Default Caption. Specify it!";
		public string DefaultCaption
		{
			get
			{
				return this.defaultCaption;
			}
			set
			{
				this.defaultCaption = value;
			}
		}

		/// <summary>
		/// No member in this class assigns these two, so overloads without button or icon arguments
		/// always use OK and Information.
		/// </summary>
		private MessageFormButtons defaultButtons = MessageFormButtons.OK;

		private MessageBoxIcon defaultIcon = MessageBoxIcon.Information;

		/// <summary>
		/// Callers can set this before calling the full overload to open the dialog with the detail
		/// box expanded. Overloads that go through the four-argument string-array Show overwrite it
		/// with false.
		/// </summary>
		public bool IsShowDetail
		{
			set
			{
				this.isShowDetail = value;
			}

			get
			{
				return this.isShowDetail;
			}
		}

		/// <summary>
		/// Collapses or expands the form by hiding the detail box. With the designer's 92 px detail
		/// box and a 16 px margin, the collapsed height is originalFormHeight - 108.
		/// </summary>
		public void ShowDetail()
		{
			// Called both by Show before the dialog opens and by the detail toggle; it reads the
			// flag and changes neither it nor the detail text.
			if (this.isShowDetail)
			{
				this.btnShowDetail.Text = this.RES_BUTTON_HIDE_DETAIL;
				this.Height = this.originalFormHeight;
			}
			else if (!this.isShowDetail)
			{
				this.btnShowDetail.Text = this.RES_BUTTON_SHOW_DETAIL;
				this.Height = this.originalFormHeight - this.detailFieldHeight - MIN_DISTANCE_TO_BORDER;
			}
		}

		#region Code Generated by .NET Framework Visual Designer

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The Accept and Cancel buttons and the button positions set here are starting values
		/// only: ChooseButtons reassigns Accept and Cancel on every Show, and the layout calls in
		/// Show reposition the visible buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.messageIcon = new System.Windows.Forms.Label();
			this.msgField = new System.Windows.Forms.Label();
			this.pnlShow = new System.Windows.Forms.Panel();
			this.msgDetailField = new System.Windows.Forms.TextBox();
			this.pnlButton = new System.Windows.Forms.Panel();
			this.btnShowDetail = new System.Windows.Forms.Button();
			this.btnNoToAll = new System.Windows.Forms.Button();
			this.btnYesToAll = new System.Windows.Forms.Button();
			this.btnIgnore = new System.Windows.Forms.Button();
			this.btnRetry = new System.Windows.Forms.Button();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlShow.SuspendLayout();
			this.pnlButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(0, 0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(84, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = this.RES_DIALOG_BUTTON_OK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// messageIcon
			// 
			this.messageIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.messageIcon.Location = new System.Drawing.Point(16, 16);
			this.messageIcon.Name = "messageIcon";
			this.messageIcon.Size = new System.Drawing.Size(48, 48);
			this.messageIcon.TabIndex = 2;
			// 
			// msgField
			// 
			this.msgField.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.msgField.BackColor = System.Drawing.SystemColors.Info;
			this.msgField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.msgField.Location = new System.Drawing.Point(84, 16);
			this.msgField.Name = "msgField";
			this.msgField.Size = new System.Drawing.Size(316, 56);
			this.msgField.TabIndex = 3;
			// 
			// pnlShow
			// 
			this.pnlShow.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.pnlShow.BackColor = System.Drawing.SystemColors.Info;
			this.pnlShow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlShow.Controls.Add(this.msgField);
			this.pnlShow.Controls.Add(this.messageIcon);
			this.pnlShow.Controls.Add(this.msgDetailField);
			this.pnlShow.Location = new System.Drawing.Point(0, 0);
			this.pnlShow.Name = "pnlShow";
			this.pnlShow.Size = new System.Drawing.Size(416, 184);
			this.pnlShow.TabIndex = 4;
			// 
			// msgDetailField
			// 
			this.msgDetailField.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.msgDetailField.BackColor = System.Drawing.SystemColors.Info;
			this.msgDetailField.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.msgDetailField.Location = new System.Drawing.Point(12, 84);
			this.msgDetailField.Multiline = true;
			this.msgDetailField.Name = "msgDetailField";
			this.msgDetailField.ReadOnly = true;
			this.msgDetailField.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.msgDetailField.Size = new System.Drawing.Size(392, 92);
			this.msgDetailField.TabIndex = 6;
			this.msgDetailField.Text = "";
			this.msgDetailField.WordWrap = false;
			// 
			// pnlButton
			// 
			this.pnlButton.BackColor = System.Drawing.SystemColors.HighlightText;
			this.pnlButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlButton.Controls.Add(this.btnShowDetail);
			this.pnlButton.Controls.Add(this.btnNoToAll);
			this.pnlButton.Controls.Add(this.btnYesToAll);
			this.pnlButton.Controls.Add(this.btnIgnore);
			this.pnlButton.Controls.Add(this.btnRetry);
			this.pnlButton.Controls.Add(this.btnAbort);
			this.pnlButton.Controls.Add(this.btnNo);
			this.pnlButton.Controls.Add(this.btnYes);
			this.pnlButton.Controls.Add(this.btnCancel);
			this.pnlButton.Controls.Add(this.btnOK);
			this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButton.Location = new System.Drawing.Point(0, 188);
			this.pnlButton.Name = "pnlButton";
			this.pnlButton.Size = new System.Drawing.Size(416, 49);
			this.pnlButton.TabIndex = 5;
			// 
			// btnShowDetail
			// 
			this.btnShowDetail.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnShowDetail.BackColor = System.Drawing.SystemColors.Control;
			this.btnShowDetail.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnShowDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnShowDetail.Location = new System.Drawing.Point(308, 0);
			this.btnShowDetail.Name = "btnShowDetail";
			this.btnShowDetail.Size = new System.Drawing.Size(108, 24);
			this.btnShowDetail.TabIndex = 10;
			this.btnShowDetail.Text = this.RES_BUTTON_SHOW_DETAIL;
			this.btnShowDetail.Click += new System.EventHandler(this.btnShowDetail_Click);
			// 
			// btnNoToAll
			// 
			this.btnNoToAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnNoToAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnNoToAll.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNoToAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNoToAll.Location = new System.Drawing.Point(336, 24);
			this.btnNoToAll.Name = "btnNoToAll";
			this.btnNoToAll.Size = new System.Drawing.Size(84, 24);
			this.btnNoToAll.TabIndex = 9;
			this.btnNoToAll.Text = this.RES_BUTTON_NO_TO_ALL;
			this.btnNoToAll.Click += new System.EventHandler(this.btnNoToAll_Click);
			// 
			// btnYesToAll
			// 
			this.btnYesToAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnYesToAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnYesToAll.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnYesToAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnYesToAll.Location = new System.Drawing.Point(252, 24);
			this.btnYesToAll.Name = "btnYesToAll";
			this.btnYesToAll.Size = new System.Drawing.Size(84, 24);
			this.btnYesToAll.TabIndex = 8;
			this.btnYesToAll.Text = this.RES_BUTTON_YES_TO_ALL;
			this.btnYesToAll.Click += new System.EventHandler(this.btnYesToAll_Click);
			// 
			// btnIgnore
			// 
			this.btnIgnore.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnIgnore.BackColor = System.Drawing.SystemColors.Control;
			this.btnIgnore.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnIgnore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnIgnore.Location = new System.Drawing.Point(168, 24);
			this.btnIgnore.Name = "btnIgnore";
			this.btnIgnore.Size = new System.Drawing.Size(84, 24);
			this.btnIgnore.TabIndex = 7;
			this.btnIgnore.Text = this.RES_BUTTON_IGNORE;
			this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
			// 
			// btnRetry
			// 
			this.btnRetry.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnRetry.BackColor = System.Drawing.SystemColors.Control;
			this.btnRetry.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRetry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRetry.Location = new System.Drawing.Point(84, 24);
			this.btnRetry.Name = "btnRetry";
			this.btnRetry.Size = new System.Drawing.Size(84, 24);
			this.btnRetry.TabIndex = 6;
			this.btnRetry.Text = this.RES_BUTTON_RETRY;
			this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
			// 
			// btnAbort
			// 
			this.btnAbort.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnAbort.BackColor = System.Drawing.SystemColors.Control;
			this.btnAbort.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAbort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAbort.Location = new System.Drawing.Point(0, 24);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(84, 24);
			this.btnAbort.TabIndex = 5;
			this.btnAbort.Text = this.RES_BUTTON_ABORT;
			this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
			// 
			// btnNo
			// 
			this.btnNo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnNo.BackColor = System.Drawing.SystemColors.Control;
			this.btnNo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNo.Location = new System.Drawing.Point(252, 0);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(84, 24);
			this.btnNo.TabIndex = 4;
			this.btnNo.Text = this.RES_BUTTON_NO;
			this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
			// 
			// btnYes
			// 
			this.btnYes.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnYes.BackColor = System.Drawing.SystemColors.Control;
			this.btnYes.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnYes.Location = new System.Drawing.Point(168, 0);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(84, 24);
			this.btnYes.TabIndex = 3;
			this.btnYes.Text = this.RES_BUTTON_YES;
			this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(84, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(84, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = this.RES_DIALOG_BUTTON_CANCEL;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// MessageForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.AutoScroll = false;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(416, 237);
			this.Controls.Add(this.pnlButton);
			this.Controls.Add(this.pnlShow);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MessageForm";
			this.Resize += new System.EventHandler(this.MessageForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MessageForm_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MessageForm_KeyPress);
			this.pnlShow.ResumeLayout(false);
			this.pnlButton.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Use methods

		/// <summary>
		/// Each shorter overload supplies one missing argument and forwards to the next longer one.
		/// </summary>
		public ExDialogResult Show()
		{
			return this.Show(this.defaultMessage);
		}

		public ExDialogResult Show(string message)
		{
			return this.Show(message, this.defaultCaption);
		}

		public ExDialogResult Show(string message, string caption)
		{
			return this.Show(message, caption, this.defaultButtons);
		}

		public ExDialogResult Show(string message, string caption, MessageFormButtons buttons)
		{
			return this.Show(message, caption, buttons, this.defaultIcon);
		}

		public ExDialogResult Show(string message, string caption, MessageFormButtons buttons, MessageBoxIcon icon)
		{
			return this.Show(message, string.Empty, caption, buttons, icon);
		}

		/// <summary>
		/// The string overloads reach the full overload through this method and so skip the reset
		/// of isShowDetail; the detail state from the previous call or from IsShowDetail stays in
		/// effect.
		/// </summary>
		public ExDialogResult Show(string message, string detail, string caption, MessageFormButtons buttons, MessageBoxIcon icon)
		{
			// A single message becomes a one-element array, so it gets the same line ending as an
			// array of messages.
			return this.Show(new string[]{message}, detail, caption, buttons, icon);
		}

		public ExDialogResult Show(string[] messages)
		{
			return this.Show(messages, this.defaultCaption, this.defaultButtons, this.defaultIcon);
		}

		public ExDialogResult Show(string[] messages, string caption)
		{
			return this.Show(messages, caption, this.defaultButtons, this.defaultIcon);
		}

		public ExDialogResult Show(string[] messages, string caption, MessageFormButtons buttons)
		{
			return this.Show(messages, caption, buttons, this.defaultIcon);
		}

		/// <summary>
		/// Only this overload and the shorter ones reset the detail state to collapsed; the full
		/// overload below keeps whatever IsShowDetail currently holds.
		/// </summary>
		public ExDialogResult Show(string[] messages, string caption, MessageFormButtons buttons, MessageBoxIcon icon)
		{
			this.isShowDetail = false;

			return this.Show(messages, string.Empty, caption, buttons, icon);
		}

		public ExDialogResult Show(string[] messages, string messageDetail, string caption, MessageFormButtons buttons, MessageBoxIcon icon)
		{
			this.Text = caption;

			// Applied before the text is filled, so the form already has its final height for the
			// current flag when it opens.
			ShowDetail();

			// Lines are appended to the existing text, so msgField must already be empty;
			// MessageForm_Closing clears it after every show.
			for (int i = 0; i < messages.Length; i++)
			{
				// Each line gets "\n\r", including the last. For example, {"a", "b"} gives
				// "a\n\rb\n\r".
				this.msgField.Text += messages[i] + "\n\r";
			}

			// The detail text is replaced rather than appended, so it needs no clearing between
			// shows; string overloads without a detail argument pass an empty string.
			this.msgDetailField.Text = messageDetail;

			// Stays empty when no branch below matches, and the empty name is then still joined to
			// the key prefix.
			string ICONS_NAME = "";

			// Several MessageBoxIcon names share one underlying value and ToString returns just
			// one of them, so each group lists all its aliases. Any other value leaves ICONS_NAME
			// unassigned by these branches.
			if (icon.ToString() == "Asterisk" || icon.ToString() == "Information")
			{
				ICONS_NAME = "Information";	
			}
			else if (icon.ToString() == "Error" || icon.ToString() == "Hand" || icon.ToString() == "Stop")
			{
				ICONS_NAME = "Error";
			}
			else if (icon.ToString() == "Warning" || icon.ToString() == "Exclamation")
			{
				ICONS_NAME = "Warning";
			}
			else if (icon.ToString() == "Question")
			{
				ICONS_NAME = "Question";
			}

			// The 48 px image is assigned only when the service returns an icon, so the label
			// keeps its previous image otherwise.
			if (IconService.Instance.GetIcon("Core.Service.MessageService."+ICONS_NAME, IconSize.Icon48) != null)
				this.messageIcon.Image = IconService.Instance.GetIcon("Core.Service.MessageService." + ICONS_NAME, IconSize.Icon48).ToBitmap();
			// Unlike the 48 px image, the 16 px form icon is assigned without a null check, so the
			// form takes whatever the service returns for this key.
			this.Icon = IconService.Instance.GetIcon("Core.Service.MessageService."+ICONS_NAME, IconSize.Icon16);

			// The order matters: buttons are chosen and made visible first, then centred, and only
			// then does StretchForm read the left edge of the first one.
			this.showedButtonArray = ShowButtons(buttons);
			// Restoring the designer width first keeps widening from building up over repeated
			// shows: each call starts from the same width before StretchForm adds a margin.
			this.Width = this.originalFormWidth;
			ControlLayoutUtil.ArrangeHCenter(this.showedButtonArray);
			ControlLayoutUtil.AlignHCenter(this.showedButtonArray);

			StretchForm(this.showedButtonArray);
			
			// Closing with the title bar's X answers Cancel, not the previous dialog's answer.
			this.dialogResult = ExDialogResult.Cancel;
			// Blocks until a handler calls Close. Clicking a button or pressing a matched key
			// overwrites dialogResult before the dialog returns.
			this.ShowDialog();

			return this.dialogResult;
		}

		/// <summary>
		/// Every button not in the chosen set is hidden and disabled. The inner loop hides a button
		/// on each mismatch and stops at a match, so a button in the set always ends visible.
		/// </summary>
		private Control[] ShowButtons(MessageFormButtons buttons)
		{
			this.showedButtonArray = ChooseButtons(buttons);

			// Trace for OK, where the set is {btnOK, btnShowDetail}. btnOK matches at j = 0 and is
			// shown. btnCancel fails both comparisons and stays hidden. btnShowDetail fails at j =
			// 0, is hidden, then matches at j = 1 and is shown again.
			for (int i = 0; i < this.buttonList.Length; i++)
			{
				for (int j = 0; j < this.showedButtonArray.Length; j++)
				{
					if (this.buttonList[i] == this.showedButtonArray[j])
					{
						this.buttonList[i].Enabled= true;
						this.buttonList[i].Visible = true;
						break;
					}
					else
					{
						this.buttonList[i].Enabled= false;
						this.buttonList[i].Visible = false;
					}
				}
			}

			return this.showedButtonArray;
		}

		/// <summary>
		/// If the centred row starts closer than MIN_DISTANCE_TO_BORDER to the edge, the form
		/// widens by twice the shortfall to keep both margins. A first button at Left 4 adds (16 -
		/// 4) * 2 = 24 px. Show puts the original designer width back before the row is centred.
		/// </summary>
		private void StretchForm(Control[] controls)
		{
			// ChooseButtons returns at least two buttons, but the guard keeps StretchForm from
			// indexing an empty array.
			if (controls == null || controls.Length == 0)
				return;

			// Only the first button is checked, because the row is centred and the left gap equals
			// the right gap.
			Control sample = controls[0];

			if (sample.Left < MIN_DISTANCE_TO_BORDER)
			{
				this.Width += (MIN_DISTANCE_TO_BORDER - sample.Left) * 2;
			}

		}

		/// <summary>
		/// Each set ends with btnShowDetail, so the detail toggle is always offered. Accept and
		/// Cancel buttons are reassigned on every call because the form is shared. Any other enum
		/// value throws NotSupportedException before the form is shown.
		/// </summary>
		private Control[] ChooseButtons(MessageFormButtons buttonsFlag)
		{
			Control[] buttons = null;

			// Every listed case puts the affirmative button first and the detail button last,
			// which fixes the left-to-right order of the row.
			switch (buttonsFlag)
			{
				case MessageFormButtons.AbortRetryIgnore:
					buttons = new Control[]{this.btnAbort, this.btnRetry, this.btnIgnore, this.btnShowDetail};
					this.AcceptButton = this.btnRetry;
					this.CancelButton = this.btnAbort;
					break;

				case MessageFormButtons.OK:
					buttons = new Control[]{this.btnOK, this.btnShowDetail};
					this.AcceptButton = this.btnOK;
					this.CancelButton = this.btnOK;
					break;

				case MessageFormButtons.OKCancel:
					buttons = new Control[]{this.btnOK, this.btnCancel, this.btnShowDetail};
					this.AcceptButton = this.btnOK;
					this.CancelButton = this.btnCancel;
					break;

				case MessageFormButtons.RetryCancel:
					buttons = new Control[]{this.btnRetry, this.btnCancel, this.btnShowDetail};
					this.AcceptButton = this.btnRetry;
					this.CancelButton = this.btnCancel;
					break;

				case MessageFormButtons.YesNo:
					buttons = new Control[]{this.btnYes, this.btnNo, this.btnShowDetail};
					this.AcceptButton = this.btnYes;
					this.CancelButton = this.btnNo;
					break;

				case MessageFormButtons.YesNoCancel:
					buttons = new Control[]{this.btnYes, this.btnNo, this.btnCancel, this.btnShowDetail};
					this.AcceptButton = this.btnYes;
					this.CancelButton = this.btnCancel;
					break;

				case MessageFormButtons.YesAllNoCancel:
					buttons = new Control[]{this.btnYes, this.btnYesToAll, this.btnNo, this.btnCancel, this.btnShowDetail};
					this.AcceptButton = this.btnYes;
					this.CancelButton = this.btnCancel;
					break;

				case MessageFormButtons.YesNoAllCancel:
					buttons = new Control[]{this.btnYes, this.btnNo, this.btnNoToAll, this.btnCancel, this.btnShowDetail};
					this.AcceptButton = this.btnYes;
					this.CancelButton = this.btnCancel;
					break;

				case MessageFormButtons.YesAllNoAllCancel:
					buttons = new Control[]{this.btnYes, this.btnYesToAll, this.btnNo, this.btnNoToAll , this.btnCancel, this.btnShowDetail};
					this.AcceptButton = this.btnYes;
					this.CancelButton = this.btnCancel;
					break;

				default : 
					throw new NotSupportedException("This MessageBoxButton type is not supported!");
			}
			
			return buttons;
		}

		#endregion

		#region Events

		private void MessageForm_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The key is upper-cased so letters match in either case. The letters correspond to the
		/// mnemonics in the default labels, except that the "to all" buttons have no key.
		/// </summary>
		private void MessageForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			char keyPressed = char.ToUpper(e.KeyChar);
			// A key that matches no case does nothing and leaves the dialog open.
			switch (keyPressed)
			{
				case 'Y':
				{
					this.btnYes_Click(sender, new EventArgs());
					break;
				}
				case 'N':
				{
					this.btnNo_Click(sender, new EventArgs());
					break;
				}
				case 'O':
				{
					this.btnOK_Click(sender, new EventArgs());
					break;
				}
				case 'C':
				{
					this.btnCancel_Click(sender, new EventArgs());
					break;
				}
				case 'A':
				{
					this.btnAbort_Click(sender, new EventArgs());
					break;
				}
				case 'R':
				{
					this.btnRetry_Click(sender, new EventArgs());
					break;
				}
				case 'I':
				{
					this.btnIgnore_Click(sender, new EventArgs());
					break;
				}
				case 'D':
				{
					// Unlike the other keys, D toggles the detail box without closing the dialog.
					this.btnShowDetail_Click(sender, new EventArgs());
					break;
				}
			}
		}

		/// <summary>
		/// Each handler stores the result before closing, because Show returns this field once
		/// ShowDialog comes back.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.OK;
			// Close ends the ShowDialog call in Show and raises Closing, which empties the message
			// text.
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel is also the value Show presets, so closing with the title bar and clicking
			// Cancel both return Cancel.
			this.dialogResult = ExDialogResult.Cancel;
			this.Close();
		}

		private void btnYes_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.Yes;
			this.Close();
		}

		private void btnNo_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.No;
			this.Close();
		}

		private void btnAbort_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.Abort;
			this.Close();
		}

		private void btnRetry_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.Retry;
			this.Close();
		}

		private void btnIgnore_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.Ignore;
			this.Close();	
		}

		private void btnYesToAll_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.YesToAll;
			this.Close();
		}

		private void btnNoToAll_Click(object sender, EventArgs e)
		{
			this.dialogResult = ExDialogResult.NoToAll;
			this.Close();
		}

		/// <summary>
		/// Toggles the flag first so that ShowDetail applies the new state.
		/// </summary>
		private void btnShowDetail_Click(object sender, EventArgs e)
		{
			// Toggling only resizes the form and relabels the button; the detail text and
			// dialogResult are left as they are.
			this.isShowDetail = !this.isShowDetail;
			ShowDetail();
		}

		/// <summary>
		/// Clears the message text so that the next Show starts from empty lines on the shared
		/// form.
		/// </summary>
		private void MessageForm_Closing(object sender, CancelEventArgs e)
		{
			// The detail text is not cleared here because each Show overwrites it in full.
			this.msgField.Text = string.Empty;
		}

		#endregion
	}
}
