/*
 * Holds two matched items and the integer CompareResult that Comparer writes into it. Until that
 * happens the result stays 0, which is also what CompareTo returns for equal items.
 */
namespace Framework.Core.Util.Comparer
{
	/// <summary>
	/// Summary description for MatchedPair.
	/// </summary>
	public sealed class MatchedPair
	{

		private IMatchable comparee1 = null;
		private IMatchable comparee2 = null;
		

		private int compareResult = 0;

		public MatchedPair(IMatchable comparee1, IMatchable comparee2)
		{
			this.comparee1 = comparee1;
			this.comparee2 = comparee2;
		}

		//Properties should be used appropriately.

		public IMatchable Comparee1
		{
			get{	return comparee1;}
			set{	comparee1 = value;}
		}

		public IMatchable Comparee2
		{
			get{	return comparee2;}
			set{	comparee2 = value;}
		}

		public int CompareResult
		{
			get{	return compareResult;}
			set{	compareResult = value;}
		}

	}
}
