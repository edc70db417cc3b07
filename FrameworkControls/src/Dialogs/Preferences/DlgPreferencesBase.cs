/*
 * A preferences dialog built on DialogFormBase, in which pages are registered as PageEntry records
 * (name, index, type) and are created only when first shown. Pages are created by reflection and
 * cached by type name. On Load the dialog picks the entry whose name matches the last visited page
 * stored in DialogPreferences, falling back to index 0, and shows it in pnlPreferencesPages. Apply
 * saves every cached page, that is, every page opened in this dialog, and then records the current
 * page title; OK applies and then closes; Default resets only the visible page. Entries must be
 * registered before the form loads, because Load reads the list once.
 */
#region

using System;
using System.Collections;
using System.Windows.Forms;
using Framework.Core.Logger;
using Framework.Core.Services;
using Framework.Core.Services.FontService;
using Framework.Core.Services.Resources;
using Framework.Core.Util;
using Framework.Controls.Dialogs.Preferences;
using Framework.Controls.Common;

#endregion

namespace Framework.Controls.Dialogs.Preferences
{
	/// <summary>
	/// custom Preferences dialog.
	/// </summary>
	public class DlgPreferencesBase : DialogFormBase
	{
		protected Panel pnlPreferencesPages;

		protected Button btnDefault;
		protected Button btnApply;

		public string PREF_GENERAL_TITLE = "General";
		public string PREF_FONT_TITLE = "Font";

		
		private string DIALOG_BUTTON_APPLY = "Apply";
		private string DIALOG_BUTTON_DEFAULT = "Default";

		protected DialogPreferences dialogPreferences = null;

		/// <summary>
		/// Holds the entries in display order; AddPageEntry(string, Type) uses the list count as
		/// the new entry's index, so the order of adds decides the indices.
		/// </summary>
		protected ArrayList prefPageEntryList = new ArrayList();
		protected PreferencesPage currentPage = null;
		/// <summary>
		/// Stays 0 unless Load finds an entry matching the stored name; subclasses use it to choose
		/// the first node to select.
		/// </summary>
		protected int currentPageIndex = 0;

		/// <summary>
		/// Keyed by the page type's full name, with one instance per type, kept for the dialog's
		/// lifetime so that Apply can still save pages the user has moved away from.
		/// </summary>
		private Hashtable pageCache = new Hashtable();

		public DlgPreferencesBase() {
			this.DIALOG_BUTTON_APPLY = ResourceService.Instance.GetString("DIALOG_BUTTON_APPLY", this.DIALOG_BUTTON_APPLY);
			this.DIALOG_BUTTON_DEFAULT = ResourceService.Instance.GetString("DIALOG_BUTTON_DEFAULT", this.DIALOG_BUTTON_DEFAULT);
	
			this.PREF_GENERAL_TITLE = ResourceService.Instance.GetString("PREF_GENERAL_TITLE", this.PREF_GENERAL_TITLE);
			this.PREF_FONT_TITLE = ResourceService.Instance.GetString("PREF_FONT_TITLE", this.PREF_FONT_TITLE);

			// Relies on btnOK, btnCancel, pnlButtons and pnlContent, which the base constructor
			// has already created.
			InitComponent();
			// Text still holds the base form's title at this point; DlgPreferencesWithTree repeats
			// this call at Load.
			SetInfo(this.Text);

			this.dialogPreferences = new DialogPreferences();
			// Reads LastVisitPageName from the property store before the form's Load handler
			// consults it.
			this.dialogPreferences.Load();
		}

		private void InitComponent()
		{
			this.btnApply = new System.Windows.Forms.Button();
			this.btnDefault = new System.Windows.Forms.Button();
			this.pnlPreferencesPages = new System.Windows.Forms.Panel();

			#region Dialog buttons

			// btnOK
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// btnCancel
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// btnApply
			this.btnApply.FlatStyle = FlatStyle.Flat;
			this.btnApply.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnApply.Location = new System.Drawing.Point(5, 5);
			this.btnApply.Name = "btnApply";
			// Apply and Default follow OK (800) and Cancel (801) as 802 and 803 in tab order.
			this.btnApply.TabIndex = TAB_INDEX_BTN_OK + 2;
			this.btnApply.Text = DIALOG_BUTTON_APPLY;
			this.btnApply.Click += new EventHandler(this.btnApply_Click);
			// btn Default
			this.btnDefault.FlatStyle = FlatStyle.Flat;
			this.btnDefault.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDefault.Location = new System.Drawing.Point(55, 5);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.TabIndex = this.btnApply.TabIndex + 1;
			this.btnDefault.Text = DIALOG_BUTTON_DEFAULT;			
			this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
				
			this.pnlButtons.Controls.Add(this.btnApply);
			this.pnlButtons.Controls.Add(this.btnDefault);
			
			#endregion


			// pnlPreferencesPages
			this.pnlPreferencesPages.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlPreferencesPages.Name = "pnlPreferencesPages";
			this.pnlPreferencesPages.Size = new System.Drawing.Size(98, 197);
			this.pnlContent.Controls.Add(this.pnlPreferencesPages);

			// DlgPreferencesBase
			this.Load += new EventHandler(DlgPreferencesBase_Load);
		}

