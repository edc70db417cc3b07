/*
 * Closing the application's main form is this command's whole action.
 */
using Framework.Core.Command;
using MiroLio.Main.Resource;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class Exit : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run()
        {
            StartUp.mainForm.Close();
        }
        #endregion
    }
}
