using System;
using System.Windows.Forms;

using Framework.Core.GUI.View;

namespace Framework.Core.GUI
{
	/// <summary>
	/// A workbench window. The workbench window is connected to a
	/// <code>IViewContent</code>, a connection is made when it is shown using
	/// <code>IWorkbench.ShowView</code>. This window doesn't contain any user interface,
	/// it is an adapter that communicate with the current main window.
	/// </summary>
	public interface IWorkbenchWindow
	{	
		string Title {
			get;
			set;
		}

		/// <summary>
		/// The whole content shown in this window. ActiveViewContent is the sub-view currently on
		/// screen.
		/// </summary>
		IViewContent ViewContent {
			get;
		}

		IBaseViewContent ActiveViewContent{
			get;
		}

		/// <summary>
		/// The result reports whether the window closed, because a non-forced close may not go
		/// through.
		/// </summary>
		bool CloseWindow(bool force);

		/// <summary>
		/// Causes the workbench window to be actived and focused.
		/// <remarks>
		/// This method brings the Container that this view content (tab page)
		/// is an element of to the front.
		/// </remarks>
		/// </summary>
		void SelectWindow();

		/// <summary>
		/// Redraw the client components. Like pad container, view container, mien form
		/// and associated menu item
		/// </summary>
		void RedrawContent();

		/// <summary>
		/// Switches between "view page" of this ViewContent and its active
		/// view page instance into another type of view.
		/// </summary>
		void SwitchView(int viewNumber);

		#region Delegation method & events
		// Called when this window is selected or deselected
		// Broadcast this event to all view content objects.
		void OnWindowSelected(EventArgs e);
		/// <summary>
		/// Pairs with OnWindowSelected. Both raise the matching event below and pass it on to the
		/// contained view contents.
		/// </summary>
		void OnWindowDeselected(EventArgs e);
		
		event EventHandler WindowSelected;
		event EventHandler WindowDeselected;
		event EventHandler TitleChanged;
		/// <summary>
		/// Raised when the window closes, separately from TitleChanged and the selection events.
		/// </summary>
		event EventHandler CloseEvent;
		
		#endregion
	}
}
