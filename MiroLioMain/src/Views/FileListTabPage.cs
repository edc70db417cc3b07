/*
 * Hosts a FileListView inside a tab and also exposes the tab as pad content. The constructor
 * builds the view, gives it a file filter read from preferences, fills the tab with it and shows
 * it through the workbench. Title, redraw and bring-to-front calls are passed on to the tab or the
 * view. Title and icon events keep their handlers in private delegates that run only when
 * OnTitleChanged or OnIconChanged is called.
 */
using System;
using System.Windows.Forms;
using Framework.Controls.ExTabControl;
using Framework.Core.GUI;
using Framework.Core.GUI.Pad;
using Framework.Core.Logger;
using Framework.Core.Properties;
using Framework.Core.Services;

namespace MiroLio.Main.Views
{
	/// <summary>
	/// Description of FileListTabPage.
	/// </summary>
	public sealed class FileListTabPage : ExTabPage, IPadContent
	{
		FileListView fileListView = null;
		
		/// <summary>
		/// The default filter hides these extensions; the user's preference can override it.
		/// </summary>
		public FileListTabPage(string caption) : base( caption )
        {
            fileListView = new FileListView();
            string filterString = PropertyService.Instance.GetProperty(
                "Preferences.Filter.File",
                "*.exe, *.obj, *.dll, *.class, *.jar, *.cvsignore");
            // The view's AddLine checks this filter against each row's type column whenever
            // filtering is enabled.
            fileListView.Filter = new Filter.FileFilter(filterString);
            fileListView.Dock = DockStyle.Fill;
            this.Controls.Add(fileListView);
            // The view itself is shown as a pad as well as being placed inside this tab.
            Workbench.Instance.ShowPad(fileListView);
        }
        
        #region IPadContent members
        public string Title
        {
            get
            {
                // Title follows the tab text, but setting Text does not raise TitleChanged; a
                // caller must invoke OnTitleChanged.
                return this.Text;
            }
        }
        
        public string Icon
        {
            get
            {
                // No icon is supplied.
                return null;
            }
        }

        public void RedrawContent()
        {
            // The view rebuilds its rows from its FileLivids; if that collection is null, the
            // current rows stay.
            fileListView.RedrawContent();
        }

        public void BringPadToFront()
        {
            this.BringToTop();
        }

        #region Title/Icon changed events
        
        EventHandler titleChanged;
        public event EventHandler TitleChanged {
            add {
                titleChanged += value;
            }
            remove {
                titleChanged -= value;
            }
        }
        /// <summary>
        /// Nothing in this class calls this method, so listeners are notified only by outside
        /// callers.
        /// </summary>
        public void OnTitleChanged(EventArgs e)
        {
            if (titleChanged != null) {
                titleChanged(this, e);
            }
        }
        
        EventHandler iconChanged;
        public event EventHandler IconChanged {
            add {
                iconChanged += value;
            }
            remove {
                iconChanged -= value;
            }
        }
        public void OnIconChanged(EventArgs e)
        {
            if (iconChanged != null) {
                iconChanged(this, e);
            }
        }
        #endregion
        #endregion
	}
}
