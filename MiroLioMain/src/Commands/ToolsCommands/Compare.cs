/*
 * Compares the first selected file-list document's local file with the stored content of a lib
 * version. The comparison uses either the internal SyncTextControl pad or an external tool, chosen
 * by the Preferences.Tools.Enable property. Run keeps the file list and compare pad in fields, and
 * CompareByInternal relies on them being set. Files longer than MAX_COMPARE_SIZE and non-text
 * types each need a yes from the user first. GetPEDocDetail and GetCompareVersion are virtual, so
 * subclasses can change which content and version label are used. processId survives between runs,
 * so the external tool's last process can be looked up again.
 */
using System;
using System.Text;
using Framework.Core.Command;
using MiroLio.Main.ProjectTree;
using Framework.Core.Services;
using Framework.Core.Services.MessageService;
using MiroLio.Main.Resource;
using Framework.Core.GUI;
using MiroLio.Main.Views;
using Framework.Controls.ListView;
using Framework.Core.Logger;
using Framework.Core.Properties;
using Framework.Core.Util;
using Framework.Core.Parser;
using MiroLio.Main.Preferences;
using MiroLio.Main.Server;
using Framework.Core.Services.Resources;
using MiroLio.Main.Common;


namespace MiroLio.Main.Commands.ToolsCommands
{
    public class Compare: AbstractMenuCommand
    {
        /// <summary>
        /// Byte limit on the local file's length; above it the user is asked before comparing.
        /// </summary>
        private const int MAX_COMPARE_SIZE = 1047576;
        /// <summary>
        /// Stays -1 until the external tool is first started, then holds the id of the last started
        /// process.
        /// </summary>
        int processId = -1;

        /// <summary>
        /// Assigned anew in every Run before either compare helper is called.
        /// </summary>
        MiroLio.Main.Views.FileListView fileListView = null;
        MiroLio.Main.Views.SyncTextControl compareView = null;

        /// <summary>
        /// Replaced from resources in the constructor; {0} receives the configured tool path.
        /// </summary>
        private string COMPARE_CANNOT_FIND_EXT_TOOL = @"Cannot find external compare tool: {0}";

        public Compare ()
        {
            COMPARE_CANNOT_FIND_EXT_TOOL = ResourceService.Instance.GetString("COMPARE_CANNOT_FIND_EXT_TOOL",COMPARE_CANNOT_FIND_EXT_TOOL);
        }

        /// <summary>
        /// Default content source: the latest stored detail of the document, whatever version label
        /// GetCompareVersion gives.
        /// </summary>
        protected virtual PEDocVersion GetPEDocDetail(FileListViewItemData fileLivid)
        {
            PEDocVersion pedocVersion 
                = DocumentManager.Instance.RetrieveLatestDocDetail(fileLivid);
            return pedocVersion;
        }

        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            MiroLioLogger.DebugMethod(this, "Run");

            // Only the file list can start a compare; with any other active pad nothing happens.
            if (!(Workbench.Instance.ActivePad is FileListView)) return;

            fileListView
               = (MiroLio.Main.Views.FileListView)Workbench.Instance.GetPad(typeof(MiroLio.Main.Views.FileListView));

            compareView
                = (SyncTextControl)Workbench.Instance.GetPad(typeof(SyncTextControl));
            
            if (fileListView.SelectedItems == null || fileListView.SelectedItems.Count <= 0) return;

            ExListViewItem item = (ExListViewItem)fileListView.SelectedItems[0];
            // Only the first selected item is compared. For LibOnly the && short-circuits, so the
            // local FileInfo.Length is never read.
            FileListViewItemData livid = (FileListViewItemData)item.UserData;

            // Check selected  file size
            if (livid.SyncState != SyncState.LibOnly && livid.FileInfo.Length>MAX_COMPARE_SIZE)
            {
                LogManager.Instance.GetLogger().Debug(this, "Selected file size" + livid.FileInfo.Length);
                if (!MessageService.Instance.AskQuestion(StringResource.Instance.COMPARE_CONFIRM_LARGE_FILE, "MiroLio"))
                    return;
            }

            // FileUtil decides from the entity's Type, the suffix this class appends to Name when
            // building paths.
            bool isTextFile = FileUtil.IsTextFile(livid.Entity.Type);

            if (!isTextFile)
                if (!MessageService.Instance.AskQuestion(StringResource.Instance.COMPARE_CONFIRM_UNKNOWN_FILE))
                    return;

            //check if use Internal Compare or External
            string useExternalTools = PropertyService.Instance.GetProperty("Preferences.Tools.Enable", MCPreferencesTools.DEFAULT_VALUE_EXTERNAL_TOOL_ENABLE).ToString();

            // bool.Parse accepts only "True" or "False", ignoring case; any other stored value
            // throws FormatException.
            if (bool.Parse(useExternalTools))
            {
                // The external tool opens its own window, so the compare pad is not brought to
                // front here.
                CompareByExternal(livid, this.GetCompareVersion(livid), isTextFile);
            }
            else
            {
                // After the internal compare pad is filled, it is brought to the front below.
                CompareByInternal(livid,this.GetCompareVersion(livid), isTextFile);

                compareView.BringPadToFront();
            }

        }
        #endregion
        
        #region Internal
      

        /// <summary>
        /// Default version label is the list item's own version; subclasses may return another.
        /// </summary>
        protected  virtual string GetCompareVersion(FileListViewItemData livid)
        {
            return livid.GetVersion();
        }

