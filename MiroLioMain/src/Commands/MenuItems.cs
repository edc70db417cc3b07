/*
 * Builds the application's main menu and its context menus from one set of menu items, and
 * connects each item to a command object. The constructor first calls InitStringResource to swap
 * the static display texts for resource strings, then creates the item objects from those texts.
 * InitMenuTree places the items under the File, Tools and Help menus, attaches those menus to the
 * main menu and then calls MapCommands, so the items already exist when their commands are
 * assigned. InitContextMenu adds copies of the same items to a context menu, choosing the set by
 * the type of the view or tree node that asked for it.
 */
using System;
using System.Windows.Forms;
using System.Text;

using Framework.Core.Services.Resources;
using Framework.Core.Services;
using Framework.Core.Command;
using Framework.Core.Services.MenuService;

namespace MiroLio.Main.Commands
{
	/// <summary>
	/// 	MenuItems
	/// </summary>
	public class MenuItems : MenuItemsBase
	{
		/// <summary>
		/// Display texts are static and writable because InitStringResource overwrites them at
		/// runtime; the '&amp;' marks the access-key letter in WinForms menu text.
		/// </summary>
		public static string COMMAND_TEXT_CREATE_PROJECT = "Create Project";
		public static string COMMAND_TEXT_SET_WORKING_FOLDER = "Set Working Directory";
		public static string COMMAND_TEXT_REFRESH = "&Refresh";
		public static string COMMAND_TEXT_RETRIEVE = "Re&trieve";
		public static string COMMAND_TEXT_RETRIEVE_FROM_VERSION = "Retrieve From Versions";
		public static string COMMAND_TEXT_COMMIT = "&Commit";
		public static string COMMAND_TEXT_RETRIEVE_AND_OVERRIDE = "Retrieve and Override";
		public static string COMMAND_TEXT_COMMIT_AND_OVERRIDE = "Commit and Override";
		public static string COMMAND_TEXT_DELETE = "&Delete";
		public static string COMMAND_TEXT_RESTORE = "Restore";
		public static string COMMAND_TEXT_PURGE = "Purge";
		public static string COMMAND_TEXT_PROPERTY = "Property";
		public static string COMMAND_TEXT_TOOLS = "&Tools";
		public static string COMMAND_TEXT_COMPARE = "&Compare";
		public static string COMMAND_TEXT_COMPARE_VERSIONS = "Compare Versions";
		public static string COMMAND_TEXT_HISTORY = "&History";
		public static string COMMAND_TEXT_PREFERENCES = "&Preferences";

		/// <summary>
		/// Keys are constants and are passed to ExMenuItem as the first argument, next to the
		/// display text, when the items are built.
		/// </summary>
		public const string COMMAND_KEY_CREATE_PROJECT = "CreateProject";
		public const string COMMAND_KEY_SET_WORKING_FOLDER = "SetWorkingFolder";
		public const string COMMAND_KEY_REFRESH = "Refresh";
		public const string COMMAND_KEY_RETRIEVE = "Retrieve";
		public const string COMMAND_KEY_RETRIEVE_FROM_VERSION = "RetrieveFromVersions";
		public const string COMMAND_KEY_COMMIT = "Commit";
		public const string COMMAND_KEY_RETRIEVE_AND_OVERRIDE = "RetrieveAndOverride";
		public const string COMMAND_KEY_COMMIT_AND_OVERRIDE = "CommitAndOverride";
		public const string COMMAND_KEY_DELETE = "Delete";
		public const string COMMAND_KEY_RESTORE = "Restore";
		public const string COMMAND_KEY_PURGE = "Purge";
		public const string COMMAND_KEY_PROPERTY = "Property";
		public const string COMMAND_KEY_COMPARE = "Compare";
		public const string COMMAND_KEY_COMPARE_VERSIONS = "CompareVersions";
		public const string COMMAND_KEY_HISTORY = "History";
		public const string COMMAND_KEY_PREFERENCES = "Preferences";

		/// <summary>
		/// Instance items built once per MenuItems object; the main menu holds these, while context
		/// menus get clones of them.
		/// </summary>
		protected ExMenuItem menuTools = null;
		protected ExMenuItem miCreateProject = null;
		protected ExMenuItem miSetWorkingFolder = null;
		protected ExMenuItem miRefresh = null;
		protected ExMenuItem miRetrieve = null;
		protected ExMenuItem miRetrieveFromVersions = null;
		protected ExMenuItem miCommit = null;
		protected ExMenuItem miRetrieveAndOverride = null;
		protected ExMenuItem miCommitAndOverride = null;		
		protected ExMenuItem miDelete = null;
		protected ExMenuItem miRestore = null;
		protected ExMenuItem miPurge = null;
		protected ExMenuItem miProperty = null;
		protected ExMenuItem miCompare = null;
		protected ExMenuItem miCompareVersions = null;
		protected ExMenuItem miHistory = null;		
		protected ExMenuItem miPreferences = null;

