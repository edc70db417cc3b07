/*
 * Tests Framework.Controls pieces through their own code. Controls are built on the UI thread with
 * Gui.Run and shown on a throwaway form by OnForm. They are driven by calling their protected On…
 * handlers through Raise. Modal dialogs are met with handlers queued by Gui.Answer, and tests
 * check Gui.Unanswered() afterwards. The file also covers MP3Info tag reading and writing, and the
 * Messenger Server, Client and Chater over loopback ports found by FreePort and polled with
 * WaitFor.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using Framework.Controls;
using Framework.Controls.Common;
using Framework.Controls.Dialogs;
using Framework.Controls.ExTreeView;
using Framework.Controls.ExTreeView.CategoryTree;
using Framework.Controls.ExTreeView.MusicTreeView;
using Framework.Controls.ExTreeView.NotebookTreeView;
using Framework.Controls.ListView;
using Framework.Controls.Messenger;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// The Framework.Controls jobs that MiroLio does not use, each through the control's own code.
	/// </summary>
	public class ControlsTests
	{
		/// <summary>
		/// Shows the controls on a new form and runs the check on the UI thread.
		/// </summary>
		private static void OnForm(Action<Form> check, params Control[] controls)
		{
			// Form, controls and check all run on the UI thread, and the form is closed in
			// finally, so a failed assertion does not leave it open.
			Gui.Run(delegate
			{
				Form form = new Form();
				form.ClientSize = new Size(600, 400);
				form.Controls.AddRange(controls);
				form.Show();
				try
				{
					check(form);
				}
				finally
				{
					form.Close();
				}
			});
		}

		private static void Raise(Control control, string method, EventArgs e)
		{
			// Looks up a non-public instance method by name whose parameter type matches the
			// runtime type of e, for example OnKeyUp for a KeyEventArgs, and calls it as an event
			// would.
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
				.Invoke(control, new object[] { e });
		}

		[Fact]
		public void ColorComboBoxGivesTheColourChosen()
		{
			ColorComboBox colors = null;
			// The control is created on the UI thread, which is the thread that later shows and
			// drives it.
			Gui.Run(() => colors = new ColorComboBox());
			OnForm(delegate
			{
				// Index 9 is RGB (0, 32, 32). The text is upper-cased before comparing, so the
				// case of the hex letters does not matter.
				colors.SelectedIndex = 9;
				ColorComboItem item = (ColorComboItem) colors.SelectedItem;
				Assert.Equal(Color.FromArgb(0, 32, 32), item.Color);
				Assert.Equal("#002020", item.Text.ToUpper());
			}, colors);
		}

		[Fact]
		public void ColorSetterOpensTheColourDialogAndKeepsTheChoice()
		{
			ColorSetter setter = null;
			Gui.Run(() => setter = new ColorSetter());
			Gui.Answer(delegate(Form dialog)
			{
				// The queued handler receives the internal form shown for the common dialog. Its
				// private owner field leads back to the ColorDialog, whose Color is set before OK
				// is pressed.
				ColorDialog owner = (ColorDialog) typeof(CommonDialog).Assembly.GetType("System.Windows.Forms.CommonDialog+DialogForm")
					.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				owner.Color = Color.Red;
				dialog.DialogResult = DialogResult.OK;
			});
			OnForm(delegate
			{
				Assert.Equal(new Size(64, 24), setter.Size);
				Raise(setter, "OnClick", EventArgs.Empty);
				// Compared as ARGB because Color equality also compares names, and Color.Red is a
				// named colour.
				Assert.Equal(Color.Red.ToArgb(), setter.Color.ToArgb());
			}, setter);
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void RadioButtonsWrapIntoRowsAndPublishTheChoice()
		{
			RadioButtonsGroup group = null;
			string published = null;
			Gui.Run(delegate
			{
				group = new RadioButtonsGroup("Pick", new[] { "one", "two", "three", "four" }, RangeStyle.Horizontal);
				// 250 pixels fits only two of the buttons in a row.
				group.Width = 250;
				group.Notify += (s, e) => published = e.NotifyInfo.ToString();
			});
			OnForm(delegate
			{
				RadioButton[] buttons = group.RadioButtons;
				Assert.Equal(4, buttons.Length);
				// Four buttons in two rows: 0 and 1 share a top, and 2 and 3 share a lower one.
				Assert.Equal(buttons[0].Top, buttons[1].Top);
				Assert.True(buttons[2].Top > buttons[1].Top);
				Assert.Equal(buttons[2].Top, buttons[3].Top);
				// A single check both sets the selection text and raises Notify.
				buttons[3].Checked = true;
				Assert.Equal("four", group.GetSelectionText());
				Assert.Equal("four", published);
				// new options take the place of the old
				group.Options = new[] { "yes", "no" };
				// Two controls, not six: the old buttons are removed.
				Assert.Equal(2, group.Controls.Count);
			}, group);
		}

		[Fact]
		public void LabelTextBoxStaysCentred()
		{
			LabelTextBox box = null;
			Gui.Run(() => box = new LabelTextBox("Name"));
			OnForm(delegate
			{
				box.Width = 500;
				// The label is Controls[1] and the text box Controls[0].
				Control label = box.Controls[1], text = box.Controls[0];
				// the pair is centred with a 10 pixel gap before, between and after them
				Assert.Equal((500 - label.Width - text.Width - 30) / 2, label.Left);
				Assert.Equal(label.Right + 10, text.Left);
				Assert.Equal("Name", box.LabelText);
			}, box);
		}

		[Fact]
		public void NoteTextBoxShortcutsWork()
		{
			NoteTextBox note = null, other = null;
			Gui.Run(delegate { note = new NoteTextBox(); other = new NoteTextBox(); });
			OnForm(delegate
			{
				note.Text = "hello world";
				// "hello world" has 11 characters, so Ctrl+A selects all of them.
				Raise(note, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.A));
				Assert.Equal(11, note.SelectionLength);
				// Ctrl+F searches the box it was pressed in, not the one made last
				Raise(note, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.F));
				// Each NoteTextBox has its own dlgSearchString field.
				Assert.True(note.dlgSearchString.Visible);
				Gui.Find(note.dlgSearchString, "txtMatchWord").Text = "world";
				Raise(Gui.Find(note.dlgSearchString, "btnSearch"), "OnClick", EventArgs.Empty);
				// "world" starts at index 6 of "hello world".
				Assert.Equal(6, note.SelectionStart);
				note.dlgSearchString.Hide();
				KeyPressEventArgs enter = new KeyPressEventArgs('\r');
				// The box marks an Enter key press as Handled.
				Raise(note, "OnKeyPress", enter);
				Assert.True(enter.Handled);
			}, note, other);
		}

		[Fact]
		public void LineNumbersFollowTheText()
		{
			NumberTextBox numbers = null;
			MyTextEditor editor = null;
			Gui.Run(delegate { numbers = new NumberTextBox(); editor = new MyTextEditor(); });
			OnForm(delegate
			{
				// Three CRLF-separated lines give three entries in the line number list.
				numbers.TextArea.Text = "a\r\nb\r\nc";
				Assert.Equal(3, ((ListBox) Gui.Find(numbers, "lstbLineNumber")).Items.Count);
				numbers.ShowLineNumber = true;
				Assert.True(numbers.ShowLineNumber);

				bool redrawn = false;
				// Any edit of the inner textArea must invalidate the editor, so that the gutter is
				// redrawn.
				editor.Invalidated += delegate { redrawn = true; };
				Gui.Find(editor, "textArea").Text = "x\r\ny";
				Assert.True(redrawn);

				// the gutter numbers lines from 1, a label a line: three lines leave the fourth row blank
				using (Bitmap gutter = new Bitmap(30, 200))
				using (Graphics g = Graphics.FromImage(gutter))
				{
					g.Clear(Color.White);
					editor.DrawLineNum(g, new Rectangle(0, 0, 30, 200), 3);
					int line = editor.Font.Height;
					// inked(r) scans the band one font height tall at row r, across all 30
					// columns, for a pixel whose red channel is below 128, meaning dark ink on the
					// white background.
					Func<int, bool> inked = row => Enumerable.Range(row * line, line).Any(y => Enumerable.Range(0, 30).Any(x => gutter.GetPixel(x, y).R < 128));
					Assert.True(inked(3));
					Assert.False(inked(4));
				}
			}, numbers, editor);
		}

		[Fact]
		public void SearchFindsTextAndStepsToTheNext()
		{
			TextBox text = null;
			// Indices: "Cat" 0, "cat" 4, "what?" 8, "cat" 14, in a text 17 characters long.
			Gui.Run(() => text = new TextBox { Multiline = true, Text = "Cat cat what? cat" });
			// One answer for the single message box this test expects, the report of the invalid
			// expression.
			Gui.Answer(Gui.CloseBox());
			OnForm(delegate
			{
				DlgSearchString search = DlgSearchString.GetInstance(text);
				search.Show();
				// The search button sits inside pnlContent.
				Assert.Contains(Gui.Find(search, "btnSearch"), Gui.Find(search, "pnlContent").Controls.Cast<Control>());
				Gui.Find(search, "txtMatchWord").Text = "cat";
				Raise(Gui.Find(search, "btnSearch"), "OnClick", EventArgs.Empty);
				// Without case sensitivity, "cat" first matches "Cat" at 0, and Find Next moves on
				// to 4.
				Assert.Equal(0, text.SelectionStart);
				Raise(Gui.Find(search, "btnFindNext"), "OnClick", EventArgs.Empty);
				Assert.Equal(4, text.SelectionStart);
				((CheckBox) Gui.Find(search, "ckbCaseSensi")).Checked = true;
				Raise(Gui.Find(search, "btnSearch"), "OnClick", EventArgs.Empty);
				// Case-sensitive: "Cat" at 0 no longer matches, so the match is the "cat" at 4.
				Assert.Equal(4, text.SelectionStart);
				Gui.Find(search, "txtMatchWord").Text = "what?";
				Raise(Gui.Find(search, "btnSearch"), "OnClick", EventArgs.Empty);
				// With regular expressions off, "?" is matched literally, at index 8.
				Assert.Equal(8, text.SelectionStart);
				// whole words: the word alone, at the start and at the end of the text too
				((CheckBox) Gui.Find(search, "ckbCaseSensi")).Checked = false;
				((CheckBox) Gui.Find(search, "ckbWholeWord")).Checked = true;
				Gui.Find(search, "txtMatchWord").Text = "cat";
				Raise(Gui.Find(search, "btnSearch"), "OnClick", EventArgs.Empty);
				// A whole word at the very start of the text: "Cat" at 0, length 3. Two Find Next
				// presses then go 4 and 14, the word at the very end.
				Assert.Equal(new[] { 0, 3 }, new[] { text.SelectionStart, text.SelectionLength });
				Raise(Gui.Find(search, "btnFindNext"), "OnClick", EventArgs.Empty);
				Raise(Gui.Find(search, "btnFindNext"), "OnClick", EventArgs.Empty);
				Assert.Equal(14, text.SelectionStart);
				// an invalid expression is reported, not thrown
				((CheckBox) Gui.Find(search, "ckbRegEx")).Checked = true;
				Gui.Find(search, "txtMatchWord").Text = "(cat";
				Raise(Gui.Find(search, "btnSearch"), "OnClick", EventArgs.Empty);
				// The invalid pattern "(cat" leaves the selection at 14 and throws nothing.
				Assert.Equal(14, text.SelectionStart);
				Raise(Gui.Find(search, "btnClose"), "OnClick", EventArgs.Empty);
				Assert.False(search.Visible);
			}, text);
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void ProgressAndPropertyDialogsShowTheirContent()
		{
			Gui.Run(delegate
			{
				// After two PerformStep calls, the percent label reads "10%".
				DlgProgress progress = new DlgProgress("Copy", 10, 0, 1);
				progress.Show();
				progress.PerformStep("first");
				progress.PerformStep("second");
				Assert.Equal("10%", Gui.Find(progress, "lblPercent").Text);
				Assert.Same(Gui.Find(progress, "pnlContent"), Gui.Find(progress, "progressBar").Parent);
				progress.Close();
			});
			int shown = 0;
			// The first answer counts the controls tbpBase holds for the two entries and presses
			// OK. The second answer, Cancel, is for the next ShowDialog.
			Gui.Answer(delegate(Form dialog)
			{
				shown = Gui.Find(dialog, "tbpBase").Controls.Count;
				((Button) Gui.Find(dialog, "btnOK")).PerformClick();
			}, Gui.Click("btnCancel"));
			DialogResult result = Gui.Run(delegate
			{
				DlgProperty.Instance.InitDlgContent(new[] { new DictionaryEntry("Name", "a"), new DictionaryEntry("Size", 2) });
				return DlgProperty.Instance.ShowDialog();
			});
			// The singleton dialog can be shown again after it was closed.
			Gui.Run(() => DlgProperty.Instance.ShowDialog());
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(4, shown);
			// no content: an empty page
			Gui.Answer(Gui.Click("btnCancel"));
			Gui.Run(delegate
			{
				// An empty entry list still shows the dialog, with an empty page.
				DlgProperty.Instance.InitDlgContent(new DictionaryEntry[0]);
				return DlgProperty.Instance.ShowDialog();
			});
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void MultiInputBoxGivesAValueAnEntry()
		{
			// One text entry and one radio entry with the options "a" and "b".
			InputEntry[] entries = { new InputEntry("Name", InputEntryType.TEXTBOX, null, false, new Size(100, 0)),
				new InputEntry("Kind", InputEntryType.RADIOBUTTON, new string[] { "a", "b" }, false, new Size(150, 40)) };
			Gui.Answer(delegate(Form dialog)
			{
				((RadioButtonsGroup) Gui.FindType(dialog, typeof(RadioButtonsGroup))).RadioButtons[1].Checked = true;
				((DlgMultiInputBox) dialog).Clear();
				((Button) Gui.Find(dialog, "btnOK")).PerformClick();
			});
			// Clear undoes the radio choice and empties the text, so the values come back in entry
			// order as "" and -1.
			object[] values = Gui.Run(() => DlgMultiInputBox.Show("info", "Input", entries));
			Assert.Equal(new object[] { "", -1 }, values);

			// no entries: the error, then no values
			Gui.Answer(Gui.Click("btnOK"), Gui.Click("btnOK"));
			Assert.Empty(Gui.Run(() => DlgMultiInputBox.Show("info", "Input", new InputEntry[0])));
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void DBListViewShowsTheRowsOfATable()
		{
			DBListView view = null;
			Gui.Run(delegate
			{
				DataTable table = new DataTable();
				table.Columns.Add("ID", typeof(int));
				table.Columns.Add("Name");
				table.Rows.Add(1, "one");
				table.Rows.Add(2, DBNull.Value);
				view = new DBListView();
				view.DataSource = table;
				// Calling InitColumns a second time with the same arguments leaves three columns,
				// not more.
				view.InitColumns(new[] { 1, 0 }, new[] { 100, 50 });
				view.InitColumns(new[] { 1, 0 }, new[] { 100, 50 });
				view.RefreshData(0);
			});
			OnForm(delegate
			{
				Assert.Equal(2, view.Items.Count);
				Assert.Equal("one", view.Items[0].SubItems[1].Text);
				// The name column is listed first and shows in sub item 1, and the DBNull name
				// shows as an empty string.
				Assert.Equal("", view.Items[1].SubItems[1].Text);
				Assert.Equal("Name", view.Columns[1].Text);
				Assert.Equal(3, view.Columns.Count);
			}, view);
		}

		[Fact]
		public void CategoriesAndNotesAreShownRenamedMovedAndCopied()
		{
			foreach (string icon in new[] { "PlainText", "HtmlText", "RichText" })
			{
				// Copies the three note icons into WorkDir/skin/icon so they are there when the
				// trees are built. CreateDirectory does nothing if the folder already exists.
				Directory.CreateDirectory(Path.Combine(Gui.WorkDir, "skin", "icon"));
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "skin", "icon", icon + ".ico"), Path.Combine(Gui.WorkDir, "skin", "icon", icon + ".ico"), true);
			}
			// No dialogs are expected while the trees are built and edited.
			Gui.Answer();
			Gui.Run(delegate
			{
				CategoryTreeView tree = new CategoryTreeView();
				CategoryNode work = new CategoryNode(new Category(1, "Work"));
				CategoryNode home = new CategoryNode(new Category(2, "Home"));
				tree.Categories.Add(work);
				tree.Categories.Add(home);
				Assert.Equal(2, tree.Nodes.Count);
				LeafNode plan = new LeafNode(new Note(3, "Plan"));
				work.Nodes.Add(plan);

				work.AfterLabelEdit("Office");
				Assert.Equal("Office", work.Text);
				// A blank label is refused, so the node keeps "Office".
				work.AfterLabelEdit(" ");
				Assert.Equal("Office", work.Text);

				// Copying a leaf gives home a new node with the same note name, while plan stays
				// under work.
				DataObject dragged = plan.DragDropDataObject;
				Assert.Equal(DragDropEffects.Copy, home.GetDragDropEffect(dragged, DragDropEffects.Copy));
				home.DoDragDrop(dragged, DragDropEffects.Copy);
				Assert.Equal("Plan", home.Nodes[0].Text);
				Assert.Equal("Plan", ((Note) ((LeafNode) home.Nodes[0]).UserData).Name);
				Assert.Same(plan, work.Nodes[0]);
				// A copied category becomes home.Nodes[1], after the Plan copy, and keeps ID 1.
				home.DoDragDrop(new DataObject(work), DragDropEffects.Copy);
				Assert.Equal(1L, ((Category) ((CategoryNode) home.Nodes[1]).UserData).ID);
				// Moving reparents the work node itself under home.
				home.DoDragDrop(new DataObject(work), DragDropEffects.Move);
				Assert.Same(home, work.Parent);

				// Building a NotebookTreeView must open no dialog.
				new NotebookTreeView();
			});
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void MP3TagsAreReadAndWrittenAgain()
		{
			string file = Path.Combine(Gui.NewDir("Music"), "song.mp3");
			byte[] tag = new byte[128];
			Encoding.ASCII.GetBytes("TAG").CopyTo(tag, 0);
			Encoding.ASCII.GetBytes("Title").CopyTo(tag, 3);
			Encoding.ASCII.GetBytes("Artist").CopyTo(tag, 33);
			Encoding.ASCII.GetBytes("1999").CopyTo(tag, 93);
			byte[] content = new byte[300];
			// 172 + 128 = 300, so the ID3v1 tag fills the last 128 bytes: "TAG" at 0, title at 3,
			// artist at 33, year at 93.
			tag.CopyTo(content, 172);
			File.WriteAllBytes(file, content);

			MP3Info info = new MP3Info(file);
			Assert.True(info.GetInfo());
			// Tag fields are fixed-width and padded with NUL, so they are trimmed before
			// comparing.
			Assert.Equal("Title", info.Title.TrimEnd('\0'));
			Assert.Equal("1999", info.Year.TrimEnd('\0'));
			info.Title = "Other";
			Assert.True(info.SetInfo());
			Assert.True(info.GetInfo());
			Assert.Equal("Other", info.Title.TrimEnd('\0'));
			Assert.Equal("Artist", info.Artist.TrimEnd('\0'));

			// a file with no tag keeps its sound and gets one appended
			File.WriteAllBytes(file, content.Take(172).ToArray());
			// With the file cut to 172 bytes there is no tag, so SetInfo appends one and the first
			// 172 bytes stay unchanged.
			Assert.True(info.SetInfo());
			Assert.Equal(content.Take(172), File.ReadAllBytes(file).Take(172));
			Assert.True(info.GetInfo());
			Assert.Equal("Other", info.Title.TrimEnd('\0'));
		}

		private static int FreePort()
		{
			// Port 0 makes the system pick a free port. The listener is stopped at once and only
			// the number is kept.
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>
		/// True once something on this machine listens on the port.
		/// </summary>
		private static bool Listening(string port)
		{
			// Checks every active TCP listener, on any address, by comparing the port as text.
			foreach (System.Net.IPEndPoint end in System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners())
				if (end.Port.ToString() == port)
					return true;
			return false;
		}

		private static void WaitFor(Func<bool> condition)
		{
			// Up to 100 × 50 ms, about five seconds, pumping messages so that UI-thread work can
			// run. The final assert fails if the condition still does not hold.
			for (int i = 0; i < 100 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		[Fact]
		public void MessengerEndsExchangeMessagesOnThisMachine()
		{
			string port = FreePort().ToString();
			Server server = new Server();
			server.Address = "127.0.0.1";
			server.Port = port;
			ArrayList heard = ArrayList.Synchronized(new ArrayList());
			// A synchronized list, because the handler may run on a thread other than the test's.
			server.MessageArrival += (s, e) => heard.Add(e.message);
			server.Start();
			WaitFor(() => Listening(port));
			Client client = new Client();
			client.Address = "127.0.0.1";
			client.Port = port;
			client.Start();
			WaitFor(() => client.isConnected && server.isConnected);
			client.SendMessage("hello");
			WaitFor(() => heard.Contains("hello"));
			// "TERMINATE" is a control message: the server logs the termination instead of plain
			// text.
			client.SendMessage("TERMINATE");
			WaitFor(() => heard.Contains("Connection has been terminated by remote"));
			server.Disconnect();

			// two chat panels: TERMINATE from either side ends the session on both, and the
			// program goes on to connect again
			string chatPort = FreePort().ToString();
			Chater chatServer = null, chatClient = null;
			Gui.Run(delegate
			{
				chatServer = new Chater();
				chatClient = new Chater();
				chatClient.RunAs = Chater.RunType.RunAsClient;
				foreach (Chater chat in new[] { chatServer, chatClient })
				{
					chat.Controls["txtIPAddress"].Text = "127.0.0.1";
					chat.Controls["txtPort"].Text = chatPort;
				}
			});
			// A panel's log is the text of its txtDisplay box.
			Func<Chater, string> log = chat => chat.Controls["txtDisplay"].Text;
			Action<Chater, string> send = delegate(Chater chat, string text)
			{
				chat.Controls["txtInput"].Text = text;
				Raise(chat.Controls["btnSend"], "OnClick", EventArgs.Empty);
			};
			OnForm(delegate
			{
				chatServer.Start();
				WaitFor(() => Listening(chatPort));
				chatClient.Start();
				// The client's input box is enabled once it is connected.
				WaitFor(() => chatServer.isConnected && chatClient.Controls["txtInput"].Enabled);
				send(chatClient, "typed");
				// Received text appears in the log on its own line, between CRLFs.
				WaitFor(() => log(chatServer).Contains("\r\ntyped\r\n"));
				send(chatClient, "TERMINATE");
				WaitFor(() => log(chatServer).Contains("Connection has been terminated") && log(chatClient).Contains("The teminated connection"));
				// the server takes the next client
				chatClient.Start();
				WaitFor(() => log(chatClient).Contains("Connection successful"));
				// Now the server ends the session, so its log holds the termination message twice
				// and it reports no connection.
				send(chatServer, "TERMINATE");
				WaitFor(() => log(chatClient).Contains("The teminated connection")
					&& System.Text.RegularExpressions.Regex.Matches(log(chatServer), "Connection has been terminated").Count == 2);
				Assert.False(chatServer.isConnected);
			}, chatServer, chatClient);
		}
	}
}
