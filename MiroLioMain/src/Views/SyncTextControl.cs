/*
 * Shows a local file and a library version side by side, with a SyncPanel between the two
 * TextViews and a title label above each side. Setting LeftFilePath or RightText replaces that
 * side's text and reruns the comparison through AbstractCompareService. The comparison's result
 * list feeds the panel, and the per-side regions mark the differing lines in each view. Scrolling
 * either view copies both scroll positions to the panel so it can redraw its links. OnLayout gives
 * the two views equal widths and puts the fixed-width panel between them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Framework.Controls.ExTabControl;
using Framework.Controls.TextView;
using Framework.Core.GUI.Pad;
using Framework.Core.Services.SyncService;
using MiroLio.Main.Resource;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// The comparison view: the local file on the left, a library version on the right, the
	/// differing line ranges marked on both sides and linked by the SyncPanel between them.
	/// </summary>
	public class SyncTextControl : UserControl, IPadContent
	{
		/// <summary>
		/// Width in pixels of the panel column; OnLayout takes it off the client width before
		/// halving what is left.
		/// </summary>
		private const int SYNC_PANEL_WIDTH = 40;

		private Label lblLeft = new Label();
		private Label lblRight = new Label();
		private TextView leftView = new TextView();
		private TextView rightView = new TextView();
		private SyncPanel syncPanel = new SyncPanel();
		private string rightDocPath = string.Empty;
		private string docVersion = string.Empty;

		public SyncTextControl()
		{
			lblLeft.Text = StringResource.Instance.COMPARISON_LEFT_TITLE;
			lblRight.Text = StringResource.Instance.COMPARISON_RIGHT_TITLE;
			// Both labels keep the fixed height of 20, and OnLayout uses lblLeft.Height as the top
			// offset of both views and the panel.
			foreach (Label label in new Label[] { lblLeft, lblRight })
			{
				label.AutoEllipsis = true;
				label.Height = 20;
				label.TextAlign = ContentAlignment.MiddleLeft;
			}
			syncPanel.Init();
			// Both sides start empty, so a comparison run after only one side is set compares it
			// against empty text.
			leftView.Text = rightView.Text = string.Empty;
			// Both bars share one handler, which reads both scroll values whichever side moved, so
			// the panel always gets a matching pair.
			leftView.VScrollBar.ValueChanged += new EventHandler(ScrollBar_ValueChanged);
			rightView.VScrollBar.ValueChanged += new EventHandler(ScrollBar_ValueChanged);
			Controls.AddRange(new Control[] { lblLeft, lblRight, leftView, syncPanel, rightView });
			// Runs the TextFont setter once with the control's own font, so the panel's line
			// height matches the views before any text is loaded.
			TextFont = Font;
		}

		#region Properties set by Compare
		public Font TextFont
		{
			set
			{
				leftView.Font = value;
				rightView.Font = value;
				// The panel draws its links by line, so its line height must equal a view row: the
				// font height plus BasicTextView.LINE_SPACE_HEIGHT, for example 13 plus that
				// constant for a 13-pixel font. Otherwise the links drift away from their lines
				// further down the text.
				syncPanel.LineHeight = value.Height + BasicTextView.LINE_SPACE_HEIGHT;
			}
		}

		/// <summary>
		/// Loads the local file, read in gb2312 as commits read it; string.Empty shows none.
		/// </summary>
		public string LeftFilePath
		{
			set
			{
				lblLeft.Text = StringResource.Instance.COMPARISON_LEFT_TITLE + ": " + value;
				// An empty path clears the left side without touching the disk; any other path is
				// read whole with the gb2312 code page.
				leftView.Text = value == string.Empty ? string.Empty
					: File.ReadAllText(value, Encoding.GetEncoding("gb2312"));
				// Each setter compares again, so setting the left path and then the right text
				// runs two comparisons, and the first one uses the old right text.
				CompareTexts();
			}
		}

		public string RightDocPath
		{
			// RightDocPath and DocVersion both rebuild the title from both fields, so either order
			// ends with the same title.
			set { rightDocPath = value; ShowRightTitle(); }
		}

		public string DocVersion
		{
			set { docVersion = value; ShowRightTitle(); }
		}

		/// <summary>
		/// The text of the library version.
		/// </summary>
		public string RightText
		{
			set
			{
				// Null text is shown as empty, so CompareTexts always gets a string for this side.
				rightView.Text = value == null ? string.Empty : value;
				CompareTexts();
			}
		}
		#endregion

		#region Layout and comparison
		private void ShowRightTitle()
		{
			// For example, path "/p/c.txt" and version "1.2" give the right title followed by ":
			// /p/c.txt (1.2)".
			lblRight.Text = StringResource.Instance.COMPARISON_RIGHT_TITLE + ": " + rightDocPath + " (" + docVersion + ")";
		}

		private void CompareTexts()
		{
			// CompareText runs first. The side regions are read afterwards from the same service
			// object, so they follow the comparison of the current two texts.
			AbstractCompareService service = AbstractCompareService.GetService();
			ArrayList result = service.CompareText(leftView.Text == null ? string.Empty : leftView.Text,
				rightView.Text == null ? string.Empty : rightView.Text);
			// The panel gets its own copy of the result list, and a null result stays null.
			syncPanel.SyncResultList = result == null ? null : new ArrayList(result);
			leftView.ValueRegions = service.GetLeftSideResult();
			rightView.ValueRegions = service.GetRightSideResult();
			Refresh();
		}

		private void ScrollBar_ValueChanged(object sender, EventArgs e)
		{
			// Both bars are read, not just the sender, so the panel always holds both current
			// offsets.
			syncPanel.LeftStartPos = leftView.VScrollBar.Value;
			syncPanel.RightStartPos = rightView.VScrollBar.Value;
			syncPanel.Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// For example, a width of 840 gives (840 - 40) / 2 = 400 per view: the left view spans
			// 0 to 400, the panel 400 to 440 and the right view 440 to 840. Math.Max keeps sizes
			// at 0 when the control is narrower than the panel.
			int viewWidth = Math.Max(0, (ClientSize.Width - SYNC_PANEL_WIDTH) / 2);
			int viewHeight = Math.Max(0, ClientSize.Height - lblLeft.Height);
			lblLeft.SetBounds(0, 0, viewWidth, lblLeft.Height);
			lblRight.SetBounds(viewWidth + SYNC_PANEL_WIDTH, 0, viewWidth, lblRight.Height);
			leftView.SetBounds(0, lblLeft.Height, viewWidth, viewHeight);
			syncPanel.SetBounds(viewWidth, lblLeft.Height, SYNC_PANEL_WIDTH, viewHeight);
			rightView.SetBounds(viewWidth + SYNC_PANEL_WIDTH, lblLeft.Height, viewWidth, viewHeight);
		}
		#endregion

		#region IPadContent
		public string Title
		{
			// The pad title is the control's own Text.
			get { return Text; }
		}

		public string Icon
		{
			get { return null; }
		}

		public void RedrawContent()
		{
			Refresh();
		}

		/// <summary>
		/// Both events are declared for IPadContent and are not raised anywhere in this class.
		/// </summary>
		public event EventHandler TitleChanged;
		public event EventHandler IconChanged;

		/// <summary>
		/// Selects the tab page holding this view.
		/// </summary>
		public void BringPadToFront()
		{
			// Nothing happens unless the direct parent is an ExTabPage.
			ExTabPage page = Parent as ExTabPage;
			if (page != null)
				page.BringToTop();
		}
		#endregion
	}
}
