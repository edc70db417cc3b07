/*
 * Toolbar button that carries an optional ICommand along with its image index and tooltip.
 * ToolBarService's click handler casts each clicked button to this type and runs its command when
 * one is set.
 */
using System.Windows.Forms;

using Framework.Core.Command;

namespace Framework.Core.Services.ToolbarService
{
    /// <summary>
    /// Extented ToolBarButton
    /// </summary>
    /// <example>
    /// ExToolBarButton button = new ExToolBarButton(2, CommandStore.ALL);
    /// button.Command = new AllCommand();
    /// </example>
    public class ExToolBarButton : ToolBarButton
    {
        private ICommand command = null;

        /// <summary>
        /// Empty text gives an icon-only button.
        /// </summary>
        public ExToolBarButton(int iconIndex, string toolTipText) : base(string.Empty)
        {
            base.ImageIndex = iconIndex;
            base.ToolTipText = toolTipText;
        }

        public ExToolBarButton(string text, int iconIndex, string toolTipText) : base(text)
        {
            base.ImageIndex  = iconIndex;
            base.ToolTipText = toolTipText;
        }


        /// <summary>
        /// Left null, a click is only logged and runs nothing.
        /// </summary>
        public ICommand Command
        {
            get { return this.command; }
            set { this.command = value; }
        }
    }
}
