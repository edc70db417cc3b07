using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace Framework.Controls.Common
{
	/// <summary>
	/// 这个类用来定义窗体分割条的类型
	/// </summary>
	public enum SplitBarStyle
	{
		/// <summary>
		/// 水平分割条
		/// </summary>
		HSplit,
		/// <summary>
		/// 垂直分割条
		/// </summary>
		VSplit
	}
}