		public MenuItems():base()
		{
			// Must run before any ExMenuItem is created, because each constructor call below reads
			// the static text fields at that moment and would otherwise get the values they held
			// before the resource lookup.
			InitStringResource();
			// The Tools menu gets only a text and no key, unlike the items below.
			menuTools = new ExMenuItem(COMMAND_TEXT_TOOLS);
			miCreateProject = new ExMenuItem(COMMAND_KEY_CREATE_PROJECT, COMMAND_TEXT_CREATE_PROJECT);
			// From here on each constructor call also receives an item built earlier as its first
			// argument.
			miSetWorkingFolder = new ExMenuItem(miCreateProject, COMMAND_KEY_SET_WORKING_FOLDER, COMMAND_TEXT_SET_WORKING_FOLDER);
			miRefresh = new ExMenuItem(miSetWorkingFolder, COMMAND_KEY_REFRESH, COMMAND_TEXT_REFRESH);
			miRetrieve = new ExMenuItem(miSetWorkingFolder, COMMAND_KEY_RETRIEVE, COMMAND_TEXT_RETRIEVE);
			miRetrieveFromVersions = new ExMenuItem(miRetrieve, COMMAND_KEY_RETRIEVE_FROM_VERSION, COMMAND_TEXT_RETRIEVE_FROM_VERSION);
			miCommit = new ExMenuItem(miRetrieveFromVersions, COMMAND_KEY_COMMIT, COMMAND_TEXT_COMMIT);
			miRetrieveAndOverride = new ExMenuItem(miCommit, COMMAND_KEY_RETRIEVE_AND_OVERRIDE, COMMAND_TEXT_RETRIEVE_AND_OVERRIDE);
			miCommitAndOverride = new ExMenuItem(miRetrieveAndOverride, COMMAND_KEY_COMMIT_AND_OVERRIDE, COMMAND_TEXT_COMMIT_AND_OVERRIDE);
			miDelete = new ExMenuItem(miCommitAndOverride, COMMAND_KEY_DELETE, COMMAND_TEXT_DELETE);
			miRestore = new ExMenuItem(miDelete, COMMAND_KEY_RESTORE, COMMAND_TEXT_RESTORE);
			miPurge = new ExMenuItem(miRestore, COMMAND_KEY_PURGE, COMMAND_TEXT_PURGE);
			miCompare = new ExMenuItem(menuTools, COMMAND_KEY_COMPARE, COMMAND_TEXT_COMPARE);
			miCompareVersions = new ExMenuItem(miCompare, COMMAND_KEY_COMPARE_VERSIONS, COMMAND_TEXT_COMPARE_VERSIONS);
			miHistory = new ExMenuItem(miCompareVersions, COMMAND_KEY_HISTORY, COMMAND_TEXT_HISTORY);
			miPreferences = new ExMenuItem(miHistory, COMMAND_KEY_PREFERENCES, COMMAND_TEXT_PREFERENCES);
		}

