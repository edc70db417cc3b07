using System;

namespace Framework.Core.Util.Comparer
{
	/// <summary>
	/// Summary description for CompareException.
	/// </summary>
	public class CompareException : Exception
	{
		/// <summary>
		/// Raised by Comparer.Compare when the two arrays differ in length.
		/// </summary>
		public CompareException(string message) : base(message)
		{
		}
	}
}
