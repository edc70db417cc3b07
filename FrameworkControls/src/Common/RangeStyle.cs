using System.Windows.Forms;

namespace Framework.Controls.Common
{
	/// <summary>
	/// 范围的样式
	/// </summary>
	public enum RangeStyle:int
	{
		/// <summary>
		/// 水平
		/// </summary>
		Horizontal,
		/// <summary>
		/// 垂直
		/// </summary>
		Vertical
	}
}
