/*
 * Keeps a list of line numbers beside a text box in step with that box's line count. Each
 * TextChanged event adds the missing trailing numbers or removes the extra ones, and the
 * constructor runs the same handler once so the starting text is numbered before any edit.
 * Pressing and releasing the mouse on the list records 1-based start and end line numbers, and
 * each mouse move passes them to SelectLine.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace Framework.Controls
{
	/// <summary>
	/// Line-number ListBox beside a NoteTextBox; list items are added or trimmed to match the
	/// text's line count.
	/// </summary>
	public class NumberTextBox : System.Windows.Forms.UserControl
	{
		#region Windows.cs Form Designer generated code
		private System.ComponentModel.Container components = null;
		internal System.Windows.Forms.Panel Panel1;
		internal NoteTextBox textBox;
		internal System.Windows.Forms.ListBox lstbLineNumber;
		internal System.Windows.Forms.TextBox TextBox1;

		public NumberTextBox()
		{
			InitializeComponent();
			this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.lstbLineNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstbLineNumber_MouseDown);
			this.lstbLineNumber.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstbLineNumber_MouseMove);
			this.lstbLineNumber.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstbLineNumber_MouseUp);
			// Runs once after the handler is wired so the one-line designer text "TextBox1" gets
			// "1" listed at startup.
			textBox_TextChanged(this, System.EventArgs.Empty);
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	

		#region Method - InitializeComponent, 设计器代码
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.textBox = new NoteTextBox();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.lstbLineNumber = new System.Windows.Forms.ListBox();
			this.TextBox1 = new System.Windows.Forms.TextBox();
			this.Panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox.Location = new System.Drawing.Point(56, 0);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox.Size = new System.Drawing.Size(260, 332);
			this.textBox.TabIndex = 0;
			this.textBox.Text = "TextBox1";
			// 
			// Panel1
			// 
			this.Panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.Panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel1.Controls.Add(this.textBox);
			this.Panel1.Controls.Add(this.lstbLineNumber);
			this.Panel1.Location = new System.Drawing.Point(228, 8);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new System.Drawing.Size(316, 336);
			this.Panel1.TabIndex = 1;
			// 
			// lstbLineNumber
			// 
			this.lstbLineNumber.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.lstbLineNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstbLineNumber.Cursor = System.Windows.Forms.Cursors.PanNE;
			this.lstbLineNumber.ItemHeight = 12;
			this.lstbLineNumber.Location = new System.Drawing.Point(0, 0);
			this.lstbLineNumber.Name = "lstbLineNumber";
			this.lstbLineNumber.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstbLineNumber.Size = new System.Drawing.Size(76, 326);
			this.lstbLineNumber.TabIndex = 1;
			// 
			// TextBox1
			// 
			this.TextBox1.Location = new System.Drawing.Point(16, 12);
			this.TextBox1.Multiline = true;
			this.TextBox1.Name = "TextBox1";
			this.TextBox1.Size = new System.Drawing.Size(192, 324);
			this.TextBox1.TabIndex = 2;
			this.TextBox1.Text = "TextBox1";
			// 
			// NumberTextBox
			// 
			this.Controls.Add(this.TextBox1);
			this.Controls.Add(this.Panel1);
			this.Name = "ExTextBox";
			this.Size = new System.Drawing.Size(556, 368);
			this.Panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Attribute

		public NoteTextBox TextArea
		{
			get{return textBox;}
		}
		#region ShowLineNumber
		private bool bShowLineNumber;

		public bool ShowLineNumber
		{
			get{return bShowLineNumber;}
			set{bShowLineNumber=value;}
		}

		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			int lineCountExist=lstbLineNumber.Items.Count;
			int lineCountFact=textBox.Lines.Length;

			// An empty box still counts as one line so "1" is always listed.
			if(lineCountFact<=0) lineCountFact=1;
			// Every change logs the old item count and the new line count to the side text box.
			TextBox1.AppendText("Numbers:"+lineCountExist+"| Lines:"+lineCountFact+"\\n\\r");

			if(lineCountExist<lineCountFact)
			{
				// Appends only missing numbers, e.g. 3 items and 5 lines adds "4" and "5".
				for(int i=lineCountExist+1; i<=lineCountFact; i++)
					lstbLineNumber.Items.Add(i.ToString());
			}
			else
			{								
				// Removes from the end so earlier indices stay valid during removal.
				for(int i=lineCountExist; i>lineCountFact;i--)
					lstbLineNumber.Items.RemoveAt(i-1);
			}
		}
		
		private object SelectLine(int lineNumberFrom,int lineNumberTo) 
		{
			
			return null;
		}


		/// <summary>
		/// Both hold 1-based line numbers taken from SelectedIndex, where 0 means no item was
		/// selected.
		/// </summary>
		private int lineFrom;
		private int lineTo;
		#endregion
		#endregion
		#region 事件
		private void lstbLineNumber_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// SelectedIndex is -1 with no selection, giving line 0.
			int selectedLineNumber=lstbLineNumber.SelectedIndex+1;
			lineFrom=selectedLineNumber;
		}

		private void lstbLineNumber_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// During a drag, lineTo still holds the value from the previous mouse-up, since only
			// MouseUp updates it.
			SelectLine(lineFrom,lineTo);

		}

		private void lstbLineNumber_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int selectedLineNumber=lstbLineNumber.SelectedIndex+1;
			lineTo=selectedLineNumber;
		}
		#endregion
	}
}
