/*
 * Owner-drawn status bar panel that paints its text centered vertically and aligned by its
 * Alignment, then draws a one-pixel border. AbstractStatusBar calls DrawPanel for it. The
 * StringFormat is reused across paints and disposed together with the panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Core.Services.StatusService
{
	/// <summary>
	/// Extended Status Bar Panel
	/// </summary>
	public class ExStatusBarPanel : StatusBarPanel
	{
		private StringFormat sFormat = new StringFormat();

		public ExStatusBarPanel()
		{
			// OwnerDraw makes the status bar raise DrawItem for this panel; the built-in border is
			// off because DrawBorder draws its own.
			this.Style = StatusBarPanelStyle.OwnerDraw;
            this.BorderStyle = StatusBarPanelBorderStyle.None;
            this.sFormat.LineAlignment = StringAlignment.Center;
		}

		protected virtual void DrawBorder(StatusBarDrawItemEventArgs drawEventArgs)
		{
			// Width and Height minus 1 keep the right and bottom edges inside the bounds; for 100
			// by 20 bounds the right edge is drawn at X + 99.
			drawEventArgs.Graphics.DrawRectangle(
				SystemPens.ControlDark,
				new Rectangle(
				drawEventArgs.Bounds.X   , 
				drawEventArgs.Bounds.Y   , 
				drawEventArgs.Bounds.Width  - 1, 
				drawEventArgs.Bounds.Height - 1));
		}

		public virtual void DrawPanel(StatusBarDrawItemEventArgs drawEventArgs)
		{
			Graphics graph = drawEventArgs.Graphics;

			// Converts the panel's HorizontalAlignment into the matching StringFormat alignment
			// before each paint.
			switch (this.Alignment)
			{
				case HorizontalAlignment.Left:
					this.sFormat.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Center:
					this.sFormat.Alignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Right:
					this.sFormat.Alignment = StringAlignment.Far;
					break;
			}

			// Draw Text
            graph.DrawString(this.Text, drawEventArgs.Font, 
                SystemBrushes.ControlText, (RectangleF) drawEventArgs.Bounds, this.sFormat);

			// Draw Border
			this.DrawBorder(drawEventArgs);
		}

		/// <summary>
		/// Disposes the StringFormat only on an explicit dispose, then lets the base class clean
		/// up.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
            {
				this.sFormat.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
