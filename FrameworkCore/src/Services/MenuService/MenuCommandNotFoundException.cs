/*
 * Thrown by MenuService when a clicked item has no command; the message names the item.
 */
using System;

namespace Framework.Core.Services.MenuService
{
	public class MenuCommandNotFoundException : Exception
	{
		public MenuCommandNotFoundException(string itemName) 
			: base("Menu's command can not be found : " + itemName )
		{
		}
	}
}
