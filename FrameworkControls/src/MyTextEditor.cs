/*
 * Hosts a multiline TextBox placed 80 pixels from the left and paints a frame, a divider, a fixed
 * string and a column of line numbers on the control surface behind it. Every text change
 * invalidates the control, so OnPaint recounts textArea.Lines and redraws the numbers. Rows are
 * spaced by font height plus Interval.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls
{
	public class MyTextEditor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textArea;

		/// <summary>
		/// Extra pixels between rows; 0 spaces the rows exactly one font height apart.
		/// </summary>
		private int mInterval=0;
		public int Interval
		{
			get{return mInterval;}
			set{mInterval=value;}
		}
		public MyTextEditor()
		{
			InitializeComponent();
			this.textArea.TextChanged += new System.EventHandler(this.TextAreaTextChanged);
		}
		#region 控件初始化

		/// <summary>
		/// 控件初始化
		/// </summary>
		private void InitializeComponent()
		{
			this.textArea = new System.Windows.Forms.TextBox();
			
			this.SuspendLayout();
			// 
			// textArea
			// 
			this.textArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textArea.Location = new System.Drawing.Point(80, 4);
			this.textArea.Multiline = true;
			this.textArea.Name = "textArea";
			this.textArea.Size = new System.Drawing.Size(252, 160);
			this.textArea.TabIndex = 0;
			
			this.textArea.Text = "textBox";
			this.AutoScroll = true;
			this.Controls.Add(textArea);
			this.Name = "MyTextBox";
			this.Size = new System.Drawing.Size(336, 168);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region 
		#region 重绘
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			int len=30;
			Graphics g=e.Graphics;
			Rectangle rect=e.ClipRectangle;
			// rect1 starts 30 pixels right of the clip for text, and rect2 is the 30-pixel strip
			// on its left for line numbers.
			Rectangle rect1=new Rectangle(rect.X+len,rect.Y,rect.Width,rect.Height);
			Rectangle rect2=new Rectangle(rect.X,rect.Y,len,rect.Height);
			

			//draw border
			DrawBorder(g,rect,2);
			Pen penPeru=new Pen(Color.Peru);
			// The divider's x is rect2.Width, not rect2.Right, so it sits at 30 only when the clip
			// starts at x 0.
			g.DrawLine(penPeru,new Point(rect2.Width,rect2.Top),new Point(rect2.Width,rect2.Height));
			DrawText(g,rect1,"hello");
			// Passing Lines.Length makes DrawLineNum print 1 through that count, a label a line.
			DrawLineNum(g,rect2,textArea.Lines.Length);
		}
		/// <summary>
		/// 当文本改变时，重绘
		/// </summary>
		private void TextAreaTextChanged(object sender, System.EventArgs e)
		{
			// Queues a repaint so the line-number column follows the new line count.
			this.Invalidate();
		}
		/// <summary>
		/// 画边框
		/// </summary>
		private void DrawBorder(Graphics g,Rectangle rect,int borderWidth)
		{
			Pen pen=new Pen(Color.Black,borderWidth);
			g.DrawRectangle(pen,rect);
		}
		/// <summary>
		/// 画文本
		/// </summary>
		public void DrawText(Graphics g,Rectangle rect,string text)
		{

			Pen pen=new Pen(Color.Black);
			int fontHeight=this.Font.Height;
			long count=0;
			// Puts the string one row down from y 0, level with line number 1.
			count=count+fontHeight+Interval;
			
			DrawStringLine(g,text,rect.Left,count);
		}
		/// <summary>
		/// 画行号
		/// </summary>
		public void DrawLineNum(Graphics g,Rectangle rect,long length)
		{
			Pen pen=new Pen(Color.Black);
			int fontHeight=this.Font.Height;
			long count=0;

			// Inclusive bound: length 3 draws "1" to "3", each 12+Interval pixels below the
			// previous.
			for(int i=1; i<=length;i++)
			{
				
				// The step is added before drawing, so with a font height of 13 and Interval 2 the
				// labels land at y 15, 30 and 45, not at 0.
				count=count+fontHeight+Interval;
				DrawStringLine(g,i.ToString(),rect.Left,count);
			}
		}
		/// <summary>
		/// 画字符串
		/// </summary>
		private void DrawStringLine(Graphics g,string str,float x,float y)
		{
			SolidBrush drawBrush = new SolidBrush(this.ForeColor);
			g.DrawString(str,this.Font,drawBrush,x,y);		
		}
		#endregion
		
		#endregion
	}
}
