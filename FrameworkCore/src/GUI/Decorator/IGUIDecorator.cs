using Framework.Core.Common;
using System.Windows.Forms;

namespace Framework.Core.GUI.Decorator
{
	/// <summary>
	/// When you want to use Decorator to decorate the GUI, you can realize
	/// this interface to provide support.The Ideal is all methods getting from the
	/// control which is decorated.Such as mouseDown event is associated with three events:
	/// 1.mouse down event which control itself has
	/// 2.mouse down event which has occured.
	/// 3.mouse down event which decorator supplied.
	/// </summary>
	public interface IGUIDecorator : IDecorator
	{				
		/// <summary>
		/// The lowercase names match the MouseEventHandler and PaintEventHandler signatures, so
		/// they can be attached to a control's events directly.
		/// </summary>
		void mouseDown(object sender, MouseEventArgs e);
		void paint(object sender, PaintEventArgs e);	
	}
}
