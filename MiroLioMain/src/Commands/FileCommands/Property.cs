/*
 * Run has an empty body, so invoking this command has no visible effect.
 */
using Framework.Core.Command;
using MiroLio.Main.ProjectTree;
using Framework.Core.GUI;
using MiroLio.Main.Views;
using Framework.Controls.ListView;
using Framework.Core.Logger;

namespace MiroLio.Main.Commands.FileCommands
{
    public sealed class Property : AbstractMenuCommand
    {
        #region Framework.Core.Command.AbstractCommand implementation
        public override void Run() { }
        #endregion
    }
}