		/// <summary>
		/// Each call passes the field's current value as the second argument to GetString, next to
		/// a resource key. Because the fields are static, the new values are shared by every
		/// MenuItems instance. Calling this again passes whatever the previous call stored.
		/// </summary>
		public static void InitStringResource()
		{
			COMMAND_TEXT_CREATE_PROJECT = ResourceService.Instance.GetString("MENU_FILE_CREATE_PROJECT", COMMAND_TEXT_CREATE_PROJECT);
			COMMAND_TEXT_SET_WORKING_FOLDER = ResourceService.Instance.GetString("MENU_FILE_SET_WORKING_FOLDER", COMMAND_TEXT_SET_WORKING_FOLDER);
			COMMAND_TEXT_REFRESH = ResourceService.Instance.GetString("MENU_FILE_REFRESH", COMMAND_TEXT_REFRESH);			
			COMMAND_TEXT_RETRIEVE = ResourceService.Instance.GetString("MENU_FILE_RETRIEVE", COMMAND_TEXT_RETRIEVE);
			COMMAND_TEXT_RETRIEVE_FROM_VERSION = ResourceService.Instance.GetString("MENU_FILE_RETRIEVE_FROM_VERSIONS", COMMAND_TEXT_RETRIEVE_FROM_VERSION);
			COMMAND_TEXT_COMMIT = ResourceService.Instance.GetString("MENU_FILE_COMMIT", COMMAND_TEXT_COMMIT);
			COMMAND_TEXT_RETRIEVE_AND_OVERRIDE = ResourceService.Instance.GetString("MENU_FILE_RETRIEVE_AND_OVERRIDE", COMMAND_TEXT_RETRIEVE_AND_OVERRIDE);
			COMMAND_TEXT_COMMIT_AND_OVERRIDE = ResourceService.Instance.GetString("MENU_FILE_COMMIT_AND_OVERRIDE", COMMAND_TEXT_COMMIT_AND_OVERRIDE);		
			COMMAND_TEXT_DELETE = ResourceService.Instance.GetString("MENU_FILE_DELETE", COMMAND_TEXT_DELETE);
			COMMAND_TEXT_RESTORE = ResourceService.Instance.GetString("MENU_FILE_RESTROE", COMMAND_TEXT_RESTORE);
			COMMAND_TEXT_PURGE = ResourceService.Instance.GetString("MENU_FILE_PURGE", COMMAND_TEXT_PURGE);			
			COMMAND_TEXT_PROPERTY = ResourceService.Instance.GetString("MENU_FILE_PROPERTY", COMMAND_TEXT_PROPERTY);
			
			// Keys for the Tools menu follow a MENU_TOOLS prefix, separate from the MENU_FILE keys
			// above.
			COMMAND_TEXT_TOOLS = ResourceService.Instance.GetString("MENU_TOOLS", COMMAND_TEXT_TOOLS);
			COMMAND_TEXT_COMPARE = ResourceService.Instance.GetString("MENU_TOOLS_COMPARE", COMMAND_TEXT_COMPARE);
			COMMAND_TEXT_COMPARE_VERSIONS = ResourceService.Instance.GetString("MENU_TOOLS_COMPARE_VERSIONS", COMMAND_TEXT_COMPARE_VERSIONS);
			COMMAND_TEXT_HISTORY = ResourceService.Instance.GetString("MENU_TOOLS_HISTORY", COMMAND_TEXT_HISTORY);
			COMMAND_TEXT_PREFERENCES = ResourceService.Instance.GetString("MENU_TOOLS_PREFERENCES", COMMAND_TEXT_PREFERENCES);
		}

		/// <summary>
		/// The order matters: submenus are filled before they are attached to mainMenu, and
		/// commands are mapped only after all items are in the tree. menuFile, menuHelp,
		/// menuItemExit and the three Help items are not declared in this class and come from
		/// MenuItemsBase.
		/// </summary>
		public override void InitMenuTree(Menu mainMenu, string rootName)
		{
			// Items whose text is "-" are shown as separator lines by WinForms. Each separator
			// gets its own key (BAR11, BAR12, BAR14) so no two share one.
			this.InitSubMenuItems(menuFile,
				miCreateProject,
				miSetWorkingFolder,
				new ExMenuItem("MENU_ITEM_BAR11", "-"),
				miRefresh,
				miRetrieve,
				miRetrieveFromVersions,
				miCommit,
				new ExMenuItem("MENU_ITEM_BAR12", "-"),
				miRetrieveAndOverride,
				miCommitAndOverride,
				miDelete,
				miRestore,
				miPurge,
				new ExMenuItem("MENU_ITEM_BAR14", "-"),
				menuItemExit
				);

			// Tools menu: the three compare and history items, a separator, then Preferences.
			this.InitSubMenuItems(menuTools,
				miCompare,
				miCompareVersions,
				miHistory,
				new ExMenuItem("MENU_ITEM_BAR21", "-"),
				miPreferences
				);

			this.InitSubMenuItems(menuHelp,
				menuItemHelp,
				menuItemLanguage,
				menuItemAbout
				);

			// The three top-level menus appear in this order on the main menu bar.
			this.InitSubMenuItems(mainMenu,
				menuFile,
				menuTools,
				menuHelp
				);

			this.MapCommands();
			// Runs last, after MapCommands, and passes mainMenu together with the name "Menu".
			this.RestoreMenuItemToTable(mainMenu, "Menu");
		}

