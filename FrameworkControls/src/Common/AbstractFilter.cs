namespace Framework.Controls.Common
{
	/// <summary>
	/// To make a string filter object, just create a new class extends this class.
	/// </summary>
	public abstract class AbstractFilter
	{
		/// <summary>
		/// Subclasses split their filter text into filterEntries on this character.
		/// </summary>
		protected const char SEPERATOR = ',';

		public abstract bool IsFiltered(string str);

		protected string[] filterEntries = null;

		protected AbstractFilter()
		{}
	}
}
