/*
 * Shared menu manager that owns one ExMainMenu. CreateMainMenu must run first: it keeps the given
 * IMenuItems, has it build the menu, then attaches one click handler to every item in its
 * MenuItemsTable. A click runs the item's Command or throws MenuCommandNotFoundException.
 * GetMenuItem and GetContextMenu both use that stored IMenuItems, so calling them earlier throws
 * NullReferenceException.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Framework.Core.Logger;
using Framework.Core.Services;
using Framework.Core.Services.MessageService;

namespace Framework.Core.Services.MenuService {
	/// <summary>菜单管理服务</summary>
	public class MenuService : AbstractService {
		#region constant fields
		public const char propertyPathSeperator = '.';

		#endregion

		#region members
		private static MenuService menuService = null;
		private ExMainMenu	mainMenu = new ExMainMenu();
		private IMenuItems  menuItems = null;

		/// <summary>
		/// 菜单表，用于保存所有的菜单
		/// </summary>
		private Hashtable ContextMenuTable = new Hashtable();

		private MenuService() {
		}
		#endregion

		public static MenuService Instance {
			get {
				if (menuService == null)
					menuService = new MenuService();  
				return menuService;
			}
		}

		public ExMainMenu MainMenu {
			get {
				return mainMenu;
			}
		}

		/// <summary>
		/// A binding failure is only shown in a message box, and the menu is still returned.
		/// Calling this again adds a second handler to items already in the table, so one click
		/// would run their command twice.
		/// </summary>
		public ExMainMenu CreateMainMenu(IMenuItems  resClass) {
			this.menuItems = resClass;
			resClass.InitMenuTree(mainMenu,"menu");
			try {
				BindEvent();
			} catch (Exception e) {
				MessageForm.Instance.Show(e.Message,"Bind Event Failed");
			}
			return mainMenu;
		}

		public ExMenuItem GetMenuItem(string name) {
			// Names are the table's keys, i.e. the dotted paths the IMenuItems recorded, not bare
			// item names.
			if(menuItems.MenuItemsTable[name] != null) 
				return (ExMenuItem)menuItems.MenuItemsTable[name];
			else 
				throw new MenuItemNotFoundException(name);
		}

		protected virtual void BindEvent() {
			// Only items in the table get the handler, so items that have children, or leaves that
			// were never recorded, stay unbound.
			foreach(MenuItem item in menuItems.MenuItemsTable.Values)
				item.Click += new EventHandler(menuItem_Click);
		}

		private void menuItem_Click(object sender, EventArgs e) {
			LogManager.Instance.GetLogger().Debug(this, "Menu item :" + sender + " Clicked");
			// A missing command surfaces as an exception thrown from inside the click event.
			if(((ExMenuItem)sender).Command != null)
				((ExMenuItem)sender).Command.Run();
			else
				throw new MenuCommandNotFoundException(((ExMenuItem)sender).Name);
		}

		public ContextMenu GetContextMenu(Type type) {
			if (ContextMenuTable.Contains(type))
				return (ContextMenu)ContextMenuTable[type];
			else {
				ContextMenu contextMenu = new ContextMenu();

				//------加入上下文菜单项
				menuItems.InitContextMenu(contextMenu, type);
				// Only the context menu's top-level items get the handler; nested items do not.
				foreach(MenuItem menuItem in contextMenu.MenuItems)
					menuItem.Click += new EventHandler(menuItem_Click);

				ContextMenuTable.Add(type, contextMenu);
				return contextMenu;
			}
		}
	}
}
