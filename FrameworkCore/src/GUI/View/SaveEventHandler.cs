/*
 * Delegate signature for handlers that receive save notifications with SaveEventArgs.
 */
using System.Windows.Forms;
using Framework.Core;

namespace Framework.Core.GUI.View
{
	public delegate void SaveEventHandler(object sender,SaveEventArgs e);
}
