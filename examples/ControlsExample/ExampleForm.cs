/*
 * A demo form that puts Framework.Controls controls into a scrolling flow panel in groups of three
 * and wires each one to show its output. The colour combo fills a label, and the radio group's
 * notifications fill another label. Buttons open the search, progress and property dialogs. Two
 * Chater panels, one set as server and one as client, connect over the loopback address when the
 * chat button is pressed. Main runs the form on an STA thread.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Framework.Controls;
using Framework.Controls.Common;
using Framework.Controls.Dialogs;
using Framework.Controls.ExTreeView;
using Framework.Controls.ExTreeView.CategoryTree;
using Framework.Controls.ExTreeView.NotebookTreeView;
using Framework.Controls.ListView;
using Framework.Controls.Messenger;

namespace ControlsExample
{
	/// <summary>
	/// Shows the Framework.Controls controls that MiroLio does not use, each fed as a caller would.
	/// </summary>
	public class ExampleForm : Form
	{
		/// <summary>
		/// Every demo control is added here through Add; Fill docking and AutoScroll let the groups
		/// wrap and scroll inside the 1100 by 760 client area.
		/// </summary>
		private FlowLayoutPanel panel = new FlowLayoutPanel();

		public ExampleForm()
		{
			Text = "Framework.Controls example";
			ClientSize = new Size(1100, 760);
			panel.Dock = DockStyle.Fill;
			panel.AutoScroll = true;
			Controls.Add(panel);

			ColorComboBox colors = new ColorComboBox();
			Label colorText = new Label();
			// Shows the text of the chosen item; the cast expects every item in the combo to be a
			// ColorComboItem.
			colors.SelectedIndexChanged += delegate { colorText.Text = ((ColorComboItem) colors.SelectedItem).Text; };
			Add(colors, colorText, new ColorSetter());

			RadioButtonsGroup radios = new RadioButtonsGroup("Choose", new string[] { "One", "Two", "Three", "Four", "Five" }, RangeStyle.Horizontal);
			radios.Size = new Size(360, 110);
			Label chosen = new Label();
			// Shows whatever the group publishes as NotifyInfo, turned into a string.
			radios.Notify += delegate(object sender, Framework.Core.PublishNotifyEventArgs e) { chosen.Text = e.NotifyInfo.ToString(); };
			Add(radios, chosen, new LabelTextBox("Caption"));

			NoteTextBox note = new NoteTextBox();
			note.Text = "Ctrl+A selects all, Ctrl+F searches";
			NumberTextBox numbers = new NumberTextBox();
			numbers.Size = new Size(560, 200);
			Add(note, numbers, new MyTextEditor());

			DataTable table = new DataTable();
			table.Columns.Add("ID", typeof(int));
			table.Columns.Add("Name");
			table.Rows.Add(1, "first");
			table.Rows.Add(2, "second");
			DBListView rows = new DBListView();
			rows.DataSource = table;
			// Column indices and widths go in as pairs: column 0 at 60 pixels and column 1 at 120
			// pixels.
			rows.InitColumns(new int[] { 0, 1 }, new int[] { 60, 120 });
			rows.RefreshData(0);

			CategoryTreeView categories = new CategoryTreeView();
			categories.LabelEdit = true;
			// Each node wraps a Category with an ID and a name, and a category goes into the tree
			// through its Categories collection.
			CategoryNode work = new CategoryNode(new Category(1, "Work"));
			categories.Categories.Add(work);
			categories.Categories.Add(new CategoryNode(new Category(2, "Home")));
			work.Nodes.Add(new LeafNode(new Note(3, "Plan")));
			NotebookTreeView notebook = new NotebookTreeView();
			notebook.Nodes.Add(new LeafNode(new Note(4, "Diary")));
			Add(rows, categories, notebook);

			Button search = new Button();
			search.Text = "Search";
			search.Click += delegate { DlgSearchString.GetInstance(note).Show(); };
			Button progress = new Button();
			progress.Text = "Progress";
			progress.Click += delegate
			{
				DlgProgress dialog = new DlgProgress("Counting", 10, 0, 1);
				dialog.Show();
				// Ten steps with a 100 ms sleep each hold the UI thread for about a second.
				for (int i = 1; i <= 10; i++)
				{
					dialog.PerformStep("Step " + i);
					// the steps run on the UI thread: let the dialog paint between them
					Application.DoEvents();
					System.Threading.Thread.Sleep(100);
				}
				dialog.Close();
			};
			Button property = new Button();
			property.Text = "Property";
			property.Click += delegate
			{
				// Passes two name and value pairs for the dialog to show.
				DlgProperty.Instance.InitDlgContent(new DictionaryEntry[] { new DictionaryEntry("Name", "example"), new DictionaryEntry("Size", "42") });
				DlgProperty.Instance.ShowDialog();
			};
			Add(search, progress, property);

			Chater server = new Chater();
			// The same Chater control acts as either end, depending on RunAs.
			server.RunAs = Chater.RunType.RunAsServer;
			Chater client = new Chater();
			client.RunAs = Chater.RunType.RunAsClient;
			Button chat = new Button();
			chat.Text = "Start chat";
			chat.Click += delegate
			{
				// both ends on this machine; a server whose last session the client ended still
				// waits and takes the new client, one that ended it itself starts again
				server.Controls["txtIPAddress"].Text = client.Controls["txtIPAddress"].Text = "127.0.0.1";
				if (!server.isConnected)
					server.Start();
				// The pause gives the server time to start listening before the client tries to
				// connect.
				System.Threading.Thread.Sleep(300);
				client.Start();
			};
			Add(server, client, chat);
		}

		/// <summary>
		/// Adds the given controls in order to the flow panel, which places them one after another
		/// and wraps them to the next row when they reach the panel's edge.
		/// </summary>
		private void Add(params Control[] controls)
		{
			panel.Controls.AddRange(controls);
		}

		/// <summary>
		/// WinForms needs an STA thread for its common dialogs, such as ColorDialog, and for the
		/// clipboard.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
