using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Framework.Controls.Dialogs.Preferences;
using Framework.Core.Logger;

namespace MiroLio.Main.Preferences
{
	/// <summary>
	/// Summary description for MCPreferencesPageGeneral.
	/// </summary>
	public class MCPreferencesPageGeneral : PreferencesPageGeneral
	{
		/// <summary>
		/// UI处的resource定义
		/// </summary>
		private string 
			PREF_GENERAL_RECURSIVE = "Recursive when Commit and Retrieve";

		/// <summary>
		/// 对话框控件定义
		/// </summary>
		private System.Windows.Forms.CheckBox ckbRecursive;
		private System.ComponentModel.IContainer components = null;


		private MCPreferencesGeneral MCPrefData = null; 
		
		public MCPreferencesPageGeneral()
		{
			// 读取资源
			PREF_GENERAL_RECURSIVE = Framework.Core.Services.Resources.ResourceService.Instance.GetString("PREF_GENERAL_RECURSIVE", PREF_GENERAL_RECURSIVE);

			InitializeComponent();

			// base.preferences must already be set by InitPreferencesData before this runs, or
			// MCPrefData stays null and storing or updating values throws.
			MCPrefData = base.preferences as MCPreferencesGeneral;
		}

		/// <summary>
		/// 实例化自己的preferences
		/// </summary>
		public override void InitPreferencesData()
		{
			base.preferences = PreferenceHelper.Instance.GetPreferenceObject(typeof(MCPreferencesGeneral));
		}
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
		/// 初始化界面
		/// </summary>
		private void InitializeComponent()
		{
			// Control instance
			LogManager.Instance.GetLogger().Debug(this, "ckbRecursive instanced");
			ckbRecursive = new System.Windows.Forms.CheckBox();

			this.SuspendLayout();

			// ckbRecursive
			ckbRecursive.Location = new System.Drawing.Point(12, 60);
			ckbRecursive.Name = "ckbRecursive";
			ckbRecursive.Size = new System.Drawing.Size(304, 24);
			ckbRecursive.Text = "ckbRecursive";

			// Add controls to page.
			this.Controls.Add(ckbRecursive);
			
			// 
			// MCPreferencesPageGeneral
			// 
			this.Name = "MCPreferencesPageGeneral";
			this.Load += new EventHandler(MCPreferencesPageGeneral_Load);

			this.Controls.SetChildIndex(ckbRecursive, 0);

			this.ResumeLayout(false);
		}
		/// <summary>
		/// 设置控件的Tab order
		/// </summary>
		/// <returns></returns>
		protected override int SetTabIndexes()
		{
			// Get base index
			LogManager.Instance.GetLogger().Debug(this, "Set tab index:");

			// The base returns the last index it used; the checkbox takes the next one and the one
			// after is returned for any subclass.
			int ind = base.SetTabIndexes();
			
			// Set tab order 
			ckbRecursive.TabIndex = ind + 1;

			return ckbRecursive.TabIndex + 1;
		}
		
		/// <summary>
		/// 保存界面上的值
		/// </summary>
		public override void StoreValuesFromPageToDataObject()
		{
			// The base stores its own values first; the recursive flag is then written to the same
			// data object.
			base.StoreValuesFromPageToDataObject ();

			MCPrefData.RecursiveWhenCommitRetrieve = ckbRecursive.Checked;
		}

		/// <summary>
		/// Update the values in data object to UI
		/// </summary>
		public override void UpdateValuesFromDataObjectToPage()
		{
			base.UpdateValuesFromDataObjectToPage ();

			ckbRecursive.Checked = MCPrefData.RecursiveWhenCommitRetrieve;
		}

		//------------------------------------------------------------------
		//
		//									Events
		//
		//------------------------------------------------------------------
		private void MCPreferencesPageGeneral_Load(object sender, System.EventArgs e)
		{   
			// from resource
			ckbRecursive.Text = this.PREF_GENERAL_RECURSIVE;
		}

	}
}
