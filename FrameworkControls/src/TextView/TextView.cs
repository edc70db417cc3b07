/*
 * Draws the lines of a BasicTextView row by row with its own vertical and horizontal scroll bars,
 * and paints ValueRegions behind them as filled boxes or single lines. OnResize, also reached on
 * each document change, calls ReCalculate to size the scroll ranges from the longest line times
 * CHAR_WIDTH and the line count times lineHeight. It then places the bars by their dock settings.
 * OnPaint offsets everything by the two scroll values, and any change of a scroll value repaints
 * the view.
 */
using System;
using System.Drawing;
using Framework.Core.Util;
using System.Windows.Forms;
using Framework.Core.Logger;

namespace Framework.Controls.TextView
{
	/// <summary>
	/// Summary description for TextView.
	/// </summary>
	public sealed class TextView : BasicTextView
	{
		#region constructors and destructors
		private VScrollBar vScrollBar=new VScrollBar();
        /// <summary>
        /// OnResize places None as Right; the horizontal bar's None likewise counts as Bottom.
        /// </summary>
        private ScrollBarDock vScrollBarDock = ScrollBarDock.None;
		private HScrollBar hScrollBar=new HScrollBar(); 
        private ScrollBarDock hScrollBarDock = ScrollBarDock.None; 
		private Color lineBorderColor = Color.Blue;
		private Color lineBackColor = Color.FromArgb(225, 239, 255);
		
        
		public TextView()
		{
			base.BorderStyle=BorderStyle.FixedSingle;
            this.BackColor = SystemColors.Info;
			base.FontChanged += new EventHandler(TextView_FontChanged);
            this.SetStyle(ControlStyles.DoubleBuffer , true);
            SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// Row height in pixels is the font height plus two, for example 15 for a 13-pixel
			// font; it is recomputed when the font changes.
			lineHeight=Font.Height+2;
			textWidth = base.ClientSize.Width-4;
			
			//hScrollBar
			hScrollBar.Maximum = 0;
			hScrollBar.ValueChanged +=new EventHandler(hScrollBar_ValueChanged);
			hScrollBar.SmallChange=lineHeight;
			// Initial steps are one and four rows; ReCalculate may later set LargeChange to the
			// visible width or height.
			hScrollBar.LargeChange=lineHeight*4;
			base.Controls.Add(hScrollBar);
			
			//vScrollBar
			
			vScrollBar.Maximum=0;
			vScrollBar.ValueChanged +=new EventHandler(vScrollBar_ValueChanged);
			vScrollBar.SmallChange=lineHeight;
			vScrollBar.LargeChange=lineHeight*4;
			base.Controls.Add(vScrollBar);
			
			borderPen  = new Pen(Color.Blue);
			textBrush  = new SolidBrush(SystemColors.ControlText);
			backBrush = new SolidBrush(Color.FromArgb(225, 239,255)) ;
		}

