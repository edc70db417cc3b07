/*
 * Paints a title bar with DrawUtil.DrawSmoothBorder, in the active-caption color while focused and
 * the dark control color otherwise, and draws the title in white in both states. Mouse down sets
 * OnFocus, whose setter raises focusChanged, and the handler the constructor subscribes
 * invalidates and repaints at once. OnResize copies the client area into both drawing rectangles,
 * and OnTextChanged caches the text with two leading spaces.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using Framework.Core.Util;

namespace Framework.Controls.Common
{
	/// <summary>
	/// PanelBar 的摘要说明。
	/// </summary>
	public class PanelBar : Control
	{
		private EventHandler focusChangedHandler = null;
		public event EventHandler focusChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { focusChangedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { focusChangedHandler -= value; }
		}

		public bool OnFocus
		{
			get { return onFocus; }
			// Raises focusChanged on every set, even when the value does not change; the handler
			// is not null as long as the constructor's subscription stays in place.
			set 
			{ 
				onFocus = value; // handle focus changed event
				focusChangedHandler(this, new EventArgs());
			}
		}

		private System.ComponentModel.Container components = null;
		private bool onFocus = true;
		private int angleRadius = 3;
		private string txtTitle = string.Empty;
		/// <summary>
		/// Both rectangles are set only in OnResize, which copies ClientRectangle into each of
		/// them.
		/// </summary>
		private Rectangle clientRect;
		private Rectangle pointsRect;

		public PanelBar()
		{
			InitializeComponent();

			focusChanged += new EventHandler(OnFocusChanged);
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


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PanelBar
			// 
			this.Name = "PanelBar";
			this.Size = new System.Drawing.Size(292, 36);
			this.SetStyle(ControlStyles.DoubleBuffer, true); 
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); 
			this.ResumeLayout();
		}
		#endregion
	
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
	
			Graphics g = e.Graphics;
			if (onFocus)
			{
				DrawUtil.DrawSmoothBorder(
					g, pointsRect, SystemColors.ActiveCaption, 
					Color.Indigo, 1, angleRadius, true);
				g.DrawString(txtTitle, Font, new SolidBrush(Color.White), clientRect);
			}
			else
			{
				DrawUtil.DrawSmoothBorder(
					g, pointsRect, SystemColors.ControlDarkDark, 
					Color.Indigo, 1, angleRadius, false);
				g.DrawString(txtTitle, Font, new SolidBrush(Color.White), clientRect);
			}
		}
		/// <summary>
		/// The border and the title fill the whole bar.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			pointsRect = ClientRectangle;
			clientRect = ClientRectangle;
		}
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			txtTitle = "  " + Text;
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			OnFocus = true;
		}
		private void OnFocusChanged(object sender, EventArgs e)
		{
			Invalidate(true);
			// Update paints the invalidated area right away instead of waiting for the next paint
			// message.
			Update();
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
		}
	}
}
