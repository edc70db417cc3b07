/*
 * A tree view for notes whose constructor registers three icons with the shared IconService, keyed
 * by this namespace plus a text kind; the .ico paths are relative, so they resolve against the
 * process's current directory.
 */
using System.Windows.Forms;

using Framework.Core.Services.ImageService;
using Framework.Controls;
using Framework.Data.Persistence;

namespace Framework.Controls.ExTreeView.NotebookTreeView
{
	/// <summary>
	/// Summary description for NotebookTreeView.
	/// </summary>
	public class NotebookTreeView : ExTreeView
	{
		public NotebookTreeView() : base()
		{
			IconService iconService = IconService.Instance;
			string keystart = "Framework.Controls.ExTreeView.NotebookTreeView.";
			iconService.AddIcon(keystart + "PlainText",	  @".\skin\icon\PlainText.ico");
			iconService.AddIcon(keystart + "HtmlText",	  @".\skin\icon\HtmlText.ico");
			iconService.AddIcon(keystart + "RichText",    @".\skin\icon\RichText.ico");
		}
	}
}
