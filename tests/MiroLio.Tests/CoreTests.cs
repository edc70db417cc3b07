/*
 * Exercises Framework.Core's services and helpers through their own classes: XML and registry
 * property stores, language resource files, message templates, the log file, font text, the
 * comparers, message boxes, the file service and small utilities. Work that touches forms or
 * UI-bound singletons goes through Gui.Run, so it runs on the one UI thread Gui starts. A test
 * that opens dialogs first queues their answers with Gui.Answer, in the order the dialogs appear.
 * It ends by expecting Gui.Unanswered to be empty, meaning no dialog went unanswered and no answer
 * was left over. Tests that change shared settings, such as the UI language or the log level, put
 * them back in finally blocks, because all classes share one process and one main window.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Framework.Core.Logger;
using Framework.Core.Parser;
using Framework.Core.Properties;
using Framework.Core.Services;
using Framework.Core.Services.FileService;
using Framework.Core.Services.FontService;
using Framework.Core.Services.MessageService;
using Framework.Core.Services.Resources;
using Framework.Core.Services.SyncService;
using Framework.Core.Util;
using Framework.Core.Util.Comparer;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// The jobs of Framework.Core through its own classes.
	/// </summary>
	public class CoreTests
	{
		[Fact]
		public void SettingsAreStoredInXmlAndReadBackTyped()
		{
			// NewDir deletes any Settings folder left from an earlier run, so the file starts from
			// the seed written below.
			string file = Path.Combine(Gui.NewDir("Settings"), "Properties.xml");
			// The root element's name matches the third constructor argument, so both instances
			// below read and write under it.
			File.WriteAllText(file, "<?xml version=\"1.0\"?><SoftwareProperties />");
			DefaultProperties properties = new DefaultProperties(PropertySourceType.XMLDocument, file, "SoftwareProperties");
			// The dotted key is stored as nested elements; the check on "<Window>" below finds the
			// first level in the file.
			properties.SetProperty("Window.Size.Width", 640);
			properties.SetProperty("Window.Title", "Main");
			// Without this save the second instance would read only the empty seed.
			properties.PropertyTree.SaveProperties();

			DefaultProperties again = new DefaultProperties(PropertySourceType.XMLDocument, file, "SoftwareProperties");
			// The default's type selects the typed overload, so the stored 640 comes back as an
			// int.
			Assert.Equal(640, again.GetProperty("Window.Size.Width", 0));
			Assert.Equal("Main", again.GetProperty("Window.Title", "none"));
			// The key was never set, so the default true is returned.
			Assert.True(again.GetProperty("Window.Maximized", true));
			// With no default given, a missing key yields the literal text "[Default Value]".
			Assert.Equal("[Default Value]", again.GetProperty("Window.Missing"));
			Assert.Contains("<Window>", File.ReadAllText(file));
			// The cast picks the object overload, whose default null comes back for the missing
			// key.
			Assert.Null(again.GetProperty("Window.None", (object) null));
			Assert.Equal("Main", ((DefaultProperties) again.Clone()).GetProperty("Window.Title", "none"));

			// comments stand among the properties and folders
			File.WriteAllText(file, "<?xml version=\"1.0\"?><SoftwareProperties><!-- c --><Property key=\"Top\" value=\"1\" /><Old><!-- c --></Old></SoftwareProperties>");
			XmlPropertyTree tree = new XmlPropertyTree(file);
			tree.LoadAllProperties();
			// The Top property is read, so the tree is not empty.
			Assert.False(tree.IsNoProperty);
			tree.SetProperty("Left", "2");
			Assert.Equal("2", tree.GetProperties()["Left"]);
			Assert.True(tree.RemoveProperty("Left"));
			// Only Old counts as a subfolder; the comment beside it does not.
			Assert.Single(tree.GetSubFolders());
			Assert.NotNull(tree.RemoveSubFolder("Old"));
		}

		[Fact]
		public void RegistrySettingsAreSetAgainAndReadBackByANewInstance()
		{
			// A new name each run keeps runs from sharing registry values; the key is deleted at
			// the end.
			string name = "MiroLioTest" + Guid.NewGuid().ToString("N");
			DefaultProperties properties = new DefaultProperties(PropertySourceType.Registry, name, null);
			properties.SetProperty("Tab", "4");
			// The second set replaces the first, and after saving the registry holds only "8".
			properties.SetProperty("Tab", "8");
			properties.SetProperty("Window.Size.Width", 800);
			properties.PropertyTree.SaveProperties();
			Assert.Equal("8", Framework.Core.SReg.OpenSubKey(@"software\" + name).GetValue("Tab"));
			DefaultProperties again = new DefaultProperties(PropertySourceType.Registry, name, null);
			Assert.Equal("8", again.GetProperty("Tab", "none"));
			// The int default converts the stored value back to an int, as in the XML test.
			Assert.Equal(800, again.GetProperty("Window.Size.Width", 0));
			// Opening a nested path that was never written returns null instead of creating it.
			Assert.Null(Framework.Core.SReg.OpenSubKey(@"software\" + name + @"\Missing\Deeper"));
			// Removes the whole test key from HKEY_CURRENT_USER\software.
			Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software", true).DeleteSubKeyTree(name);
		}

		[Fact]
		public void LocalizedStringsComeFromTheLanguageFile()
		{
			// The file name carries the language code; the # line is a comment, and ${TST_NAME}
			// refers to a key defined later in the file.
			File.WriteAllText(Path.Combine(Gui.WorkDir, "resources_tst.properties"),
				"# comment=ignored\nTST_GREETING=Hello ${TST_NAME}!\nTST_NAME=World\n");
			Gui.Run(delegate
			{
				// The language is read from the property service, so InitializeService has to run
				// after it changes.
				PropertyService.Instance.SetProperty(ResourceService.PROPERTY_UI_LANGUAGE_KEY, "tst");
				try
				{
					ResourceService.Instance.InitializeService();
					// TST_GREETING expands ${TST_NAME} to World, giving "Hello World!".
					Assert.Equal("Hello World!", ResourceService.Instance.GetString("TST_GREETING", "x"));
					Assert.Equal("fallback", ResourceService.Instance.GetString("TST_ABSENT", "fallback"));
				}
				finally
				{
					// Restores the language and reloads, so later tests see the default strings
					// again.
					PropertyService.Instance.SetProperty(ResourceService.PROPERTY_UI_LANGUAGE_KEY, "usa");
					ResourceService.Instance.InitializeService();
				}
			});
			// The commented line yields no key.
			Assert.Null(new ResourcesText(Path.Combine(Gui.WorkDir, "resources_tst.properties")).GetString("# comment"));
			File.WriteAllText(Path.Combine(Gui.WorkDir, "resources_dup.properties"), "A=1\na=2\nB=3\n");
			ResourcesText repeated = new ResourcesText(Path.Combine(Gui.WorkDir, "resources_dup.properties"));
			// "a=2" overrides "A=1", so keys match without regard to case and the later line wins.
			Assert.Equal("2", repeated.GetString("A"));
			Assert.Equal("3", repeated.GetString("B"));

			string xml = Path.Combine(Gui.WorkDir, "resources.xml");
			// The XML form keeps each string as a Property element with key and value attributes.
			File.WriteAllText(xml, "<?xml version=\"1.0\"?><Resources><Property key=\"OK\" value=\"Fine\" /></Resources>");
			ResourcesXML resources = new ResourcesXML(xml);
			Assert.Equal("Fine", resources.GetString("OK"));
			Assert.Equal("Fine", resources.LoadResources()["OK"]);
		}

		[Fact]
		public void MessageTemplatesAreFilled()
		{
			// Positional placeholders are filled from the arguments in order.
			MessageParser.Instance.Init("{0} of {1}");
			Assert.Equal("3 of 7", MessageParser.Instance.ReplaceWith(3, 7));
			PropertyParser.Instance.Init("Hi {name}, {name}");
			Hashtable values = new Hashtable();
			// The keys include the braces, and every occurrence of a key is replaced.
			values["{name}"] = "Ann";
			Assert.Equal("Hi Ann, Ann", PropertyParser.Instance.ReplaceWith(values));
		}

		[Fact]
		public void LogLinesReachTheFileFromTheLevelSet()
		{
			ILogger logger = LogManager.Instance.GetLogger();
			string tag = Guid.NewGuid().ToString("N");
			// At Warning, Info lines are dropped while warnings and errors are written.
			LogManager.Instance.LogLevel = LogLevel.Warning;
			try
			{
				logger.Info(this, "info " + tag);
				// A null source shows as "-" in the line.
				logger.Warning(null, "warning {0}", tag);
				// A Type source shows its class name, followed by the exception text.
				logger.Error(typeof(CoreTests), new InvalidOperationException("error " + tag));
				// Flushes so the lines are in the file before it is read.
				logger.Flush();
			}
			finally
			{
				LogManager.Instance.LogLevel = LogLevel.Debug;
			}
			string log;
			// FileShare.ReadWrite allows the read while the logger may still hold the file open
			// for writing.
			using (FileStream stream = new FileStream(logger.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				log = new StreamReader(stream).ReadToEnd();
			Assert.DoesNotContain("info " + tag, log);
			Assert.Contains("WARNING -: warning " + tag, log);
			Assert.Contains("ERROR CoreTests: System.InvalidOperationException: error " + tag, log);
		}

		[Fact]
		public void FontsRoundTripThroughText()
		{
			// The text form is name, style and size, separated by commas.
			Font font = FontService.Instance.StringToFont("Tahoma,Bold,12");
			Assert.Equal(FontStyle.Bold, font.Style);
			Assert.Equal(12f, font.Size);
			// font.Name is used because the system may substitute another family for Tahoma.
			Assert.Equal(font.Name + ",Bold,12", FontService.Instance.FontToString(font));
			// A name with no style or size gives the default font.
			Assert.Equal(FontService.DEFUALT_FONT, FontService.Instance.StringToFont("Tahoma"));
			// A combined style and a fractional size must both survive the round trip.
			Font both = new Font(font.FontFamily, 8.25f, FontStyle.Bold | FontStyle.Italic);
			Font back = FontService.Instance.StringToFont(FontService.Instance.FontToString(both));
			Assert.Equal(FontStyle.Bold | FontStyle.Italic, back.Style);
			Assert.Equal(8.25f, back.Size);
		}

		/// <summary>
		/// Match pairs items by Key, and CompareTo orders a matched pair by Value.
		/// </summary>
		private class Item : Framework.Core.Util.Comparer.IComparable
		{
			public string Key;
			public int Value;
			public Item(string key, int value) { Key = key; Value = value; }
			public bool Match(object obj) { return ((Item) obj).Key == Key; }
			public int CompareTo(object obj) { return Value.CompareTo(((Item) obj).Value); }
		}

		[Fact]
		public void LinesAndItemsAreMatched()
		{
			ArrayList result = new DefaultCompareService().CompareText("a\nb\nc\nd", "a\nx\nc\nd\ne");
			Assert.Equal(new CompareResultItem(1, 1, 1, 1), result[0]);
			Assert.Equal(new CompareResultItem(4, 3, 4, 4), result[1]);

			Framework.Core.Util.Comparer.Comparer comparer = new Framework.Core.Util.Comparer.Comparer();
			// "a" is only on the left and "c" only on the right; the two "b" items are paired.
			comparer.Match(new IMatchable[] { new Item("a", 1), new Item("b", 2) }, new IMatchable[] { new Item("b", 5), new Item("c", 0) });
			comparer.CompareMatched();
			Assert.Equal("a", ((Item) comparer.Redundancy1[0]).Key);
			Assert.Equal("c", ((Item) comparer.Redundancy2[0]).Key);
			// The pair holds b(2) and b(5), and 2.CompareTo(5) gives -1.
			Assert.Equal(-1, comparer.MatchedPairArray[0].CompareResult);
		}

		[Fact]
		public void MenuAndToolbarClicksRunTheirCommands()
		{
			Form form = Gui.MainForm;
			// The first dialog, opened from the menu, takes OK; the second, opened by the toolbar
			// command, takes Cancel.
			Gui.Answer(Gui.Click("btnOK"), Gui.Click("btnCancel"));
			Gui.Run(delegate
			{
				// Picks the first item of the third top-level menu by position, so reordering the
				// menu changes what this clicks.
				MenuItem help = form.Menu.MenuItems[2].MenuItems[0];
				help.PerformClick();
				ToolBar toolBar = (ToolBar) Gui.FindType(form, typeof(ToolBar));
				ToolBarButton button = null;
				foreach (ToolBarButton candidate in toolBar.Buttons)
					if (candidate is Framework.Core.Services.ToolbarService.ExToolBarButton
						&& ((Framework.Core.Services.ToolbarService.ExToolBarButton) candidate).Command is MiroLio.Main.Commands.FileCommands.CreateProject)
						button = candidate;
				// OnButtonClick is protected, so reflection raises the click as a real toolbar
				// press would.
				typeof(ToolBar).GetMethod("OnButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(button) });
			});
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void MessageBoxesReturnTheAnswerGiven()
		{
			// Nine answers, one for each box below in the order the boxes open.
			Gui.Answer(Gui.Click("btnOK"), Gui.Click("btnOK"), Gui.Click("btnOK"),
				Gui.Click("btnYes"), Gui.CloseBox(),
				Gui.Click("btnYes"), Gui.Click("btnNoToAll"), Gui.Click("btnYesToAll"), Gui.Click("btnYes"));
			Gui.Run(delegate
			{
				MessageService.Instance.ShowMessage("note {0}", 1);
				MessageService.Instance.ShowWarning("careful");
				MessageService.Instance.ShowError(new Exception("boom"), "failed");
				Assert.True(MessageService.Instance.AskQuestion("sure?"));
				// the title bar's close box answers No, not the previous Yes
				Assert.False(MessageService.Instance.AskQuestion("sure?"));
				// Yes answers true.
				Assert.True(MessageService.Instance.AskQuestionYesNoToAll("override?"));
				// No to all answers false and sets IsNoToAll.
				Assert.False(MessageService.Instance.AskQuestionYesNoToAll("override?"));
				Assert.True(MessageService.Instance.IsNoToAll);
				Assert.True(MessageService.Instance.AskQuestionYesToAll("all?"));
				// Here Yes answers true.
				Assert.True(MessageService.Instance.AskQuestionNoToAll("none?"));
			});
			Assert.Equal("", Gui.Unanswered());
		}

		[Fact]
		public void MessageBoxesShowEveryButtonInsideTheBox()
		{
			string outside = "";
			// Used as a dialog answer: it checks each visible button on the form's direct child
			// panels against the client area in screen coordinates, records any that fall outside,
			// then closes the box.
			Action<Form> check = delegate(Form form)
			{
				Rectangle client = form.RectangleToScreen(form.ClientRectangle);
				foreach (Control panel in form.Controls)
					foreach (Control button in panel.Controls)
						if (button is Button && button.Visible && !client.Contains(panel.RectangleToScreen(button.Bounds)))
							outside += form.Text + " " + button.Name + " " + panel.RectangleToScreen(button.Bounds) + "; ";
				form.Close();
			};
			Gui.Answer(check, check, check, check);
			Gui.Run(delegate
			{
				MessageService.Instance.ShowWarning("careful");
				MessageService.Instance.ShowWarning("careful");
				MessageService.Instance.AskQuestionYesNoToAll("override?");
				MessageService.Instance.AskQuestionYesNoToAll("override?");
			});
			Assert.Equal("", Gui.Unanswered());
			// Empty means every button lay inside its box.
			Assert.Equal("", outside);
		}

		[Fact]
		public void FileServiceFindsNamesCreatesAndDeletes()
		{
			string dir = Gui.NewDir("Files");
			File.WriteAllText(Path.Combine(dir, "a.mp3"), "");
			File.WriteAllText(Path.Combine(dir, "b.txt"), "");
			File.WriteAllText(Path.Combine(dir, "c.log"), "");
			FileService files = FileService.Instance;
			// Extensions match with or without a leading dot, and a.mp3 is left out.
			string[] found = files.GetFilesByExtensions(dir, new[] { "txt", ".log" });
			// Sorted because directory listing order is not fixed.
			Array.Sort(found);
			Assert.Equal(new[] { Path.Combine(dir, "b.txt"), Path.Combine(dir, "c.log") }, found);
			Assert.Equal("b.txt", files.GetFileName(Path.Combine(dir, "b.txt"), FileService.FILE_NAME_TYPE_FULL));
			Assert.Equal("b", files.GetFileName(Path.Combine(dir, "b.txt"), FileService.FILE_NAME_TYPE_WITHOUT_EXTENSION));
			Assert.Equal(dir, files.GetDirectory(Path.Combine(dir, "b.txt")));
			// The wildcard deletes only b.txt.
			Assert.True(files.DeleteFileIn(dir, "*.txt"));
			Assert.False(File.Exists(Path.Combine(dir, "b.txt")));
			Assert.True(File.Exists(Path.Combine(dir, "a.mp3")));
			// CheckFolder creates both missing levels.
			Assert.True(files.CheckFolder(Path.Combine(dir, "new", "deeper")));
			Assert.True(Directory.Exists(Path.Combine(dir, "new", "deeper")));
		}

		[Fact]
		public void UtilitiesKeepTheirRules()
		{
			// 300 of 500 is 60%.
			Assert.Equal("60%", MathUtil.CalcPercent(300, 500));
			// 700 of 500 is capped at 100%.
			Assert.Equal("100%", MathUtil.CalcPercent(700, 500));
			Assert.Equal(100, MathUtil.GetWholeNumber(99, 10));
			Assert.Matches(RegExpUtil.UnRegEx("what?"), "what?");
			// The escaped "?" must appear literally, so "wha" no longer matches.
			Assert.DoesNotMatch("^" + RegExpUtil.UnRegEx("what?") + "$", "wha");
			// The empty field between the two commas is kept.
			Assert.Equal(new[] { "a", "", "b" }, StringUtil.SplitString("a,,b", ","));
			// The "(&O)" shortcut suffix is removed.
			Assert.Equal("Open", StringUtil.TrimShotCutKey("Open(&O)"));
			Assert.Equal("src", PathUtil.GetLastDirName("/home/user/src"));
			Assert.True(FileUtil.IsTextFile(".txt"));
			// "abcd" is the longest, with 4 characters.
			Assert.Equal(4, StringUtil.GetMaxLength(new[] { "ab", "abcd", "c" }, false));
			ListView list = new ListView();
			list.Items.Add(new ListViewItem(new[] { "key", "value", "more" }));
			// Column 0 gives the key and column 1 the value; the third column is ignored.
			Assert.Equal("value", CollectionUtil.ListToDictionary(list.Items, 0, 1)["key"]);

			// raised once to its subscriber
			int raised = 0;
			Framework.Core.Services.ImageService.IconService.Instance.Initialize += delegate { raised++; };
			// OnInitialize raises Initialize to the handler added above.
			Framework.Core.Services.ImageService.IconService.Instance.OnInitialize(this, EventArgs.Empty);
			Assert.Equal(1, raised);
			Assert.True(ReflectionHelper.Instance.IsImplemented(typeof(ArrayList), typeof(IList)));
			// object is not an interface of ArrayList, so the answer is false.
			Assert.False(ReflectionHelper.Instance.IsImplemented(typeof(ArrayList), typeof(object)));
		}
	}
}
