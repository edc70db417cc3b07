using System;

namespace Framework.Core.Util.Comparer
{
	/// <summary>
	/// IMatchable interface  - 
	/// 	define an interface for :
	///   	compare two objects 
	/// </summary>
	public interface IMatchable
	{	
		/// <summary>
		/// Determine obj as the same as self
		/// </summary>
		bool Match(object obj);
	}

	/// <summary>
	/// This shares its name with System.IComparable, so a file importing both namespaces must
	/// qualify the name.
	/// </summary>
	public interface IComparable: IMatchable
	{	
		/// <summary>
		/// Compares the current instance with another object of the same type. 
		/// </summary>
		int CompareTo(object obj);		
	}

}
