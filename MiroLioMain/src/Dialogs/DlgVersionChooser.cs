/*
 * Shows a modal list of a file's stored versions so the user can pick one. Init fills the rows
 * from DocumentManager.RetrieveAllVersionInfo but only appends, so the list is cleared with Clear
 * before Init for a new file; then Show returns the chosen version string or an empty string.
 * IsUserCanceled tells a Cancel apart from an OK with no row selected, since both return an empty
 * string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Framework.Controls.Dialogs;
using Framework.Controls.ListView;
using Framework.Core.Services.Resources;
using Framework.Core.Logger;
using Framework.Core.Util;

using MiroLio.Main.Views;
using MiroLio.Main.Util;
using MiroLio.Main.Server;

namespace MiroLio.Main.Dialogs
{
	/// <summary>
	/// 选择版本对话框
	/// </summary>
	public class DlgVersionChooser : DialogFormBase 
	{
		/// <summary>
		/// UI的资源
		/// </summary>
		private string
			COLUMN_NAME_VERSION = "Version",
			COLUMN_NAME_LENGTH = "Length(Byte)",
			COLUMN_NAME_COMMENT = "Comment",
			COLUMN_NAME_CREATION_TIME = "Creation Time";

		/// <summary>
		/// Both fields are reset by Show and set by btnOK_Click; version stays empty unless OK is
		/// clicked with a row selected.
		/// </summary>
		private bool isUserCanceled = false;
		private string version = null;

		/// <summary>
		/// 版本列表
		/// </summary>
		private ExListView lstDocsVersionInfo;

		public DlgVersionChooser()
		{
			// 读取资源
			COLUMN_NAME_VERSION = ResourceService.Instance.GetString("VERSION_CHOOSER_VERSION", COLUMN_NAME_VERSION);
			COLUMN_NAME_LENGTH = ResourceService.Instance.GetString("VERSION_CHOOSER_LENGTH", COLUMN_NAME_LENGTH);
			COLUMN_NAME_COMMENT = ResourceService.Instance.GetString("VERSION_CHOOSER_COMMENT", COLUMN_NAME_COMMENT);
			COLUMN_NAME_CREATION_TIME = ResourceService.Instance.GetString("VERSION_CHOOSER_CREATION_TIME", COLUMN_NAME_CREATION_TIME);

			InitializeComponent();

			// disable multi select
			lstDocsVersionInfo.MultiSelect = false;

			// order is important
			lstDocsVersionInfo.ColumnNames = new string[]{COLUMN_NAME_VERSION, COLUMN_NAME_LENGTH, COLUMN_NAME_COMMENT, COLUMN_NAME_CREATION_TIME};
			// Widths follow the column names above in order; changing one array means changing the
			// other and the AddLine arguments in Init.
			lstDocsVersionInfo.Lengths = new int[]{50, 50, 200, 100};
			lstDocsVersionInfo.SetColTextAlignRight(0);
			lstDocsVersionInfo.SetColTextAlignRight(1);
		}

		/// <summary>
		/// 初始化界面
		/// </summary>
		private void InitializeComponent()
		{
			this.lstDocsVersionInfo = new ExListView();
			this.pnlButtons.SuspendLayout();
			this.pnlInfo.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Name = "pnlButtons";
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pnlInfo
			// 
			this.pnlInfo.Name = "pnlInfo";
			// 
			// pnlContent
			// 
			this.pnlContent.Controls.Add(this.lstDocsVersionInfo);
			this.pnlContent.Name = "pnlContent";
			// 
			// lblInfo
			// 
			this.lblInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblInfo.Name = "lblInfo";
			// 
			// lstDocsVersionInfo
			// 
			this.lstDocsVersionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstDocsVersionInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstDocsVersionInfo.ColumnNames = null;
			this.lstDocsVersionInfo.Filter = null;
			this.lstDocsVersionInfo.FullRowSelect = true;
			this.lstDocsVersionInfo.HasNumberColumn = true;
			this.lstDocsVersionInfo.HideSelection = false;
			this.lstDocsVersionInfo.Icon = "";
			this.lstDocsVersionInfo.Lengths = null;
			this.lstDocsVersionInfo.Location = new System.Drawing.Point(8, 8);
			this.lstDocsVersionInfo.Name = "lstDocsVersionInfo";
			this.lstDocsVersionInfo.Size = new System.Drawing.Size(480, 256);
			this.lstDocsVersionInfo.TabIndex = 0;
			this.lstDocsVersionInfo.Title = "";
			this.lstDocsVersionInfo.View = System.Windows.Forms.View.Details;
			// 
			// DlgVersionChooser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(494, 375);
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.Name = "DlgVersionChooser";
			this.pnlButtons.ResumeLayout(false);
			this.pnlInfo.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 单实例
		/// </summary>
		private static DlgVersionChooser dlgVersionChooser = null;

		/// <summary>
		/// 获得唯一的实例
		/// </summary>
		public static DlgVersionChooser Instance
		{
			get
			{
				if (dlgVersionChooser == null)
					dlgVersionChooser = new DlgVersionChooser();

				return dlgVersionChooser;
			}
		}

		/// <summary>
		/// 栏的初始化
		/// </summary>
		/// <param name="fileLivid"></param>
		public void Init(FileListViewItemData fileLivid)
		{
			// retrieve doc versions info
			PEDocVersion[] versionsInfo = DocumentManager.Instance.RetrieveAllVersionInfo(fileLivid);

			// With no versions, the list is left unchanged and only a debug line is written.
			if (versionsInfo == null || versionsInfo.Length == 0)
			{
				LogManager.Instance.GetLogger().Debug(this, "Couldn't get versions for file {0}", fileLivid.Name);
				return;
			}

			// version list
			for(int i=versionsInfo.Length-1; i>=0; i--)
			{
				// The loop runs from the last array element to the first, so the last version
				// returned is listed first.
				PEDocVersion ver = versionsInfo[i];
				// fullVer is passed both as the first AddLine argument and as the text of the
				// Version column.
				string fullVer = VersionUtil.toVersionString(ver.Version1, ver.Version2);
				// The creation time is shown converted to universal time.
				lstDocsVersionInfo.AddLine(fullVer, 
					fullVer, 
					ver.Length.ToString(), 
					ver.Comment, 
					ver.CreateTime.ToUniversalTime().ToString());
			}
		}
		/// <summary>
		/// 弹出对话框
		/// </summary>
		public string Show()
		{
			// Nothing is chosen until OK is clicked, so closing the dialog otherwise cancels.
			version = string.Empty;
			isUserCanceled = true;
			// ShowDialog blocks until the form closes; version is then whatever btnOK_Click
			// stored, or still empty.
			ShowDialog();

			return version;
		}
		/// <summary>
		/// 清除栏内容
		/// </summary>
		public void Clear()
		{
			lstDocsVersionInfo.Items.Clear();
		}
		/// <summary>
		/// 设置对话框标题
		/// </summary>
		/// <param name="title"></param>
		public void SetCaption(string title)
		{
			this.Text = StringUtil.TrimShotCutKey(title);
		}
		/// <summary>
		/// 是否用户取消操作
		/// </summary>
		public bool IsUserCanceled
		{
			get {return isUserCanceled;}
			set {isUserCanceled = value;}
		}
		//----------------------------------------------------------------------------------
		//
		//                                        Events 
		//
		//----------------------------------------------------------------------------------
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Only the first selected item is read, and with MultiSelect off there is at most one.
			// OK with no selection returns an empty string but still counts as not cancelled.
			ListView.SelectedListViewItemCollection slvic = lstDocsVersionInfo.SelectedItems;
			if (slvic != null && slvic.Count > 0)
			{
				ExListViewItem bf = slvic[0] as ExListViewItem;
				version = bf.ID.ToString();
			}
			else
				version = string.Empty;

			isUserCanceled = false;

			base.Close ();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Marks the dialog as cancelled; Show has already set this flag before opening the
			// dialog, so this sets it again on a Cancel click.
			isUserCanceled = true;
		}
	}
}
