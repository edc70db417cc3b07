/*
 * Stores projects, folders, documents and their versions in the PostgreSQL library through
 * LibServer, and checks the SQL text SqlMaker builds. Database work runs inside Gui.Run, on the UI
 * thread. An empty Gui.Answer clears the answer queue first, so any dialog that opens shows up in
 * Gui.Unanswered. Gui truncates the library tables once when it starts, not before each test, so
 * each test works under its own project name and checks rows by those names. Gui.Sql reads rows
 * straight from the database to confirm what LibServer wrote.
 */
using System;
using System.Collections;
using Framework.Data.Persistence;
using MiroLio.Main.Server;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// The library in PostgreSQL through LibServer and the program's entities.
	/// </summary>
	public class LibraryTests
	{
		/// <summary>
		/// AddEntityToLib gives the project its ID, which AddFolder then uses as the parent and
		/// project ID.
		/// </summary>
		private static PEProject AddProject(string name)
		{
			PEProject project = new PEProject();
			project.Name = name;
			project.ContextPath = "/tmp/" + name;
			LibServer.Instance.AddEntityToLib(project);
			return project;
		}

		/// <summary>
		/// A top-level folder takes the project itself as its parent, so its ParentId is the
		/// project's ID.
		/// </summary>
		private static PEFolder AddFolder(PEFolder parent, long projectId, string name)
		{
			PEFolder folder = new PEFolder();
			folder.Name = name;
			folder.ParentId = parent.ID;
			folder.ProjectId = projectId;
			LibServer.Instance.AddEntityToLib(folder);
			return folder;
		}

		/// <summary>
		/// Only builds the document and its first version, without storing them; both share name,
		/// type and parent. The fixed UpdateTime lets a test compare it after a round trip.
		/// </summary>
		private static PEDoc NewDoc(PEFolder folder, string name, string type, out PEDocVersion version)
		{
			PEDoc doc = new PEDoc();
			doc.Name = name;
			doc.Type = type;
			doc.ParentId = folder.ID;
			doc.UpdateTime = new DateTime(2026, 1, 2, 3, 4, 5);
			version = new PEDocVersion();
			version.Name = name;
			version.Type = type;
			version.ParentID = folder.ID;
			version.Comment = "first";
			return doc;
		}

		[Fact]
		public void EntitiesGetIdsAndAreFoundByKeyConditionParentAndType()
		{
			Gui.Answer();
			Gui.Run(delegate
			{
				PEProject project = AddProject("Lib find");
				PEFolder folder = AddFolder(project, project.ID, "src");
				PEFolder sub = AddFolder(folder, project.ID, "deep");

				Assert.NotEqual(project.ID, folder.ID);
				PEProject found = LibServer.Instance.GetProject("Lib find");
				Assert.Equal(project.ID, found.ID);
				Assert.Equal("/tmp/Lib find", found.ContextPath);
				Assert.Equal("src", found.Folders[0].Name);
				// a project and a folder never share an ID, so each lists only its own folders
				Assert.Single(found.Folders);
				Assert.Single(((PEFolder) found.Folders[0]).Folders);
				Assert.Equal(sub.ID, ((PEFolder) ((PEFolder) found.Folders[0]).Folders[0]).ID);
				// An empty PEProject passed to FindObjectsAll lists every stored project.
				Assert.Contains(Array.ConvertAll(SimplePersistenceManager.Instance.FindObjectsAll(new PEProject()), p => p.Name), n => n == "Lib find");

				PEDocVersion version;
				PEDoc doc = NewDoc(folder, "readme", ".txt", out version);
				version.ContentTxt = "text";
				Assert.True(LibServer.Instance.AddDocToLib(doc, version));
				// Name, Type and ParentId are enough for FindObjectByPrimaryKey to find the stored
				// document.
				PEDoc key = new PEDoc();
				key.Name = "readme";
				key.Type = ".txt";
				key.ParentId = folder.ID;
				PEDoc stored = (PEDoc) SimplePersistenceManager.Instance.FindObjectByPrimaryKey(key);
				SimplePersistenceManager.Instance.Close();
				Assert.Equal(doc.UpdateTime, stored.UpdateTime);
			});
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void DocumentVersionsKeepTextAndBinaryContent()
		{
			Gui.Answer();
			Gui.Run(delegate
			{
				PEProject project = AddProject("Lib content");
				PEFolder folder = AddFolder(project, project.ID, "docs");
				PEDocVersion version;
				PEDoc text = NewDoc(folder, "notes", ".txt", out version);
				// The text holds CR LF, quotes, a backslash and a question mark, and must come
				// back unchanged.
				version.ContentTxt = "line one\r\nline 'two' \\ ?";
				Assert.True(LibServer.Instance.AddDocToLib(text, version));

				PEDocVersion binaryVersion;
				PEDoc binary = NewDoc(folder, "logo", ".bin", out binaryVersion);
				// The byte cast wraps past 255, so 300 bytes cover every byte value at least once.
				byte[] bytes = new byte[300];
				for (int i = 0; i < bytes.Length; i++)
					bytes[i] = (byte) i;
				binaryVersion.ContentBin = bytes;
				Assert.True(LibServer.Instance.AddDocToLib(binary, binaryVersion));

				Assert.Equal("line one\r\nline 'two' \\ ?", LibServer.Instance.GetDocDetail(text).ContentTxt);
				Assert.Equal(bytes, LibServer.Instance.GetDocDetail(binary).ContentBin);
				// an update by entity sends its blob as a parameter too
				binaryVersion.ContentBin = new byte[] { 7, 0, 255 };
				// UpdateEntityToLib replaces the stored bytes, checked by reading them back.
				Assert.True(LibServer.Instance.UpdateEntityToLib(binaryVersion));
				Assert.Equal(new byte[] { 7, 0, 255 }, LibServer.Instance.GetDocDetail(binary).ContentBin);

				// a second version, then the history of both
				text.Version2 = 2;
				// The document and its version both move to 2 before UpdateDocToLib stores the
				// second version.
				version.Version2 = 2;
				version.ContentTxt = "second";
				Assert.True(LibServer.Instance.UpdateDocToLib(text, version));
				PEDocVersion[] versions = LibServer.Instance.GetAllVersionDocInfo(text);
				Assert.Equal(2, versions.Length);
				// Each stored version keeps its own text: 1,2 holds "second" and 1,1 still holds
				// the original.
				Assert.Equal("second", LibServer.Instance.GetDocDetail(text, 1, 2).ContentTxt);
				Assert.Equal("line one\r\nline 'two' \\ ?", LibServer.Instance.GetDocDetail(text, 1, 1).ContentTxt);
			});
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void UpdatesAndDeletesReachTheRowsMeant()
		{
			Gui.Answer();
			Gui.Run(delegate
			{
				PEProject project = AddProject("Lib update");
				PEFolder folder = AddFolder(project, project.ID, "old");
				folder.Name = "renamed";
				Assert.True(LibServer.Instance.UpdateEntityToLib(folder));
				project.Folders = null;
				// GetProject reads the folder again from the database, so the rename must have
				// been stored.
				Assert.Equal("renamed", LibServer.Instance.GetProject("Lib update").Folders[0].Name);

				PEDocVersion version;
				PEDoc doc = NewDoc(folder, "libgone", ".txt", out version);
				Assert.True(LibServer.Instance.AddDocToLib(doc, version));
				// a folder holding a live document is not deleted
				Assert.Throws<LibServerException>(() => LibServer.Instance.DeleteFolder(folder));

				// by column tables: the document goes to the recycle bin
				doc.FolderPath = "/Lib update/renamed";
				// The document is marked deleted rather than removed, so it appears in
				// GetDeletedDocs.
				Assert.True(LibServer.Instance.SetDocDeletedStatus(doc, version, true));
				Assert.Contains(Array.ConvertAll(LibServer.Instance.GetDeletedDocs(), d => d.Name), n => n == "libgone");
				Assert.Equal(true, Gui.Sql("SELECT IsDeleted FROM DocumentAll WHERE Name = 'libgone'"));

				// with its children: the document and its versions
				LibServer.Instance.DeleteEntityFromLib(doc);
				// Deleting the document removes its version rows from DocumentAll as well.
				Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM DocumentAll WHERE Name = 'libgone'"));
				Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM Document WHERE Name = 'libgone'"));

				// without children: the empty folder
				LibServer.Instance.DeleteFolder(folder);
				Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM Folder WHERE ID = " + folder.ID));

				// an entity with no child table: only its own row goes
				PEDoc kept = NewDoc(project, "libkept", ".txt", out version);
				Assert.True(LibServer.Instance.AddDocToLib(kept, version));
				// Deleting the version removes its DocumentAll row, and the Document row stays.
				LibServer.Instance.DeleteEntityFromLib(version);
				Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM DocumentAll WHERE Name = 'libkept'"));
				Assert.Equal(1L, Gui.Sql("SELECT COUNT(*) FROM Document WHERE Name = 'libkept'"));

				// by a condition: the values set stand in SET, after the table's name
				Hashtable deleted = new Hashtable();
				deleted.Add("IsDeleted", true);
				// Works through the persistence manager directly, so it commits and closes itself.
				SimplePersistenceManager.Instance.UpdateObject(project, deleted, "ID = " + project.ID);
				SimplePersistenceManager.Instance.CurrentTransaction.Commit();
				SimplePersistenceManager.Instance.Close();
				Assert.Equal(true, Gui.Sql("SELECT IsDeleted FROM Project WHERE ID = " + project.ID));
			});
			Assert.Equal("", Gui.Unanswered());
		}

		/// <summary>
		/// A column declared before the key.
		/// </summary>
		[Table("Folder")]
		public class PathFirst : Entity
		{
			[Column("ContextPath")]
			public string Path { get; set; }

			[PK("ID")]
			public long Key { get; set; }
		}

		[Fact]
		public void EachStatementIsMadeFromItsOwnColumnsAndValues()
		{
			PathFirst entity = new PathFirst();
			entity.Path = "a#b";
			entity.Key = 5;
			// Path is declared before the key, yet goes into SET while the key goes into WHERE;
			// the "#" stays inside the quotes.
			Assert.Equal("UPDATE Folder SET ContextPath = 'a#b' WHERE ID = 5", SqlMaker.Instance.GenerateUpdateSql(entity));

			// names that join to the same text are other statements
			Hashtable ab = new Hashtable();
			ab.Add("ab", 1);
			Hashtable c = new Hashtable();
			c.Add("c", 2);
			Hashtable a = new Hashtable();
			a.Add("a", 1);
			Hashtable bc = new Hashtable();
			bc.Add("bc", 2);
			// "ab" with "c" and "a" with "bc" both join to "abc", yet each yields its own
			// statement.
			Assert.Equal("UPDATE Folder SET ab = 1 WHERE c = 2", SqlMaker.Instance.GenerateUpdateSql(typeof(PEFolder), ab, c));
			Assert.Equal("UPDATE Folder SET a = 1 WHERE bc = 2", SqlMaker.Instance.GenerateUpdateSql(typeof(PEFolder), a, bc));

			// a null value sets the empty value, as an update by entity does
			Hashtable none = new Hashtable();
			none.Add("ContextPath", null);
			// A null value is written as an empty string.
			Assert.Equal("UPDATE Folder SET ContextPath = '' WHERE c = 2", SqlMaker.Instance.GenerateUpdateSql(typeof(PEFolder), none, c));

			// child queries of other columns
			PEFolder parent = new PEFolder();
			parent.ID = 9;
			// The column list given is placed in the query, whatever the column.
			Assert.Contains("COUNT(Name)", SqlMaker.Instance.GenerateSelectByFKSql(parent, typeof(PEDoc), new ArrayList { "COUNT(Name)" }));
			Assert.Contains("COUNT(Type)", SqlMaker.Instance.GenerateSelectByFKSql(parent, typeof(PEDoc), new ArrayList { "COUNT(Type)" }));
		}

		[Fact]
		public void AFailureRollsBackAndTheNextOperationWorks()
		{
			// One OK answer for the box shown when the add below fails.
			Gui.Answer(Gui.Click("btnOK"));
			Gui.Run(delegate
			{
				PEProject project = AddProject("Lib rollback");
				PEFolder folder = AddFolder(project, project.ID, "f");
				PEDocVersion version;
				PEDoc doc = NewDoc(folder, "half", ".txt", out version);
				version.Type = new string('x', 40);	// too long for its column: the second insert fails
				Assert.False(LibServer.Instance.AddDocToLib(doc, version));
				// No Document row is left, so the first insert was rolled back.
				Assert.Equal(0L, Gui.Sql("SELECT COUNT(*) FROM Document WHERE Name = 'half'"));

				version.Type = ".txt";
				// The same objects store once the type fits, so the failure did not block later
				// operations.
				Assert.True(LibServer.Instance.AddDocToLib(doc, version));
				Assert.Equal(1L, Gui.Sql("SELECT COUNT(*) FROM Document WHERE Name = 'half'"));
			});
			Assert.Equal("", Gui.Unanswered());
		}
	}
}
