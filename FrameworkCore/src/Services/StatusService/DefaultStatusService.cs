/*
 * Owns the single status bar control that the host docks at the bottom of its window, and serves
 * as the application's progress monitor, so commands report progress through this same object.
 * Messages go to the left panel, which stretches to fill the width, and the task name with its
 * percentage goes to the fixed-width right panel. Each change calls Refresh, which repaints the
 * bar at once rather than waiting for the next paint message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Core.GUI;
using Framework.Core.Util;

namespace Framework.Core.Services.StatusService
{
	/// <summary>
	/// The status bar of the application: a message panel and a progress panel showing the task
	/// and its percentage.
	/// </summary>
	public sealed class DefaultStatusService : AbstractService, IStatusService, IProgressMonitor
	{
		private static DefaultStatusService statusService = null;

		private StatusBar statusBar = new StatusBar();
		private ExStatusBarPanel messagePanel = new ExStatusBarPanel();
		private ExStatusBarPanel progressPanel = new ExStatusBarPanel();
		private bool cancelEnabled = false;
		private bool canceled = false;
		private string taskName = string.Empty;
		private int totalSteps = 0;
		private int workedSteps = 0;

		private DefaultStatusService()
		{
			messagePanel.AutoSize = StatusBarPanelAutoSize.Spring;
			progressPanel.Width = 240;
			statusBar.Panels.AddRange(new StatusBarPanel[] { messagePanel, progressPanel });
			statusBar.ShowPanels = true;
			statusBar.Dock = DockStyle.Bottom;
		}

		public static DefaultStatusService Instance
		{
			get
			{
				// Created on first use; InitializeService runs once, before any caller receives
				// the instance.
				if (statusService == null)
				{
					statusService = new DefaultStatusService();
					statusService.InitializeService();
				}
				return statusService;
			}
		}

		#region IStatusService
		public IProgressMonitor ProgressMonitor
		{
			get { return this; }
		}

		public Control Control
		{
			get { return statusBar; }
		}

		public bool CancelEnabled
		{
			get { return cancelEnabled; }
			set { cancelEnabled = value; }
		}

		public void ShowErrorMessage(string message)
		{
			SetMessage(message);
		}

		public void SetMessage(string message)
		{
			messagePanel.Text = message;
			statusBar.Refresh();
		}

		public void SetMessage(Image image, string message)
		{
			// The image is ignored; only the text is shown.
			SetMessage(message);
		}

		/// <summary>
		/// The bar has no caret panel.
		/// </summary>
		public void SetCaretPosition(int x, int y, int charOffset)
		{
		}

		/// <summary>
		/// The bar has no insert mode panel.
		/// </summary>
		public void SetInsertMode(bool insertMode)
		{
		}

		public void RedrawStatusbar()
		{
			statusBar.Refresh();
		}
		#endregion

		#region IProgressMonitor
		public void BeginTask(string taskName, int totalStepsCount)
		{
			this.taskName = taskName;
			// Clears a cancel left over from an earlier task, so it does not stop the new one.
			canceled = false;
			Reset(totalStepsCount);
		}

		public void Reset(int totalStepsCount)
		{
			totalSteps = totalStepsCount;
			workedSteps = 0;
			ShowProgress();
		}

		public void Worked(int stepCount)
		{
			// stepCount is an increment, not a position. Nothing caps workedSteps at totalSteps.
			// For example, BeginTask("Load", 4) followed by Worked(1) twice leaves 2 of 4, and the
			// panel shows "Load " followed by CalcPercent(2, 4).
			workedSteps += stepCount;
			ShowProgress();
		}

		public void Done()
		{
			// Only the text is cleared; taskName and the counts stay, so a later Worked or
			// TaskName set shows them again.
			progressPanel.Text = string.Empty;
			statusBar.Refresh();
		}

		public bool Canceled
		{
			// The service only stores this flag and clears it in BeginTask; the running work must
			// poll it to stop.
			get { return canceled; }
			set { canceled = value; }
		}

		public string TaskName
		{
			get { return taskName; }
			set { taskName = value; ShowProgress(); }
		}

		private void ShowProgress()
		{
			progressPanel.Text = taskName + " " + MathUtil.CalcPercent(workedSteps, totalSteps);
			statusBar.Refresh();
		}
		#endregion

		/// <summary>
		/// The bar that lets ExStatusBarPanels draw themselves.
		/// </summary>
		private class StatusBar : AbstractStatusBar
		{
		}
	}
}
