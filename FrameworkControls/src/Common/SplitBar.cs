/*
 * Panel used as a splitter. Its Center property reads or moves the horizontal or vertical
 * midpoint, depending on SplitStyle, and mouse down and mouse up toggle isDraged for subclasses.
 * Setting SplitStyle only stores the value; the thickness handler runs on the control's
 * StyleChanged event, not on that setter.
 */
using System;
using System.Windows.Forms;

namespace Framework.Controls.Common
{
	/// <summary>
	/// Summary description for SplitBar.
	/// </summary>
	public class SplitBar : Panel
	{
		private const int DEFAULT_WIDTH = 4;
		private SplitBarStyle splitStyle = SplitBarStyle.VSplit;
		private int hCenter = 0;
		private int vCenter = 0;
		protected bool isDraged = false;

		public SplitBar()
		{
			// Halves of the starting size; Center's setter keeps them in step afterwards, but
			// resizing does not.
			hCenter = Height / 2;
			vCenter = Width / 2;

			// Suppose VSplit
			this.Cursor = Cursors.VSplit;

			this.StyleChanged += new EventHandler(SplitBar_StyleChanged);
			this.MouseDown += new MouseEventHandler(SplitBar_MouseDown);
			this.MouseUp += new MouseEventHandler(SplitBar_MouseUp);
			this.MouseMove += new MouseEventHandler(SplitBar_MouseMove);
		}

		// ============ property begin =============
		public int Center
		{
			get 
			{
				if (splitStyle == SplitBarStyle.HSplit) {return hCenter;}
				else if (splitStyle == SplitBarStyle.VSplit) {return vCenter;}
				else return 0;
			}
			set 
			{
				if (splitStyle == SplitBarStyle.HSplit)
				{
					hCenter = value;
					this.Top = value - this.Height / 2;
				}
				else if (splitStyle == SplitBarStyle.VSplit)
				{
					vCenter = value;
					// Offsets by half the thickness so the bar's middle lands on the value: a bar
					// 4 pixels wide with Center 100 gets Left 98.
					this.Left = value - this.Width / 2;
				}
			}
		}

		public SplitBarStyle SplitStyle
		{
			get { return splitStyle; }
			set { splitStyle = value; }
		}
		// ============= property end ==============

		private void SplitBar_StyleChanged(object sender, EventArgs e)
		{
			if (splitStyle == SplitBarStyle.HSplit)
				this.Width = SplitBar.DEFAULT_WIDTH;
			else if (splitStyle == SplitBarStyle.VSplit)
				this.Height = SplitBar.DEFAULT_WIDTH;
		}

		private void SplitBar_MouseDown(object sender, MouseEventArgs e)
		{
			// Set draged flag
			isDraged = true;
		}

		private void SplitBar_MouseUp(object sender, MouseEventArgs e)
		{
			// Reset draged flag
			isDraged = false;
		}

		private void SplitBar_MouseMove(object sender, MouseEventArgs e)
		{
		}
	}
}
