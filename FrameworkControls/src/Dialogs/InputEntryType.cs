namespace Framework.Controls.Dialogs
{
	#region enum
	/// <summary>
	/// InputEntry枚举
	/// </summary>
	public enum InputEntryType
	{
		/// <summary>
		/// 文本框
		/// </summary>
		TEXTBOX = 0,
		/// <summary>
		/// 组合框
		/// </summary>
		COMBOBOX = 1,
		/// <summary>
		/// 文本区
		/// </summary>
		TEXTAREA = 2,
		/// <summary>
		/// 复选框
		/// </summary>
		CHECKBOX = 3,
		/// <summary>
		/// 单选按钮
		/// </summary>
		RADIOBUTTON = 4
	}
	#endregion
}
