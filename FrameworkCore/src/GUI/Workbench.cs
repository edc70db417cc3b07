using System;
using System.Windows.Forms;

using Framework.Core.GUI.Pad;
using Framework.Core.GUI.View;

namespace Framework.Core.GUI
{
	/// <summary>
	/// The application's workbench: the registry of its pads and views. The active pad is the
	/// innermost registered pad that the focus entered last; menus, toolbar buttons and dialogs
	/// take no registered pad's focus, so they leave it as it is.
	/// </summary>
	public sealed class Workbench : IWorkbench
	{
		private static Workbench workbench = null;

		private string title = string.Empty;
		private PadContentCollection pads = new PadContentCollection();
		private ViewContentCollection views = new ViewContentCollection();
		private IPadContent activePad = null;

		private Workbench()
		{
		}

		public static Workbench Instance
		{
			get
			{
				if (workbench == null)
					workbench = new Workbench();
				return workbench;
			}
		}

		#region IWorkbench
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public ViewContentCollection ViewContentCollection
		{
			get { return views; }
		}

		public PadContentCollection PadContentCollection
		{
			get { return pads; }
		}

		/// <summary>
		/// Views are shown without workbench windows here, so there is none.
		/// </summary>
		public IWorkbenchWindow ActiveWorkbenchWindow
		{
			get { return null; }
		}

		public IPadContent ActivePad
		{
			get { return activePad; }
		}

		public void ShowView(IViewContent content)
		{
			views.Add(content);
		}

		/// <summary>
		/// Registers the pad; a pad that is a control becomes the active pad when the focus enters
		/// it.
		/// </summary>
		public void ShowPad(IPadContent content)
		{
			pads.Add(content);
			if (content is Control)
				((Control) content).Enter += new EventHandler(Pad_Enter);
		}

		/// <summary>
		/// The registered pad of exactly this type, or null.
		/// </summary>
		public IPadContent GetPad(Type type)
		{
			foreach (IPadContent pad in pads)
				if (pad.GetType() == type)
					return pad;
			return null;
		}

		public void CloseContent(IViewContent content)
		{
			views.Remove(content);
		}

		public void CloseAllViews()
		{
			views.Clear();
		}

		public void RedrawAllComponents()
		{
			foreach (IPadContent pad in pads)
				pad.RedrawContent();
			foreach (IViewContent view in views)
				view.RedrawContent();
		}
		#endregion

		/// <summary>
		/// Enter reaches the outer control first, so the pad entered last is the innermost.
		/// </summary>
		private void Pad_Enter(object sender, EventArgs e)
		{
			activePad = (IPadContent) sender;
		}
	}
}