		private void vScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		private void hScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}
		#endregion
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
		}
        public Framework.Core.Services.SyncService.ValueRegion[] ValueRegions
		{
			get{return valueRegions;}set{valueRegions=value;}
		}
        public VScrollBar VScrollBar
		{
			get{return vScrollBar;}set{vScrollBar=value;}
		}
        public ScrollBarDock VScrollBarDock
        {
            get { return vScrollBarDock; }
            set { vScrollBarDock = value; }
        }
        public HScrollBar HScrollBar
		{
			get{return hScrollBar;}set{hScrollBar=value;}
		}
        public ScrollBarDock HScrollBarDock
        {
            get { return hScrollBarDock; }
            set { hScrollBarDock = value; }
        }
		public Color LineBorderColor
		{
			get{return lineBorderColor;}set{lineBorderColor = value;borderPen  = new Pen(lineBorderColor);}
		}
		public Color LineBackColor
		{
			get{return lineBackColor;}set{lineBackColor = value;backBrush = new SolidBrush(lineBackColor) ;}
		}
		#region variables and properties
		private Framework.Core.Services.SyncService.ValueRegion[] valueRegions=null;
		private Rectangle textRect=new Rectangle();
		private int lineHeight = 0;
		private int textWidth = 0;
		

		private Pen borderPen = null;
		private Brush backBrush = null;
		#endregion
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize (eventargs);
			// Skips layout while the client area has no width or height.
			if(base.ClientSize.Width<=0 || base.ClientSize.Height<=0) return;
			ReCalculate();

			if(vScrollBar!=null)
			{
				if(VScrollBarDock==ScrollBarDock.Left)
				{
					vScrollBar.Left=0;
					// With the bar docked left, text starts to its right; for the other docks,
					// textRect.X is not set here.
					textRect.X=vScrollBar.Width;
				}
				else if(VScrollBarDock==ScrollBarDock.Right || VScrollBarDock==ScrollBarDock.None)
					vScrollBar.Left=base.ClientSize.Width-vScrollBar.Width;
				vScrollBar.Height=base.ClientSize.Height-hScrollBar.Height;
			}
			if(hScrollBar!=null)
			{
				if(HScrollBarDock==ScrollBarDock.Top)
				{
					hScrollBar.Top=0;
					textRect.Y=hScrollBar.Height;
				}
				else if(HScrollBarDock==ScrollBarDock.Bottom || HScrollBarDock==ScrollBarDock.None)
					hScrollBar.Top=base.ClientSize.Height-hScrollBar.Height;
				hScrollBar.Left=0;
				hScrollBar.Width=base.ClientSize.Width;
			}
		}
		private void ReCalculate()
		{
			LogManager.Instance.GetLogger().Debug(this,"ReCalculate ");
			textRect.Width = 0;
			textRect.Height=0;
		
			// Pixel width of the longest line at a fixed 14 per character; for example, 30
			// characters give 420.
			textWidth = (StringUtil.GetMaxLength(Lines,true))*CHAR_WIDTH;
			int viewHeight = base.ClientSize.Height - hScrollBar.Height;
			int viewWidth = base.ClientSize.Width - vScrollBar.Width;

			// Text narrower than the panel is widened to fill it and the bar is hidden; with a
			// 300-pixel panel, 420 pixels keeps the bar visible.
			if(textWidth < base.ClientSize.Width)
			{
				textWidth  = base.ClientSize.Width;
				hScrollBar.Visible = false;
			}
			else if(viewWidth >=0)
			{
				hScrollBar.Visible = true;
			}
			hScrollBar.Maximum = textWidth;
			// LargeChange equals the visible width, so the bar's highest reachable Value is
			// Maximum minus that width plus one.
			hScrollBar.LargeChange = viewWidth;

			textRect.Width = textWidth;
		
	
			int textHeight = 0;
			// Null or empty Lines give height 0; 50 lines at 15 pixels give 750.
			if(lines!=null && lines.Length!=0) textHeight =lineHeight*Lines.Length ;
			textRect.Height=textHeight;
		
			int maxScroll=0;
			if(textHeight<viewHeight) vScrollBar.Visible=false;

			else if(viewHeight>=0)
			{
				maxScroll=textHeight-viewHeight;
				// With a 300-pixel view and 750 pixels of text, Value can reach 451, which brings
				// the last row to the bottom.
				vScrollBar.LargeChange=viewHeight;
				vScrollBar.Maximum=textHeight;
				vScrollBar.Visible=true;
			}
				
		}
		private void HideScrollBar(bool hScrollBar, bool vScrollBar)
		{
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Graphics g = e.Graphics;
			
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
			
			Framework.Core.Services.SyncService.ValueRegion valueRegion;

			// Drawing's left edge, shifted by the horizontal scroll value and one more pixel; text
			// itself starts after the marker strip.
			int baseLeft = textRect.X-hScrollBar.Value-1;
			int textLeft = baseLeft + LINE_NUMBER_MARKER_WIDTH;
			if(!isLineBackIncludeMarker) baseLeft = baseLeft + LINE_NUMBER_MARKER_WIDTH  ;
		
			Rectangle regionRect = new Rectangle(baseLeft,0,textWidth,0);
			
			for(int i=0;ValueRegions!=null &&i<ValueRegions.Length;i++)
			{
				valueRegion = ValueRegions[i];
				// From and To index rows the same way as Lines, so a region's top moves with the
				// vertical scroll like the text.
				regionRect.Y = valueRegion.From*lineHeight - vScrollBar.Value;
			
				// A region whose To is below From is drawn as one border line at the top of row
				// From, not as a box.
				if(valueRegion.To < valueRegion.From) //line
					g.DrawLine(borderPen,regionRect.X,regionRect.Y,regionRect.Width,regionRect.Y);
				else //rect
				{
					// To is inclusive: From 2 and To 4 give three rows, 45 pixels at 15 per row.
					regionRect.Height = ((valueRegion.To-valueRegion.From+1)*lineHeight);
					g.FillRectangle(backBrush,regionRect);
					g.DrawRectangle(borderPen,regionRect);
				}
			}
			
		
			Rectangle rect = new Rectangle(textLeft,0,textWidth,lineHeight);
			for(int i=0;Lines!=null && i<Lines.Length;i++)
			{
				// Row i sits one pixel below its slot; with 15-pixel rows and a scroll of 30, row
				// 3 is drawn at y 16.
				rect.Y = i*lineHeight  +1 - vScrollBar.Value;
				g.DrawString(Lines[i],Font,this.textBrush,rect);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e);
			
			// Turning the wheel down (a negative delta, usually 120 per notch) scrolls down, in
			// pixels, kept within the bar's range.
			int maxValue = Math.Max(vScrollBar.Minimum, vScrollBar.Maximum - vScrollBar.LargeChange + 1);
			// For example, Maximum 750 and LargeChange 300 allow up to 451; from 0, one downward
			// notch of -120 gives 120, and turning up at 0 stays at 0.
			vScrollBar.Value = Math.Max(vScrollBar.Minimum, Math.Min(maxValue, vScrollBar.Value - e.Delta));

		}
		protected override void OnDocumentChanged(object sender, EventArgs e)
		{
			base.OnDocumentChanged (sender, e);
			
			try
			{
				// Runs after the base handler's OnResize has recomputed the ranges and returns the
				// view to the top-left; an out-of-range error is shown with both Maximum values.
				vScrollBar.Value = 0;
				hScrollBar.Value = 0;
			}
			catch(Exception ex) 
			{
				Framework.Core.Services.MessageService.MessageService.Instance.ShowError(ex,vScrollBar.Maximum+","+ hScrollBar.Maximum);
			}
		}

		private void TextView_FontChanged(object sender, EventArgs e)
		{
			// Only the row height and steps change here; scroll ranges follow on the next
			// OnResize.
			lineHeight=Font.Height+2;

			hScrollBar.SmallChange=lineHeight;
			hScrollBar.LargeChange=lineHeight*4;

			vScrollBar.SmallChange=lineHeight;
			vScrollBar.LargeChange=lineHeight*4;
		}
	}
}
