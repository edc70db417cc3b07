/*
 * Preferences page that edits an MCPreferencesTools object: a checkbox turns the external
 * comparison tool on or off, and a text box holds its path. The constructor replaces the checkbox
 * caption with a resource string when one exists, builds the controls, and fetches the shared
 * tools object from PreferenceHelper. The update and store methods copy the two values between the
 * controls and that object, and the Load and CheckedChanged handlers enable the path box only
 * while the checkbox is checked.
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
	/// Summary description for MCPreferencesPageTools.
	/// </summary>
	public class MCPreferencesPageTools : MCPreferencesBase
	{
		private CheckBox ckbToolsEnable;
		private Framework.Controls.ExTextBox.ExTextBox txtExtComToolPath;

		// Resource string ----------------------------------------------->
		private string			PREF_EXT_COMPARE_TOOL_ENABLE = "Enable external comparison tool";
		// Resource string <-----------------------------------------------

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Comes from an "as" cast in the constructor, so it is null when the fetched object is not
		/// an MCPreferencesTools.
		/// </summary>
		private MCPreferencesTools	MCPrefData = null;

		#region Constructor
		public MCPreferencesPageTools()
		{
			// The English caption is passed as the fallback when the key is missing; it reaches
			// the checkbox only at Load, replacing the designer text "ckbToolsEnable".
			PREF_EXT_COMPARE_TOOL_ENABLE = ResourceService.Instance.GetString
				( "PREF_EXT_COMPARE_TOOL_ENABLE", PREF_EXT_COMPARE_TOOL_ENABLE );

			InitializeComponent();

			// The inherited preferences field is set first, and MCPrefData is a typed view of that
			// same object.
			preferences				= PreferenceHelper.Instance.GetPreferenceObject( typeof( MCPreferencesTools ) );
			MCPrefData = preferences as MCPreferencesTools;
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.ckbToolsEnable = new System.Windows.Forms.CheckBox();
			this.txtExtComToolPath = new Framework.Controls.ExTextBox.ExTextBox();
			this.SuspendLayout();
			// 
			// ckbToolsEnable
			// 
			this.ckbToolsEnable.Location = new System.Drawing.Point(12, 12);
			this.ckbToolsEnable.Name = "ckbToolsEnable";
			this.ckbToolsEnable.Size = new System.Drawing.Size(304, 24);
			this.ckbToolsEnable.TabIndex = 0;
			this.ckbToolsEnable.Text = "ckbToolsEnable";
			this.ckbToolsEnable.CheckedChanged += new System.EventHandler(this.ckbToolsEnable_CheckedChanged);
			// 
			// txtExtComToolPath
			// 
			this.txtExtComToolPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtExtComToolPath.IsLoopExist = false;
			this.txtExtComToolPath.Location = new System.Drawing.Point(12, 44);
			this.txtExtComToolPath.Name = "txtExtComToolPath";
			this.txtExtComToolPath.Size = new System.Drawing.Size(304, 21);
			this.txtExtComToolPath.TabIndex = 1;
			this.txtExtComToolPath.Text = "";
			// 
			// MCPreferencesPageTools
			// 
			this.Controls.Add(this.txtExtComToolPath);
			this.Controls.Add(this.ckbToolsEnable);
			this.Name = "MCPreferencesPageTools";
			this.Load += new System.EventHandler(this.MCPreferencesPageFilter_Load);
			this.ResumeLayout(false);

		}
		#endregion
	
		#region Override Methods		
		/// <summary>
		/// Places the checkbox one index past what the base returns; for example, a base value of 2
		/// gives the checkbox 3 and returns 4.
		/// </summary>
		protected override int SetTabIndexes()
		{
			LogManager.Instance.GetLogger().Debug( this, "Set tab index:" );
			
			this.ckbToolsEnable.TabIndex = base.SetTabIndexes() + 1;

			return this.ckbToolsEnable.TabIndex + 1;
		}
		#endregion
		#region Store and Update
		/// <summary>
		/// The path is stored as typed, even while the checkbox is unchecked and the box is
		/// disabled.
		/// </summary>
		public override void StoreValuesFromPageToDataObject()
		{
			MCPrefData.ExtToolEnabled = this.ckbToolsEnable.Checked;
			MCPrefData.ComparisonToolPath = this.txtExtComToolPath.Text;
		}
	
		/// <summary>
		/// The path is assigned after the checkbox, so the enabled state it gets from
		/// CheckedChanged is already in place when the text arrives.
		/// </summary>
		public override void UpdateValuesFromDataObjectToPage()
		{
			this.ckbToolsEnable.Checked		= MCPrefData.ExtToolEnabled;
			this.txtExtComToolPath.Text	= MCPrefData.ComparisonToolPath;
		}
		#endregion

		private void MCPreferencesPageFilter_Load(object sender, System.EventArgs e)
		{
			// External comparision program ---------------------------------->
			this.ckbToolsEnable.Text	= this.PREF_EXT_COMPARE_TOOL_ENABLE;
			// Sets the initial enabled state directly, because CheckedChanged fires only when the
			// value changes.
			this.txtExtComToolPath.Enabled	= this.ckbToolsEnable.Checked;
			// External comparision program <----------------------------------

		}

		private void ckbToolsEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the path box editable only while the external tool is enabled.
			this.txtExtComToolPath.Enabled	= this.ckbToolsEnable.Checked;
		}
	}
}
