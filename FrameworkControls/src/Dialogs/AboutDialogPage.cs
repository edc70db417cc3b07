/*
 * A user control that lays out the fixed labels of an about box: a logo image read from the
 * control's resources, software name and version, build, runtime version, author, email, user name
 * and license. The constructor builds the controls first and then writes placeholder texts into
 * the value labels. The value labels are public fields, so a hosting dialog can overwrite their
 * text after construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Framework.Core;

namespace Framework.Controls.Dialogs
{	
	public class AboutDialogPage : System.Windows.Forms.UserControl
	{
		#region Controls

		public System.Windows.Forms.Label lblAuthor;
		public System.Windows.Forms.Label lblLicense;
		public System.Windows.Forms.Label lblUserName;
		public System.Windows.Forms.Label lblEmail;
		public System.Windows.Forms.Label lblSoftwareNameAndVersion;
		public System.Windows.Forms.Label lblRuntimeVersion;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblLogo;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label lblBuildNumber;
		private System.ComponentModel.Container components = null;
		#endregion

		public AboutDialogPage()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Both labels show Environment.Version, which is the version of the common language
			// runtime the process runs on, not the version of this software.
			lblSoftwareNameAndVersion.Text = "Software Name" + Environment.Version.ToString();
			lblEmail.Text = "author@mail.example";
			lblUserName.Text = "User Name";
			lblLicense.Text = "Not Registered";
			lblAuthor.Text = "Jane Doe";
			lblRuntimeVersion.Text = Environment.Version.ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container; a finalizer call
			// (disposing false) goes straight to the base.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutDialogPage));
			this.lblAuthor = new System.Windows.Forms.Label();
			this.lblLicense = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblSoftwareNameAndVersion = new System.Windows.Forms.Label();
			this.lblRuntimeVersion = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblLogo = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblBuildNumber = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblAuthor
			// 
			this.lblAuthor.Location = new System.Drawing.Point(120, 88);
			this.lblAuthor.Name = "lblAuthor";
			this.lblAuthor.Size = new System.Drawing.Size(108, 20);
			this.lblAuthor.TabIndex = 25;
			this.lblAuthor.Text = "Author";
			this.lblAuthor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLicense
			// 
			this.lblLicense.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.lblLicense.Location = new System.Drawing.Point(120, 136);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(324, 36);
			this.lblLicense.TabIndex = 24;
			this.lblLicense.Text = "Licence Key";
			this.lblLicense.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblUserName
			// 
			this.lblUserName.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.lblUserName.Location = new System.Drawing.Point(120, 112);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(324, 20);
			this.lblUserName.TabIndex = 23;
			this.lblUserName.Text = "Register User Name";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEmail
			// 
			this.lblEmail.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.lblEmail.Location = new System.Drawing.Point(236, 88);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(208, 20);
			this.lblEmail.TabIndex = 22;
			this.lblEmail.Text = "Email";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSoftwareNameAndVersion
			// 
			this.lblSoftwareNameAndVersion.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.lblSoftwareNameAndVersion.Location = new System.Drawing.Point(120, 16);
			this.lblSoftwareNameAndVersion.Name = "lblSoftwareNameAndVersion";
			this.lblSoftwareNameAndVersion.Size = new System.Drawing.Size(324, 20);
			this.lblSoftwareNameAndVersion.TabIndex = 19;
			this.lblSoftwareNameAndVersion.Text = "Software Name and  public version";
			this.lblSoftwareNameAndVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRuntimeVersion
			// 
			this.lblRuntimeVersion.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.lblRuntimeVersion.Location = new System.Drawing.Point(236, 64);
			this.lblRuntimeVersion.Name = "lblRuntimeVersion";
			this.lblRuntimeVersion.Size = new System.Drawing.Size(208, 20);
			this.lblRuntimeVersion.TabIndex = 27;
			this.lblRuntimeVersion.Text = "Runtime version";
			this.lblRuntimeVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(120, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(108, 20);
			this.label2.TabIndex = 28;
			this.label2.Text = "Runtime version:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLogo
			// 
			this.lblLogo.Image = ((System.Drawing.Image)(resources.GetObject("lblLogo.Image")));
			this.lblLogo.Location = new System.Drawing.Point(12, 16);
			this.lblLogo.Name = "lblLogo";
			this.lblLogo.Size = new System.Drawing.Size(90, 120);
			this.lblLogo.TabIndex = 29;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(120, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 20);
			this.label1.TabIndex = 30;
			this.label1.Text = "Build:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBuildNumber
			// 
			this.lblBuildNumber.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.lblBuildNumber.Location = new System.Drawing.Point(236, 40);
			this.lblBuildNumber.Name = "lblBuildNumber";
			this.lblBuildNumber.Size = new System.Drawing.Size(208, 20);
			this.lblBuildNumber.TabIndex = 31;
			this.lblBuildNumber.Text = "build number";
			this.lblBuildNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AboutDialogPage
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.lblBuildNumber);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblLogo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblRuntimeVersion);
			this.Controls.Add(this.lblAuthor);
			this.Controls.Add(this.lblLicense);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.lblSoftwareNameAndVersion);
			this.Name = "AboutDialogPage";
			this.Size = new System.Drawing.Size(460, 180);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
