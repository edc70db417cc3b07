using System;
using System.IO;
using System.Windows.Forms;
using Framework.Controls.ListView;
using Framework.Core.GUI;
using MiroLio.Main.Commands.FileCommands;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Views;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// Delete, the Recycle view, Restore and Purge from the main window.
	/// </summary>
	public class RecycleTests
	{
		private static RecycleListView RecycleList
		{
			get { return (RecycleListView) Workbench.Instance.GetPad(typeof(RecycleListView)); }
		}

		/// <summary>
		/// The Recycle tab's row of the document, or null.
		/// </summary>
		private static string[] RecycleRow(string name)
		{
			return Gui.Run(delegate
			{
				foreach (ExListViewItem item in RecycleList.Items)
					if (item.SubItems[1].Text == name)
						return new[] { item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text, item.SubItems[4].Text };
				return null;
			});
		}

		/// <summary>
		/// Shows the Recycle tab, as a click on it does, and selects the rows of these documents.
		/// </summary>
		private static void SelectRecycled(params string[] names)
		{
			Gui.Run(delegate
			{
				TabPage page = (TabPage) Workbench.Instance.GetPad(typeof(RecycleTabPage));
				((TabControl) page.Parent).SelectedTab = page;
				foreach (ExListViewItem item in RecycleList.Items)
					item.Selected = Array.IndexOf(names, item.SubItems[1].Text) >= 0;
				RecycleList.Focus();
			});
		}

		private static ProjectNode CommittedProject(string name, out string dir, params string[] files)
		{
			ProjectNode node = ProjectTests.MappedProject(name, out dir);
			foreach (string file in files)
				File.WriteAllText(Path.Combine(dir, file), file);
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows(files);
			Gui.Answer(Gui.CommitWith("c", false, true));
			Gui.Command(typeof(Commit), false);
			return node;
		}

		[Fact]
		public void DeleteRefusesFoldersStillInUseAndRemovesEmptyOnes()
		{
			string dir;
			ProjectNode node = ProjectTests.MappedProject("Delete folders", out dir);
			Directory.CreateDirectory(Path.Combine(dir, "empty"));
			Directory.CreateDirectory(Path.Combine(dir, "local"));
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));
			ProjectTests.Select(ProjectTests.Child(node, "empty"));
			Gui.Answer(Gui.CommitWith("c", false, true));
			Gui.Command(typeof(Commit), false);
			FolderNode empty = ProjectTests.Child(node, "empty");
			long emptyId = Gui.Run(() => empty.UserData.ID);

			// refused: a local-only folder, a project holding library folders
			ProjectTests.Select(ProjectTests.Child(node, "local"));
			Gui.Answer(Gui.Click("btnOK"));
			Gui.Command(typeof(Delete));
			ProjectTests.Select(node);
			Gui.Answer(Gui.Click("btnOK"));
			Gui.Command(typeof(Delete));
			// No keeps the folder; Yes removes its library row, the node turns local-only
			ProjectTests.Select(empty);
			Gui.Answer(Gui.Click("btnNo"));
			Gui.Command(typeof(Delete));
			Assert.Equal(1L, Gui.Sql("SELECT COUNT(*) FROM Folder WHERE ID = " + emptyId));
			Gui.Answer(Gui.Click("btnYes"));
			Gui.Command(typeof(Delete));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM Folder WHERE ID = " + emptyId));
			Assert.Equal(Constants.COLOR_LOCAL_ONLY, Gui.Run(() => empty.BackColor));
			Assert.True(Directory.Exists(Path.Combine(dir, "empty")));

			// a project with no library folders or documents goes
			ProjectTests.Select(node);
			Gui.Answer(Gui.Click("btnYes"));
			Gui.Command(typeof(Delete));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM Project WHERE Name = 'Delete folders'"));
			Assert.Null(ProjectTests.Project("Delete folders"));

			// a project holding documents stays
			ProjectNode full = CommittedProject("Delete full", out dir, "kept.txt");
			ProjectTests.Select(full);
			Gui.Answer(Gui.Click("btnOK"));
			Gui.Command(typeof(Delete));
			Assert.Equal("", Gui.Unanswered());
			Assert.NotNull(ProjectTests.Project("Delete full"));
		}

		[Fact]
		public void DeletedDocumentsGoToTheRecycleBinAndComeBack()
		{
			string dir;
			ProjectNode node = CommittedProject("Recycle", out dir, "gone.txt", "back.txt", "purged.txt");
			File.WriteAllText(Path.Combine(dir, "never.txt"), "never");
			Gui.Command(typeof(Refresh));

			// one confirmation for the selection; a local-only row is refused with a warning
			CommitTests.SelectRows("gone.txt", "back.txt", "purged.txt", "never.txt");
			Gui.Answer(Gui.Click("btnYes"), Gui.Click("btnOK"));
			Gui.Command(typeof(Delete));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal(true, Gui.Sql("SELECT IsDeleted FROM Document WHERE Name = 'gone'"));
			Assert.Equal(true, Gui.Sql("SELECT IsDeleted FROM DocumentAll WHERE Name = 'gone'"));
			Assert.Equal("/Recycle", Gui.Sql("SELECT FolderPath FROM Document WHERE Name = 'gone'"));
			Assert.Equal(Constants.COLOR_LOCAL_ONLY, ProjectTests.RowColor("gone.txt"));
			Assert.True(File.Exists(Path.Combine(dir, "gone.txt")));

			// the Recycle tab lists them with the time they were deleted
			SelectRecycled();
			string[] row = RecycleRow("gone");
			Assert.Equal(".txt", row[1]);
			Assert.True(Math.Abs((DateTime.Parse(row[2]) - DateTime.Now).TotalMinutes) < 5, row[2]);
			Assert.Equal("/Recycle", row[3]);

			// the file added again while its namesake is recycled, then restored over it after Yes
			CommitTests.SelectRows("gone.txt");
			Gui.Answer(Gui.CommitWith("again", false, false));
			Gui.Command(typeof(Commit), false);
			Assert.Equal(2L, Gui.Sql("SELECT COUNT(*) FROM DocumentAll WHERE Name = 'gone'"));
			SelectRecycled("gone");
			Gui.Answer(Gui.Click("btnNo"));
			Gui.Command(typeof(Restore));
			Assert.Equal(2L, Gui.Sql("SELECT COUNT(*) FROM Document WHERE Name = 'gone'"));
			SelectRecycled("gone");
			Gui.Answer(Gui.Click("btnYes"));
			Gui.Command(typeof(Restore));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("c", Gui.Sql("SELECT Comment FROM DocumentAll WHERE Name = 'gone' AND NOT IsDeleted"));
			Assert.Equal(1L, Gui.Sql("SELECT COUNT(*) FROM Document WHERE Name = 'gone'"));

			// restore without a namesake, and purge after confirmation
			SelectRecycled("back");
			Gui.Command(typeof(Restore));
			Assert.Equal(false, Gui.Sql("SELECT IsDeleted FROM Document WHERE Name = 'back'"));
			Assert.Null(RecycleRow("back"));
			SelectRecycled("purged");
			Gui.Answer(Gui.Click("btnYes"));
			Gui.Command(typeof(Purge));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM Document WHERE Name = 'purged'"));
			Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM DocumentAll WHERE Name = 'purged'"));
			Assert.Null(RecycleRow("purged"));
		}
	}
}
