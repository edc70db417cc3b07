/*
 * Builds the main window's toolbar. AddButtonsTo first lets the base class act on the toolbar,
 * then creates one ExToolBarButton per command (icon index from IconService, text from MenuItems),
 * styles three plain buttons as separators, attaches a command from CommandManager to each button,
 * and appends them all in a fixed order. ShowText is read only while the buttons are being
 * created, so it must be set before AddButtonsTo runs to have any effect. Each AddButtonsTo call
 * creates new command buttons but reuses the same three separator objects.
 */
using System;
using System.Windows.Forms;

using Framework.Core.Services.MessageService;
using Framework.Core.Services.ImageService;
using Framework.Core.Services.ToolbarService;
using Framework.Core.Command;

using MiroLio.Main.Commands.FileCommands;
using MiroLio.Main.Commands.ToolsCommands;

namespace MiroLio.Main.Commands
{
	/// <summary>
	/// Summary description for ToolBarButtons.
	/// </summary>
	public class ToolBarButtons : ToolBarButtonsBase
	{
		/// <summary>
		/// 工具栏按钮上是否显示文字
		/// </summary>
		public bool ShowText
		{
			get {return showText;}
			set {showText = value;}
		}

		/// <summary>
		/// 工具栏按钮
		/// </summary>
		private ExToolBarButton
			tbbtnCreateProject = null,		// create project
			tbbtnSetWorkingFolder = null,	// set working folder
			tbbtnRefresh = null;			// refresh
		/// <summary>
		/// Separators are plain ToolBarButton objects created with the instance; SetButtonsStyle
		/// turns them into separators before they are added.
		/// </summary>
		private ToolBarButton seperator1 = new ToolBarButton();
		private ExToolBarButton
			tbbtnRetrieve = null,			// retrieve
			tbbtnCommit = null,				// commit
			tbbtnDelete = null;				// delete
		private ToolBarButton seperator3 = new ToolBarButton();
		private ExToolBarButton
			tbbtnCompare = null,			// compare
			tbbtnPreferences = null;		// preferences
		private ToolBarButton seperator4 = new ToolBarButton();
		private ExToolBarButton
			tbbtnExit = null;				// exit


		/// <summary>
		/// False by default, so unless the setter is called before AddButtonsTo, every button is
		/// built with the two-argument constructor.
		/// </summary>
		private bool showText = false;

		public ToolBarButtons()
		{
		}

		/// <summary>
		/// Initialize buttons
		/// </summary>
		private void InitButtons()
		{
			// 图标
			int imgIdxCreateProject = IconService.Instance.GetIconIndex("MiroLio.Main.Resource.Project");
			int imgIdxSetWorkingFolder = IconService.Instance.GetIconIndex("MiroLio.Main.Resource.SetWorkingFolder");
			int imgIdxRefresh = IconService.Instance.GetIconIndex("Common.Refresh");
			int imgIdxRetrieve = IconService.Instance.GetIconIndex("Common.Internet.Download");
			int imgIdxDelete = IconService.Instance.GetIconIndex("Common.Delete");
			int imgIdxCommit = IconService.Instance.GetIconIndex("MiroLio.Main.Resource.Commit");
			int imgIdxProperty = IconService.Instance.GetIconIndex("Common.Property");
			int imgIdxCompare = IconService.Instance.GetIconIndex("MiroLio.Main.Resource.Compare");
			int imgIdxPreferences = IconService.Instance.GetIconIndex("Common.Settings");
			int imgIdxExit = IconService.Instance.GetIconIndex("Common.ShutDown");

			// 准备资源
			MenuItems.InitStringResource();

			// With ShowText set, each button also receives a name as its first argument; otherwise
			// only the icon index and the MenuItems text are passed. MenuItems.InitStringResource
			// runs just above so those text fields are prepared before they are read.
			if (showText)
			{
				tbbtnCreateProject = new ExToolBarButton("CreateProject", imgIdxCreateProject, MenuItems.COMMAND_TEXT_CREATE_PROJECT);
				tbbtnSetWorkingFolder = new ExToolBarButton("SetWorkingFolder", imgIdxSetWorkingFolder, MenuItems.COMMAND_TEXT_SET_WORKING_FOLDER);
				tbbtnRefresh = new ExToolBarButton("Refresh", imgIdxRefresh, MenuItems.COMMAND_TEXT_REFRESH);

				tbbtnRetrieve = new ExToolBarButton("Retrieve", imgIdxRetrieve, MenuItems.COMMAND_TEXT_RETRIEVE);
				tbbtnCommit = new ExToolBarButton("Commit", imgIdxCommit, MenuItems.COMMAND_TEXT_COMMIT);
				tbbtnDelete = new ExToolBarButton("Delete", imgIdxDelete, MenuItems.COMMAND_TEXT_DELETE);

				tbbtnCompare = new ExToolBarButton("Compare", imgIdxCompare, MenuItems.COMMAND_TEXT_COMPARE);
				tbbtnPreferences = new ExToolBarButton("Preferences", imgIdxPreferences, MenuItems.COMMAND_TEXT_PREFERENCES);

				tbbtnExit = new ExToolBarButton("ItemExit", imgIdxExit, MenuItems.COMMAND_TEXT_ITEM_EXIT);
			}
			else
			{
				tbbtnCreateProject = new ExToolBarButton(imgIdxCreateProject, MenuItems.COMMAND_TEXT_CREATE_PROJECT);
				tbbtnSetWorkingFolder = new ExToolBarButton(imgIdxSetWorkingFolder, MenuItems.COMMAND_TEXT_SET_WORKING_FOLDER);
				tbbtnRefresh = new ExToolBarButton(imgIdxRefresh, MenuItems.COMMAND_TEXT_REFRESH);

				tbbtnRetrieve = new ExToolBarButton(imgIdxRetrieve, MenuItems.COMMAND_TEXT_RETRIEVE);
				tbbtnCommit = new ExToolBarButton(imgIdxCommit, MenuItems.COMMAND_TEXT_COMMIT);
				tbbtnDelete = new ExToolBarButton(imgIdxDelete, MenuItems.COMMAND_TEXT_DELETE);

				tbbtnCompare = new ExToolBarButton(imgIdxCompare, MenuItems.COMMAND_TEXT_COMPARE);
				tbbtnPreferences = new ExToolBarButton(imgIdxPreferences, MenuItems.COMMAND_TEXT_PREFERENCES);

				tbbtnExit = new ExToolBarButton(imgIdxExit, MenuItems.COMMAND_TEXT_ITEM_EXIT);
			}
		}

