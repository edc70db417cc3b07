/*
 * Checks the Retrieve, Retrieve and Override, and Retrieve From Versions commands, which write
 * library versions of documents into a mapped working folder. Each test maps a new project with
 * ProjectTests.MappedProject and puts documents in the library, either with ProjectTests.AddDoc or
 * by committing local files. It then refreshes, selects rows with CommitTests.SelectRows, and
 * queues dialog answers before running the command. Results are read back from the files on disk
 * and from each file's row colour.
 */
using System;
using System.IO;
using MiroLio.Main.Commands.FileCommands;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Server;
using MiroLio.Main.Views;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// Retrieve, Retrieve and Override and Retrieve From Versions from the main window.
	/// </summary>
	public class RetrieveTests
	{
		[Fact]
		public void RetrieveWritesTheNewestLibraryVersionAfterConfirmation()
		{
			string dir;
			ProjectNode node = ProjectTests.MappedProject("Retrieve", out dir);
			long projectId = Gui.Run(() => node.UserData.ID);
			// Library copies are dated one hour ahead, so the local files are older than their
			// library versions.
			DateTime later = DateTime.Now.AddHours(1);
			File.WriteAllText(Path.Combine(dir, "r.txt"), "local r");
			File.WriteAllText(Path.Combine(dir, "kept.txt"), "local kept");
			File.WriteAllBytes(Path.Combine(dir, "pic.bin"), new byte[] { 9 });
			File.WriteAllText(Path.Combine(dir, "mine.txt"), "only here");
			Gui.Run(delegate
			{
				ProjectTests.AddDoc(projectId, "r", later);
				ProjectTests.AddDoc(projectId, "kept", later);
				// pic's library bytes differ from the single local byte and are compared byte for
				// byte after retrieval.
				ProjectTests.AddDoc(projectId, "pic", ".bin", later, new byte[] { 0, 200, 13, 10, 0 });
			});
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));

			// No keeps the local file; Yes writes the library's
			CommitTests.SelectRows("kept.txt");
			Gui.Answer(Gui.Click("btnNo"));
			Gui.Command(typeof(Retrieve));
			CommitTests.SelectRows("r.txt");
			Gui.Answer(Gui.Click("btnYes"));
			Gui.Command(typeof(Retrieve));
			// Retrieve and Override asks nothing; binary files come back byte for byte
			CommitTests.SelectRows("pic.bin");
			Gui.Answer();
			Gui.Command(typeof(Retrieve), false);
			// a local-only row is left alone
			CommitTests.SelectRows("mine.txt");
			Gui.Command(typeof(Retrieve), false);
			Assert.Equal("", Gui.Unanswered());

			Assert.Equal("local kept", File.ReadAllText(Path.Combine(dir, "kept.txt")));
			// AddDoc stored r's name as its text, so that text replaces the local content, and the
			// row then shows the two copies as equal.
			Assert.Equal("r", File.ReadAllText(Path.Combine(dir, "r.txt")));
			Assert.Equal(Constants.COLOR_BOTH_EXIST_EQUAL, ProjectTests.RowColor("r.txt"));
			Assert.Equal(new byte[] { 0, 200, 13, 10, 0 }, File.ReadAllBytes(Path.Combine(dir, "pic.bin")));
			Assert.Equal("only here", File.ReadAllText(Path.Combine(dir, "mine.txt")));
		}

		[Fact]
		public void RetrieveWritesALibraryOnlyDocumentIntoItsOwnFolder()
		{
			string dir;
			ProjectNode node = ProjectTests.MappedProject("Retrieve sub", out dir);
			Directory.CreateDirectory(Path.Combine(dir, "src"));
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));
			ProjectTests.Select(node);
			Gui.Answer(Gui.CommitWith("folders", true, true));
			Gui.Command(typeof(Commit), false);
			FolderNode src = ProjectTests.Child(node, "src");
			// The document is stored under src's own ID, so it must be written into src and not
			// into the project folder.
			Gui.Run(() => ProjectTests.AddDoc(src.UserData.ID, "remote", DateTime.Now));

			ProjectTests.Select(src);
			CommitTests.SelectRows();
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows("remote.txt");
			Gui.Answer();
			Gui.Command(typeof(Retrieve));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("remote", File.ReadAllText(Path.Combine(dir, "src", "remote.txt")));
			Assert.False(File.Exists(Path.Combine(dir, "remote.txt")));
		}

		[Fact]
		public void RetrieveFromVersionsWritesTheChosenVersion()
		{
			string dir;
			ProjectNode node = ProjectTests.MappedProject("Versions", out dir);
			string file = Path.Combine(dir, "v.txt");
			File.WriteAllText(file, "version one");
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows("v.txt");
			Gui.Answer(Gui.CommitWith("1", false, false));
			Gui.Command(typeof(Commit), false);
			File.WriteAllText(file, "version two");
			// Moving the write time a minute ahead makes Refresh see the file as changed since
			// version one, so a second commit is possible.
			File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1));
			Gui.Command(typeof(Refresh));
			CommitTests.SelectRows("v.txt");
			Gui.Answer(Gui.CommitWith("2", false, false));
			Gui.Command(typeof(Commit), false);

			// cancelling or closing the chooser writes nothing, even after an earlier choice
			CommitTests.SelectRows("v.txt");
			Gui.Answer(Gui.Pick("1.1", "btnOK"), Gui.Click("btnNo"));
			Gui.Command(typeof(RetrieveFromVersions));
			Gui.Answer(Gui.CloseBox());
			Gui.Command(typeof(RetrieveFromVersions));
			Gui.Answer(Gui.Pick("1.1", "btnCancel"));
			Gui.Command(typeof(RetrieveFromVersions));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("version two", File.ReadAllText(file));

			// Version 1.1 is the first commit. After Yes its text replaces version two on disk,
			// and the row then shows the local-high-version colour.
			Gui.Answer(Gui.Pick("1.1", "btnOK"), Gui.Click("btnYes"));
			Gui.Command(typeof(RetrieveFromVersions));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("version one", File.ReadAllText(file));
			Assert.Equal(Constants.COLOR_LOCAL_HIGH_VERSION, ProjectTests.RowColor("v.txt"));
		}

		[Fact]
		public void ALibraryOnlyDocumentRetrievedFromVersionsIsCommittedAsTheNextVersion()
		{
			string dir;
			ProjectNode node = ProjectTests.MappedProject("Versions back", out dir);
			long projectId = Gui.Run(() => node.UserData.ID);
			Gui.Run(() => ProjectTests.AddDoc(projectId, "old", DateTime.Now));
			ProjectTests.Select(node);
			Gui.Command(typeof(Refresh));

			CommitTests.SelectRows("old.txt");
			// Three answers serve two commands. The version chooser and the Yes confirmation go to
			// RetrieveFromVersions, and the commit dialog goes to the Commit run right after it.
			// The comment is then read from the row whose Version2 is 2.
			Gui.Answer(Gui.Pick("1.1", "btnOK"), Gui.Click("btnYes"), Gui.CommitWith("back", false, false));
			Gui.Command(typeof(RetrieveFromVersions));
			Gui.Command(typeof(Commit), false);
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "old.txt")));
			Assert.Equal("back", CommitTests.Stored("SELECT Comment FROM DocumentAll WHERE Name = 'old' AND Version2 = 2"));
		}
	}
}
