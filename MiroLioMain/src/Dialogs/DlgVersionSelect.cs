/*
 * Offers a single-combobox DlgMultiInputBox for picking a version string, from a list that
 * GetVersions builds out of a file list item's two version numbers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Framework.Controls.ListView;
using Framework.Controls.Dialogs;
using Framework.Core.Services.Resources;

using MiroLio.Main.Views;

namespace MiroLio.Main.Dialogs
{
	/// <summary>
	/// 版本选择对话框
	/// </summary>
	public class DlgVersionSelect
	{
		/// <summary>
		/// 提示
		/// </summary>
		private string
			RES_VERSION_CHOOSE = "Version: ",
			RES_VERSION_CHOOSE_TITLE = "Choose Version ";

		private static DlgVersionSelect dlgVersionSelect = null;
		private DlgVersionSelect()
		{
			// 读取资源
			RES_VERSION_CHOOSE = this.RES_VERSION_CHOOSE = ResourceService.Instance.GetString("DIALOG_VERSION_CHOOSE", this.RES_VERSION_CHOOSE);
			RES_VERSION_CHOOSE_TITLE = this.RES_VERSION_CHOOSE_TITLE = ResourceService.Instance.GetString("DIALOG_VERSION_CHOOSE_TITLE", this.RES_VERSION_CHOOSE_TITLE);

			isUserCanceled = false;
		}
		public static DlgVersionSelect Instance
		{
			get
			{
				if (dlgVersionSelect == null)
					dlgVersionSelect = new DlgVersionSelect();
				return dlgVersionSelect;
			}
		}

		/// <summary>
		/// 版本选择对话框
		/// </summary>
		/// <param name="listViewItem"></param>
		/// <returns></returns>
		public string[] GetVersions(ExListViewItem listViewItem)
		{
			FileListViewItemData fileLivid = (FileListViewItemData) listViewItem.UserData;

			// Lists every minor number below Version2 under the same Version1. For example,
			// Version1 2 and Version2 4 give 2.1, 2.2 and 2.3, while a Version2 of 1 gives an
			// empty array.
			string[] versions = new string[fileLivid.Version2-1];
			for(int i=0; i<versions.Length; i++)
				versions[i] = fileLivid.Version1 + "." + (i+1).ToString();
				
				
			return versions;
		}
		private bool isUserCanceled = false;
		public bool IsUserCanceled
		{
			get {return isUserCanceled;}
			set {isUserCanceled = value;}
		}
		public string Show(string[] versions, string message)
		{
			isUserCanceled = false;

			object[] choices = new object[versions.Length + 1];
			// The first choice slot carries the combo style and the versions follow it:
			// {"2.1","2.2"} becomes {DropDownList, "2.1", "2.2"}.
			choices[0] = ComboBoxStyle.DropDownList;
			for(int i=0; i<versions.Length; i++)
				choices[i+1] = versions[i];

			InputEntry ie = new InputEntry(RES_VERSION_CHOOSE, InputEntryType.COMBOBOX, choices, true, new Size(80, 0));
			object dlgResult = null;
			dlgResult = DlgMultiInputBox.Show(message, RES_VERSION_CHOOSE_TITLE, ie);

			// jump out function if the "CANCEL" clicked.
			isUserCanceled = !DlgMultiInputBox.Instance.ResultOk;
			// On cancel, an empty string is returned and IsUserCanceled stays true; otherwise the
			// selected value is returned through ToString.
			if (isUserCanceled)
				return string.Empty;

			// selected version
			return dlgResult.ToString();
		}
	}
}
