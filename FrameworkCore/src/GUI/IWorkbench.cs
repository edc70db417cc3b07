using System;

using Framework.Core.GUI.View;
using Framework.Core.GUI.Pad;

namespace Framework.Core.GUI
{
	/// <summary>
	/// An IWorkbef represents both the main application window and the
	/// root of application extension.
	/// It is associated with the parent Form  of the whole application
	/// This object is singleton,  WorkbenchSingleton class is designed for it.
	/// </summary>
	public interface IWorkbench
	{
		string Title {
			get;
			set;
		}

		ViewContentCollection ViewContentCollection {
			get;
		}

		PadContentCollection PadContentCollection {
			get;
		}

		/// <summary>
		/// This is the window around the current view. ActivePad separately reports the focused
		/// side panel.
		/// </summary>
		IWorkbenchWindow ActiveWorkbenchWindow {
			get;
		}

		/// <summary>
		/// Show a view content in the main development panel
		/// </summary>
		/// <param name="content">A view content</param>			
		void ShowView(IViewContent content);

		/// <summary>
		/// Show pad contanier on IDE window and set it to focused 
		/// </summary>
		/// <param name="content">A pad content</param>
		void ShowPad(IPadContent content);
		/// <summary>
		/// Pads are looked up by their type, not by title.
		/// </summary>
		IPadContent GetPad(Type type);
		IPadContent ActivePad{get;}

		/// <summary>
		/// Closing goes through the view's workbench window, which raises CloseEvent.
		/// </summary>
		void CloseContent(IViewContent content);
		void CloseAllViews();
		
		/// <summary>
		/// Redraw the pad container, view containter, mein form and associated menu item
		/// </summary>
		void RedrawAllComponents();
	}
}
