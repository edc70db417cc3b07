/*
 * A panel that keeps its content both as text and as an array of lines, split by
 * StringUtil.SplitLine when Text is set. Setting Text or Lines raises DocumentChanged. The
 * constructor attaches the panel's own handler to that event, and the handler calls OnResize, so
 * subclasses such as TextView recompute their layout there. The constants give pixel measures that
 * subclasses use for drawing.
 */
using System;
using System.Drawing;
using Framework.Core.Util;
using System.Windows.Forms;

namespace Framework.Controls.TextView
{
	/// <summary>
	/// Summary description for BasicTextView.
	/// </summary>
	public class BasicTextView : Panel
	{
		#region variables and properties
		//extra variables
		
		public const int CHAR_WIDTH = 14;
		/// <summary>
		/// Width in pixels of the marker strip left of the text, used by TextView's paint.
		/// </summary>
		public const int LINE_NUMBER_MARKER_WIDTH = 16;
		public const int LINE_SPACE_HEIGHT = 2;

		#endregion
		#region constructors and destructors
		public BasicTextView()
		{
			DocumentChanged += new EventHandler(OnDocumentChanged);
		}
		#endregion
		#region  data variables and properties definition
		protected string text = null;
		protected string[] lines = null;
		protected Color textColor = SystemColors.ControlText;
		protected Brush textBrush = null;
		protected bool isLineBackIncludeMarker = false;

		#endregion
		#region public access properties and events
		public event EventHandler DocumentChanged;
		/// <summary>
		/// Setting Lines instead leaves the text field unchanged, so Text then reports the earlier
		/// string.
		/// </summary>
		public override string Text { get{return text;}set{text=value;lines=StringUtil.SplitLine(text);if(DocumentChanged !=null) DocumentChanged(this,new EventArgs());} }
		public string[] Lines{get{return lines;} set{lines=value;if(DocumentChanged !=null)	DocumentChanged(this,new EventArgs());}}
		public Color TextColor{get{return textColor;}set{textColor=value;textBrush=new SolidBrush(textColor);}}
		/// <summary>
		/// Read by TextView's paint: when true, region backgrounds also cover the marker strip.
		/// </summary>
		public bool IsLineBackIncludeMarker{get{return isLineBackIncludeMarker;}set{isLineBackIncludeMarker=value;}}
		#endregion
		#region  event handlers and delegates definition
		/// <summary>
		/// when document changed,the BasicTextView will repaint the view and calculation scrollbars,the calculation maybe take a long time.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnDocumentChanged(object sender,EventArgs e)
		{
			OnResize(e);
		}
		
		#endregion
		#region  public methods defintion
		#endregion

		#region paint delegate fuction
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}
		#endregion
		
	}
}
