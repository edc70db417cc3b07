/*
 * Builds and opens a tree-style preferences dialog. Each run localizes the captions and gives the
 * shared font preference object its three area keys and display labels. It then registers the
 * general, font, filter and tools pages in a new dialog and shows it.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Framework.Core.Services.Resources;
using Framework.Controls.Dialogs;
using Framework.Controls.Dialogs.Preferences;
using Framework.Core.Command;
using MiroLio.Main.Preferences;

namespace MiroLio.Main.Commands.ToolsCommands
{
	/// <summary>
	/// Shows the preferences dialog.
	/// </summary>
	public sealed class Preferences : AbstractMenuCommand
    {
        #region Attributes

        public string CAPTION_PREFERENCES = "Preferences";
        public string PREF_PAGE_ITEM_FILTER = "Filter";
        public string PREF_PAGE_ITEM_TOOLS = "Tools";
        /// <summary>
        /// These constants are the internal font keys and also the fallback labels when a title
        /// resource is missing.
        /// </summary>
        public const string FONT_KEY_PROJECT_TREE = "Project Tree";
        public const string FONT_KEY_DOCUMENT_LIST = "File List";
        public const string FONT_KEY_COMPARE = "Comparison";

        #endregion

        #region IMenuCommand Methods

        public override void Run()
        {
            // Each run looks up the captions again, with the field's current value as the
            // fallback.
            CAPTION_PREFERENCES = ResourceService.Instance.GetString("MENU_TOOLS_PREFERENCES", CAPTION_PREFERENCES);
            PREF_PAGE_ITEM_FILTER = ResourceService.Instance.GetString("PREF_PAGE_ITEM_FILTER", PREF_PAGE_ITEM_FILTER);
            PREF_PAGE_ITEM_TOOLS = ResourceService.Instance.GetString("PREF_PAGE_ITEM_TOOLS", PREF_PAGE_ITEM_TOOLS);

            // Keys and tags are parallel arrays: tags[i] is the label shown for keys[i], so both
            // must keep the same order and length.
            string[] keys = new string[] { FONT_KEY_PROJECT_TREE, FONT_KEY_DOCUMENT_LIST, FONT_KEY_COMPARE };

            string[] tags = new string[] 
            { 
                ResourceService.Instance.GetString("PROJECTS_TREE_TITLE", FONT_KEY_PROJECT_TREE), 
                ResourceService.Instance.GetString("FILE_LIST_TITLE", FONT_KEY_DOCUMENT_LIST), 
                ResourceService.Instance.GetString("COMPARISON_TITLE",FONT_KEY_COMPARE)
            };

            // The helper must return a PreferencesFont, because the as cast gives null otherwise
            // and the assignments below would throw.
            PreferencesFont fonts = PreferenceHelper.Instance.GetPreferenceObject(typeof(PreferencesFont)) as PreferencesFont;

            fonts.Keys = keys;
            fonts.Tags = tags;

            // A new dialog is created for every run, while the page content types are passed in to
            // be built by the dialog.
            DlgPreferencesWithTree dlg = new DlgPreferencesWithTree();

            // Pages are given the numbers 1 to 4 in the order general, font, filter, tools.
            dlg.AddPageEntry(new PageEntry(dlg.PREF_GENERAL_TITLE, 1, typeof(MCPreferencesPageGeneral)));
            dlg.AddPageEntry(new PageEntry(dlg.PREF_FONT_TITLE, 2, typeof(PreferencesPageFont)));
            dlg.AddPageEntry(new PageEntry(PREF_PAGE_ITEM_FILTER, 3, typeof(MCPreferencesPageFilter)));
            dlg.AddPageEntry(new PageEntry(PREF_PAGE_ITEM_TOOLS, 4, typeof(MCPreferencesPageTools)));

            dlg.Text = Framework.Core.Util.StringUtil.TrimShotCutKey(CAPTION_PREFERENCES);
            dlg.ShowDialog();
        }

        #endregion
    }
}
