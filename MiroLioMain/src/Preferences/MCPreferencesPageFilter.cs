/*
 * Preferences page that edits an MCPreferencesFilter object through one checkbox and two text
 * boxes. The constructor replaces the English label strings with resource strings when the
 * resource service has them, builds the controls, and then fetches the shared filter object from
 * PreferenceHelper. UpdateValuesFromDataObjectToPage and StoreValuesFromPageToDataObject copy
 * values between the controls and that object in either direction. The Load handler puts the label
 * texts onto the controls and then sets the text boxes' enabled state from the checkbox, which
 * CheckedChanged keeps in step afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Framework.Core.Logger;
using Framework.Core.Services.Resources;
using Framework.Controls.Dialogs.Preferences;

namespace MiroLio.Main.Preferences
{
	/// <summary>
	/// Summary description for MCPreferencesPageFilter.
	/// </summary>
	public class MCPreferencesPageFilter : MCPreferencesBase
	{
		private CheckBox ckbUseFilter;
		private Label lblFileFilter;
		private Label lblFolderFilter;

		private Framework.Controls.ExTextBox.ExTextBox txtFileFilter;
		private Framework.Controls.ExTextBox.ExTextBox txtFolderFilter;

		// Resource string ----------------------------------------------->
		private readonly string PREF_FILTER_ENABLE = "Enable filter";
		/// <summary>
		/// readonly fields can still be assigned inside the constructor, which is where these
		/// defaults are replaced by resource strings.
		/// </summary>
		private readonly string PREF_FILTER_FOLDER = "Filter pattern for folder:"; 
		private readonly string PREF_FILTER_FILE = "Filter pattern for file:";
		// Resource string <-----------------------------------------------

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set by an "as" cast in the constructor, so it is null if the returned object is not an
		/// MCPreferencesFilter, and the store and update methods would then throw
		/// NullReferenceException.
		/// </summary>
		private MCPreferencesFilter			MCPrefData = null;

		#region Constructor
		public MCPreferencesPageFilter()
		{
			// Get resource strings ------------------------------------------->
			PREF_FILTER_ENABLE = ResourceService.Instance.GetString
				( "PREF_FILTER_ENABLE", PREF_FILTER_ENABLE );
			// Each lookup passes the English text as its fallback, so the label keeps that text if
			// the key has no resource.
			PREF_FILTER_FOLDER = ResourceService.Instance.GetString
				( "PREF_FILTER_FOLDER", PREF_FILTER_FOLDER );
			PREF_FILTER_FILE = ResourceService.Instance.GetString
				( "PREF_FILTER_FILE", PREF_FILTER_FILE );
			// Get resource string <--------------------------------------------

			InitializeComponent();

			// Assigns the inherited preferences field first, then keeps a typed reference to the
			// same object for the transfer methods.
			preferences				= PreferenceHelper.Instance.GetPreferenceObject( typeof( MCPreferencesFilter ) );
			MCPrefData = preferences as MCPreferencesFilter;
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on explicit disposal; when this runs from
			// finalization, other managed objects may already be gone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ckbUseFilter = new System.Windows.Forms.CheckBox();
			this.lblFileFilter = new System.Windows.Forms.Label();
			this.lblFolderFilter = new System.Windows.Forms.Label();
			this.txtFileFilter = new Framework.Controls.ExTextBox.ExTextBox();
			this.txtFolderFilter = new Framework.Controls.ExTextBox.ExTextBox();
			this.SuspendLayout();
			// 
			// ckbUseFilter
			// 
			this.ckbUseFilter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.ckbUseFilter.Location = new System.Drawing.Point(12, 12);
			this.ckbUseFilter.Name = "ckbUseFilter";
			this.ckbUseFilter.Size = new System.Drawing.Size(316, 24);
			this.ckbUseFilter.TabIndex = 0;
			this.ckbUseFilter.CheckedChanged += new System.EventHandler(this.ckbUseFilter_CheckedChanged);
			// 
			// lblFileFilter
			// 
			this.lblFileFilter.Location = new System.Drawing.Point(12, 100);
			this.lblFileFilter.Name = "lblFileFilter";
			this.lblFileFilter.Size = new System.Drawing.Size(316, 23);
			this.lblFileFilter.TabIndex = 1;
			// 
			// lblFolderFilter
			// 
			this.lblFolderFilter.Location = new System.Drawing.Point(12, 44);
			this.lblFolderFilter.Name = "lblFolderFilter";
			this.lblFolderFilter.Size = new System.Drawing.Size(320, 23);
			this.lblFolderFilter.TabIndex = 2;
			// 
			// txtFileFilter
			// 
			this.txtFileFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFileFilter.IsLoopExist = false;
			this.txtFileFilter.Location = new System.Drawing.Point(8, 124);
			this.txtFileFilter.Name = "txtFileFilter";
			this.txtFileFilter.Size = new System.Drawing.Size(316, 21);
			this.txtFileFilter.TabIndex = 3;
			this.txtFileFilter.Text = "";
			// 
			// txtFolderFilter
			// 
			this.txtFolderFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFolderFilter.IsLoopExist = false;
			this.txtFolderFilter.Location = new System.Drawing.Point(8, 68);
			this.txtFolderFilter.Name = "txtFolderFilter";
			this.txtFolderFilter.Size = new System.Drawing.Size(316, 21);
			this.txtFolderFilter.TabIndex = 4;
			this.txtFolderFilter.Text = "";
			// 
			// MCPreferencesPageFilter
			// 
			this.Controls.Add(this.txtFolderFilter);
			this.Controls.Add(this.txtFileFilter);
			this.Controls.Add(this.lblFolderFilter);
			this.Controls.Add(this.lblFileFilter);
			this.Controls.Add(this.ckbUseFilter);
			this.Name = "MCPreferencesPageFilter";
			this.Size = new System.Drawing.Size(340, 272);
			this.Load += new System.EventHandler(this.MCPreferencesPageFilter_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Override Methods		
		/// <summary>
		/// Takes the last index the base class handed out and puts the checkbox one after it; for
		/// example, if base returns 3, the checkbox gets 4 and 5 is returned as the next free
		/// index.
		/// </summary>
		protected override int SetTabIndexes()
		{
			LogManager.Instance.GetLogger().Debug( this, "Set tab index:" );
			
			this.ckbUseFilter.TabIndex = base.SetTabIndexes() + 1;

			return this.ckbUseFilter.TabIndex + 1;
		}
		#endregion
		#region Override Store and Update
		/// <summary>
		/// Copies the text box contents verbatim, with no trimming or pattern check, and does so
		/// even when the filter is disabled.
		/// </summary>
		public override void StoreValuesFromPageToDataObject()
		{
			MCPrefData.FilterEnabled = this.ckbUseFilter.Checked;
			MCPrefData.FolderFilter = this.txtFolderFilter.Text;
			MCPrefData.FileFilter	= this.txtFileFilter.Text;
		}

		/// <summary>
		/// Setting Checked to a new value raises CheckedChanged, so the text boxes' enabled state
		/// follows the loaded flag.
		/// </summary>
		public override void UpdateValuesFromDataObjectToPage()
		{
			this.ckbUseFilter.Checked = MCPrefData.FilterEnabled;
			this.txtFolderFilter.Text = MCPrefData.FolderFilter;
			this.txtFileFilter.Text = MCPrefData.FileFilter;
		}
		#endregion

		/// <summary>
		/// The label texts are set here rather than in InitializeComponent, because the designer
		/// code leaves them empty.
		/// </summary>
		private void MCPreferencesPageFilter_Load(object sender, System.EventArgs e)
		{
			// Enable/Disable of filter. ------------------------------------->
			this.ckbUseFilter.Text = this.PREF_FILTER_ENABLE;
			// Enable/Disable of filter. <-------------------------------------

			// Folder filter ------------------------------------------------->
			this.lblFolderFilter.Text = this.PREF_FILTER_FOLDER;
			// Folder filter <-------------------------------------------------

			// File filter contents ------------------------------------------>
			this.lblFileFilter.Text = this.PREF_FILTER_FILE;
			// File filter contents <----------------------------------------

			ckbUseFilter_CheckedChanged( sender, e );
		}

		/// <summary>
		/// Both text boxes stay editable only while the filter is enabled; their contents are kept
		/// either way.
		/// </summary>
		private void ckbUseFilter_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtFolderFilter.Enabled = this.ckbUseFilter.Checked;
			this.txtFileFilter.Enabled	 = this.ckbUseFilter.Checked;
		}
	}
}
