/*
 * Shows a fixed, localized message saying that no help is available.
 */
using Framework.Controls.Dialogs;
using Framework.Core.Command;
using Framework.Core.Services.MessageService;
using MiroLio.Main.Resource;

namespace MiroLio.Main.Commands.HelpCommands
{
	/// <summary>
	/// Summary description for Help.
	/// </summary>
    public sealed class Help : AbstractMenuCommand
	{
		public override void Run()
		{
			MessageService.Instance.ShowMessage(StringResource.Instance.HELP_NO_HELP_AVAILABE);
		}
	}
}
