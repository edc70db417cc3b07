using Framework.Core.Command;
using Framework.Core.Services.Resources;
using Framework.Controls.Dialogs;

namespace MiroLio.Main.Commands.HelpCommands
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
    public sealed class About : AbstractMenuCommand
	{
        /// <summary>
        /// Built-in text that is shown when the resource service has no entry for the key.
        /// </summary>
        string copyright = "Copyright (c) 2005-2006 Sample Author. All rights reserved";
        string declaration = "This software is free to use, please feel free to make suggestion";

		public override void Run()
		{
            DlgAbout about = DlgAbout.Instance;

            // Each run overwrites the field with the lookup result, so later runs use that result
            // as their fallback.
            this.copyright = ResourceService.Instance.GetString("ABOUT_COPYRIGHT", this.copyright);
            this.declaration = ResourceService.Instance.GetString("ABOUT_DECLARATION", this.declaration);
            about.SetInfo(copyright);
            about.SoftwareName = "MiroLio";
			// The displayed version is derived from ProductVersion with " beta" added, while the
			// build number shows ProductVersion unchanged.
			about.SoftwareVersion = MiroLio.Main.Util.VersionUtil.GetPublicVersion(System.Windows.Forms.Application.ProductVersion) + " beta";
            about.BuildNumber = System.Windows.Forms.Application.ProductVersion;
            about.Author = "Sample Author";
            about.Email = "mycodesupport@mail.example";
            about.UserName = string.Empty;
            about.License = declaration;
            about.ShowDialog();
		}
	}
}
