/*
 * Flat-style button whose OnPaint first outlines the paint clip rectangle in the light system
 * control color, then runs base painting; subclasses can override DrawBorder.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls.Common
{
	/// <summary>
	/// Summary description for ExButton.
	/// </summary>
	public class ExButton : Button
	{
		public ExButton()
		{
			this.FlatStyle = FlatStyle.Flat;
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			DrawBorder(pevent);
			base.OnPaint (pevent);
		}

		protected virtual void DrawBorder(PaintEventArgs drawEventArgs)
		{
			// draw Border
			drawEventArgs.Graphics.DrawRectangle(
				SystemPens.ControlLight, drawEventArgs.ClipRectangle);
		}
	}
}
