namespace Framework.Controls.TextView
{
	/// <summary>
	/// 滚动条停靠位置
	/// </summary>
	public enum ScrollBarDock
	{		
		/// <summary>
		/// 无
		/// </summary>
		None,
		/// <summary>
		/// 左
		/// </summary>
		Left,
		/// <summary>
		/// 顶部
		/// </summary>
		Top,
		/// <summary>
		/// 右
		/// </summary>
		Right,
		/// <summary>
		/// 底部
		/// </summary>
		Bottom
	}
}
