/*
 * Status bar with the sizing grip turned off. It passes owner-draw requests for ExStatusBarPanel
 * panels to that panel's DrawPanel and leaves every other panel to the base drawing.
 */
using System.Windows.Forms;

namespace Framework.Core.Services.StatusService
{
	/// <summary>
	/// AbstractStatusBar is Abstract StatusBar
	/// </summary>
	public abstract class AbstractStatusBar : StatusBar
	{
		public AbstractStatusBar()
		{
            base.SizingGrip = false;
		}

		protected override void OnDrawItem(StatusBarDrawItemEventArgs drawItemEvent)
		{
			if (drawItemEvent.Panel is ExStatusBarPanel)
			{
				((ExStatusBarPanel)drawItemEvent.Panel).DrawPanel(drawItemEvent);
			}
			else
			{
				base.OnDrawItem(drawItemEvent);
			}
		}
	}
}
