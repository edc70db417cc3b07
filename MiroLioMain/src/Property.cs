/*
 * Holds one name, with Display category and description attributes that a property grid shows next
 * to it.
 */
using System.Drawing.Design;
using System.ComponentModel;

namespace MiroLio.Main
{
	/// <summary>
	/// Summary description for Property.
	/// </summary>
	public class Property
	{
		private 
      string name = null;

		public Property()
		{
		}

		[CategoryAttribute("Display"),
		Description("The object's name")]
		public string Name
		{
			get {return name;}
			set {name = value;}
		}
	}
}