		/// <summary>
		/// On an empty list General gets index 0 and Font gets index 1, because each index is the
		/// list count before the add.
		/// </summary>
		public void InitBasePageEntry()
		{
			// add General page
			this.prefPageEntryList.Add( new PageEntry(PREF_GENERAL_TITLE,
				this.prefPageEntryList.Count, typeof(PreferencesPageGeneral) ) );

			// add Font page
			this.prefPageEntryList.Add( new PageEntry(PREF_FONT_TITLE,
				this.prefPageEntryList.Count, typeof(PreferencesPageFont) ) );
		}

		protected PreferencesPage CreatePage( PageEntry entry )
		{
			// A second request for the same type returns the existing instance with its unsaved
			// edits, without calling LoadPreferences again.
			PreferencesPage page = GetCachedPage(entry.Type);
			if (page == null)
			{
				Core.Logger.LogManager.Instance.GetLogger().Debug(this, "Activate preferences page: " + entry.Type);

				// The explicit cast throws InvalidCastException if the created object is not a
				// PreferencesPage.
				page = (PreferencesPage)ReflectionHelper.Instance.CreateObject(entry.Type);

				page.Title = entry.Name;
				page.LoadPreferences();

				PutInCache(page);
			}
			return page;
		}

		protected void PutInCache(PreferencesPage page)
		{
			// Hashtable.Add throws on a duplicate key; CreatePage calls this only after the lookup
			// has missed.
			this.pageCache.Add(page.GetType().FullName, page);
		}

		protected PreferencesPage GetCachedPage(Type type)
		{
			// The Hashtable indexer yields null for a missing key, and CreatePage reads that as
			// "not created yet".
			return this.pageCache[type.FullName] as PreferencesPage;
		}

		public void DisplayPage( PreferencesPage page )
		{
			page.Dock = DockStyle.Fill;
			currentPage = page;
			// Clear only detaches the previous page and does not dispose it; it stays in the cache
			// for reuse and saving.
			this.pnlPreferencesPages.Controls.Clear();
			this.pnlPreferencesPages.Controls.Add(page);
		}

		public void AddPageEntry(PageEntry pageEntry)
		{
			this.prefPageEntryList.Add(pageEntry);
		}

		public void AddPageEntry(string pageEntryName, Type typeOfPage)
		{
			// The index is the count before the add, so, for example, a third entry gets index 2.
			this.prefPageEntryList.Add(new PageEntry(pageEntryName,
				this.prefPageEntryList.Count, typeOfPage ));
		}

		public void RemovePageEntry(Type pageType)
		{
			throw new NotImplementedException();
		}

		protected void DlgPreferencesBase_Load(object sender, EventArgs e)
		{
			// With no entries nothing is shown and currentPage stays null, so Apply saves only the
			// dialog preferences and Default does nothing.
			if(prefPageEntryList.Count > 0)
			{
				for( int i =0; i < prefPageEntryList.Count; i ++)
				{
					PageEntry tempEntry = (PageEntry)prefPageEntryList[i];
					Framework.Core.Logger.LogManager.Instance.GetLogger().Debug( this, "LastVisitPageName:" +
						this.dialogPreferences.LastVisitPageName );
					// Matches on display name, the same Title value that Apply stores, and the
					// first match wins; for a saved "Font" with entries General and Font, the
					// index becomes 1.
					if( this.dialogPreferences.LastVisitPageName.Equals(tempEntry.Name) )
					{
						currentPageIndex = i;
						break;
					}
				}
				
				PreferencesPage page =CreatePage((PageEntry)prefPageEntryList[currentPageIndex]);
				DisplayPage(page);
			}
		}

		protected override void DialogFormBase_Resize(object sender, EventArgs e)
		{
			// Replaces the base layout so that Apply and Default are arranged together with OK and
			// Cancel.
			Control[] c = new Control[]{btnOK, btnCancel, btnApply, btnDefault };
			ControlLayoutUtil.ArrangeHCenter( c );
			ControlLayoutUtil.AlignHCenter( c );
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// OK saves through the same path as Apply before closing.
			btnApply_Click(sender, e);
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// Walks the page cache, so pages never opened are not saved; Hashtable enumeration
			// order is unspecified.
			IEnumerator tempEnumerator = pageCache.GetEnumerator();
			while (tempEnumerator.MoveNext())
			{
				DictionaryEntry kvp = (DictionaryEntry) tempEnumerator.Current;
				PreferencesPage page = kvp.Value as PreferencesPage;
				Framework.Core.Logger.LogManager.Instance.GetLogger().Debug(this, "Save preferences of " + page.GetType());
				page.SavePreferences();
			}
			// Save classic prefPage current page name, when a page was shown.
			if (currentPage != null)
				dialogPreferences.LastVisitPageName = currentPage.Title;
			// The dialog preferences are saved even when no page was shown.
			dialogPreferences.Save();
		}

		private void btnDefault_Click(object sender, EventArgs e)
		{
			// Only the visible page is reset; other cached pages keep their edits.
			if (currentPage != null)
				currentPage.RestoreAsDefault();
		}
	}
}
