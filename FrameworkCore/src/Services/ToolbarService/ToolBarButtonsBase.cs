/*
 * Base class for button sets. ToolBarService calls AddButtonsTo on a newly created toolbar, and
 * this default adds nothing, so subclasses override it to add their buttons.
 */
using System.Windows.Forms;

namespace Framework.Core.Services.ToolbarService
{
    /// <summary>
    /// Toolbar button base class
    /// </summary>
    public abstract class ToolBarButtonsBase
    {
        public ToolBarButtonsBase()
        {
        }

        public virtual void AddButtonsTo (ToolBar toolBar)
        {
        }
    }
}
