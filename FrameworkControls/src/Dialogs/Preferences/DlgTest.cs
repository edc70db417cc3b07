using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for DlgTest.
	/// </summary>
	public class DlgTest:Framework.Controls.Dialogs.Preferences.DlgTest_base {
				
		/// <summary>
		/// This container shadows the base class field of the same name; each class disposes its
		/// own.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DlgTest() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(388, 350);
			this.Font = new System.Drawing.Font("Arial", 8F);
			this.Name = "DlgTest";
			this.Load += new System.EventHandler(this.DlgTest_Load);

		}
		#endregion

		private void DlgTest_Load(object sender, System.EventArgs e) {
			// Runs after the base Load handler, which was attached first, so this height wins over
			// the designer height of 100.
			panel1.Height = 500;
		}
	}
}