		/// <summary>
		/// The items are cloned because a WinForms menu item can belong to only one parent menu,
		/// and the originals are already in the main menu. A type that matches none of the branches
		/// leaves contextMenu unchanged.
		/// </summary>
		public override void InitContextMenu(ContextMenu contextMenu, Type type)
		{
			// Project nodes and folder nodes share one layout. Only a project node also gets a
			// separator and Set Working Directory right after Refresh.
			if (type == typeof(MiroLio.Main.ProjectTree.ProjectNode) || type == typeof(MiroLio.Main.ProjectTree.FolderNode))
			{
				contextMenu.MenuItems.Add(miRefresh.CloneMenu());
				if (type == typeof(MiroLio.Main.ProjectTree.ProjectNode)) 
				{
					// Concatenating a Type calls its ToString, which returns the full name. For a
					// project node the key becomes
					// "MENU_ITEM_BARMiroLio.Main.ProjectTree.ProjectNode9", so separator keys
					// differ between node and view types.
					contextMenu.MenuItems.Add(new ExMenuItem("MENU_ITEM_BAR" + type + "9", "-"));
					contextMenu.MenuItems.Add(miSetWorkingFolder.CloneMenu());
				}
				contextMenu.MenuItems.Add(new ExMenuItem("MENU_ITEM_BAR" + type + "10", "-"));
				contextMenu.MenuItems.Add(miRetrieve.CloneMenu());
				contextMenu.MenuItems.Add(miRetrieveFromVersions.CloneMenu());
				contextMenu.MenuItems.Add(miCommit.CloneMenu());

				contextMenu.MenuItems.Add(new ExMenuItem("MENU_ITEM_BAR" + type + "11", "-"));
				contextMenu.MenuItems.Add(miRetrieveAndOverride.CloneMenu());
				contextMenu.MenuItems.Add(miCommitAndOverride.CloneMenu());
				contextMenu.MenuItems.Add(miDelete.CloneMenu());
			}
			else if (type == typeof(MiroLio.Main.Views.FileListView))
			{
				contextMenu.MenuItems.Add(miRefresh.CloneMenu());

				contextMenu.MenuItems.Add(new ExMenuItem("MENU_ITEM_BAR" + type + "1", "-"));
				contextMenu.MenuItems.Add(miRetrieve.CloneMenu());
				contextMenu.MenuItems.Add(miRetrieveFromVersions.CloneMenu());
				contextMenu.MenuItems.Add(miCommit.CloneMenu());

				contextMenu.MenuItems.Add(new ExMenuItem("MENU_ITEM_BAR" + type + "2", "-"));
				contextMenu.MenuItems.Add(miRetrieveAndOverride.CloneMenu());
				contextMenu.MenuItems.Add(miCommitAndOverride.CloneMenu());
				contextMenu.MenuItems.Add(miDelete.CloneMenu());
				contextMenu.MenuItems.Add(new ExMenuItem("MENU_ITEM_BAR" + type + "4", "-"));
				contextMenu.MenuItems.Add(miCompare.CloneMenu());
				contextMenu.MenuItems.Add(miCompareVersions.CloneMenu());
				contextMenu.MenuItems.Add(miHistory.CloneMenu());
			}
			else if (type == typeof(MiroLio.Main.Views.RecycleListView))
			{
				contextMenu.MenuItems.Add(miRefresh.CloneMenu());
				contextMenu.MenuItems.Add(miRestore.CloneMenu());

				contextMenu.MenuItems.Add(new ExMenuItem("MENU_ITEM_BAR" + type + "1", "-"));
				contextMenu.MenuItems.Add(miPurge.CloneMenu());
			}
		}

		/// <summary>
		/// Each GetCommand result is cast to IMenuCommand. An object that does not implement that
		/// interface throws InvalidCastException here, while a null result passes through the cast
		/// and is assigned as is.
		/// </summary>
		public override void MapCommands()
		{
			// Map Command Handler
			miCreateProject.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.CreateProject));
			miSetWorkingFolder.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.SetWorkingFolder));
			miRefresh.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Refresh));
			miRetrieve.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Retrieve));
			miRetrieveFromVersions.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.RetrieveFromVersions));
			// Commit-backed items use the overload with a bool: miCommit passes false and
			// miCommitAndOverride passes true, so the two share one command type and differ only
			// by that flag.
			miCommit.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Commit), false);
			// Uses the Retrieve command type, like miRetrieve above, but through the overload that
			// takes a bool, here false.
			miRetrieveAndOverride.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Retrieve), false);
			miCommitAndOverride.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Commit), true);
			miDelete.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Delete));
			miRestore.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Restore));
			miPurge.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Purge));

			// Exit is an inherited item and is mapped here because it sits in the File menu built
			// by InitMenuTree.
			menuItemExit.Command	= (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.FileCommands.Exit));

			miPreferences.Command	= (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.ToolsCommands.Preferences));
			miCompare.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.ToolsCommands.Compare));
			miCompareVersions.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.ToolsCommands.CompareVersions));
			miHistory.Command = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.ToolsCommands.History));

			// The Help menu items are inherited as well and are mapped to commands in the
			// HelpCommands namespace.
			menuItemHelp.Command	= (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.HelpCommands.Help));
			menuItemLanguage.Command= (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.HelpCommands.Language));
			menuItemAbout.Command  = (IMenuCommand)CommandManager.Instance.GetCommand(typeof(MiroLio.Main.Commands.HelpCommands.About));
		}
	}
}
