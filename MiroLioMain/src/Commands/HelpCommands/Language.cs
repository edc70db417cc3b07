/*
 * Opens the language chooser after offering two languages under the resource service's language
 * keys.
 */
using Framework.Core.Command;
using Framework.Core.Services.Resources;
using Framework.Controls.Dialogs;

namespace MiroLio.Main.Commands.HelpCommands
{
	/// <summary>
	/// Summary description for Language.
	/// </summary>
	public class Language : AbstractMenuCommand
	{
		public Language()
		{
		}

		public override void Run()
		{
            DlgLanguage.Instance.AddLanguage(ResourceService.LAN_CHN, "简体中文");
            DlgLanguage.Instance.AddLanguage(ResourceService.LAN_USA, "English");
            // Both languages are added before LoadLanguages and ShowDialog, so the dialog sees
            // them when it opens.
            DlgLanguage.Instance.LoadLanguages();
            DlgLanguage.Instance.ShowDialog();
		}
	}
}
