/*
 * Describes one entry of the preferences dialog: a display name, a position, a nesting level and
 * the page Type to create, and ToString returns the name so a list shows that text.
 */
using System;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for PageEntry.
	/// </summary>
	public sealed class PageEntry {
		#region Fields
		private string name = "Undefined name";
		public string Name { set {name = value;} get {return name;} }
		
		/// <summary>
		/// Pos stays -1 and Level stays 0 when a constructor that omits them is used; Type's
		/// default is always overwritten, since every constructor sets it.
		/// </summary>
		private int pos = -1;
		public int Pos { set {pos = value;} get {return pos;} }
		
		private int level = 0;
		public int Level { set {level = value;} get {return level;} }
		
		private Type type = typeof(PreferencesPage);
		public Type Type { set {type = value;} get {return type;} }
		#endregion
		
		public PageEntry(string name, Type type) {
			this.name = name;
			this.type = type;
		}
		
		public PageEntry(string name, int pos, Type type) {
			this.name = name;
			this.pos  = pos;
			this.type = type;
		}

		public PageEntry(string name, int pos, int level, Type type) {
			this.name = name;
			this.pos  = pos;
			this.level = level;
			this.type = type;
		}

		
		public override string ToString() {
			return name;
		}
		
	}
}
