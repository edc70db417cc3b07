/*
 * A preferences dialog that adds a tab control with a single tab, renamed "Common" at load, over
 * the base layout, and moves the base content panel to dock at the bottom. It also holds a
 * PreferencesBase object supplied through InitPreferences and saves it when OK is clicked. The
 * base constructor has already attached its own OK and Cancel handlers, so each click runs the
 * base handler first and then the handler added here.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Framework.Core.Services.FontService;

#endregion

namespace Framework.Controls.Dialogs.Preferences
{
	public class DlgPreferencesWithTab : DlgPreferencesBase
	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tbpCommon;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only by InitPreferences; the OK handler calls Save on it, so InitPreferences must
		/// run before OK is clicked.
		/// </summary>
		private PreferencesBase preferences = null;

		public DlgPreferencesWithTab()
		{
			InitComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tbpCommon = new System.Windows.Forms.TabPage();
			this.tabControl.SuspendLayout();
			this.tbpCommon.SuspendLayout();
			this.SuspendLayout();


			// These handlers are added after the ones DlgPreferencesBase attached and run after
			// them.
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            
			// tabControl
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Bottom);
			this.tabControl.Appearance = System.Windows.Forms.TabAppearance.Normal;
			this.tabControl.Controls.Add(this.tbpCommon);
			this.tabControl.Location = new System.Drawing.Point(4, 56);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.TabIndex = 1;
			// tbpCommon
			this.tbpCommon.Location = new System.Drawing.Point(4, 24);
			this.tbpCommon.Name = "tbpCommon";
			this.tbpCommon.Size = new System.Drawing.Size(348, 276);
			this.tbpCommon.TabIndex = 0;
			this.tbpCommon.Text = "tabPage1";
			// DlgPreferences
			this.pnlContent.Dock = DockStyle.Bottom;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.Controls.Add(this.tabControl);
			this.Name = "DlgPreferences";
			this.Text = "DlgPreferences";
			this.Load += new EventHandler(DlgPreferences_Load);
			// Each SetChildIndex(…, 0) brings one control to the front, so after the three calls
			// the order is tabControl, pnlButtons, pnlInfo.
			this.Controls.SetChildIndex( this.pnlInfo, 0 );
			this.Controls.SetChildIndex( this.pnlButtons, 0 );
			this.Controls.SetChildIndex( this.tabControl, 0 );
			this.tabControl.ResumeLayout(false);
			this.tbpCommon.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private void DlgPreferences_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer caption "tabPage1" once the form loads.
			this.tbpCommon.Text = "Common";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.preferences.Save();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		public void InitPreferences(PreferencesBase preferences)
		{
			// Keeps the caller's object by reference, so Save writes whatever state it has when OK
			// is clicked.
			this.preferences = preferences;	
		}
	}
}
