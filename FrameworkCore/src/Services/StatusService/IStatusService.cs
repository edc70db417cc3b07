using System;
using System.Windows.Forms;
using System.Drawing;
using Framework.Core.GUI;

namespace Framework.Core.Services.StatusService
{
	public interface IStatusService
	{
		/// <summary>
		/// The monitor that drives the status bar progress display for long tasks.
		/// </summary>
		IProgressMonitor ProgressMonitor {
			get;
		}

		/// <summary>
		/// The status bar control that the main form hosts.
		/// </summary>
		Control Control
		{
			get;
		}

		/// <summary>
		/// Controls whether the user is offered a way to cancel the running task.
		/// </summary>
		bool CancelEnabled
		{
			get;
			set;
		}


		/// <summary>
		/// Show an error message
		/// </summary>
		/// <param name="message">The message you want to show</param>
		void ShowErrorMessage(string message);

		/// <summary>
		/// Show a message in the status bar
		/// </summary>
		/// <param name="message">The message you want to show</param>
		void SetMessage(string message);

		/// <summary>
		/// Show a message with an image prefix.
		/// </summary>
		/// <param name="image">The image you want to use</param>
		/// <param name="message">The message you want to show</param>
		void SetMessage(Image image, string message);

		/// <summary>
		/// Set the caret position to a certain line.
		/// </summary>
		/// <param name="x">X position</param>
		/// <param name="y">Y position</param>
		/// <param name="charOffset">Char offest</param>
		void SetCaretPosition(int x, int y, int charOffset);

		/// <summary>
		/// Shows insert or overwrite mode for the active text editor.
		/// </summary>
		void SetInsertMode(bool insertMode);

		void RedrawStatusbar();
	}
}