		/// <summary>
		/// Set the buttons' style
		/// </summary>
		private void SetButtonsStyle()
		{
			// Only these three buttons change style; the command buttons keep whatever style
			// ExToolBarButton gives them.
			seperator1.Style = ToolBarButtonStyle.Separator;
			seperator3.Style = ToolBarButtonStyle.Separator;
			seperator4.Style = ToolBarButtonStyle.Separator;
		}
		
		/// <summary>
		/// Map the command
		/// </summary>
		private void MapCommands()
		{
			// Every button must already exist here, since each line dereferences a field that
			// InitButtons assigned. The 'as' cast leaves Command null wherever the manager returns
			// something that is not an IMenuCommand.
			try
			{
				tbbtnCreateProject.Command = CommandManager.Instance.GetCommand(typeof(CreateProject)) as IMenuCommand;
				tbbtnSetWorkingFolder.Command = CommandManager.Instance.GetCommand(typeof(SetWorkingFolder)) as IMenuCommand;
				tbbtnRefresh.Command = CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Refresh)) as IMenuCommand;
				tbbtnRetrieve.Command = CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Retrieve)) as IMenuCommand;
				// Commit is the only command fetched with an argument array, which here holds
				// false.
				tbbtnCommit.Command = CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Commit), new object[]{false}) as IMenuCommand;
				tbbtnDelete.Command = CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Delete)) as IMenuCommand;
				tbbtnCompare.Command = CommandManager.Instance.GetCommand(typeof(Compare)) as IMenuCommand;
				tbbtnPreferences.Command = CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.ToolsCommands.Preferences)) as IMenuCommand;
				tbbtnExit.Command = CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Exit)) as IMenuCommand;
			}
			catch (Exception e)
			{
				// Any exception while resolving commands is shown in the error dialog and
				// Application.Exit is called; AddButtonsTo still goes on to add the buttons
				// afterwards.
				MessageService.Instance.ShowError(e, "Initialize tool bar failed.");
				Application.Exit();
			}
		}
		/// <summary>
		/// Add all buttons to tool bar.
		/// </summary>
		/// <param name="toolBar"></param>
		public override void AddButtonsTo(ToolBar toolBar)
		{
			base.AddButtonsTo (toolBar);

			// The order matters: buttons are created, separators styled, and commands mapped onto
			// the new buttons, and only then are the buttons added.
			InitButtons();

			SetButtonsStyle();

			MapCommands();

			// Add buttons
			toolBar.Buttons.Add(tbbtnCreateProject);
			// Insertion order is display order: project and folder actions, separator,
			// retrieve/commit/delete, separator, compare and preferences, separator, exit.
			toolBar.Buttons.Add(tbbtnSetWorkingFolder);
			toolBar.Buttons.Add(tbbtnRefresh);
			toolBar.Buttons.Add(seperator1);
			toolBar.Buttons.Add(tbbtnRetrieve);
			toolBar.Buttons.Add(tbbtnCommit);
			toolBar.Buttons.Add(tbbtnDelete);
			toolBar.Buttons.Add(seperator3);
			toolBar.Buttons.Add(tbbtnCompare);
			toolBar.Buttons.Add(tbbtnPreferences);
			toolBar.Buttons.Add(seperator4);
			toolBar.Buttons.Add(tbbtnExit);
		}
	}
}
