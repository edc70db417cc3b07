/*
 * Thrown by MenuService.GetMenuItem when the name has no table entry.
 */
using System;

namespace Framework.Core.Services.MenuService
{
	public class MenuItemNotFoundException : Exception
	{
		public MenuItemNotFoundException(string itemName) 
			: base("Menu's item can not be found : " + itemName )
		{
		}
	}
}
