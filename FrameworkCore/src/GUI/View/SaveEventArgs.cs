using System;

namespace Framework.Core.GUI.View
{
	/// <summary>
	/// Event data of SaveEventHandler.
	/// </summary>
	public class SaveEventArgs : EventArgs
	{
	}
}
