using Framework.Core.GUI;
using Framework.Core.Services.StatusService;

namespace Framework.Core.Command
{
	/// <summary>
	/// Base of the commands that menu items and toolbar buttons run.
	/// </summary>
	public abstract class AbstractMenuCommand : IMenuCommand
	{
		private object owner = null;
		private bool isEnabled = true;

		/// <summary>
		/// The menu item or button that runs the command.
		/// </summary>
		public object Owner
		{
			get { return owner; }
			set { owner = value; }
		}

		public bool IsEnabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		/// <summary>
		/// The progress shown in the status bar.
		/// </summary>
		protected IProgressMonitor ProgressMonitor
		{
			get { return DefaultStatusService.Instance.ProgressMonitor; }
		}

		public abstract void Run();
	}
}
