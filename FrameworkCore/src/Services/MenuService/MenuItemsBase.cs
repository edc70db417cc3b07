/*
 * Abstract IMenuItems that builds a fixed File and Help menu. The constructor refreshes the static
 * display texts from ResourceService, creates six items and links their order. InitMenuTree then
 * fills the menus and calls the subclass's MapCommands. InitMenuTree itself leaves MenuItemsTable
 * empty; subclasses fill it with RestoreMenuItemToTable, and MenuService attaches click handlers
 * only to the items found there.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Framework.Core.Services.Resources;

namespace Framework.Core.Services.MenuService
{
	public abstract class MenuItemsBase : IMenuItems
	{
		/// <summary>
		/// 实例化资源文件类的类
		/// </summary>
		private  ResourceService rs = ResourceService.Instance;
		
		/// <summary>
		/// 菜单项的值为ExtMenuItem,以菜单项的名称为键值
		/// </summary>
		private Hashtable menuItemsTable = new Hashtable();
		#region Fields

		public const string COMMAND_KEY_FILE					= "File";
		public const string COMMAND_KEY_HELP					= "Help";

		public const string COMMAND_KEY_ITEM_EXIT				= "ItemExit";
		public const string COMMAND_KEY_ITEM_HELP				= "ItemHelp";
		public const string COMMAND_KEY_ITEM_LANGUAGE			= "ItemLanguage";
		public const string COMMAND_KEY_ITEM_ABOUT				= "ItemAbout";

		// Menu parent use store item position.
		protected const string  MENU_BAR_PREFIX = "MENU_ITEM_BAR";

        public static string COMMAND_TEXT_FILE					= "&File";
        public static string COMMAND_TEXT_HELP					= "&Help";
                                                 
        public static string COMMAND_TEXT_ITEM_EXIT				= "E&xit";
        public static string COMMAND_TEXT_ITEM_HELP				= "Help Topics";
        public static string COMMAND_TEXT_ITEM_LANGUAGE			= "&Language";
        public static string COMMAND_TEXT_ITEM_ABOUT			= "About";

		#endregion

		#region Members

		protected MainMenu menuMain = null;

		/// <summary>&File</summary>
		protected ExMenuItem menuFile = null;

		/// <summary>&Help</summary>
		protected ExMenuItem menuHelp = null;


		/// <summary>&File->Exit</summary>
		protected ExMenuItem menuItemExit = null;


		/// <summary>&Help->Help</summary>
		protected ExMenuItem menuItemHelp = null;


		/// <summary>&Help->Language</summary>
		protected ExMenuItem menuItemLanguage = null;


		/// <summary>&Help->About</summary>
		protected ExMenuItem menuItemAbout = null;



		#endregion

		#region Constructors
		/// <summary>
		/// Each text is replaced by what ResourceService returns for its key, with the current text
		/// as the second argument. Because these fields are static, the result is shared by every
		/// instance and by later constructions.
		/// </summary>
		public MenuItemsBase() {
			COMMAND_TEXT_FILE = rs.GetString("MENU_FILE",COMMAND_TEXT_FILE);
			COMMAND_TEXT_HELP = rs.GetString("MENU_HELP",COMMAND_TEXT_HELP);
			COMMAND_TEXT_ITEM_EXIT = rs.GetString("MENU_FILE_EXIT",COMMAND_TEXT_ITEM_EXIT);
			COMMAND_TEXT_ITEM_HELP = rs.GetString("MENU_HELP_TOPICS",COMMAND_TEXT_ITEM_HELP);
			COMMAND_TEXT_ITEM_ABOUT = rs.GetString("MENU_HELP_ABOUT",COMMAND_TEXT_ITEM_ABOUT);


			menuFile			= new ExMenuItem(COMMAND_KEY_FILE, COMMAND_TEXT_FILE);
			// Help is linked after File, and Language and About follow Help Topics, giving the
			// chain Help Topics, Language, About; Exit is not linked to anything.
			menuHelp			= new ExMenuItem(menuFile, COMMAND_KEY_HELP, COMMAND_TEXT_HELP);

			menuItemExit		= new ExMenuItem(COMMAND_KEY_ITEM_EXIT, COMMAND_TEXT_ITEM_EXIT);
			menuItemHelp		= new ExMenuItem(COMMAND_KEY_ITEM_HELP, COMMAND_TEXT_ITEM_HELP);
			menuItemLanguage	= new ExMenuItem(menuItemHelp, COMMAND_KEY_ITEM_LANGUAGE, COMMAND_TEXT_ITEM_LANGUAGE);
			menuItemAbout		= new ExMenuItem(menuItemLanguage, COMMAND_KEY_ITEM_ABOUT, COMMAND_TEXT_ITEM_ABOUT);			
		}
		#endregion

		/// <summary>
		/// 为菜单项映射命令
		/// </summary>
		public abstract void MapCommands();

		/// <summary>
		/// 初始化上下文菜单
		/// </summary>
		/// <param name="contextMenu"></param>
		/// <param name="type"></param>
		public abstract void InitContextMenu(ContextMenu contextMenu, Type type);

		/// <summary>菜单项的值为ExtMenuItem,以菜单项的名称为键值</summary>
		public Hashtable MenuItemsTable {
			get {
				return menuItemsTable;
			}
		}

		/// <summary>
		/// Children are placed before the top-level menus are attached, and MapCommands runs last,
		/// so by then every item sits in its menu.
		/// </summary>
		public virtual void InitMenuTree(Menu mainMenu, string rootName) {

			// &File   ->   E&xit
			InitSubMenuItems(menuFile, new ExMenuItem[]{menuItemExit});

			// &Help   ->   Topics, Language, About
			InitSubMenuItems(menuHelp, new ExMenuItem[]{menuItemHelp, menuItemLanguage, menuItemAbout});

			// MainMenu : "&File", "&Help"
			InitSubMenuItems(mainMenu, new ExMenuItem[]{menuFile, menuHelp});
				
			MapCommands();
		}

		protected void InitSubMenuItems(Menu menu, params MenuItem[] subMenus) {			
			// Clearing first means a repeated call replaces the items instead of doubling them.
			menu.MenuItems.Clear();
			for(int i=0; i<subMenus.Length; i++)
				menu.MenuItems.Add(subMenus[i]);
		}

		/// <summary>
		/// Records leaf items under dotted paths, e.g. parent name "menu" with File holding Exit
		/// gives "menu.File.ItemExit", and recurses into items that have children. A path already
		/// in the table is skipped rather than replaced. Every child must be an ExMenuItem, or the
		/// foreach cast throws.
		/// </summary>
		protected void RestoreMenuItemToTable(Menu parentMenu, string parentName) {
			string propertyName;
			foreach(ExMenuItem item in parentMenu.MenuItems) {

				propertyName = parentName + '.' + item.Name;
				if(item.MenuItems.Count == 0 && !menuItemsTable.Contains(propertyName))
					menuItemsTable.Add(propertyName, item);
				else
					RestoreMenuItemToTable(item, propertyName);			
			}
		}
	}
}
