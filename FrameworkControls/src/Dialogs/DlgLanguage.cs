/*
 * A single shared dialog for choosing the UI language. Callers register key and label pairs with
 * AddLanguage and then call LoadLanguages to fill the list view. On Load the item whose ID equals
 * the stored UI language property is preselected, defaulting to ResourceService.LAN_USA. OK stores
 * the selected key in the properties and saves them; the notice tells the user the change only
 * applies after a restart.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Framework.Core.Services.Resources;
using Framework.Core.Services.MessageService;
using Framework.Controls.ListView;
using Framework.Core.Services.FontService;
using Framework.Core.Util;
using Framework.Core.Logger;
using Framework.Core.Properties;
using Framework.Core.Services;

namespace Framework.Controls.Dialogs
{
	public class DlgLanguage : DialogFormBase
	{
		/// <summary>
		/// Appended to a language key to form the item's image key, so "de" looks up "de.png".
		/// </summary>
		public static string LAN_ICON_EXTENSION = ".png";

		#region controls
		private static DlgLanguage dlgLanguage = null;
		/// <summary>
		/// langKeys and langLabels are parallel lists: the label at index i belongs to the key at
		/// index i.
		/// </summary>
		private System.Collections.IList langKeys;
		private System.Collections.IList langLabels;
		#endregion
	
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lstLanguages;
		private System.Windows.Forms.Label lblNotice;

		private DlgLanguage()
		{
			InitializeComponent();

			this.Font = FontService.DEFUALT_FONT;

			this.Text = "Language";
			SetInfo("Please choose UI language");
			lblNotice.Text = "You must restart to take effect";

			langKeys = new System.Collections.ArrayList();
			langLabels = new System.Collections.ArrayList();
		}

		public static DlgLanguage Instance
		{
			get
			{
				if (dlgLanguage == null)
				{
					dlgLanguage = new DlgLanguage();
				}
				return dlgLanguage;
			}
		}

		public void AddLanguage(String key, String label)
		{
			// Duplicate keys are accepted here and filtered out later by LoadLanguages.
			langKeys.Add(key);
			langLabels.Add(label);
		}

		/// <summary>
		/// Fills the list from the languages added, each key once, the item's ID being the key and
		/// its image key the key plus LAN_ICON_EXTENSION.
		/// </summary>
		public void LoadLanguages()
		{
			// Clearing first makes repeated calls rebuild the list rather than append to it.
			lstLanguages.Items.Clear();
			System.Collections.ArrayList loaded = new System.Collections.ArrayList();
			for (int i = 0; i < langKeys.Count; i ++)
			{
				// Only the first registration of a key is shown: after ("de","Deutsch") and then
				// ("de","German"), the list holds "Deutsch" only.
				if (loaded.Contains(langKeys[i]))
					continue;
				loaded.Add(langKeys[i]);
				ExListViewItem item = new ExListViewItem(langKeys[i], langLabels[i].ToString());
				item.ImageKey = langKeys[i] + LAN_ICON_EXTENSION;
				lstLanguages.Items.Add(item);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstLanguages = new System.Windows.Forms.ListView();
			this.lblNotice = new System.Windows.Forms.Label();
			this.pnlButtons.SuspendLayout();
			this.pnlInfo.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Location = new System.Drawing.Point(0, 263);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(298, 48);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(59, 16);
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(144, 16);
			this.btnCancel.Name = "btnCancel";
			// 
			// pnlInfo
			// 
			this.pnlInfo.Name = "pnlInfo";
			this.pnlInfo.Size = new System.Drawing.Size(298, 52);
			// 
			// pnlContent
			// 
			this.pnlContent.Controls.Add(this.lblNotice);
			this.pnlContent.Controls.Add(this.lstLanguages);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(298, 211);
			// 
			// lblInfo
			// 
			this.lblInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(288, 44);
			// 
			// lstLanguages
			// 
			this.lstLanguages.Anchor = (System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lstLanguages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstLanguages.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lstLanguages.HideSelection = false;
			this.lstLanguages.Location = new System.Drawing.Point(12, 16);
			this.lstLanguages.MultiSelect = false;
			this.lstLanguages.Name = "lstLanguages";
			this.lstLanguages.Size = new System.Drawing.Size(272, 140);
			this.lstLanguages.TabIndex = 0;
			// 
			// lblNotice
			// 
			this.lblNotice.Location = new System.Drawing.Point(12, 172);
			this.lblNotice.Name = "lblNotice";
			this.lblNotice.Size = new System.Drawing.Size(272, 23);
			this.lblNotice.TabIndex = 0;
			// 
			// DlgLanguage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(298, 311);
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.Name = "DlgLanguage";
			this.Load += new System.EventHandler(this.DlgLanguage_Load);
			this.pnlButtons.ResumeLayout(false);
			this.pnlInfo.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.ListView.SelectedListViewItemCollection  resS = lstLanguages.SelectedItems;
			// With nothing selected the error is shown and the dialog stays open, so nothing is
			// saved.
			if (resS == null || resS.Count == 0) 
			{
				MessageService.Instance.ShowError("You must select one UI language");
				return;
			}
			ExListViewItem item = resS[0] as ExListViewItem;
			// The key is persisted at once, but the running UI is not switched; only the next
			// start reads it.
			PropertyService.Instance.SetProperty(ResourceService.PROPERTY_UI_LANGUAGE_KEY, item.ID);
			PropertyService.Instance.SaveProperties();
			this.Close();
		}

		private void DlgLanguage_Load(object sender, EventArgs e)
		{
			// The language list must already be loaded before the form loads, or there is nothing
			// to preselect.
			object id = PropertyService.Instance.GetProperty(ResourceService.PROPERTY_UI_LANGUAGE_KEY, ResourceService.LAN_USA);
	
			for (int i = 0; i < lstLanguages.Items.Count; i ++)
			{
				ExListViewItem item = lstLanguages.Items[i] as ExListViewItem;
				// The comparison uses object equality on the stored value, and the loop stops at
				// the first match.
				if (id.Equals(item.ID))
				{
					item.Selected = true;
					break;
				}
			}
		}
	}
}
