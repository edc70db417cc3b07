/*
 * Lets the user pick one stored version of the first selected file-list document and retrieve it
 * over the local copy. The constructor replaces the English caption and info texts with resource
 * strings, using the built-in texts as the defaults passed to GetString. Run configures the shared
 * version chooser dialog in order: set the caption, set the info, clear, then init. It then shows
 * the dialog. A cancel or empty choice is only logged. Otherwise the user confirms, and the chosen
 * version string is split into major and minor numbers for
 * DocumentManager.RetrieveDocumentAndOverride.
 */
using System;
using System.Text;
using MiroLio.Main.ProjectTree;
using Framework.Core.Command;
using MiroLio.Main.Resource;
using Framework.Core.Services.MessageService;
using Framework.Core.GUI;
using MiroLio.Main.Views;
using Framework.Controls.ListView;
using MiroLio.Main.Common;
using System.Windows.Forms;
using MiroLio.Main.Dialogs;
using Framework.Core.Parser;
using Framework.Core.Services.Resources;
using Framework.Core.Logger;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class RetrieveFromVersions : AbstractMenuCommand
    {
        /// <summary>
        /// Public fields seeded with English text and overwritten in the constructor from the
        /// resource keys.
        /// </summary>
        public string CAPTION_RETRIEVE_VERSIONS = @"Retrieve From Versions";
        public string VERSION_CHOOSER_INFO_FOR_RETRIEVE = @"Select one version to retrieve: {0}";

        public RetrieveFromVersions()
        {
            CAPTION_RETRIEVE_VERSIONS = ResourceService.Instance.GetString("MENU_FILE_RETRIEVE_FROM_VERSIONS",CAPTION_RETRIEVE_VERSIONS);
            VERSION_CHOOSER_INFO_FOR_RETRIEVE = ResourceService.Instance.GetString("VERSION_CHOOSER_INFO_FOR_RETRIEVE",VERSION_CHOOSER_INFO_FOR_RETRIEVE);
        }

        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            // The FileListView pad is used whichever pad is active.
            FileListView fileListView
                = (FileListView)Workbench.Instance.GetPad(typeof(FileListView));

            if (fileListView.SelectedItems == null || fileListView.SelectedItems.Count <= 0)
                return;

            // Get the active docInfo in FileListView
            
            ExListViewItem item = (ExListViewItem)fileListView.SelectedItems[0];
            DlgVersionChooser.Instance.SetCaption(CAPTION_RETRIEVE_VERSIONS);

            // Init loads the template, then ReplaceWith receives the item's Name for the
            // template's {0} placeholder.
            MessageParser.Instance.Init(VERSION_CHOOSER_INFO_FOR_RETRIEVE);
            DlgVersionChooser.Instance.SetInfo(MessageParser.Instance.ReplaceWith((item.UserData as ListViewItemData).Name));
            // Clear runs before Init on the shared dialog instance, which is reused on every run.
            DlgVersionChooser.Instance.Clear();
            DlgVersionChooser.Instance.Init(item.UserData as FileListViewItemData);
            string version = DlgVersionChooser.Instance.Show();

            // A cancel and an empty version string both end the command with only a debug log
            // entry.
            if (DlgVersionChooser.Instance.IsUserCanceled || version == string.Empty)
            {
                LogManager.Instance.GetLogger().Debug(this, "User canceled or didn't retrieve from versions");
            }
            else if (MessageService.Instance.AskQuestion(StringResource.Instance.RETRIEVE_CONFIRM))
            {
                FileListViewItemData livid = (FileListViewItemData)item.UserData;
                LogManager.Instance.GetLogger().Debug(this, "User selected version {0}",version);                
                // VersionUtil splits the chosen version string into the two integers
                // RetrieveDocumentAndOverride expects.
                int major = Util.VersionUtil.GetMajorVersion(version);
                int minor = Util.VersionUtil.GetMinorVersion(version);
                DocumentManager.Instance.RetrieveDocumentAndOverride(livid, major, minor); 
              }
    }
        #endregion
    }
}
