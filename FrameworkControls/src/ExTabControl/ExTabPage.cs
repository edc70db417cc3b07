using System.Windows.Forms;

namespace Framework.Controls.ExTabControl
{
	/// <summary>
	/// A tab page that can bring itself to the top of its tab control.
	/// </summary>
	public class ExTabPage : TabPage
	{
		public ExTabPage(string caption) : base(caption)
		{
		}

		/// <summary>
		/// Selects this page in the tab control holding it.
		/// </summary>
		public void BringToTop()
		{
			TabControl tabControl = Parent as TabControl;
			if (tabControl != null)
				tabControl.SelectedTab = this;
		}
	}
}
