/*
 * Draws on a Graphics supplied by the caller. The separator is two one-pixel lines in system
 * colours, dark with light directly below, which gives an etched look. The border helpers draw a
 * plain or rounded rectangle, and the brace helpers draw three sides of a rectangle, leaving the
 * right or the left side open.
 */
using System.Drawing;

namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for DrawUtil.
	/// </summary>
	public class DrawUtil
	{
		public DrawUtil()
		{
		}

		public static void DrawUISeperateLine(Graphics g, int x1, int y1, int x2, int y2)
		{
			g.DrawLine(SystemPens.ControlDarkDark, x1, y1, x2, y2) ;
			g.DrawLine(SystemPens.ControlLightLight, x1, y1 + 1, x2, y2 + 1) ;
		}

		public static void DrawBorder(Graphics g, Rectangle rect, Color color, int borderWidth)
		{
			Pen borderPen = new Pen(color, borderWidth);
			// A GDI+ pen wider than one pixel straddles the outline, so half of borderWidth falls
			// outside rect.
			g.DrawRectangle(borderPen, rect);
		}

		/// <summary>
		/// Only the Width and Height of pointsRect are read, and every shape is placed from (0,0)
		/// of g.
		/// </summary>
		public static void DrawSmoothBorder(Graphics g,Rectangle pointsRect,
        Color backColor,Color borderColor,int borderWidth, int angleRadius, bool fill)
		{
			// diameter holds angleRadius and width holds twice that value, the bounding size of
			// each corner arc. For example, with a 100x60 rect, borderWidth 1 and radius 10,
			// controlWidth is 98, controlHeight is 58, and the arc boxes are 20x20 at (0,0),
			// (88,0), (88,48) and (0,48).
			int diameter = angleRadius;
			int width = diameter*2 ;

			int controlWidth  = pointsRect.Width-borderWidth*2;
			int controlHeight = pointsRect.Height-borderWidth*2;

			Pen borderPen = new Pen(borderColor,borderWidth);
			Brush brushColor = new SolidBrush(backColor);

			if (fill)
			{
				// Start angles 180, 270, 0 and 90, each sweeping 90 degrees, fill the top-left,
				// top-right, bottom-right and bottom-left corners in turn.
				g.FillPie(brushColor,0,0,width,width,180,90);
				g.FillPie(brushColor,controlWidth-diameter,0 ,width,width,270,90);
				g.FillPie(brushColor,controlWidth-diameter,controlHeight-diameter,width,width,0,90);
				g.FillPie(brushColor,0,controlHeight-diameter,width,width,90,90);

				// The three rectangles cover the central band and the left and right strips
				// between the corner arcs.
				g.FillRectangle(brushColor,diameter,0,controlWidth-diameter,controlHeight+diameter);
				g.FillRectangle(brushColor,0,diameter,diameter,controlHeight-diameter);
				g.FillRectangle(brushColor,controlWidth,diameter,diameter,controlHeight-diameter);
			}
			g.DrawArc(borderPen,0,0,width,width,180,90);
			g.DrawArc(borderPen,controlWidth-diameter,0 ,width,width,270,90);
			g.DrawArc(borderPen,controlWidth-diameter,controlHeight-diameter,width,width,0,90);
			g.DrawArc(borderPen,0,controlHeight-diameter,width,width,90,90);

			// The edges join the arc ends. The right edge sits at controlWidth plus radius, which
			// is the right side of the right-hand arc boxes.
			g.DrawLine(borderPen,diameter,0,controlWidth,0);
			g.DrawLine(borderPen,diameter,controlHeight+diameter,controlWidth,controlHeight+diameter);
			g.DrawLine(borderPen,0,diameter,0,controlHeight);
			g.DrawLine(borderPen,controlWidth+diameter,diameter,controlWidth+diameter,controlHeight);
		}

		/// <summary>
		/// Draws the top, bottom and left sides, leaving the right side open.
		/// </summary>
		public static void DrawLeftBrace(Graphics g, Rectangle r , Pen pen)
		{
			Point LeftTop     = new Point(r.Left, r.Y);
			Point RightTop    = new Point(r.Left+ r.Width, r.Y);
			Point RightBottom = new Point(r.Left+ r.Width, r.Y+r.Height);
			Point LeftBottom  = new Point (r.Left, r.Y+r.Height);

			g.DrawLine(pen, LeftTop, RightTop);
			g.DrawLine(pen, RightBottom,LeftBottom);
			g.DrawLine(pen, LeftBottom, LeftTop);
		}

		/// <summary>
		/// Draws the top, right and bottom sides, leaving the left side open.
		/// </summary>
		public static void DrawRightBrace(Graphics g, Rectangle r , Pen pen)
		{
			Point LeftTop     = new Point(r.Left, r.Y);
			Point RightTop    = new Point(r.Left+ r.Width, r.Y);
			Point RightBottom = new Point(r.Left+ r.Width, r.Y+r.Height);
			Point LeftBottom  = new Point (r.Left, r.Y+r.Height);

			g.DrawLine(pen, LeftTop, RightTop);
			g.DrawLine(pen, RightTop,RightBottom);
			g.DrawLine(pen, RightBottom, LeftBottom);
		}
	}
}
