/*
 * Node data for an artist that holds a comment, a song count and a table of songs keyed by title.
 */
using System.Collections;
using System.Windows.Forms;

namespace Framework.Controls.ExTreeView.MusicTreeView
{
	/// <summary>
	/// Summary description for Artist.
	/// </summary>
	public class Artist : NodeData
	{
		private Hashtable songsList = new Hashtable();
		private string comment		= string.Empty;
		private int    songsAmount  = 0;

		public Artist(long ID, string name) : base(ID, name)
		{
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
	
		/// <summary>
		/// Only songs whose Artist equals this name are stored; Hashtable.Add throws on a title
		/// already present, and Count is left unchanged.
		/// </summary>
		public bool AddSong(AbstractMediaInfo song)
		{
			if (song!=null && song.Artist==name)
			{
				songsList.Add(song.Title, song);
				return true;
			}
			return false;
		}
	}
}
