/*
 * Drives the Commit command against the real main window. Each test maps a project to a local
 * directory, writes files, and selects nodes and list rows. It queues answers for the dialogs the
 * command will show, then runs Refresh or Commit. The results are read back with SQL from the
 * library tables (DocumentAll for every stored version, Document for the current one, Folder for
 * folders) and from the list row colours. Each command run ends by asserting that Gui.Unanswered()
 * is empty.
 */
using System;
using System.IO;
using Framework.Controls.ListView;
using MiroLio.Main.Commands.FileCommands;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Views;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// Commit and Commit and Override from the main window.
	/// </summary>
	public class CommitTests
	{
		/// <summary>
		/// Selects the rows of these files in the file list and makes it the active pad.
		/// </summary>
		public static void SelectRows(params string[] names)
		{
			// The list is touched only on the UI thread, through Gui.Run.
			Gui.Run(delegate
			{
				ProjectTests.FileList.BringPadToFront();
				foreach (ExListViewItem item in ProjectTests.FileList.Items)
					item.Selected = Array.IndexOf(names, item.SubItems[1].Text) >= 0;
				ProjectTests.FileList.Focus();
			});
		}

		public static object Stored(string sql)
		{
			// Returns the raw scalar from the database, so callers compare COUNT results with long
			// values, flags with bool and Version2 with int.
			return Gui.Sql(sql);
		}

		[Fact]
		public void CommitAFolderStoresItsNewFoldersAndFilesRecursively()
		{
			string dir;
			// Gives back the project node and, through out, the directory it is mapped to.
			ProjectNode node = ProjectTests.MappedProject("Commit folder", out dir);
			Directory.CreateDirectory(Path.Combine(dir, "src", "deep"));
			File.WriteAllText(Path.Combine(dir, "top.txt"), "top text");
			File.WriteAllText(Path.Combine(dir, "src", "a.txt"), "a text");
			// The bytes 0 and 255 check that binary content comes back from ContentBinary byte for
			// byte.
			File.WriteAllBytes(Path.Combine(dir, "src", "deep", "b.bin"), new byte[] { 0, 1, 2, 255 });
			Gui.Run(delegate
			{
				// A folder that exists only in the library, directly under the project, with no
				// local directory of the same name.
				MiroLio.Main.Server.PEFolder gone = new MiroLio.Main.Server.PEFolder();
				gone.Name = "gone";
				gone.ParentId = gone.ProjectId = node.UserData.ID;
				MiroLio.Main.Server.LibServer.Instance.AddEntityToLib(gone);
			});
			ProjectTests.Select(node);
			// Refresh runs first so that the list and tree know about the files just written.
			Gui.Command(typeof(Refresh));

			ProjectTests.Select(node);
			Gui.Answer(Gui.CommitWith("first", true, true));
			Gui.Command(typeof(Commit), false);
			Assert.Equal("", Gui.Unanswered());

			// Documents are stored by name without their extension, so top.txt is found as 'top'.
			Assert.Equal("top text", Stored("SELECT Content FROM DocumentAll WHERE Name = 'top'"));
			Assert.Equal("first", Stored("SELECT Comment FROM DocumentAll WHERE Name = 'top'"));
			Assert.Equal("a text", Stored("SELECT Content FROM DocumentAll WHERE Name = 'a'"));
			Assert.Equal(new byte[] { 0, 1, 2, 255 }, Stored("SELECT ContentBinary FROM DocumentAll WHERE Name = 'b'"));
			Assert.Equal(3L, Stored("SELECT COUNT(*) FROM Folder f JOIN Project p ON f.ProjectID = p.ID WHERE p.Name = 'Commit folder'"));
			// a library-only folder is flagged deleted
			Assert.Equal(true, Stored("SELECT IsDeleted FROM Folder WHERE Name = 'gone'"));
			ProjectTests.Select(ProjectTests.Child(node, "src"));
			// After the commit, the local and library copies match, so the row shows
			// COLOR_BOTH_EXIST_EQUAL.
			Assert.Equal(Constants.COLOR_BOTH_EXIST_EQUAL, ProjectTests.RowColor("a.txt"));
		}

		[Fact]
		public void CommitSelectedFilesStoresNewVersions()
		{
			string dir;
			ProjectNode node = ProjectTests.MappedProject("Commit files", out dir);
			string file = Path.Combine(dir, "versioned.txt");
			File.WriteAllText(file, "one");
			File.WriteAllText(Path.Combine(dir, "left.txt"), "left alone");
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));

			SelectRows("versioned.txt");
			Gui.Answer(Gui.CommitWith("v1", false, false));
			Gui.Command(typeof(Commit), false);
			File.WriteAllText(file, "two");
			// Moving the write time a minute ahead makes the local file newer than version 1 even
			// if the new write lands in the same second as the commit.
			File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1));
			Gui.Command(typeof(Refresh));
			Assert.Equal(Constants.COLOR_LOCAL_HIGH_VERSION, ProjectTests.RowColor("versioned.txt"));
			SelectRows("versioned.txt");
			Gui.Answer(Gui.CommitWith("v2", false, false));
			Gui.Command(typeof(Commit), false);
			// nothing selected: nothing stored
			SelectRows();
			// No answer is queued for this run, so any dialog it opened would be left unanswered.
			Gui.Command(typeof(Commit), false);
			Assert.Equal("", Gui.Unanswered());

			Assert.Equal("one", Stored("SELECT Content FROM DocumentAll WHERE Name = 'versioned' AND Version2 = 1"));
			Assert.Equal("two", Stored("SELECT Content FROM DocumentAll WHERE Name = 'versioned' AND Version2 = 2"));
			// Document holds only the current version, which is 2, while DocumentAll keeps one row
			// for each version.
			Assert.Equal(2, Stored("SELECT Version2 FROM Document WHERE Name = 'versioned'"));
			Assert.Equal(0L, Stored("SELECT COUNT(*) FROM Document WHERE Name = 'left'"));
			Assert.Equal(Constants.COLOR_BOTH_EXIST_EQUAL, ProjectTests.RowColor("versioned.txt"));
		}

		[Fact]
		public void CommitAndOverrideAsksBeforeOverwritingAndRecyclesLibraryOnlyDocuments()
		{
			string dir;
			ProjectNode node = ProjectTests.MappedProject("Override", out dir);
			// The node's data is read on the UI thread, and the ID is used later when adding
			// documents.
			long projectId = Gui.Run(() => node.UserData.ID);
			DateTime now = DateTime.Now;
			foreach (string name in new[] { "yes", "no", "later" })
				File.WriteAllText(Path.Combine(dir, name + ".txt"), "local " + name);
			Gui.Run(delegate
			{
				// Each library copy is dated an hour after the local files. "orphan" has no local
				// file at all.
				foreach (string name in new[] { "yes", "no", "later" })
					ProjectTests.AddDoc(projectId, name, now.AddHours(1));
				ProjectTests.AddDoc(projectId, "orphan", now);
			});
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));

			// plain Commit leaves a newer library copy alone
			SelectRows("yes.txt");
			Gui.Answer(Gui.CommitWith("plain", false, false));
			Gui.Command(typeof(Commit), false);
			// The library copy still holds its own text at version 1, so a plain Commit did not
			// overwrite it.
			Assert.Equal("yes", Stored("SELECT Content FROM DocumentAll WHERE Name = 'yes' AND Version2 = 1"));

			// rows go in name order: later, no, orphan, yes. Yes overrides, No to all answers the
			// rest of the run, a library-only document goes to the recycle bin after confirmation
			SelectRows("yes.txt", "no.txt", "later.txt", "orphan.txt");
			// Trace of the answers: the commit dialog comes first, then Yes overrides "later", and
			// No to all declines "no". Yes then confirms recycling "orphan", and "yes" is never
			// asked about because No to all already covered it.
			Gui.Answer(Gui.CommitWith("forced", false, true), Gui.Click("btnYes"), Gui.Click("btnNoToAll"), Gui.Click("btnYes"));
			Gui.Command(typeof(Commit), true);
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("local later", Stored("SELECT Content FROM DocumentAll WHERE Name = 'later' ORDER BY Version2 DESC LIMIT 1"));
			Assert.Equal(2, Stored("SELECT Version2 FROM Document WHERE Name = 'later'"));
			// "no" and "yes" each keep only the one version added by AddDoc.
			Assert.Equal(1L, Stored("SELECT COUNT(*) FROM DocumentAll WHERE Name = 'no'"));
			Assert.Equal(1L, Stored("SELECT COUNT(*) FROM DocumentAll WHERE Name = 'yes'"));
			Assert.Equal(true, Stored("SELECT IsDeleted FROM Document WHERE Name = 'orphan'"));
			// The recycled document keeps its folder path, which is the project name under the
			// root.
			Assert.Equal("/Override", Stored("SELECT FolderPath FROM Document WHERE Name = 'orphan'"));

			// a new run asks again, and a plain Yes overrides
			SelectRows("yes.txt");
			// No to all ended with its run, so this run asks again.
			Gui.Answer(Gui.CommitWith("again", false, false), Gui.Click("btnYes"));
			Gui.Command(typeof(Commit), true);
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("local yes", Stored("SELECT Content FROM DocumentAll WHERE Name = 'yes' ORDER BY Version2 DESC LIMIT 1"));
		}
	}
}
