/*
 * Shows a list of name and value pairs as read-only rows on one tab page of a single shared
 * dialog. Callers get the dialog through Instance and pass the pairs to InitDlgContent, which
 * builds one Label and one TextBox per pair but adds neither to the form; then they show it. Each
 * time the dialog is activated or its visibility changes, the page is emptied, refilled from those
 * arrays, and the rows are stacked with ControlLayoutUtil.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Framework.Core.Util;

namespace Framework.Controls.Dialogs
{
	/// <summary>
	/// 详细信息对话窗口
	/// </summary>
	public partial class DlgProperty : DialogFormBase
	{
		/// <summary>
		/// Label 控件，用于显示属性名称
		/// </summary>
		private Label[] labels = null;
		/// <summary>
		/// TextBox 控件，用于显示属性值
		/// </summary>
		private TextBox[] textBoxs = null; 

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tbpBase;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// 构造方法
		/// </summary>
		private DlgProperty()
		{
			InitializeComponent();
		}
		/// <summary>
		/// 取得该类唯一对象的引用
		/// </summary>
		public static DlgProperty Instance
		{
			// The dialog is created on first read and reused after that, so the rows set through
			// InitDlgContent stay until the next call replaces them.
			get
			{
				if(dlgProperty == null)
					dlgProperty = new DlgProperty();
				return dlgProperty;
			}
		}
		/// <summary>
		/// 清空用户使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbpBase = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Location = new System.Drawing.Point(0, 371);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(346, 48);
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
            this.pnlInfo.Size = new System.Drawing.Size(346, 52);
            // 
            // lblInfo
            // 
            this.lblInfo.Name = "lblInfo";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Controls.Add(this.tbpBase);
            this.tabControl1.Location = new System.Drawing.Point(4, 60);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(336, 308);
            this.tabControl1.TabIndex = 1;
            // 
            // tbpBase
            // 
            this.tbpBase.Location = new System.Drawing.Point(4, 24);
            this.tbpBase.Name = "tbpBase";
            this.tbpBase.Size = new System.Drawing.Size(328, 280);
            this.tbpBase.TabIndex = 0;
            this.tbpBase.Text = "Normal";
            // 
            // DlgProperty
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 419);
            this.Controls.Add(this.tabControl1);
            this.Name = "DlgProperty";
            this.Text = "DlgProperty";
            this.Activated += new System.EventHandler(this.DlgProperty_Activated);
            this.VisibleChanged += new System.EventHandler(this.DlgProperty_Activated);
            this.Controls.SetChildIndex(this.pnlInfo, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.pnlButtons, 0);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// 初始化对话框的内容,包含Label和TextBox。
		/// </summary>
		public void InitDlgContent(DictionaryEntry[] contentList)
		{
			int textBoxMaxWidth = 200;
			int i, length;
			// A null list throws here. An empty one gives empty arrays, which the activation
			// handler treats as nothing to show.
			length = contentList.Length;
			labels = new Label[length];
			textBoxs = new TextBox[length];
			for(i = 0; i < length; i++)
			{
				labels[i] = new System.Windows.Forms.Label();
				labels[i].Left = 20;
				// Key and Value are turned into text with ToString, so every entry needs a
				// non-null Key and Value.
				labels[i].Text = contentList[i].Key.ToString();
				textBoxs[i] = new System.Windows.Forms.TextBox();
				// A Label made in code keeps its default width of 100, so the boxes start at x =
				// 140.
				textBoxs[i].Left = labels[i].Left + labels[i].Width + 20;
				textBoxs[i].Width = textBoxMaxWidth;
				textBoxs[i].Height = labels[i].Height;
				textBoxs[i].ReadOnly = true;
				textBoxs[i].BackColor = SystemColors.Control;
				textBoxs[i].Text = contentList[i].Value.ToString();
			}
		}

		private void DlgProperty_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation, so the page is refilled from the current arrays each time
			// the dialog gains focus.
			this.tbpBase.Controls.Clear();
			//重置显示框内座标
			// An empty content list leaves the page empty.
			if(labels != null && textBoxs != null && labels.Length == textBoxs.Length && labels.Length > 0)
			{
				// With the default label width of 100 and a Left of 20, this puts the first box at
				// x = 120, while the other boxes stay at the 140 set in InitDlgContent.
				textBoxs[0].Left = labels[0].Left + labels[0].Width;
				this.tbpBase.Controls.Clear();
				this.tbpBase.Controls.AddRange(labels);
				this.tbpBase.Controls.AddRange(textBoxs);
				ControlLayoutUtil.AlignVByFirst(labels);
				ControlLayoutUtil.ArrangeVTop(labels);
				ControlLayoutUtil.AlignVByFirst(textBoxs);
				ControlLayoutUtil.ArrangeVTop(textBoxs);
			}
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Only this button sets OK. Cancel just closes, which a modal dialog reports as
			// Cancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// 取消按钮[Cancel]事件
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// 私有对象
		/// </summary>
		private static DlgProperty dlgProperty = null;

	}
}
