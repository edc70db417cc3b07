/*
 * Multiline text box that accepts Tab and reports the caret's row and column through
 * CursorPosChanged. It does this after text changes, mouse-ups and Tab or arrow key-ups, and
 * computes both values with Win32 edit-control messages. Ctrl+A selects all, and Ctrl+F shows the
 * search dialog obtained for this box. Its KeyPress event hides the base one: the base handler
 * forwards each key press to it first, then replaces Enter with a Tab keystroke and marks the
 * Enter handled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Framework.Controls.Dialogs;

namespace Framework.Controls
{
	public class NoteTextBox : TextBox
	{
		public delegate void CursorPosChangedEventHandler(
			object sender, CursorPosChangedEventArgs e);
        private CursorPosChangedEventHandler cursorPosChanged=null;
        private KeyPressEventHandler keyPress = null;
        public event CursorPosChangedEventHandler CursorPosChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
            	    cursorPosChanged +=value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
            	    cursorPosChanged -=value;
            }
        }
        public event KeyPressEventHandler KeyPress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
            	    keyPress +=value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
            	    keyPress -=value;
            }
        }

		[DllImport("user32.dll", EntryPoint="SendMessageA")]
		private static extern int SendMessage(int hwnd,
			int wMsg,
			int wParam,
			ref int lParam);
		/// <summary>
		/// Standard edit-control messages: the line number of a character index, the first
		/// character index of a line, and the length of a line.
		/// </summary>
		const int EM_LINEFROMCHAR = 0x00C9;
		const int EM_LINEINDEX = 0x00BB;
		const int EM_LINELENGTH = 0x00C1;
		const int LINE_NUMBER_WIDTH = 30;
		/// <summary>
		/// Row and column are both 1-based, as OnCursorPosChanged computes them.
		/// </summary>
		public class CursorPosChangedEventArgs : EventArgs
		{
			public readonly int row;
			public readonly int column;
			public CursorPosChangedEventArgs(int row, int column)
			{
				this.row = row;
				this.column = column;
			}
		}

		public DlgSearchString dlgSearchString = null;
		private System.ComponentModel.IContainer components;
		public NoteTextBox()
		{
			InitializeComponent();
			BorderStyle = BorderStyle.FixedSingle;

			// Auto-Scroll
			ScrollBars = ScrollBars.Both;

			// Indentation
			AcceptsTab = true;
			Multiline = true;
			Location = new Point(60,60);
			Size = new Size(200,100);
			dlgSearchString = DlgSearchString.GetInstance(this);

			KeyUp += new KeyEventHandler(MyTextBox_KeyUp);
			TextChanged += new EventHandler(MyTextBox_TextChanged);
			MouseUp += new MouseEventHandler(MyTextBox_MouseUp);
			base.KeyPress += new KeyPressEventHandler(MyTextBox_KeyPress);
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
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		protected void OnCursorPosChanged()
		{
			// The position comes from user32's SendMessageA, which only Windows has.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;
			int row, column, cache;
			// Caret index made 1-based, so subtracting the 0-based start of its line gives a
			// 1-based column.
			int selectStart = SelectionStart + 1;
			int line_char;
			int line_index = 0;

			row = 1 + SendMessage(
				Handle.ToInt32(),
				EM_LINEFROMCHAR,
				SelectionStart, 
				ref line_index);
			cache = SendMessage(
				Handle.ToInt32(),
				EM_LINELENGTH,
				selectStart - 1,
				ref line_index);
			line_char = SendMessage(
				Handle.ToInt32(),
				EM_LINEINDEX,
				row - 1, 
				ref line_index);
			column = selectStart - line_char;
			CursorPosChangedEventArgs myArgs = new CursorPosChangedEventArgs(
				row, column);
			if(cursorPosChanged!=null)
                cursorPosChanged(this, myArgs);
		}
		private void MyTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Tab  // press tab
				||e.KeyCode == Keys.Up  // press up
				||e.KeyCode == Keys.Down  // press down
				||e.KeyCode == Keys.Left  // press left
				||e.KeyCode == Keys.Right) // press right
				OnCursorPosChanged();

			// more shortcuts
			if(e.Control)
				if (e.KeyCode == Keys.A)
					SelectAll();
				else if(e.KeyCode == Keys.F)
				{
					// the dialog is shared: it searches the box Ctrl+F was pressed in
					dlgSearchString = DlgSearchString.GetInstance(this);
					if (dlgSearchString != null)
						dlgSearchString.Show();
					else
						MessageBox.Show("Search dialog init failed!");
				}
		}
		private void MyTextBox_TextChanged(object sender, EventArgs e)
		{
			OnCursorPosChanged();
		}
		private void MyTextBox_MouseUp(object sender, MouseEventArgs e)
		{
			OnCursorPosChanged();
		}
        private void MyTextBox_KeyPress(object sender,KeyPressEventArgs e)
        {
            // Subscribers run before the Enter handling below, which sends the Tab whatever they
            // set on the event args.
            if(keyPress!=null)
                keyPress(sender,e);
            if(e.KeyChar == '\r')
            {
                // Queues a Tab keystroke in place of the Enter; setting Handled keeps the carriage
                // return out of the text.
                SendKeys.Send("{Tab}");
                e.Handled = true;
            }
        }
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle r = e.ClipRectangle;
			Graphics g = e.Graphics;

			// Moves the clip 30 pixels left at the same size, e.g. (10, 0, 100, 20) becomes (-20,
			// 0, 100, 20), and sets it on the Graphics after base painting has finished.
			r = new Rectangle(r.X - LINE_NUMBER_WIDTH, r.Y, r.Width, r.Height);
			g.Clip = new Region(r);
		}

	}
}
