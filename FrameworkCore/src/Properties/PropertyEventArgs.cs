namespace Framework.Core.Properties
{
	using System;

	/// <summary>
	/// Summary description for PropertyEventArgs.
	/// </summary>
	public class PropertyEventArgs:EventArgs
	{
		private IProperties properties;
		private string key;
		private Object newValue;
		private Object oldValue;

		/// <summary>
		/// Gets property set.
		/// </summary>
		public IProperties Properties
		{
			// Holds the property set that raised the change, so a handler can read the other
			// values in it.
			get
			{
				return properties;
			}
		}
		/// <summary>
		/// Gets property key.
		/// </summary>
		public string Key
		{
			get
			{
				return key;
			}
		}
		/// <summary>
		/// Gets property new value.
		/// </summary>
		public Object NewValue
		{
			// Either a single value or an object array, depending on whether SetProperty or
			// SetProperties raised the event.
			get
			{
				return newValue;
			}
		}
		/// <summary>
		/// Gets property old value.
		/// </summary>
		public Object OldValue
		{
			// Null when the key was not cached before the change, even if the tree already held a
			// value.
			get
			{
				return oldValue;
			}
		}
		/// <summary>
		/// Constructor used internally.
		/// </summary>
		/// <param name="properties">associated properties</param>
		/// <param name="key">changed property key</param>
		/// <param name="oldValue">changed property old value</param>
		/// <param name="newValue">changed property new value</param>
		public PropertyEventArgs(IProperties properties, string key, Object oldValue, Object newValue)
		{
			this.properties = properties;
			this.key = key;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}
	}
}
