namespace Framework.Core.Util
{
	public sealed class FlagToken
	{
		public const int INTIAL_TOKEN = 0;

		public FlagToken()
		{
		}

		/// <summary>
		/// position is 1-based: 1 sets value 1 and 4 sets value 8. Zero or below also gives 1, 32
		/// gives int.MinValue, and 33 or above wraps to 0.
		/// </summary>
		public static int SetNumberToken(int token , int position)
		{
			//get the value of the position of the flag bit
			int flag=1;
			for (int i=0;i<position-1;i++)
			{
				flag *= 2;
			}

			//if this flag bit is not 1,then set it 1.
			token |=  flag;

			return token ;

		}

		/// <summary>
		/// Returns 1 if that bit is set, otherwise 0, using the same numbering.
		/// </summary>
		public static int GetNumberToken(int token , int position)
		{
			//get the value of the position of the flag bit
			int flag=1;
			for (int i=0;i<position-1;i++)
			{
				flag *= 2;
			}

			int result = token &  flag;
			if ( result !=0 )
				return  1 ;		

			return 0;
		}

	}
}
