/*
 * Tests Compare, Compare Versions, History and the external compare tool through the main window.
 * Results are read from the two TextViews of the comparison pad. TwoVersions builds the shared
 * case: two commits of c.txt and then a local edit. It leaves c.txt selected and stores the mapped
 * directory in the static dir, which later steps use. The last test checks TextView wheel
 * scrolling on its own form.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Framework.Controls.ListView;
using Framework.Controls.TextView;
using Framework.Core.GUI;
using Framework.Core.Services;
using MiroLio.Main.Commands.FileCommands;
using MiroLio.Main.Commands.ToolsCommands;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Views;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// Compare, Compare Versions, History and the Comparison view from the main window.
	/// </summary>
	public class CompareTests
	{
		private static SyncTextControl CompareView
		{
			// The comparison view is the pad the workbench registers for the SyncTextControl type.
			get { return (SyncTextControl) Workbench.Instance.GetPad(typeof(SyncTextControl)); }
		}

		/// <summary>
		/// The text and marked regions of the comparison view's left and right side.
		/// </summary>
		private static TextView Side(int index)
		{
			// Side 0 is the left view and side 1 the right view, because SyncTextControl adds
			// leftView to its Controls before rightView.
			return Gui.Run(delegate
			{
				int found = 0;
				foreach (Control control in CompareView.Controls)
					if (control is TextView && found++ == index)
						return (TextView) control;
				return null;
			});
		}

		/// <summary>
		/// Set by TwoVersions and read by the steps that follow it in the same test.
		/// </summary>
		private static string dir;

		/// <summary>
		/// A project with c.txt committed twice ("one\ntwo\nthree", then "one\n2\nthree") and
		/// changed locally to "one\nTWO\nthree\nfour".
		/// </summary>
		private static void TwoVersions(string project)
		{
			ProjectNode node = ProjectTests.MappedProject(project, out dir);
			string file = Path.Combine(dir, "c.txt");
			File.WriteAllText(file, "one\ntwo\nthree");
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows("c.txt");
			Gui.Answer(Gui.CommitWith("first", false, false));
			Gui.Command(typeof(Commit), false);
			File.WriteAllText(file, "one\n2\nthree");
			File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1));
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows("c.txt");
			Gui.Answer(Gui.CommitWith("second", false, false));
			Gui.Command(typeof(Commit), false);
			File.WriteAllText(file, "one\nTWO\nthree\nfour");
			// Two minutes ahead, so the edit is newer than the second commit, whose file was dated
			// one minute ahead.
			File.SetLastWriteTime(file, DateTime.Now.AddMinutes(2));
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows("c.txt");
		}

		[Fact]
		public void CompareShowsTheLocalFileBesideTheNewestLibraryVersion()
		{
			TwoVersions("Compare");
			// No answers are queued: Compare on a known text type should open no dialog.
			Gui.Answer();
			Gui.Command(typeof(Compare));
			Assert.Equal("", Gui.Unanswered());

			Assert.Equal("one\nTWO\nthree\nfour", Side(0).Text);
			Assert.Equal("one\n2\nthree", Side(1).Text);
			Assert.Equal(new[] { 1, 1, 3 }, Gui.Run(() => new[] { Side(0).ValueRegions[0].From, Side(0).ValueRegions[0].To, Side(0).ValueRegions[1].From }));
			Assert.Equal(1, Gui.Run(() => Side(1).ValueRegions[0].From));
			// The view sits in a tab page inside a TabControl, and Compare brings that page to the
			// front.
			Assert.True(Gui.Run(() => ((TabControl) CompareView.Parent.Parent).SelectedTab == CompareView.Parent));

			// Compare Versions shows the version chosen
			CommitTests.SelectRows("c.txt");
			// Picks version 1.1 in the version dialog and then presses OK.
			Gui.Answer(Gui.Pick("1.1", "btnOK"));
			Gui.Command(typeof(CompareVersions));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("one\ntwo\nthree", Side(1).Text);

			// a file of an unknown type asks first, and No compares nothing
			File.WriteAllText(Path.Combine(dir, "data.xyz"), "x");
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows("data.xyz");
			Gui.Answer(Gui.CommitWith("x", false, false));
			Gui.Command(typeof(Commit), false);
			CommitTests.SelectRows("data.xyz");
			// The unknown type triggers a question, and No cancels, so the right side keeps the
			// text from the last comparison.
			Gui.Answer(Gui.Click("btnNo"));
			Gui.Command(typeof(Compare));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("one\ntwo\nthree", Side(1).Text);
		}

		[Fact]
		public void HistoryListsEveryVersionWithItsComment()
		{
			TwoVersions("History");
			string[] rows = null;
			// Reads the version (column 1) and the comment (column 3) of each history row, then
			// closes the dialog.
			Gui.Answer(delegate(Form form)
			{
				ListView list = (ListView) Gui.FindType(form, typeof(ListView));
				rows = new string[list.Items.Count];
				for (int i = 0; i < rows.Length; i++)
					rows[i] = list.Items[i].SubItems[1].Text + " " + list.Items[i].SubItems[3].Text;
				form.Close();
			});
			Gui.Command(typeof(History));
			Assert.Equal("", Gui.Unanswered());
			// Versions are listed newest first.
			Assert.Equal(new[] { "1.2 second", "1.1 first" }, rows);
		}

		[Fact]
		public void TheExternalToolIsStartedWithBothFilesOrReportedMissing()
		{
			TwoVersions("External");
			string tool = Path.Combine(Gui.WorkDir, "compare.exe");
			string output = Path.Combine(Gui.WorkDir, "compared.txt");
			Gui.Run(delegate
			{
				PropertyService.Instance.SetProperty("Preferences.Tools.Enable", "True");
				PropertyService.Instance.SetProperty("Preferences.Tools.ComparerPath", tool);
			});
			try
			{
				// The tool file does not exist yet, so Compare reports it as missing with a box
				// closed by OK.
				Gui.Answer(Gui.Click("btnOK"));
				Gui.Command(typeof(Compare));
				Assert.Equal("", Gui.Unanswered());

				// like a compare window, the tool stays open for a while after it starts
				File.WriteAllText(tool, "#!/bin/sh\nprintf '%s|%s' \"$1\" \"$2\" > '" + output + "'\nexec sleep 3 >/dev/null 2>&1 </dev/null\n");
				System.Diagnostics.Process.Start("chmod", "+x '" + tool + "'").WaitForExit();
				CommitTests.SelectRows("c.txt");
				Gui.Answer();
				Gui.Command(typeof(Compare));
				Assert.Equal("", Gui.Unanswered());
				// Polls for the output file for up to 50 × 100 ms, about five seconds.
				for (int i = 0; i < 50 && !File.Exists(output); i++)
					System.Threading.Thread.Sleep(100);
				string[] paths = File.ReadAllText(output).Trim().Split('|');
				Assert.Equal(Path.Combine(dir, "c.txt"), paths[0]);
				// The library version is written to WorkDir/Temp as the name, then the version,
				// then the extension: c_1.2.txt.
				Assert.Equal(Path.Combine(Gui.WorkDir, "Temp", "c_1.2.txt"), paths[1]);
				Assert.Equal("one\n2\nthree", File.ReadAllText(paths[1]));
			}
			finally
			{
				// Tools are switched off again even if an assertion failed, so later tests do not
				// start the tool.
				Gui.Run(() => PropertyService.Instance.SetProperty("Preferences.Tools.Enable", "False"));
			}
		}

		[Fact]
		public void TheWheelScrollsATextViewWithinItsRange()
		{
			Gui.Run(delegate
			{
				Form form = new Form();
				TextView view = new TextView();
				view.Dock = DockStyle.Fill;
				form.Controls.Add(view);
				// Joining 200 null strings gives 199 newlines, which makes 200 empty lines, far
				// more than a 100-pixel view shows.
				view.Text = string.Join("\n", new string[200]);
				form.Show();
				view.Size = new System.Drawing.Size(200, 100);
				MethodInfo wheel = typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
				// A delta of -120 scrolls down by 120. The later +1200 would go to -1080 and is
				// clamped at 0.
				wheel.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });
				Assert.Equal(120, view.VScrollBar.Value);
				wheel.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 1200) });
				Assert.Equal(0, view.VScrollBar.Value);
				form.Close();
			});
		}
	}
}
