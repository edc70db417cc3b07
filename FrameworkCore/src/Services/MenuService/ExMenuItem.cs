/*
 * Menu item that keeps an identifying Name apart from its displayed text, an optional command, and
 * links to the items before and after it. Setting Command makes the item that command's Owner. The
 * linking constructors set the links on both sides and clear the link on the neighbour that is
 * displaced. CloneMenu copies name, text and command but no subitems.
 */
using System.Windows.Forms;

namespace Framework.Core.Services.MenuService {
	/// <summary>扩展的MenuItem类</summary>
	public class ExMenuItem : MenuItem {
		#region Members

		private string name = string.Empty;
		private Framework.Core.Command.IMenuCommand command = null;
		private ExMenuItem frontItem = null;
		private ExMenuItem backItem = null;

		#endregion

		#region Constructors

		public ExMenuItem(string name): base(name){
			this.name = name;
		}

		public ExMenuItem(string name, string displayName) : base(displayName){
			this.name = name;
		}

		/// <summary>
		/// The new item becomes backMenuItem's front. The item that used to precede backMenuItem
		/// has its BackItem cleared, and the new item does not get a front link of its own.
		/// </summary>
		public ExMenuItem(string name, string displayName, ExMenuItem backMenuItem) : base(displayName) {
			this.Name = name;
			
			// Insert item before backMenuItem.
			if(backMenuItem != null) {
				this.backItem = backMenuItem;

				if(backMenuItem.FrontItem != null)
					backMenuItem.FrontItem.BackItem = null;

				backMenuItem.frontItem = this;
			}
		}

		/// <summary>
		/// The new item becomes frontMenuItem's back. The item that used to follow frontMenuItem
		/// has its FrontItem cleared, and the new item does not get a back link of its own.
		/// </summary>
		public ExMenuItem(ExMenuItem frontMenuItem, string name, string displayName) : base(displayName) {
			this.Name = name;

			// Insert item behind frontMenuItem.
			if(frontMenuItem != null) {
				this.frontItem = frontMenuItem;

				if(frontMenuItem.BackItem != null)
					frontMenuItem.BackItem.FrontItem = null;

				frontMenuItem.BackItem = this;
			}
		}

		#endregion

		/// <summary>MenuItem的名称，唯一标识</summary>
		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		/// <summary>与MenuItem相关联的命令</summary>
		public Framework.Core.Command.IMenuCommand Command {
			get {
				return command;
			}
			// Owner points at the item most recently given this command, so one command shared by
			// several items reports only the last one.
			set {
				command = value;
				if(command != null)
					command.Owner = this;
			}
		}

		/// <summary>此菜单项之前的菜单项</summary>
		public ExMenuItem FrontItem {
			get {
				return frontItem;
			}
			set {
				frontItem = value;
			}
		}

		/// <summary>此菜单项之后的菜单项</summary>
		public ExMenuItem BackItem {
			get {
				return backItem;
			}
			set {
				backItem = value;
			}
		}

		/// <summary>复制菜单项,不复制MenuItems集合和下级菜单</summary>
		public ExMenuItem CloneMenu() {
			ExMenuItem menuItem = new ExMenuItem(this.Name, this.Text);
			// Because the command is shared, its Owner moves from this item to the clone.
			menuItem.Command = this.Command;
			return menuItem;
		}
	}
}
