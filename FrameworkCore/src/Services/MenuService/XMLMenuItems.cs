/*
 * IMenuItems whose constructor loads every property of MainMenuItems.xml, found relative to the
 * working directory, into an XmlPropertyTree. InitMenuTree only records the leaf items already in
 * the given menu under paths starting with "Menu." and ignores its name argument. MapCommands and
 * InitContextMenu do nothing.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using Framework.Core.Properties;
namespace Framework.Core.Services.MenuService
{
	/// <summary>
	/// 从xml文件读取menuitems 
	/// </summary>
	public class XMLMenuItems : IMenuItems  
	{
		/// <summary>
		/// 菜单项的值为ExtMenuItem,以菜单项的名称为键值
		/// </summary>
		private Hashtable menuItems = new Hashtable();

		/// <summary>
		/// 菜单项的值为ExtMenuItem,以菜单项的名称为键值
		/// </summary>
		public Hashtable MenuItemsTable
		{
			get
			{
				return menuItems;
			}
		}
		private XmlPropertyTree mainMenuItems = null;
		private string mainMenuPropertiesFilePath = ".\\MainMenuItems.xml";

		public XMLMenuItems()
		{
			mainMenuItems = new XmlPropertyTree(mainMenuPropertiesFilePath);
			mainMenuItems.LoadAllProperties();
		}


		public virtual void InitMenuTree(Menu mainMenu,string parentName)
		{

			RestoreMenuItemToTable(mainMenu,"Menu");
		}

		/// <summary>
		/// Records leaves under paths such as "Menu.File.ItemExit". Hashtable.Add throws
		/// ArgumentException on a repeated path, so running InitMenuTree twice over the same menu
		/// throws.
		/// </summary>
		protected void RestoreMenuItemToTable(Menu parentMenu, string parentName) {
			string propertyName;
			foreach(ExMenuItem item in parentMenu.MenuItems) {

				propertyName = parentName + "." + item.Name;
				if(item.MenuItems.Count == 0)
					menuItems.Add(propertyName, item);
				else
					RestoreMenuItemToTable(item, propertyName);			
			}
		}

		/// <summary>
		/// 根据menuItems集合来生成命令集
		/// </summary>
		public virtual void MapCommands()
		{
		}

		public void InitContextMenu(ContextMenu contextMenu, Type type)
		{
			
		}
	}


}
