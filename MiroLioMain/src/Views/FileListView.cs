/*
 * Shows the files of a folder as a five-column list, one row per FileListViewItemData. The
 * constructor loads localized column titles and widths. RedrawContent rebuilds every row from
 * FileLivids: for each item's sync state it takes the row text either from the local FileInfo or
 * from the library PEDoc, and picks a colour from Constants. AddLine drops rows whose type the
 * filter matches and links each added row and its data item both ways, so that a later sync-state
 * event can update the version cell. A right click opens the context menu registered for this
 * control type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Framework.Controls.ListView;
using Framework.Core.GUI;
using Framework.Core.GUI.Pad;
using Framework.Core.Logger;
using Framework.Core.Properties;
using Framework.Core.Services;
using Framework.Core.Services.Resources;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Server;

namespace MiroLio.Main.Views
{
    /// <summary>
    /// Description of FileListView.
    /// </summary>
    public class FileListView : ExListView
    {
        #region Constants
        /// <summary>
        /// Instance fields rather than constants because the constructor replaces them with
        /// localized text; these values are the fallbacks.
        /// </summary>
        private string COLUMN_NAME_NAME = "Name";
        private string COLUMN_NAME_TYPE = "Type";
        private string COLUMN_NAME_VERSION = "Version";
        private string COLUMN_NAME_SIZE = "Size(Byte)";
        private string COLUMN_NAME_LAST_WRITE_TIME = "Last write time";
        #endregion

        /// <summary>
        /// Null until assigned; while null, RedrawContent does nothing past the base call.
        /// </summary>
        private FileLividCollection fileLivids = null;
        private FolderNode folderNode = null;

        public FileListView()
        {
            // Load resources
            COLUMN_NAME_NAME = ResourceService.Instance.GetString("FILE_LIST_NAME", COLUMN_NAME_NAME);
            COLUMN_NAME_TYPE = ResourceService.Instance.GetString("FILE_LIST_TYPE", COLUMN_NAME_TYPE);
            COLUMN_NAME_VERSION = ResourceService.Instance.GetString("FILE_LIST_VERSION", COLUMN_NAME_VERSION);
            COLUMN_NAME_SIZE = ResourceService.Instance.GetString("FILE_LIST_SIZE", COLUMN_NAME_SIZE);
            COLUMN_NAME_LAST_WRITE_TIME = ResourceService.Instance.GetString("FILE_LIST_LAST_WRITE_TIME", COLUMN_NAME_LAST_WRITE_TIME);
            // Set columns names
            ColumnNames = new String[] { COLUMN_NAME_NAME, COLUMN_NAME_TYPE, COLUMN_NAME_VERSION, COLUMN_NAME_SIZE, COLUMN_NAME_LAST_WRITE_TIME };
            // Widths line up with the five column names above, in order.
            Lengths = new int[] { 200, 80, 50, 80, 150 };
            // Index 3 is the size column, aligned right for numbers.
            SetColTextAlignRight(3);
        }

        public FileLividCollection FileLivids
        {
            get { return fileLivids; }
            set
            {
                fileLivids = value;
            }
        }

        public FolderNode FolderNode
        {
            get { return folderNode; }
            set { folderNode = value; }
        }

        #region RedrawContent & AddLine
        public override void RedrawContent()
        {
            base.RedrawContent();
            if (FileLivids == null)
                return;
            // Existing rows are cleared before the list is rebuilt from the collection.
            this.Items.Clear();
            string[] details = null;
            // Sorts the assigned collection in place, so the caller's order changes too.
            fileLivids.Sort();
            for (int i = 0; i < FileLivids.Count; i++)
            {
                FileListViewItemData livid = FileLivids[i];
                FileInfo fileInfo = livid.FileInfo;
                PEDoc entity = livid.Entity;
                // Version text from the item's two parts, for example 2 and 5 give "2.5".
                string version = livid.Version1 + "." + livid.Version2;
                livid.SyncStateChanged += new EventHandler(livid_SyncStateChanged);
                
                if (livid.SyncState == SyncState.BothExistLocalLow)
                {
                    // The library is newer here, so the row shows the stored document: Type
                    // appended to Name, Type in the type column, and the stored size and update
                    // time.
                    details = new string[] { entity.Name + entity.Type, entity.Type, version, entity.Length.ToString(), entity.UpdateTime.ToString() };
                    AddLine(livid, details, Constants.COLOR_LOCAL_LOW_VERSION);
                }
                else if (livid.SyncState == SyncState.LocalOnly)
                {
                    // Local-only and local-newer rows show the file on disk, with its extension in
                    // the type column.
                    details = new string[] { fileInfo.Name, fileInfo.Extension, version, fileInfo.Length.ToString(), fileInfo.LastWriteTime.ToString() };
                    AddLine(livid, details, Constants.COLOR_LOCAL_ONLY);
                }
                else if (livid.SyncState == SyncState.BothExistLocalHigh)
                {
                    details = new string[] { fileInfo.Name, fileInfo.Extension, version, fileInfo.Length.ToString(), fileInfo.LastWriteTime.ToString() };
                    AddLine(livid, details, Constants.COLOR_LOCAL_HIGH_VERSION);
                }
                else if (livid.SyncState == SyncState.BothExistAndEqual)
                {
                    details = new string[] { entity.Name + entity.Type, entity.Type, version, entity.Length.ToString(), entity.UpdateTime.ToString() };
                    AddLine(livid, details, Constants.COLOR_BOTH_EXIST_EQUAL);
                }
                else if (livid.SyncState == SyncState.LibOnly)
                {
                    // Any sync state other than the five handled here adds no row.
                    details = new string[] { entity.Name + entity.Type, entity.Type, version, entity.Length.ToString(), entity.UpdateTime.ToString() };
                    AddLine(livid, details, Constants.COLOR_LIB_ONLY);
                }
            }
        }
        private void AddLine(FileListViewItemData livid, string[] details, Color color)
        {
            // The type column text (extension or document type) is what the filter is matched
            // against.
            string type = details[1];
            object filterEnable = PropertyService.Instance
                .GetProperty("Preferences.Filter.Enable",
                MiroLio.Main.Preferences.MCPreferencesFilter.DEFAULT_VALUE_FILTER_ENABLE);
            // The row is added when filtering is switched off, no filter is set, or the filter
            // does not match the type.
            if ( !bool.Parse(filterEnable.ToString()) || base.Filter == null || !base.Filter.IsFiltered(type))
            {
                // Calls the inherited AddLine overload that takes a name, a colour and the cell
                // texts; it may return null.
                ExListViewItem li = this.AddLine(livid.Name, color, details);

                if (li != null)
                {
                    // Links row and item both ways: the row's UserData reaches the item, and the
                    // item's ListViewItem is what livid_SyncStateChanged updates.
                    li.UserData = livid;
                    livid.ListViewItem = li;
                }
            }
        }
        #endregion

        #region Overrided methods
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.SelectedItems == null)
                return;
            
            if( e.Button == MouseButtons.Right )
            {
                // The menu is looked up by this control's type, so every FileListView shares one
                // menu.
                ContextMenu contextMenu = Framework.Core.Services.MenuService.MenuService.Instance.GetContextMenu(this.GetType());
                contextMenu.Show(this, new Point( e.X, e.Y ));
            }
        }
        #endregion
        /// <summary>
        /// Only the version cell is refreshed; the row colour is not updated. An item with no row,
        /// such as one the type filter hides, has nothing to refresh.
        /// </summary>
        private void livid_SyncStateChanged(object sender, EventArgs e)
        {
            FileListViewItemData livid = (FileListViewItemData)sender;
            if (livid.ListViewItem != null)
                livid.ListViewItem.SetSubItem(COLUMN_NAME_VERSION, livid.GetVersion());
        }
    }
}
