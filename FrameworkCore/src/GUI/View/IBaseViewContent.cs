using System;
using System.Windows.Forms;

namespace Framework.Core.GUI.View
{
	/// <summary>
	/// A <code>IBaseViewContent</code> represent a kind of view on a
	/// IViewContent. A  workbench window has a default 
	/// <code>IBaseViewContent</code> which can have one or more other IBaseViewContents.
	/// </summary>
	public interface IBaseViewContent : IDisposable
	{
		/// <summary>
		/// The Windows Forms control hosted inside the tab page for this view.
		/// </summary>
		Control Control {
			get;
		}

		/// <summary>
		/// If this view content is active, every one of it's contronls get focus
		/// </summary>
		IWorkbenchWindow WorkbenchWindow {
			// Settable because the connection to a window is only made when the view is shown
			// through IWorkbench.ShowView.
			get;
			set;
		}

		/// <summary>
		/// the text which is display in the tab page, the default IBaseViewContent
		/// this should be the same as the content name.
		/// </summary>
		String TabPageText {
			// For the default view this should equal the content name.
			get;
		}

		/// <summary>
		/// When this view is selected, not focused. It used, in multi-view situation for
		/// example.
		/// </summary>
		void Selected();

		/// <summary>
		/// Deselect self and it's control
		/// </summary>
		void Deselected();

		/// <summary>
		/// Used to redraw the content. If content has been changed by other IViewContents, you 
		/// could need this.
		/// </summary>
		void RedrawContent();
	}
}
