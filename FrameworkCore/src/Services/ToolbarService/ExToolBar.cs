/*
 * Toolbar preset to a flat, auto-sized, non-wrapping style with tooltips and a divider.
 * ToolBarService creates one for each toolbar it builds.
 */
using System.Windows.Forms;

namespace Framework.Core.Services.ToolbarService
{
    /// <summary>
    /// Represents Extended Toolbar extends System.Windows.Forms.Toolbar
    /// </summary>
    public class ExToolBar : ToolBar
    {
        public ExToolBar()
        {
            base.ShowToolTips = true;
            base.Appearance = ToolBarAppearance.Flat;
            base.Divider = true;
            base.Wrappable = false;
            base.AutoSize = true;
        }
    }
}
