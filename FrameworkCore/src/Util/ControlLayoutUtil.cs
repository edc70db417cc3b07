/*
 * Positions WinForms controls, in pixels, relative to one another and to their parent. Helpers
 * compute the next coordinate after a control, read or set a control's centre, lay out arrays of
 * controls in a row or column from a border margin or centred in the parent, and give every
 * control one shared coordinate. The array methods use the first control as the reference: its
 * Parent supplies the size to centre in, and each later control is placed after its predecessor,
 * so array order is screen order. A null or empty array prints a message and changes nothing.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

using Framework.Core.Logger;


namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for ControlLayoutUtil.
	/// </summary>
	public sealed class ControlLayoutUtil
	{
		public ControlLayoutUtil(){}

		public const int CLOSE_DISTANCE_TO_BORDER = 6;
		public const int H_DISTANCE_TO_BORDER = 30;
		public const int V_DISTANCE_TO_BORDER = 20;
		public const int CONTROLS_H_DISTANCE = 10;
		public const int CONTROLS_V_DISTANCE = 10;




		/// <summary>
		/// For example, a previous control with Top 20, Height 25 and distance 10 gives 55.
		/// </summary>
		public static int CalculateNextTop(Control preControl, int distance)
		{
			int lastBottom = preControl.Top + preControl.Height;

			int nextTop = lastBottom + distance;

			return nextTop;
		}

		/// <summary>
		/// The horizontal counterpart: Left 30, Width 80 and distance 10 give 120.
		/// </summary>
		public static int CalculateNextLeft(Control preControl, int distance)
		{
			int lastBottom = preControl.Left + preControl.Width;

			int nextLeft = lastBottom + distance;

			return nextLeft;
		}

		//positioning
		public static Point GetCenterPoint(Control control)
		{
			return new Point( control.Left + control.Width/2,
				control.Top + control.Height/2);

		}

		/// <summary>
		/// Halving uses integer division, so a width of 75 subtracts 37.
		/// </summary>
		public static void SetCenterPoint(Control control, Point point)
		{
			int left= point.X  - control.Width/2;
			int top = point.Y  -control.Height/2;

			control.Left = left;
			control.Top = top;
		}



		public static void ArrangHTop(Control[] controls)
		{
			if (controls == null || controls.Length <=0)
			{
				Console.WriteLine("No controls will be arranged!");
				return ;
			}
			// The first control sits 30 px from the left, and each following control starts 10 px
			// after the previous right edge. Top is left unchanged.
			controls[0].Left = H_DISTANCE_TO_BORDER;
			for (int i = 1; i < controls.Length; i++)
			{
				controls[i].Left = controls[i-1].Left + controls[i-1].Width + 10;
			}
			return ;
		}




		public static void ArrangeVTop(Control[] controls)
		{
			if (controls == null || controls.Length <=0)
			{
				Console.WriteLine("No controls will be arranged!");
				return ;
			}
			// The vertical form starts 20 px from the top and leaves a 10 px gap between controls.
			controls[0].Top = V_DISTANCE_TO_BORDER;
			for (int i = 1; i < controls.Length; i++)
			{
				controls[i].Top = controls[i-1].Top + controls[i-1].Height + 10;
			}
			return ;
		}

		public static void AlignVByFirst(Control[] controls)
		{
			if (controls == null || controls.Length <=0)
			{
				Console.WriteLine("No controls will be aligned!");
				return ;
			}
			// Every control takes the first control's Left, including the first itself, which
			// keeps its position.
			Control firstCtrl = controls[0];
			foreach(Control ctrl in controls)
			{
				ctrl.Left = firstCtrl.Left;
			}
		}

		public static void ArrangeHCenter(Control[] controls)
		{
			if (controls == null || controls.Length <=0)
			{
				Console.WriteLine("No controls will be arranged!");
				LogManager.Instance.GetLogger().
					Debug(typeof(ControlLayoutUtil),"No controls will be arranged!");
				return ;

			}

			
			// The first control's Parent is used for all of them; a null Parent throws
			// NullReferenceException.
			Control parent =controls[0].Parent;

			int parentWidth = 0;
			int totalWidth = 0;

			parentWidth = parent.Width;
		
			foreach(Control ctrl in controls)
			{
				totalWidth += (ctrl.Width + CONTROLS_H_DISTANCE);
			}	

			// Each control adds its width plus 10, and one more 10 is added here. For example,
			// with a parent 400 wide and two controls 100 wide, the total is 230, the first Left
			// is 85 and the second Left is 195.
			totalWidth += CONTROLS_H_DISTANCE;
			//set the position of the first control
			controls[0].Left = (parentWidth-totalWidth)/2;

			//then set the other control with its previous control
			for (int i = 1; i < controls.Length; i++)
			{
				controls[i].Left = controls[i-1].Left + controls[i-1].Width + 10;
			}
		}



		public static void AlignHCenter(Control[] controls)
		{
			if (controls == null || controls.Length <=0)
			{
				Console.WriteLine("No controls will be aligned!");
				return ;
			}
			Control first = controls[0] ;
			Control parent =first.Parent;
			// Top is computed from the first control's height only, and every control gets that
			// same Top.
			int top = (parent.Height - first.Height ) /2;

			foreach(Control ctrl in controls)
			{
				ctrl.Top = top ;
			}
		}

		//v cernter
		public static void ArrangeVCenter(Control[] controls)
		{
			if (controls == null || controls.Length <=0)
			{
				Console.WriteLine("No controls will be arranged!");
				return ;

			}
			
			Control parent =controls[0].Parent;

			int parentHeight = 0;
			int totalHeight = 0;

			parentHeight = parent.Height;
		
			foreach(Control ctrl in controls)
			{
				totalHeight += (ctrl.Height + CONTROLS_V_DISTANCE);
			}	

			// The vertical counterpart of the horizontal total: heights plus 10 each, plus one
			// more 10.
			totalHeight += CONTROLS_V_DISTANCE;
			//set the position of the first control
			controls[0].Top = (parentHeight-totalHeight)/2;

			//then set the other control with its previous control
			for (int i = 1; i < controls.Length; i++)
			{
				controls[i].Top = controls[i-1].Top + controls[i-1].Height + 10;
			}
		}




		public static void AlignVCenter(Control[] controls)
		{
			if (controls == null || controls.Length <=0)
			{
				Console.WriteLine("No controls will be aligned!");
				return ;
			}

			Control first = controls[0] ;
			Control parent =first.Parent;
			// Left is computed from the first control's width only, and every control gets that
			// same Left.
			int left = (parent.Width - first.Width ) /2;

			foreach(Control ctrl in controls)
			{
				ctrl.Left = left ;
			}
		}


		/// <summary>
		/// With one control the total is its width plus 20. A parent 300 wide and a control 100
		/// wide give Left 90.
		/// </summary>
		public static  void ArrangeHCenter(Control control)
		{
			Control[] controls = new Control[ 1 ];
			controls[0] = control;
			ArrangeHCenter(controls);
		}

		public static  void ArrangeVCenter(Control control)
		{
			Control[] controls = new Control[ 1 ];
			controls[0] = control;
			ArrangeVCenter(controls);
		}

		/// <summary>
		/// Each pass sets only one axis, so the two passes do not undo each other.
		/// </summary>
		public static void ArrangeCenter(Control[] controls)
		{
			ArrangeHCenter (controls);
			ArrangeVCenter (controls);
		}



		//split the space between two controls evenly by jumper control
		//jumper control will be flexible
		public static void FillHCenter(Control leftControl,Control jumper, Control rightControl)
		{
			// The distance is the gap between the left control's right edge and the right
			// control's Left; zero or overlap leaves the jumper where it is.
			int distance = rightControl.Left - (leftControl.Left + leftControl.Width);
			if (distance <= 0)
				return;

			// For example, a left control with Left 10 and Width 50 and a right control at Left
			// 160 give distance 100 and centre X 110. Y is the left control's vertical centre.
			Point jumpCenter = new Point( rightControl.Left - (distance/2),
				leftControl.Top + leftControl.Height/2);

			SetCenterPoint(jumper, jumpCenter);
		}


	}
}
