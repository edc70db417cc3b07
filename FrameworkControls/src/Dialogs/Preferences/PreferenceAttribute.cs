/*
 * Attribute that tags a property with the key it is stored under and its default value; the
 * one-argument constructor leaves the default as the placeholder string "[DefaultValue]".
 */
using System;

namespace Framework.Controls.Dialogs.Preferences{
	/// <summary>
	/// Summary description for PreferenceAttribute.
	/// </summary>
	public class PreferenceAttribute: System.Attribute {
		private string propertyKey = "UndefinedKey";
		public string PropertyKey { set {propertyKey = value;} get {return propertyKey;} }
			
		private object defaultValue = "[DefaultValue]";
		public object DefaultValue { set {defaultValue = value;} get {return defaultValue;} }
			

		public PreferenceAttribute(string propertyKey, object defaultValue) {
			this.propertyKey = propertyKey;
			this.defaultValue = defaultValue;
		}

		public PreferenceAttribute(string propertyKey) {
			this.propertyKey = propertyKey;
		}
	}
}
