/*
 * For each CompareResultItem in SyncResultList, draws a brace over a line range at the left edge
 * and another over the matching range at the right edge. A line joins the midpoints of the two
 * braces. Init must run before painting because it creates the pen, and LineColor is read only
 * there. Until both the pen and the list exist, each paint logs a warning and draws nothing.
 * LineHeight turns line numbers into pixels, and LeftStartPos and RightStartPos shift each side
 * upward.
 */
using System.Drawing;
using System.Windows.Forms;
using Framework.Core.Logger;
using Framework.Core.Services.SyncService;
using Framework.Core.Util;

namespace MiroLio.Main.Views
{
	public class SyncPanel : Panel
	{
		private const int BRACE_WIDTH = 4;
		
		private Pen pen;
		
		private Color lineColor = System.Drawing.Color.Black;
		private int lineHeight = 0;
		private int leftStartPos = 0;
		private int rightStartPos = 0;
		
		private System.Collections.ArrayList syncResultList = null;  // 含有要联接的CompareResultItem

		public SyncPanel()
		{
			// Double buffering, with all painting done in WM_PAINT, keeps the braces from
			// flickering on redraw.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}
		
		public Color LineColor
		{
			get { return lineColor; }
			set { lineColor = value; }
		}
		
		public int LineHeight
		{
			get { return lineHeight; }
			set { lineHeight = value; }
		}
		
		public System.Collections.ArrayList SyncResultList
		{
			get { return syncResultList; }
			set { syncResultList = value; }
		}
		
		public int LeftStartPos
		{
			get { return leftStartPos; }
			set { leftStartPos = value; }
		}
		
		public int RightStartPos
		{
			get { return rightStartPos; }
			set { rightStartPos = value; }
		}
		
		public void Init()
		{
			this.BorderStyle = BorderStyle.FixedSingle;
			pen = new Pen(LineColor, 1);
		}
		
		// 必须在OnPaint中调用，否则不会有效
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			if (syncResultList == null || pen == null)
			{
				LogManager.Instance.GetLogger().Warning(this, "Not correctly initialized!");
				return;
			}

			for (int i = 0; i < syncResultList.Count; i++)
			{
				CompareResultItem ci = (CompareResultItem)syncResultList[i];
				Rectangle leftRec = CalcLeftRectangle(ci.Left.From, ci.Left.To);
				// The right braces stand at the panel's right edge, whatever part is repainted.
				Rectangle rightRec = CalcRightRectangle(this.ClientSize.Width, ci.Right.From, ci.Right.To);
				
				DrawUtil.DrawRightBrace(e.Graphics, leftRec, pen);
				DrawUtil.DrawLeftBrace(e.Graphics, rightRec, pen);
							
				// 计算连接线
				Point p1 = new Point(leftRec.Width, leftRec.Top + (leftRec.Height / 2));
				// The left brace starts at X 0, so its width is also its right edge, where the
				// joining line begins.
				Point p2 = new Point(rightRec.Left, rightRec.Top + (rightRec.Height / 2));
				e.Graphics.DrawLine(pen, p1, p2);
			}
		}
		
		/// <summary>
		/// Maps an inclusive line range to a brace rectangle. With LineHeight 15, from 2, to 4 and
		/// LeftStartPos 10, it gives X 0, Y 20, width 4 and height 45.
		/// </summary>
		private Rectangle CalcLeftRectangle(int from, int to)
		{
			int posX = 0;  
			int posY = LineHeight * from - LeftStartPos;
			int height = LineHeight * (to - from + 1);
			Rectangle ret = new Rectangle(posX, posY, BRACE_WIDTH, height);
			return ret;
		}
		
		private Rectangle CalcRightRectangle(int panelWidth, int from, int to)
		{
			int posX = panelWidth - BRACE_WIDTH; 
			int posY = LineHeight * from - RightStartPos;
			int height = LineHeight * (to - from + 1);
			Rectangle ret = new Rectangle(posX, posY, BRACE_WIDTH, height);
			return ret;
		}
	}
}
