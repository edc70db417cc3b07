namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for MathUtil.
	/// </summary>
	public class MathUtil
	{
		/// <summary>
		/// Truncates toward zero: 1 of 3 gives "33%", and more than the whole gives "100%". A
		/// divisor of zero or less counts as 1.
		/// </summary>
		public static  string CalcPercent(int dividend, int divisor)
		{
			if ( divisor <= 0 )
				divisor = 1 ;

			return System.Math.Min(dividend *100 /divisor, 100).ToString() + "%";
		}		
		
		// 100 -> 100
		// 99 -> 100
		public static int GetWholeNumber(int count, int unitNum)
		{
			// Rounds up to a multiple: 99 with unit 10 gives 100. A unitNum of 0 throws
			// DivideByZeroException.
			if (count%unitNum ==0)
				return (count/unitNum) * unitNum;
			else
				return ((count/unitNum)+1) * unitNum;
		}

		/// <summary>
		/// A minus sign counts: -42 gives 3.
		/// </summary>
		public static int GetNumberLength(int number)
		{
			string strNumber = number .ToString();
			return strNumber.Length ;
		}

	}
}
