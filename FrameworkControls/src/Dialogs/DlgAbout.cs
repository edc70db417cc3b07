/*
 * A single shared about dialog on DialogFormBase that hosts an AboutDialogPage in its content
 * panel and shows only an OK button. Callers set the write-only properties on Instance, which only
 * store the strings in fields. The Load handler copies those fields into the page's labels, builds
 * the title and sizes the window, so the properties must be set before the dialog is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Framework.Core.Util;
using Framework.Core;
using Framework.Core.Services.Resources;
using Framework.Core.Services.FontService;

namespace Framework.Controls.Dialogs
{	
	public class DlgAbout : DialogFormBase
	{

		#region Private fields
		/// <summary>
		/// Cached single instance, created on first use of Instance and returned by every later
		/// call.
		/// </summary>
		private static DlgAbout dlgAbout = null;

		private string softwareName;
		private string softwareVersion;
		private string buildNumber;

		private string email;
		private string author;
		private string userName;
		private string license;
		private System.ComponentModel.Container components = null;

		private AboutDialogPage aboutDialogPage = null;
		#endregion

		private DlgAbout()
		{
			// The page must exist and be added to pnlContent before the font is applied, so that
			// the font change also reaches the page.
			InitComponent();
			this.Font = FontService.DEFUALT_FONT;
		}

		public static DlgAbout Instance
		{
			get
			{
				if (dlgAbout == null)
				{
					dlgAbout = new DlgAbout();
				}
				return dlgAbout;
			}
		}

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

		private void InitComponent()
		{
			aboutDialogPage = new AboutDialogPage();

			this.pnlContent.SuspendLayout();

			this.btnOK.Click += new EventHandler(btnOK_Click);
			// The about box needs no cancel choice, so only OK closes it.
			this.btnCancel.Visible = false;
			this.pnlContent.Controls.Add(aboutDialogPage);

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.Name = "DlgAbout";
			this.Load += new System.EventHandler(this.DlgAbout_Load);
			this.pnlContent.ResumeLayout(false);		
		}

		public System.ComponentModel.Container Components
		{
			get
			{
				return components;
			}
			set
			{
				components = value;
			}
		}

		private void DlgAbout_Load(object sender, System.EventArgs e)
		{
			// The resource string wins when present; otherwise the fallback is "About " followed
			// by the software name, or just "About " if SoftwareName was never set.
			this.Text = ResourceService.Instance.GetString("MENU_HELP_ABOUT", "About " + softwareName);
			// Two spaces separate name and version, for example "Editor  1.2".
			aboutDialogPage.lblSoftwareNameAndVersion.Text = softwareName + "  " + softwareVersion;
			aboutDialogPage.lblBuildNumber.Text = buildNumber;
			aboutDialogPage.lblAuthor.Text = author;
			aboutDialogPage.lblEmail.Text = email;
			aboutDialogPage.lblUserName.Text = userName;
			aboutDialogPage.lblLicense.Text = license;

			// The window width follows the page, and its height is the stack of info panel, page
			// and button panel, e.g. 52 + 180 + 48 = 280 for a 180-high page.
			this.ClientSize = new System.Drawing.Size(aboutDialogPage.Width, pnlButtons.Height + aboutDialogPage.Height + pnlInfo.Height);
		}

		protected override void DialogFormBase_Resize(object sender, System.EventArgs e)
		{
			// Replaces the base resize handling so that the single visible button stays
			// horizontally centred whenever the form is resized.
			ControlLayoutUtil.ArrangeHCenter(btnOK);
		}
			
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The values set here take effect only when the Load handler copies them into the page.
		/// </summary>
		public string SoftwareName
		{
			set { softwareName = value; }
		}

		public string SoftwareVersion
		{
			set { softwareVersion = value; }
		}

		public string BuildNumber
		{
			set { buildNumber = value; }
		}

		public string Author
		{
			set { author = value; }
		}

		public string Email
		{
			set { email = value; }
		}

		public string UserName
		{
			set { userName = value; }
		}

		public string License
		{
			set { license = value; }
		}
	}
}
