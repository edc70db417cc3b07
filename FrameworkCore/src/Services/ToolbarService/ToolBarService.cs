/*
 * Builds toolbars from a button set through a lazily created singleton. It creates an ExToolBar
 * that uses IconService.Instance.IconList32, lets the set add its buttons, and attaches one click
 * handler that logs the click and runs the clicked button's command.
 */
using System.Windows.Forms;

using Framework.Core.Logger;
using Framework.Core.Util;
using Framework.Core.Services.ImageService;

namespace Framework.Core.Services.ToolbarService
{
	/// <summary>
	/// Service for create toolbar
	/// </summary>
	public class ToolBarService : AbstractService 
	{
		private static ToolBarService defaultStatusBarService = null;

		private ToolBarService ()
		{
		}

		public static ToolBarService Instance
		{
			get 
			{
				if (defaultStatusBarService == null)
				{
					defaultStatusBarService = new ToolBarService();
				}
				return ToolBarService.defaultStatusBarService;
			}
		}

		/// <summary>
		/// Using the input buttons to create toolbar
		/// </summary>
		/// <param name="buttons"></param>
		/// <returns></returns>
		public ToolBar CreateToolbar(ToolBarButtonsBase buttons)
		{
			ExToolBar toolBar = new ExToolBar();
			// Buttons' ImageIndex values refer to positions in this list.
			toolBar.ImageList = IconService.Instance.IconList32;

			// The button set adds its buttons before the click handler is attached.
			buttons.AddButtonsTo(toolBar);

			// Bind Click Event
			toolBar.ButtonClick +=new ToolBarButtonClickEventHandler(toolBar_ButtonClick);

            return toolBar;
		}

		// Toolbar Button Click
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			LogManager.Instance.GetLogger().Debug(this, 
				"Tool Bar click " + e.Button.GetType().ToString());

			// A direct cast, so every button on a toolbar built here must be an ExToolBarButton or
			// the click throws InvalidCastException.
			ExToolBarButton exToolButton = (ExToolBarButton) e.Button;

            if (exToolButton.Command != null) exToolButton.Command.Run();
		}
	}
}