        /// <summary>
        /// Left side is the local file path, or empty for LibOnly. Right side is the stored content
        /// plus a display path.
        /// </summary>
        private void CompareByInternal(FileListViewItemData baseLivid, string version, bool isTextFile)
        {
            FileListViewItemData compareLivid = baseLivid;

            // Local
            if (baseLivid.SyncState != SyncState.LibOnly)
                compareView.LeftFilePath =  compareLivid.FileInfo.FullName;
            else compareView.LeftFilePath =  string.Empty;

            // Retrieve the latest PEDocVersion
            PEDocVersion pedocVersion = this.GetPEDocDetail(compareLivid);

            // Example: TreePath "P/F", Name "readme" and Type ".txt" give "P/F", the separator,
            // then "readme.txt".
            compareView.RightDocPath = baseLivid.TreePath + Constants.PATH_SEPERATOR + baseLivid.Entity.Name + baseLivid.Entity.Type;
            // The label comes from GetCompareVersion while the text comes from GetPEDocDetail, so
            // an override of one does not change the other.
            compareView.DocVersion = version;
            // Binary content is decoded as UTF-8 so the text control can show it; null binary
            // content becomes an empty string.
            if (isTextFile)
                compareView.RightText = pedocVersion.ContentTxt;
            else
                compareView.RightText = pedocVersion.ContentBin == null ? string.Empty : System.Text.Encoding.UTF8.GetString(pedocVersion.ContentBin);
        }

        /// <summary>
        /// Writes the stored content to a file in a Temp folder and starts the configured tool with
        /// the local path and that file's path.
        /// </summary>
        private void CompareByExternal(FileListViewItemData baseLivid,string version, bool isTextFile)
        {
            #region HandlerExternalTool
            FileListViewItemData compareLivid = baseLivid;
            PEDocVersion pedocVersion = this.GetPEDocDetail(compareLivid);
            
            #region Temp File Preparation
            // Temp file folder, a full path the tool can open
            string tempFolder = System.IO.Path.GetFullPath("Temp") + System.IO.Path.DirectorySeparatorChar;

            // For LibOnly the left argument is "~no_file~" in the temp folder, a file this method
            // never writes.
            string workFilePath = string.Empty;
            // Local file
            if (baseLivid.SyncState == SyncState.LibOnly)
                workFilePath = tempFolder + "~no_file~";
            else
                workFilePath = compareLivid.FileInfo.FullName;
            
            // Lib file
            String compareFilePath
                = tempFolder
                    + compareLivid.Entity.Name
                    + "_"
                    + version
                    + compareLivid.Entity.Type;

            // The built path must resolve inside the temp folder. A Name of "../x", version "1"
            // and Type ".txt" resolves one level up and throws before any folder or file is
            // created.
            string tempFullPath = System.IO.Path.GetFullPath(tempFolder);
            if (!System.IO.Path.GetFullPath(compareFilePath).StartsWith(tempFullPath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Invalid document file name: " + compareLivid.Entity.Name + compareLivid.Entity.Type);

            // The temp folder is created on first use.
            if (!System.IO.Directory.Exists(tempFolder))
                System.IO.Directory.CreateDirectory(tempFolder);

            // The temp file is overwritten on each compare with the content as stored.
            System.IO.StreamWriter sw = System.IO.File.CreateText(compareFilePath);
            // Content is converted the same way as in the internal compare: text as is, binary
            // decoded as UTF-8.
            if (isTextFile)
                sw.Write(pedocVersion.ContentTxt);
            else
                sw.Write(pedocVersion.ContentBin == null ? string.Empty : System.Text.Encoding.UTF8.GetString(pedocVersion.ContentBin));
            sw.Close();
            #endregion

            #region Create Process for external compare
			// The path must exist and end with ".exe". EndsWith is case-sensitive here, so a path
			// ending in "TOOL.EXE" is rejected.
			object cmpPathSource = PropertyService.Instance.GetProperty("Preferences.Tools.ComparerPath", "");
            if (cmpPathSource == null || !System.IO.File.Exists(cmpPathSource.ToString()) || !cmpPathSource.ToString().EndsWith(".exe"))
            {
                // The temp copy has already been written when this error is shown.
                MessageService.Instance.ShowError(COMPARE_CANNOT_FIND_EXT_TOOL, cmpPathSource);
            }
            else
            {
                System.Diagnostics.Process p = null;
                // When no process has the saved id, as on the first run where it is -1,
                // GetProcessById throws and a new Process is used.
                try
                {
                    p = System.Diagnostics.Process.GetProcessById(processId);
                }
                catch (Exception)
                {
                    p = new System.Diagnostics.Process();
                }

                // Config process startup info
                p.StartInfo.FileName = cmpPathSource.ToString();
                // The local path comes first and the lib copy second, each quoted so paths with
                // spaces stay single arguments.
                p.StartInfo.Arguments = " \"" + workFilePath + "\" \"" + compareFilePath + "\"";
                LogManager.Instance.GetLogger().Debug(this, p.StartInfo.Arguments);
                // Start
                p.Start();

                // Save process id to member
                processId = p.Id;
                // The format puts the process name ({1}) before the bracketed id ({0}).
                LogManager.Instance.GetLogger().Debug(this, "Get the external compare tool process {1}[{0}]", processId, p.ProcessName);
            }
            #endregion
            #endregion
        }

        #endregion
    }
}
