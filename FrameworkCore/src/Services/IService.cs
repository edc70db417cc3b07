/*
 * Service lifecycle contract: initialize and unload calls, each paired with an event of the same
 * name.
 */
using System;
using System.Windows.Forms;
using Framework.Core;

namespace Framework.Core.Services
{
	/// <summary>
	/// IService interface
	/// </summary>
	public interface IService
	{
		void InitializeService();
		void UnloadService();
		event EventHandler Initialize;
		event EventHandler Unload;
	}
}
