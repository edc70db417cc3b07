/*
 * Starts the main window and checks, inside Gui.Run, that it is visible with four pads, File,
 * Tools and Help menus and a toolbar with buttons, then requires Gui.Unanswered to return an empty
 * string.
 */
using System.Windows.Forms;
using Framework.Core.GUI;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Views;
using Xunit;

namespace MiroLio.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowStartsWithItsPadsMenuAndToolbar()
		{
			Gui.Answer();
			MiroLio.Main.MiroLioMain form = Gui.MainForm;
			Gui.Run(delegate
			{
				Assert.True(form.Visible);
				Assert.NotNull(Workbench.Instance.GetPad(typeof(ProjectTreeView)));
				Assert.NotNull(Workbench.Instance.GetPad(typeof(FileListView)));
				Assert.NotNull(Workbench.Instance.GetPad(typeof(RecycleListView)));
				Assert.NotNull(Workbench.Instance.GetPad(typeof(SyncTextControl)));
				Assert.Equal(new[] { "&File", "&Tools", "&Help" }, new[] { form.Menu.MenuItems[0].Text, form.Menu.MenuItems[1].Text, form.Menu.MenuItems[2].Text });
				ToolBar toolBar = null;
				// Keeps the last ToolBar among the form's direct children; with none, the count
				// check throws.
				foreach (Control control in form.Controls)
					if (control is ToolBar)
						toolBar = (ToolBar) control;
				Assert.True(toolBar.Buttons.Count > 0);
			});
			Assert.Equal("", Gui.Unanswered());
		}
	}
}
