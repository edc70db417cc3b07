using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Framework.Core.Services.FontService;
namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for DlgTest_base.
	/// </summary>
	public class DlgTest_base : System.Windows.Forms.Form {
		protected System.Windows.Forms.Panel panel1;
		private System.ComponentModel.Container components = null;

		public DlgTest_base() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Components are disposed only on an explicit dispose; on the finalizer path managed
			// objects may already be gone.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(292, 100);
			this.panel1.TabIndex = 0;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.panel1);
			this.Name = "DlgTest_base";
			this.Text = "DlgTest_base";
			this.Load += new System.EventHandler(this.DlgTest_base_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void DlgTest_base_Load(object sender, System.EventArgs e) {
			// The designer font is replaced at load time, so any size set in InitializeComponent
			// is overridden here whenever the form is shown.
			this.Font = FontService.DEFUALT_FONT;
		}
	}
}
