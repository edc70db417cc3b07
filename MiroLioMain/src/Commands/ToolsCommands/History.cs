/*
 * Shows the version history of the file selected in the file list. It only acts when the file list
 * is the active pad and has at least one selected item. It uses only the first selected item. It
 * captions the shared DlgVersionChooser and fills in that file's name. It clears the dialog and
 * loads it with the item's data, then shows it.
 */
using System.Windows.Forms;
using Framework.Controls.ListView;
using Framework.Core.Services.Resources;
using Framework.Core.Parser;
using Framework.Core.Command;
using MiroLio.Main.Views;
using MiroLio.Main.Dialogs;

namespace MiroLio.Main.Commands.ToolsCommands
{
    /// <summary>
    /// Show a single file version history
    /// </summary>
    public class History : AbstractMenuCommand
    {
        #region Attributes

        public string CAPTION_HISTORY = "History";
        public string VERSION_CHOOSER_INFO_FOR_HISTORY = "Show history of file: {0}";

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Both texts are localized once, when the command is built, and fall back to the English
        /// defaults.
        /// </summary>
        public History()
		{
            VERSION_CHOOSER_INFO_FOR_HISTORY = 
                ResourceService.Instance.GetString("VERSION_CHOOSER_INFO_FOR_HISTORY", VERSION_CHOOSER_INFO_FOR_HISTORY);
            CAPTION_HISTORY = 
                ResourceService.Instance.GetString("MENU_TOOLS_HISTORY", CAPTION_HISTORY);
		}
        #endregion

        #region IMenuCommand Methods

        public override void Run()
        {
            if (Framework.Core.GUI.Workbench.Instance.ActivePad is FileListView)
            {
                FileListView flv = (FileListView)Framework.Core.GUI.Workbench.Instance.GetPad(typeof(FileListView));

                if (flv.SelectedItems != null && flv.SelectedItems.Count > 0)
                {
                    // User select only one object to compare.
                    ExListViewItem elvi = (ExListViewItem)flv.SelectedItems[0];
                    DlgVersionChooser.Instance.SetCaption(CAPTION_HISTORY);
                    // The {0} in the info format is replaced with the selected item's name.
                    MessageParser.Instance.Init(VERSION_CHOOSER_INFO_FOR_HISTORY);
                    DlgVersionChooser.Instance.SetInfo(
                        MessageParser.Instance.ReplaceWith((elvi.UserData as Framework.Controls.ListView.ListViewItemData).Name));

                    // Get initialization data using FileListviewItemdata
                    DlgVersionChooser.Instance.Clear();
                    DlgVersionChooser.Instance.Init(elvi.UserData as FileListViewItemData);
                    // The value Show returns is not read here, and nothing else runs after it.
                    DlgVersionChooser.Instance.Show();
                }
            }
        }
        #endregion
    }
}
