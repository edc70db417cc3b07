/*
 * Node data for an album that adds artist, year and comment text and a song count; Count is a
 * plain stored number that callers must keep up to date.
 */
using System.Windows.Forms;

namespace Framework.Controls.ExTreeView.MusicTreeView
{
	/// <summary>
	/// Summary description for Album.
	/// </summary>
	public class Album : NodeData
	{
		private string artist	= string.Empty;
		private string year		= string.Empty;
		private string comment	= string.Empty;
		private int    songsAmount = 0;

		public Album(long ID, string name) : base(ID, name)
		{
		}

		public string Artist
		{
			get { return artist; }
			set { artist = value; }
		}

		public string Year
		{
			get { return year; }
			set { year = value; }
		}

		public string Comment
		{
			get { return comment; }
			set { comment = value; }
		}

		public int Count
		{
			get { return songsAmount; }
			set { songsAmount = value; }
		}
	}
}
