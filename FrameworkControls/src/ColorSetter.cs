/*
 * Shows a colour swatch inside a two-line sunken frame, and lets the user pick a new colour by
 * clicking it. The frame and swatch rectangles are recomputed in OnResize and drawn after every
 * window message in WndProc, through a Graphics taken from CreateGraphics once the handle exists.
 * A click seeds the ColorDialog with the current colour, and OK stores the choice and refreshes so
 * the swatch is redrawn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Framework.Controls
{
	public class ColorSetter : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		internal System.Windows.Forms.ColorDialog ColorDialog;
		#region Color Fields
		private int penWidth;
		private Graphics g;
		/// <summary>
		/// Pen widths come from mBorderWidth once, in the constructor, so setting BorderWidth later
		/// does not change them.
		/// </summary>
		private Pen pen1, pen2, penColor;
		private Rectangle rectFull1, rectFull2, rectColor;
		Color currentColor;
		int mBorderWidth=1;
		#endregion
		/// <summary>
		/// The control draws a sunken frame and the colour swatch inside it.
		/// </summary>
		public ColorSetter()
		{
			InitializeComponent();
			penWidth = mBorderWidth;
			pen1 = new Pen(SystemColors.ControlDark, penWidth);
			pen2 = new Pen(SystemColors.ControlLightLight, penWidth);
			penColor = new Pen(SystemColors.ControlText, penWidth);
			this.Load += new EventHandler(ColorSetter_Load);
			this.Click += new EventHandler(ColorSetter_Click);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Each rectangle is inset from the previous one, for example at 64x24: frame
			// 0,0,63,23, inner frame 1,1,61,21, swatch 4,4,55,15.
			rectFull1 = new Rectangle(0, 0, Width - 1, Height - 1);
			rectFull2 = new Rectangle(1, 1, Width - 3, Height - 3);
			rectColor = new Rectangle(4, 4, Width - 9, Height - 9);
			// Before the handle exists, OnHandleCreated supplies the Graphics instead.
			if (IsHandleCreated)
				g = CreateGraphics();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			g = CreateGraphics();
		}

		#region Dispose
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ColorDialog = new System.Windows.Forms.ColorDialog();
			this.ColorDialog.SolidColorOnly = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.Name = "ColorSetter";
			this.Size = new System.Drawing.Size(168, 72);
		}
		#endregion
		#region Public Properties

		public Color Color
		{
			get { return currentColor; } 
			// Setting the colour does not repaint by itself; the next window message draws it.
			set { currentColor = value; } 
		}
		public int BorderWidth
		{
			get{return mBorderWidth;}
			set{mBorderWidth=value;}
		}
		public bool FullOpen
		{
			get { return ColorDialog.FullOpen; } 
			set { ColorDialog.FullOpen = value; } 
		}		

		public bool AnyColor
		{
			get { return ColorDialog.AnyColor; } 
			set { ColorDialog.AnyColor = value; } 
		}
		#endregion
		#region Form Events

		private void ColorSetter_Load(object sender, System.EventArgs e)
		{
			// Overrides the 168x72 designer size each time the control loads.
			this.Size = new Size(64,24);
		}
		
		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);
			// Stays null until the handle is created, so messages before then draw nothing.
			if(g != null)
			{
				g.DrawRectangle(pen1, rectFull1);				
				g.DrawRectangle(pen2,rectFull2);
				// The swatch is filled first so its outline stays visible on top.
				g.FillRectangle(new SolidBrush(currentColor), rectColor);
				g.DrawRectangle(penColor, rectColor);
			}
		
		}
		#endregion
		#region Form Events

		private void ColorSetter_Click(object sender, System.EventArgs e)
		{
			
			// Opens the dialog on the current colour rather than its previous choice.
			this.ColorDialog.Color = currentColor;
			DialogResult dr = this.ColorDialog.ShowDialog();
			
			if(dr == DialogResult.OK)
			{
				
				currentColor = ColorDialog.Color;
				// Refresh forces paint messages, and WndProc then draws the new swatch.
				this.Refresh();
			}
		}
		#endregion
	}
}
