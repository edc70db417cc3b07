/*
 * A tree view derived from ExTreeView whose constructor only calls the base; MakeTree,
 * LoadFromXMLFile and SaveToXMLFile have empty bodies.
 */
using System.Windows.Forms;

using Framework.Core.Services.FileService;
using Framework.Data.Persistence;

namespace Framework.Controls.ExTreeView.MusicTreeView
{
	/// <summary>
	/// Summary description for MusicTreeView.
	/// </summary>
	public class MusicTreeView : ExTreeView
	{
		public MusicTreeView() : base()
		{
		}

		public void MakeTree(string directory)
		{
		}

		public void LoadFromXMLFile()
		{
		}

		public void SaveToXMLFile()
		{
		}
	}
}
