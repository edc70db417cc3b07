/*
 * Exercises project creation, working-folder mapping, browsing and Refresh through the main
 * window, and provides helpers that RecycleTests and RetrieveTests call. The helpers reach the
 * project tree and file list pads through Workbench and do all control access inside Gui.Run.
 * MappedProject chains CreateProject, selection and SetWorkingFolder, so a test starts from a
 * selected project bound to a new folder. AddDoc writes documents straight into the library
 * through LibServer. This lets a test set a library update time against a local file's write time
 * and check the row colour the file list chooses.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Framework.Controls.ListView;
using Framework.Core.GUI;
using MiroLio.Main.Commands.FileCommands;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Server;
using MiroLio.Main.Views;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// Projects, working folders, browsing and refresh from the main window.
	/// </summary>
	public class ProjectTests
	{
		public static ProjectTreeView Tree
		{
			// Returns null when Gui.MainForm is null, without asking Workbench for the pad.
			get { return Gui.MainForm == null ? null : (ProjectTreeView) Workbench.Instance.GetPad(typeof(ProjectTreeView)); }
		}

		public static FileListView FileList
		{
			get { return (FileListView) Workbench.Instance.GetPad(typeof(FileListView)); }
		}

		public static ProjectNode Project(string name)
		{
			// A linear search by stored project name that returns the first match, or null when no
			// project has that name.
			return Gui.Run(delegate
			{
				for (int i = 0; i < Tree.Projects.Count; i++)
					if (Tree.Projects[i].UserData.Name == name)
						return Tree.Projects[i];
				return null;
			});
		}

		public static FolderNode Child(FolderNode parent, string name)
		{
			// Searches only the direct folders of parent, not deeper levels. Null means the folder
			// is not shown, which tests use to check that filtered or absent folders are hidden.
			return Gui.Run(delegate
			{
				for (int i = 0; i < parent.Folders.Count; i++)
					if (parent.Folders[i].UserData.Name == name)
						return parent.Folders[i];
				return null;
			});
		}

		/// <summary>
		/// Creates a project mapped to a new working folder and selects it.
		/// </summary>
		public static ProjectNode MappedProject(string name, out string dir)
		{
			// Needs the main window. The name typed into the create dialog names the project, and
			// the new node is selected before SetWorkingFolder so that command runs on it.
			Assert.NotNull(Gui.MainForm);
			dir = Gui.NewDir(name);
			Gui.Answer(Gui.Type(name, "btnOK"));
			Gui.Command(typeof(CreateProject));
			ProjectNode node = Project(name);
			Select(node);
			Gui.Answer(Gui.ChooseFolder(dir));
			Gui.Command(typeof(SetWorkingFolder));
			Assert.Equal("", Gui.Unanswered());
			return node;
		}

		/// <summary>
		/// Selects the node in the tree, as a click on it does.
		/// </summary>
		public static void Select(FolderNode node)
		{
			Gui.Run(delegate
			{
				// Setting SelectedNode to the node already selected raises no selection event in a
				// TreeView. Clearing it first makes the reselection load the node's contents
				// again.
				Tree.SelectedNode = null;
				Tree.SelectedNode = node;
				// Focus makes the tree the pad that a following Refresh acts on.
				Tree.Focus();
			});
		}

		public static Color RowColor(string name)
		{
			return Gui.Run(delegate
			{
				// A row matches on its first or second column. Color.Empty is returned both when
				// no row matches and when the matching row has no back colour.
				foreach (ExListViewItem item in FileList.Items)
					if (item.Text == name || item.SubItems[1].Text == name)
						return item.BackColor;
				return Color.Empty;
			});
		}

		[Fact]
		public void CreateProjectStoresANewRootNodeAndRefusesAUsedName()
		{
			Assert.NotNull(Gui.MainForm);
			Gui.Answer(Gui.Type("Create me", "btnOK"));
			Gui.Command(typeof(CreateProject));
			Assert.Equal("", Gui.Unanswered());
			Assert.NotNull(Project("Create me"));
			Assert.Equal(1L, Gui.Sql("SELECT COUNT(*) FROM Project WHERE Name = 'Create me'"));

			int count = Gui.Run(() => Tree.Nodes.Count);
			// Four attempts must each leave the tree and the store unchanged. In turn they type
			// the used name and dismiss the following message with OK, submit an empty name, press
			// Cancel, and close the dialog by its close box.
			Gui.Answer(Gui.Type("Create me", "btnOK"), Gui.Click("btnOK"));
			Gui.Command(typeof(CreateProject));
			Gui.Answer(Gui.Type("", "btnOK"));
			Gui.Command(typeof(CreateProject));
			Gui.Answer(Gui.Click("btnCancel"));
			Gui.Command(typeof(CreateProject));
			Gui.Answer(Gui.CloseBox());
			Gui.Command(typeof(CreateProject));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal(count, Gui.Run(() => Tree.Nodes.Count));
			Assert.Equal(1L, Gui.Sql("SELECT COUNT(*) FROM Project WHERE Name = 'Create me'"));

			// a stored project saved under a free name is stored under it
			ProjectNode node = Project("Create me");
			// Renaming the node's data and calling Save must succeed and store the project under
			// the new name.
			Assert.True(Gui.Run(delegate
			{
				node.UserData.Name = "Created and renamed";
				return node.Save();
			}));
			Assert.Equal(1L, Gui.Sql("SELECT COUNT(*) FROM Project WHERE Name = 'Created and renamed'"));
		}

		[Fact]
		public void NodeAndItemListsHandOutTheirOwnItems()
		{
			Gui.Run(delegate
			{
				// A ProjectNode also goes into a FolderNodeCollection. In both collections,
				// indexing by typeof(ProjectNode).FullName and CopyTo must hand back that same
				// project instance.
				FolderNode folder = new FolderNode(new FolderData("one"));
				ProjectNode project = new ProjectNode(new ProjectData("two"));
				FolderNodeCollection folders = new FolderNodeCollection(new FolderNode[] { folder, project });
				ProjectNodeCollection projects = new ProjectNodeCollection(new ProjectNode[] { project });
				foreach (FolderNode each in folders)
					Assert.NotNull(each.UserData);
				foreach (ProjectNode each in projects)
					Assert.Same(project, each);
				Assert.Same(project, folders[typeof(ProjectNode).FullName]);
				Assert.Same(project, projects[typeof(ProjectNode).FullName]);
				FolderNode[] folderArray = new FolderNode[2];
				folders.CopyTo(folderArray, 0);
				ProjectNode[] projectArray = new ProjectNode[1];
				projects.CopyTo(projectArray, 0);
				Assert.Same(project, folderArray[1]);
				Assert.Same(project, projectArray[0]);

				// A file item made for a path that does not exist yields a null FileInfo.
				FileLividCollection files = new FileLividCollection();
				files.Add(new FileListViewItemData(Path.Combine(Gui.WorkDir, "none.txt")));
				foreach (FileListViewItemData each in files)
					Assert.Null(each.FileInfo);
				RecycleLividCollection recycled = new RecycleLividCollection();
				recycled.Add(new RecycleListViewItemData());
				foreach (RecycleListViewItemData each in recycled)
					Assert.NotNull(each);
			});

			// entities equal by name are one key
			PEDoc doc = new PEDoc();
			// Two PEDoc objects with the same Name must hash and compare equal, so the second
			// finds the key stored under the first.
			doc.Name = "same";
			PEDoc again = new PEDoc();
			again.Name = "same";
			System.Collections.Hashtable table = new System.Collections.Hashtable();
			table[doc] = 1;
			Assert.True(table.ContainsKey(again));
		}

		[Fact]
		public void SetWorkingDirectoryMapsTheFolderAndRefusesOneAlreadyMapped()
		{
			string dir = Path.Combine(Gui.WorkDir, "Mapped");
			// The bin and lib folders are among the default folder filter values, so only src
			// should appear under the mapped project.
			Directory.CreateDirectory(Path.Combine(dir, "src"));
			Directory.CreateDirectory(Path.Combine(dir, "bin"));
			Directory.CreateDirectory(Path.Combine(dir, "lib"));
			Gui.Answer(Gui.Type("Mapped", "btnOK"));
			Gui.Command(typeof(CreateProject));
			ProjectNode node = Project("Mapped");
			Select(node);
			Gui.Answer(Gui.ChooseFolder(dir));
			Gui.Command(typeof(SetWorkingFolder));
			Assert.Equal("", Gui.Unanswered());

			Assert.Equal("Mapped(Mapped)", Gui.Run(() => node.Text));
			// ContextPath holds the full working folder path.
			Assert.Equal(dir, Gui.Sql("SELECT ContextPath FROM Project WHERE Name = 'Mapped'"));
			Assert.NotNull(Child(node, "src"));
			Assert.Null(Child(node, "bin"));
			Assert.Null(Child(node, "lib"));

			Gui.Answer(Gui.Type("Mapped twice", "btnOK"));
			Gui.Command(typeof(CreateProject));
			Select(Project("Mapped twice"));
			// Mapping the same folder to a second project is refused. The message is dismissed
			// with OK, and that project keeps an empty ContextPath.
			Gui.Answer(Gui.ChooseFolder(dir), Gui.Click("btnOK"));
			Gui.Command(typeof(SetWorkingFolder));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("", Gui.Sql("SELECT ContextPath FROM Project WHERE Name = 'Mapped twice'"));
		}

		[Fact]
		public void BrowsingShowsLocalFilesAndLibraryDocumentsByState()
		{
			Assert.NotNull(Gui.MainForm);
			string dir = Gui.NewDir("Browse");
			Gui.Answer(Gui.Type("Browse", "btnOK"));
			Gui.Command(typeof(CreateProject));
			ProjectNode node = Project("Browse");
			long projectId = Gui.Run(() => node.UserData.ID);
			foreach (string name in new[] { "local", "equal", "newer", "older" })
				File.WriteAllText(Path.Combine(dir, name + ".txt"), name);
			File.WriteAllText(Path.Combine(dir, "tool.exe"), "x");
			// The library times are set from equal.txt's write time W. For example, newer gets W
			// minus one hour, so the local file is newer; older gets W plus one hour, so the local
			// file is older.
			DateTime written = File.GetLastWriteTime(Path.Combine(dir, "equal.txt"));
			Gui.Run(delegate
			{
				AddDoc(projectId, "equal", written);
				AddDoc(projectId, "newer", written.AddHours(-1));
				AddDoc(projectId, "older", written.AddHours(1));
				AddDoc(projectId, "library", written);
				// A library folder under the project with no local folder of that name, which
				// should appear as library-only.
				PEFolder remote = new PEFolder();
				remote.Name = "remote";
				remote.ParentId = projectId;
				remote.ProjectId = projectId;
				LibServer.Instance.AddEntityToLib(remote);
			});
			Select(node);
			Gui.Answer(Gui.ChooseFolder(dir));
			Gui.Command(typeof(SetWorkingFolder));
			// Selecting the project again after mapping fills the file list from the new working
			// folder.
			Select(node);

			// The first status bar panel shows the working folder's path.
			Assert.Equal(dir, Gui.Run(() => ((StatusBar) Framework.Core.Services.StatusService.DefaultStatusService.Instance.Control).Panels[0].Text));
			Assert.Equal(Constants.COLOR_LOCAL_ONLY, RowColor("local.txt"));
			Assert.Equal(Constants.COLOR_BOTH_EXIST_EQUAL, RowColor("equal.txt"));
			Assert.Equal(Constants.COLOR_LOCAL_HIGH_VERSION, RowColor("newer.txt"));
			Assert.Equal(Constants.COLOR_LOCAL_LOW_VERSION, RowColor("older.txt"));
			Assert.Equal(Constants.COLOR_LIB_ONLY, RowColor("library.txt"));
			Assert.Equal(Color.Empty, RowColor("tool.exe"));
			// the library's folders show under a working folder without local folders
			Assert.Equal(Constants.COLOR_LIB_ONLY, Gui.Run(() => Child(node, "remote").BackColor));
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void AFolderFollowsItsProjectToANewWorkingFolder()
		{
			string first;
			// Both working folders get a src folder, but only the second holds a file. Refresh
			// loads src under the first mapping; after remapping, the same src node must list the
			// second folder's file.
			ProjectNode node = MappedProject("Moved", out first);
			string second = Gui.NewDir("Moved elsewhere");
			Directory.CreateDirectory(Path.Combine(first, "src"));
			Directory.CreateDirectory(Path.Combine(second, "src"));
			File.WriteAllText(Path.Combine(second, "src", "moved.txt"), "m");
			Select(node);
			Gui.Command(typeof(Refresh));
			Select(Child(node, "src"));

			Select(node);
			Gui.Answer(Gui.ChooseFolder(second));
			Gui.Command(typeof(SetWorkingFolder));
			Select(Child(node, "src"));
			// Focusing the file list makes Refresh act on the file list rather than on the tree.
			Gui.Run(delegate { FileList.Focus(); });
			Gui.Command(typeof(Refresh));
			Assert.Equal(Constants.COLOR_LOCAL_ONLY, RowColor("moved.txt"));
			Assert.Equal("", Gui.Unanswered());
		}

		public static void AddDoc(long folderId, string name, DateTime updateTime)
		{
			// Text document whose single version stores its name as its text.
			AddDoc(folderId, name, ".txt", updateTime, null);
		}

		/// <summary>
		/// Stores a document of the folder with one version: the content, or the name as its text.
		/// </summary>
		public static void AddDoc(long folderId, string name, string type, DateTime updateTime, byte[] content)
		{
			PEDoc doc = new PEDoc();
			doc.Name = name;
			doc.Type = type;
			doc.ParentId = folderId;
			// The same ID is stored as both parent and project of the document.
			doc.ProjectId = folderId;
			doc.UpdateTime = updateTime;
			PEDocVersion version = new PEDocVersion();
			version.Name = name;
			version.Type = type;
			version.ParentID = folderId;
			// Null content stores the name as text and no bytes; given bytes, the text is null.
			// AddDocToLib must report success.
			version.ContentTxt = content == null ? name : null;
			version.ContentBin = content;
			Assert.True(LibServer.Instance.AddDocToLib(doc, version));
		}

		[Fact]
		public void RefreshResynchronisesTheActivePadWithDiskAndLibrary()
		{
			string dir;
			ProjectNode node = MappedProject("Refresh", out dir);
			// A new folder appears only after a Refresh with the tree active. A new file appears
			// only after a Refresh with the file list active.
			Assert.Null(Child(node, "added"));
			Directory.CreateDirectory(Path.Combine(dir, "added"));
			Select(node);
			Gui.Command(typeof(Refresh));
			Assert.NotNull(Child(node, "added"));

			File.WriteAllText(Path.Combine(dir, "late.txt"), "late");
			Gui.Run(delegate { FileList.Focus(); });
			Gui.Command(typeof(Refresh));
			Assert.Equal(Constants.COLOR_LOCAL_ONLY, RowColor("late.txt"));
			Assert.Equal("", Gui.Unanswered());
		}
	}
}
