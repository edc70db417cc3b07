using System;
using System.Collections;
using System.Windows.Forms;
using Framework.Core.Command;

namespace Framework.Core.Services.MenuService
{
	/// <summary>
	/// Make sure all the objects that extend them have default constructor.
	/// </summary>
	public interface IMenuItems
	{
		/// <summary>
		/// An untyped Hashtable, so callers cast the entries themselves.
		/// </summary>
		Hashtable MenuItemsTable {
			get;
		}

		void InitMenuTree(Menu mainMenu, string rootName);

		void InitContextMenu(ContextMenu contextMenu, Type type);

		void MapCommands();
	}
}
