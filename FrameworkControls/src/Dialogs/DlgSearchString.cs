/*
 * Finds the text typed in the dialog inside a text box supplied by the caller and selects each
 * match in turn. GetInstance binds the shared dialog to that box and has to run before the dialog
 * is shown, since both the focus handling and the search read it. Search turns the typed word and
 * the three option boxes into a regular expression, collects every match in the bound box's text
 * and selects the first. Next then walks the stored matches using curMatchedIndex, which both
 * handlers share. The caption fields are copied onto the controls on each activation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Framework.Core;
using Framework.Core.Util;
using System.Text.RegularExpressions;

namespace Framework.Controls.Dialogs
{
	/// <summary>
	/// One shared search dialog, created when the type is first used; GetInstance points it at the
	/// text box to search.
	/// </summary>
	public sealed class DlgSearchString : DialogFormBase
	{
		#region 初始化设置

        /// <summary>
        /// This is the only instance; the constructor is private, so every GetInstance call returns
        /// this object.
        /// </summary>
        private static DlgSearchString dlgSearchStringSingleton = new DlgSearchString();
        private Regex matchRegEx;
        /// <summary>
        /// Null until a current-document search succeeds; while it is null, Next does nothing.
        /// </summary>
        private MatchCollection matchStrings;
        /// <summary>
        /// Kept across searches; only IgnoreCase is switched, from the case box, on each search.
        /// </summary>
        private RegexOptions regexOptions;
        /// <summary>
        /// Each current-document search sets this to 0 before use.
        /// </summary>
        private int curMatchedIndex = 1;

        #endregion
        /// <summary>
        /// 匹配的文字
        /// </summary>
        private System.Windows.Forms.TextBox txtMatchText;
        /// <summary>
        /// 必须的变量编辑器。
        /// </summary>
        private System.ComponentModel.IContainer components;

        internal System.Windows.Forms.GroupBox GroupBox1;
        internal System.Windows.Forms.TextBox txtMatchWord;
        /// <summary>
        /// Handlers are attached after InitializeComponent because the buttons and the text box do
        /// not exist before it runs.
        /// </summary>
        private DlgSearchString ()
        {
            InitializeComponent();
            Load += new EventHandler(DlgSearchString_Load);
            Activated += new EventHandler(DlgSearchString_Activated);
            LocationChanged += new EventHandler(DlgSearchString_LocationChanged);
            btnSearch.Click += new EventHandler(btnSearch_Click);
            btnFindNext.Click += new EventHandler(btnFindNext_Click);
            btnClose.Click += new EventHandler(btnClose_Click);
            txtMatchWord.KeyUp += new KeyEventHandler(txtMatchWord_KeyUp);
        }
        #region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			txtMatchWord = new System.Windows.Forms.TextBox();
			btnFindNext = new System.Windows.Forms.Button();
			btnClose = new System.Windows.Forms.Button();
			btnSearch = new System.Windows.Forms.Button();
			GroupBox1 = new System.Windows.Forms.GroupBox();
			rdbAllDoc = new System.Windows.Forms.RadioButton();
			rdbCurDoc = new System.Windows.Forms.RadioButton();
			ckbCaseSensi = new System.Windows.Forms.CheckBox();
			ckbWholeWord = new System.Windows.Forms.CheckBox();
			ckbRegEx = new System.Windows.Forms.CheckBox();
			lblSearch = new System.Windows.Forms.Label();
			GroupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// txtMatchWord
			// 
			txtMatchWord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			txtMatchWord.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtMatchWord.Location = new System.Drawing.Point(80, 12);
			txtMatchWord.Name = "txtMatchWord";
			txtMatchWord.Size = new System.Drawing.Size(304, 21);
			txtMatchWord.TabIndex = 1;
			txtMatchWord.Text = "";
			// 
			// btnFindNext
			// 
			btnFindNext.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btnFindNext.Cursor = System.Windows.Forms.Cursors.Hand;
			btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnFindNext.Location = new System.Drawing.Point(400, 52);
			btnFindNext.Name = "btnFindNext";
			btnFindNext.Size = new System.Drawing.Size(72, 24);
			btnFindNext.TabIndex = 8;
			btnFindNext.Text = "Next";
			// 
			// btnClose
			// 
			btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
			btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnClose.Location = new System.Drawing.Point(400, 96);
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size(72, 24);
			btnClose.TabIndex = 9;
			btnClose.Text = "Close";
			// 
			// btnSearch
			// 
			btnSearch.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
			btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnSearch.Location = new System.Drawing.Point(400, 12);
			btnSearch.Name = "btnSearch";
			btnSearch.Size = new System.Drawing.Size(72, 24);
			btnSearch.TabIndex = 7;
			btnSearch.Text = "Search";
			// 
			// GroupBox1
			// 
			GroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			GroupBox1.Controls.Add(rdbAllDoc);
			GroupBox1.Controls.Add(rdbCurDoc);
			GroupBox1.Location = new System.Drawing.Point(172, 44);
			GroupBox1.Name = "GroupBox1";
			GroupBox1.Size = new System.Drawing.Size(216, 80);
			GroupBox1.TabIndex = 8;
			GroupBox1.TabStop = false;
			GroupBox1.Text = "Search:";
			// 
			// rdbAllDoc
			// 
			rdbAllDoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			rdbAllDoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rdbAllDoc.Location = new System.Drawing.Point(16, 52);
			rdbAllDoc.Name = "rdbAllDoc";
			rdbAllDoc.Size = new System.Drawing.Size(192, 24);
			rdbAllDoc.TabIndex = 6;
			rdbAllDoc.Text = "All Opened Docment";
			// 
			// rdbCurDoc
			// 
			rdbCurDoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			rdbCurDoc.Checked = true;
			rdbCurDoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rdbCurDoc.Location = new System.Drawing.Point(16, 24);
			rdbCurDoc.Name = "rdbCurDoc";
			rdbCurDoc.Size = new System.Drawing.Size(192, 24);
			rdbCurDoc.TabIndex = 5;
			rdbCurDoc.TabStop = true;
			rdbCurDoc.Text = "Current Document";
			// 
			// ckbCaseSensi
			// 
			ckbCaseSensi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			ckbCaseSensi.Location = new System.Drawing.Point(8, 48);
			ckbCaseSensi.Name = "ckbCaseSensi";
			ckbCaseSensi.Size = new System.Drawing.Size(156, 24);
			ckbCaseSensi.TabIndex = 2;
			ckbCaseSensi.Text = "Case Sensitive";
			// 
			// ckbWholeWord
			// 
			ckbWholeWord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			ckbWholeWord.Location = new System.Drawing.Point(8, 72);
			ckbWholeWord.Name = "ckbWholeWord";
			ckbWholeWord.Size = new System.Drawing.Size(156, 24);
			ckbWholeWord.TabIndex = 3;
			ckbWholeWord.Text = "Whole word only";
			// 
			// ckbRegEx
			// 
			ckbRegEx.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			ckbRegEx.Location = new System.Drawing.Point(8, 96);
			ckbRegEx.Name = "ckbRegEx";
			ckbRegEx.Size = new System.Drawing.Size(156, 24);
			ckbRegEx.TabIndex = 4;
			ckbRegEx.Text = "Regular Expression";
			// 
			// lblSearch
			// 
			lblSearch.Location = new System.Drawing.Point(12, 12);
			lblSearch.Name = "lblSearch";
			lblSearch.Size = new System.Drawing.Size(64, 23);
			lblSearch.TabIndex = 12;
			lblSearch.Text = "Search:";
			// 
			// DlgSearchString
			// 
			AutoScaleBaseSize = new System.Drawing.Size(8, 14);
			CancelButton = btnClose;
			// room for the base dialog's info and button panels above and below the content
			ClientSize = new System.Drawing.Size(486, 239);
			pnlContent.Controls.Add(lblSearch);
			pnlContent.Controls.Add(ckbRegEx);
			pnlContent.Controls.Add(ckbWholeWord);
			pnlContent.Controls.Add(ckbCaseSensi);
			pnlContent.Controls.Add(GroupBox1);
			pnlContent.Controls.Add(btnSearch);
			pnlContent.Controls.Add(btnClose);
			pnlContent.Controls.Add(btnFindNext);
			pnlContent.Controls.Add(txtMatchWord);
			Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DlgSearchString";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Search";
			TopMost = true;
			GroupBox1.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion
		#endregion
		/// <summary>
		/// 返回对话框的一个实例，并且给对话框提供要匹配的文字
		/// </summary>
		public static DlgSearchString GetInstance(TextBox textBox)
		{
			// Rebinds the shared dialog, so it searches the box passed in the latest call.
			DlgSearchString dlgSearchStringSingleton = DlgSearchString.dlgSearchStringSingleton;
			dlgSearchStringSingleton.txtMatchText = textBox;
			return dlgSearchStringSingleton;
		}
		private void DlgSearchString_Load(object sender, System.EventArgs e)
		{
			this.txtMatchWord.Focus ();
		}

		/// <summary>
		/// 查找全部
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string pattern = this.txtMatchWord.Text;
			// For example, an unchecked case box lets "Cat" match "cat" and "CAT". Checking the
			// box clears the flag again, which is needed because the field keeps its value between
			// searches.
			if(!this.ckbCaseSensi.Checked)
			{//不区分大小写
				regexOptions |= RegexOptions.IgnoreCase;
			}
			else
			{
				regexOptions &= ~RegexOptions.IgnoreCase;
			}
			if(!this.ckbRegEx.Checked)
			{//不是正则表达式
				pattern = RegExpUtil.UnRegEx (pattern);
			}
			// With "cat" the pattern becomes (?<!\S)cat(?!\S), which matches in "a cat sat" but
			// not in "cats" or "cat.".
			if(this.ckbWholeWord.Checked)
			{//是全字匹配
				//匹配以" ",tab,换行分割的单词, at the start and end of the text too
				pattern = @"(?<!\S)"+pattern+@"(?!\S)";
			}
			// An empty search box runs no search and leaves the earlier matches for Next.
			if(this.txtMatchWord.Text != "")
			{
				if(this.rdbCurDoc.Checked)
				{//搜索当前文档
					this.curMatchedIndex = 0;
					// The bare catch takes any exception, including the one raised when no text
					// box is bound, and reports it with the completion message.
					try
					{
						matchRegEx = new Regex (pattern, regexOptions);
						this.matchStrings = Regex.Matches (this.txtMatchText.Text, pattern, this.regexOptions);
					}
					catch
					{
						// An invalid expression: matchStrings keeps the previous search's result.
						MessageBox.Show (this.SEARCH_COMPLETE, this.SEARCH_DIALOG_TITLE);
						return;
					}
				
					// With no match, nothing is selected and no message shows. The index stays 0,
					// so the next Next click compares 0 with -1 and shows the completion message.
					if(this.matchStrings.Count >0)
					{
						// Shows the first match and moves the index to 1, so Next continues at the
						// second.
						this.txtMatchText.Select (this.matchStrings[curMatchedIndex].Index, this.matchStrings[curMatchedIndex].Length);
						this.txtMatchText.ScrollToCaret ();
						this.txtMatchText.Focus ();
						this.curMatchedIndex ++;
					}
				}
				// With all open documents chosen, only the completion message is shown.
				if(this.rdbAllDoc.Checked)
				{
					MessageBox.Show (this.SEARCH_COMPLETE, this.SEARCH_DIALOG_TITLE);
				}
			}
			
		}
		/// <summary>
		/// 向下查找
		/// </summary>
		private void btnFindNext_Click(object sender, System.EventArgs e)
		{
			// Steps through the last search's matches; past the end every click shows the
			// completion message until a new search resets the index.
			if(this.matchStrings != null)
			{
				//搜索的是当前窗口
				if(curMatchedIndex <= matchStrings.Count -1)
				{
					// With three matches, Search selects match 0 and sets the index to 1. Next
					// then selects 1 and 2, and the fourth click finds 3 > 2 and shows the
					// message.
					this.txtMatchText.Select (this.matchStrings[curMatchedIndex].Index, this.matchStrings[curMatchedIndex].Length);
					this.txtMatchText.ScrollToCaret ();
					this.txtMatchText.Focus ();
				}
				else
				{
					MessageBox.Show (this.SEARCH_COMPLETE, this.SEARCH_DIALOG_TITLE);
				}
					// The index is raised on both branches, so it keeps rising past the end and
					// never wraps back to the first match.
					this.curMatchedIndex ++;
			}


		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Hiding instead of closing keeps the shared instance, and its last matches, for the
			// next GetInstance call.
			this.Hide ();
		}

		private void txtMatchWord_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the search box runs the same search as the Search button.
			if(e.KeyCode == Keys.Enter)
				this.btnSearch_Click (sender, new EventArgs ());
		}

		private void DlgSearchString_LocationChanged(object sender, System.EventArgs e)
		{
			// Moving the dialog hands focus back to the searched box, so this needs a box bound
			// through GetInstance.
			this.txtMatchText.Focus (); 
		}

		/// <summary>
		/// Reapplies the public caption fields, so captions set by a caller take effect at the next
		/// activation.
		/// </summary>
		private void DlgSearchString_Activated(object sender, System.EventArgs e)
		{
			// lblSearch and GroupBox1 both take SEARCH_LABEL_SEARCH.
			this.lblSearch.Text = this.SEARCH_LABEL_SEARCH;
			this.GroupBox1.Text = this.SEARCH_LABEL_SEARCH;
			this.ckbCaseSensi.Text = this.SEARCH_LABEL_CASE_SENSITIVE;
			this.ckbWholeWord.Text = this.SEARCH_LABEL_WHOLE_WORLD;
			this.ckbRegEx.Text = this.SEARCH_LABEL_REG_EXP;
			this.rdbCurDoc.Text = this.SEARCH_LABEL_CUR_DOC;
			this.rdbAllDoc.Text = this.SEARCH_LABEL_ALL_DOC;
			this.btnSearch.Text = this.SEARCH_BTN_SEARCH;
			this.btnFindNext.Text = this.SEARCH_BTN_NEXT;
			this.btnClose.Text = this.SEARCH_BTN_CLOASE;
		}
        /// <summary>
        /// Every message box this dialog shows uses SEARCH_DIALOG_TITLE as its caption and
        /// SEARCH_COMPLETE as its text, including the one for an invalid expression.
        /// </summary>
        public string SEARCH_DIALOG_TITLE = "No string matched";
        public string SEARCH_COMPLETE = "Search complete";
        public string SEARCH_FAILED = "No string matched!";
        public string SEARCH_LABEL_SEARCH = "Search";					//搜索
        public string SEARCH_LABEL_CASE_SENSITIVE = "Case Sensitive";	//区分大小写
        public string SEARCH_LABEL_WHOLE_WORLD = "Whole word only";		//全字匹配
        public string SEARCH_LABEL_REG_EXP = "Regular expression";		//正则表达式
        public string SEARCH_LABEL_CUR_DOC = "Current document";		//当前文档
        public string SEARCH_LABEL_ALL_DOC = "All opend document";		//所有打开的文档
        public string SEARCH_BTN_SEARCH = "Search";						//搜索
        public string SEARCH_BTN_NEXT = "Next";	//下一个
        public string SEARCH_BTN_CLOASE = "Close";	//关闭

        internal System.Windows.Forms.Button btnFindNext;
        internal System.Windows.Forms.Button btnClose;
        internal System.Windows.Forms.RadioButton rdbAllDoc;
        internal System.Windows.Forms.RadioButton rdbCurDoc;
        internal System.Windows.Forms.CheckBox ckbCaseSensi;
        internal System.Windows.Forms.CheckBox ckbWholeWord;
        internal System.Windows.Forms.CheckBox ckbRegEx;
        internal System.Windows.Forms.Button btnSearch;
        internal System.Windows.Forms.Label lblSearch;
	}
}
