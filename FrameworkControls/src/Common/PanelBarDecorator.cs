using System;
using System.Windows.Forms;
using Framework.Core.GUI.Decorator;
using Framework.Core.Common;

namespace Framework.Controls.Common
{
	/// <summary>
	/// PanelBarDecorator 的摘要说明。
	/// </summary>
	public class PanelBarDecorator : Panel, IGUIDecorator, IDecorator
	{
		private const int PANEL_BAR_HEIGHT = 18;
        private PanelBar panelBar = null;
		private Control decoratee = null;

		/// <summary>
		/// The panel takes the control as its child and lays it out below a title bar that shows
		/// this panel's Text.
		/// </summary>
		public PanelBarDecorator(Control control)
		{
			this.decoratee = control;
			this.panelBar = new PanelBar();
			this.panelBar.Left = 6;
			this.panelBar.Height = PANEL_BAR_HEIGHT;
			this.Controls.Add(this.panelBar);
			this.Controls.Add(control);
			this.TextChanged += this.PanelBarDecorator_TextChanged;
		}

		#region IGUIDecoratoring Members

		public void mouseDown(object sender, MouseEventArgs e)
		{
		}

		// This method will never be called, because it calls
		// BackgroundBrush.paint, and paintings of these two
		// objects are implements by .NET internal, not needed
		// to be invoked here.
		public void paint(object sender, PaintEventArgs e)
		{
		}
	
		#endregion

		/// <summary>
		/// The bar leaves a 6-pixel margin on the left and 4 on the right. The decoratee sits 6
		/// pixels below the bar with 12 pixels taken from its height. For example, a panel 200 high
		/// with an 18-pixel bar gets a decoratee 170 high.
		/// </summary>
		protected override void OnResize (EventArgs eventargs)
		{
			base.OnResize (eventargs);
			this.panelBar.Width = this.Width - 10;
			decoratee.Top = panelBar.Height + 6;
			decoratee.Left = 6;
			decoratee.Width = panelBar.Width;
			decoratee.Height = this.Height - panelBar.Height - 12;
		}

		// register to decorated component(decoratee)
		private void PanelBarDecorator_TextChanged(object sender, EventArgs e)
		{
			this.panelBar.Text = this.Text;
		}
	}
}
