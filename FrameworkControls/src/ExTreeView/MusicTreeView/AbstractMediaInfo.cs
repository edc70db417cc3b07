/*
 * Base class for media tag readers that holds the public tag fields and the file path; GetInfo and
 * SetInfo return false unless a subclass overrides them.
 */
namespace Framework.Controls.ExTreeView.MusicTreeView
{
	/// <summary>
	/// Summary description for AbstractMediaInfo.
	/// </summary>
	public abstract class AbstractMediaInfo
	{
		public long ID      = 0;
		public string Title  = "";
		public string Artist = "";
		public string Album  = "";
		public string Year   = "";
		public string Comment= "";
	
		protected string filePath = "";
			
		public AbstractMediaInfo(string filePath)
		{
			this.filePath = filePath;
		}

		public virtual bool  GetInfo()
		{
			return false;
		}

		public virtual bool  SetInfo()
		{
			return false;
		}
		
		/// <summary>
		/// Copies bytes1 into bytes2, cut to bytes2's length and zero-filling the rest: 4 bytes
		/// into a 30-byte buffer leave 26 zeros.
		/// </summary>
		public static void CopyBytes(byte[] bytes1, byte [] bytes2)
		{
			for(int i=0; i< bytes2.Length; i++)
				if(i < bytes1.Length)
					bytes2[i] = bytes1[i];
				else
					bytes2[i] = 0x0;
		}
	}
}
