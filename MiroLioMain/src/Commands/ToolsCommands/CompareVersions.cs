/*
 * Runs a comparison between the file selected in the file list and one of its earlier versions.
 * Run only acts when the file list is the active pad and has a selection. It takes the first
 * selected item, asks the user for a version in the shared DlgVersionChooser, and stores the
 * chosen version and its major and minor parts in fields. It then calls base.Run, which calls back
 * GetCompareVersion and GetPEDocDetail. Those overrides read the fields, so the fields must be set
 * before base.Run.
 */
using System;
using System.Windows.Forms;
using Framework.Core.Command;
using Framework.Core.Services.Resources;
using Framework.Core.Parser;
using MiroLio.Main.Views;
using MiroLio.Main.Dialogs;

namespace MiroLio.Main.Commands.ToolsCommands
{
	/// <summary>
	/// Show comparison of two versions of a single file
	/// </summary>
	public sealed class CompareVersions : Compare
	{
        #region Attributes

        public string CAPTION_COMPARE_VERSIONS = "Compare Versions";
        public string VERSION_CHOOSER_INFO_FOR_COMPARE = "Select one version to compare: {0}";

        /// <summary>
        /// These fields carry the user's choice from Run into the overrides that base.Run calls.
        /// </summary>
        private string version = "0.0";
        private int majorVersion = 0;
        private int minorVersion = 0;

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Both captions are localized once, when the command is created, and fall back to the
        /// English defaults above.
        /// </summary>
        public CompareVersions()
        {
            CAPTION_COMPARE_VERSIONS =
                ResourceService.Instance.GetString("MENU_TOOLS_COMPARE_VERSIONS", CAPTION_COMPARE_VERSIONS);
            VERSION_CHOOSER_INFO_FOR_COMPARE =
                ResourceService.Instance.GetString("VERSION_CHOOSER_INFO_FOR_COMPARE", VERSION_CHOOSER_INFO_FOR_COMPARE);
        }
        #endregion

        #region Abstract Method Implementation

        public override void Run()
        {
            Common.MiroLioLogger.DebugMethod(this, "Run");
            // If any other pad is active, or nothing is selected, the command does nothing.
            if (Framework.Core.GUI.Workbench.Instance.ActivePad is FileListView)
            {
                FileListView flv = (FileListView)Framework.Core.GUI.Workbench.Instance.GetPad(typeof(FileListView));

                if (flv.SelectedItems != null && flv.SelectedItems.Count > 0)
                {
                    // User select only one object to compare.
                    Framework.Controls.ListView.ExListViewItem elvi = (Framework.Controls.ListView.ExListViewItem)flv.SelectedItems[0];
                    DlgVersionChooser.Instance.SetCaption(CAPTION_COMPARE_VERSIONS);
                    // The info format has one {0} slot, which ReplaceWith fills with the selected
                    // item's name.
                    MessageParser.Instance.Init(VERSION_CHOOSER_INFO_FOR_COMPARE);
                    DlgVersionChooser.Instance.SetInfo(
                        MessageParser.Instance.ReplaceWith((elvi.UserData as Framework.Controls.ListView.ListViewItemData).Name));

                    // Get initialization data using FileListviewItemdata
                    DlgVersionChooser.Instance.Clear();
                    DlgVersionChooser.Instance.Init(elvi.UserData as FileListViewItemData);

                    version = DlgVersionChooser.Instance.Show();
                    // A cancel or an empty choice ends the command before the version is parsed.
                    // The major and minor fields keep their earlier values, and base.Run is not
                    // called.
                    if (DlgVersionChooser.Instance.IsUserCanceled || version == String.Empty)
                    {
                        Framework.Core.Logger.LogManager.Instance.GetLogger().Debug(this, "User canceled or didn't compare versions for {0}",
                            (elvi.UserData as Framework.Controls.ListView.ListViewItemData).Name);
                        return;
                    }

                    // For example, a choice of "1.2" would give the major and minor numbers that
                    // GetPEDocDetail uses to retrieve that version.
                    majorVersion = Util.VersionUtil.GetMajorVersion(version);
                    minorVersion = Util.VersionUtil.GetMinorVersion(version);

                    // The comparison itself runs in the base class, which uses the values stored
                    // above.
                    base.Run();
                }
            }
        }

        #endregion

        #region Method Override

        /// <summary>
        /// Returns the same user-chosen version whatever item is passed in.
        /// </summary>
        protected override string GetCompareVersion(FileListViewItemData livid)
        {
            // Because we're comparing only one file object. we don't 
            // have to do anything with flivid.
            return version;
        }

        /// <summary>
        /// Override this method to take the real action for comparison
        /// </summary>
        protected override Server.PEDocVersion GetPEDocDetail(FileListViewItemData fileLivid)
        {
            // Retrieves the item's document detail at the major and minor version parsed in Run.
            Server.PEDocVersion v2 = DocumentManager.Instance.RetrieveDocDetailByVersion(
                    fileLivid, majorVersion, minorVersion);

            return v2;
        }

        #endregion
    }
}
