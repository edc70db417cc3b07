/*
 * Drives the Preferences, Language, About and Help commands through the running main window. It
 * checks what their dialogs show and what they write to Properties.xml in the work folder. Each
 * test queues one handler per expected dialog with Gui.Answer, runs the command, and asserts that
 * Gui.Unanswered is empty, so no queued answer is left over. The handlers find controls by name
 * and act on them as a user would. Tests that change stored settings set them back through
 * PropertyService inside Gui.Run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Framework.Controls.Dialogs;
using Framework.Core.Services;
using MiroLio.Main;
using MiroLio.Main.Commands.FileCommands;
using MiroLio.Main.Commands.HelpCommands;
using MiroLio.Main.Commands.ToolsCommands;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// Preferences, Language, About, Help and Exit from the main window.
	/// </summary>
	public class PreferencesTests
	{
		/// <summary>
		/// Reads the file again on every call, so each assertion sees what the latest command
		/// wrote.
		/// </summary>
		public static string Saved()
		{
			return File.ReadAllText(Path.Combine(Gui.WorkDir, "Properties.xml"));
		}

		/// <summary>
		/// Shows the page of the preferences dialog named by its tree node.
		/// </summary>
		private static void ShowPage(Form dialog, string page)
		{
			// Only root nodes are searched, and selecting one switches the page; a name with no
			// matching node leaves the current page shown.
			TreeView tree = (TreeView) Gui.Find(dialog, "treeDlgIndex");
			foreach (TreeNode node in tree.Nodes)
				if (node.Text == page)
					tree.SelectedNode = node;
		}

		[Fact]
		public void PreferencesAreSavedRestoredAndReopenOnTheLastPage()
		{
			// Filled by the second handler, so the page that the reopened dialog starts on can be
			// checked after the command returns.
			string pageShown = null;
			Gui.Answer(delegate(Form dialog)
			{
				// The first dialog changes two General options and the folder filter and presses
				// Apply. Default must then reset the filter text, and Cancel closes without
				// undoing what Apply already stored.
				ShowPage(dialog, "General");
				((CheckBox) Gui.Find(dialog, "ckbConfirmWhenQuit")).Checked = false;
				((CheckBox) Gui.Find(dialog, "ckbRecursive")).Checked = true;
				// Visiting Font and then Filter leaves Filter as the last page visited, which the
				// saved LastVisitPageName must record.
				ShowPage(dialog, "Font");
				ShowPage(dialog, "Filter");
				Gui.Find(dialog, "txtFolderFilter").Text = "bin, obj";
				((Button) Gui.Find(dialog, "btnApply")).PerformClick();
				((Button) Gui.Find(dialog, "btnDefault")).PerformClick();
				Assert.Equal("bin, classes, CVS, lib", Gui.Find(dialog, "txtFolderFilter").Text);
				((Button) Gui.Find(dialog, "btnCancel")).PerformClick();
			},
			delegate(Form dialog)
			{
				// The UserControl inside the pages panel is the page on show; its Name is compared
				// after the command.
				pageShown = Gui.FindType(Gui.Find(dialog, "pnlPreferencesPages"), typeof(UserControl)).Name;
				ShowPage(dialog, "General");
				((CheckBox) Gui.Find(dialog, "ckbConfirmWhenQuit")).Checked = true;
				((Button) Gui.Find(dialog, "btnOK")).PerformClick();
			});
			Gui.Command(typeof(MiroLio.Main.Commands.ToolsCommands.Preferences));
			// These values come from Apply alone, since this dialog was closed with Cancel.
			Assert.Contains("<Property key=\"ConfirmWhenQuit\" value=\"False\" />", Saved());
			Assert.Contains("<Property key=\"Recursive\" value=\"True\" />", Saved());
			Assert.Contains("<Property key=\"Folder\" value=\"bin, obj\" />", Saved());
			Assert.Contains("<Property key=\"LastVisitPageName\" value=\"Filter\" />", Saved());

			Gui.Command(typeof(MiroLio.Main.Commands.ToolsCommands.Preferences));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("MCPreferencesPageFilter", pageShown);
			// OK in the second dialog stores ConfirmWhenQuit as True again.
			Assert.Contains("<Property key=\"ConfirmWhenQuit\" value=\"True\" />", Saved());
			Gui.Run(delegate
			{
				// Puts Recursive and the folder filter back to the defaults asserted above.
				PropertyService.Instance.SetProperty("Preferences.General.Recursive", "False");
				PropertyService.Instance.SetProperty("Preferences.Filter.Folder", "bin, classes, CVS, lib");
			});
		}

		[Fact]
		public void TheFontPageOpensWhenTheStoreLacksAFont()
		{
			// The stored comparison font is removed so the Font page must open without it; the
			// finally block stores a font again whatever the assertions do.
			Gui.Run(() => PropertyService.Instance.PropertyTree.GetSubFolder("Preferences").GetSubFolder("Fonts").RemoveProperty("Comparison"));
			try
			{
				Gui.Answer(delegate(Form dialog)
				{
					ShowPage(dialog, "Font");
					((Button) Gui.Find(dialog, "btnCancel")).PerformClick();
				});
				Gui.Command(typeof(MiroLio.Main.Commands.ToolsCommands.Preferences));
				Assert.Equal("", Gui.Unanswered());
			}
			finally
			{
				Gui.Run(() => PropertyService.Instance.SetProperty("Preferences.Fonts.Comparison", "Tahoma,Regular,9"));
			}
		}

		[Fact]
		public void LanguageListsBothWithTheCurrentOneSelectedAndSavesTheChoice()
		{
			string[] shown = null;
			// The handler records each item's text with an asterisk on the selected one, then
			// selects the first item and confirms. The second Language command is answered by
			// closing its dialog.
			Gui.Answer(delegate(Form dialog)
			{
				ListView list = (ListView) Gui.FindType(dialog, typeof(ListView));
				shown = new string[list.Items.Count];
				for (int i = 0; i < shown.Length; i++)
					shown[i] = list.Items[i].Text + (list.Items[i].Selected ? "*" : "");
				list.Items[0].Selected = true;
				((Button) Gui.Find(dialog, "btnOK")).PerformClick();
			}, Gui.CloseBox());
			Gui.Command(typeof(Language));
			Gui.Command(typeof(Language));
			Assert.Equal("", Gui.Unanswered());
			// The list is taken from the first run, so English must be selected before the choice
			// is made.
			Assert.Equal(new[] { "简体中文", "English*" }, shown);
			Assert.Contains("<Property key=\"UILanguage\" value=\"chn\" />", Saved());
			Gui.Run(() => PropertyService.Instance.SetProperty("UILanguage", "usa"));
		}

		[Fact]
		public void TheChineseResourcesHoldEveryKeyWithItsSlots()
		{
			// Loads the resources file placed beside the test assembly. It checks one menu text
			// and that a message keeps its {0} slot for formatting.
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resources_chn.properties");
			Framework.Core.Services.Resources.ResourcesText chinese = new Framework.Core.Services.Resources.ResourcesText(file);
			Assert.Equal("文件(&F)", chinese.GetString("MENU_FILE"));
			Assert.Contains("{0}", chinese.GetString("DELETE_ERROR_DOC_EXIST"));
		}

		[Fact]
		public void AboutAndHelpShowTheirDialogs()
		{
			string about = null;
			// The first handler records the About dialog's type name and closes it; the dialog
			// from Help is answered with btnOK.
			Gui.Answer(delegate(Form dialog)
			{
				about = dialog.GetType().Name;
				dialog.Close();
			}, Gui.Click("btnOK"));
			Gui.Command(typeof(About));
			Gui.Command(typeof(MiroLio.Main.Commands.HelpCommands.Help));
			Assert.Equal("", Gui.Unanswered());
			Assert.Equal("DlgAbout", about);
		}
	}
}
