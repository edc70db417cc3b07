/*
 * Keeps one shared commit dialog built on DlgMultiInputBox, with a comment area and two
 * checkboxes, and remembers the last answers in a Hashtable so that a run of commits needs to ask
 * only once. Show either displays the dialog and copies the results into the cache and into the
 * Comment, IsRecursive and IsApplyToAll properties, or skips the dialog entirely when the cached
 * apply-to-all answer is true. ClearCommitOptionsCache must be called before the next Show will
 * ask again. CommitCancelFlag records whether the last answer was a cancel.
 */
using System.Drawing;
using System.Collections;

using Framework.Core.Services;
using Framework.Core.Services.Resources;
using Framework.Core.Logger;

using Framework.Controls.Dialogs;

namespace MiroLio.Main.Dialogs
{
	/// <summary>
	/// 提交对话框
	/// </summary>
	public class DlgCommit
	{
		/// <summary>
		/// Hashtable keys. The recursive key is seeded from preferences in the constructor; the
		/// others are filled only after an accepted dialog.
		/// </summary>
		private string
			KEY_CONFIRM_COMMIT_COMMENT = "Comment",
			KEY_CONFIRM_COMMIT_IS_RECURSIVE = "IsRecursive",
			KEY_CONFIRM_COMMIT_IS_APPLY_TO_ALL = "IsApplyToAll";

		/// <summary>
		/// English defaults, passed to ResourceService as fallbacks and replaced in the constructor
		/// by the returned strings.
		/// </summary>
		private string
			RES_MESSAGE = "Commit file '",
			RES_COMMENT = "Comment",
			RES_RECURSIVE = "Recursive to all sub folders",
			RES_APPLY_COMMENT_TO_ALL = "Apply comment to all files";

		private InputEntry[] commitEntries = null;

		/// <summary>
		/// 设置各种Commit操作的全局开关
		/// </summary>
		private Hashtable commitOptionsCache = null;

		/// <summary>
		/// 执行Commit过程中被用户取消flag
		/// </summary>
		bool commitCancelFlag = false;

		private static DlgCommit dlgCommit = null;
		private DlgCommit()
		{
			// 资源
			RES_MESSAGE = ResourceService.Instance.GetString("DIALOG_COMMIT_MESSAGE", RES_MESSAGE);
			RES_COMMENT = ResourceService.Instance.GetString("DIALOG_COMMIT_COMMENT", RES_COMMENT);
			RES_RECURSIVE = ResourceService.Instance.GetString("DIALOG_COMMIT_RECURSIVE", RES_RECURSIVE);
			RES_APPLY_COMMENT_TO_ALL = ResourceService.Instance.GetString("DIALOG_COMMIT_APPLY_COMMENT", RES_APPLY_COMMENT_TO_ALL);

			// Create input dialog
			commitEntries = new InputEntry[3];
			// Show relies on this index order: 0 is the comment, 1 is recursive and 2 is
			// apply-to-all, matching commitResults[0], [1] and [2].
			commitEntries[0] = new InputEntry(
				RES_COMMENT,
				InputEntryType.TEXTAREA,
				new string[]{},
				false,
				new Size(400, 60));

			commitEntries[1] = new InputEntry(
				RES_RECURSIVE,
				InputEntryType.CHECKBOX,
				new string[]{RES_RECURSIVE},
				true,
				new Size(250, 20));
			commitEntries[2] = new InputEntry(
				RES_APPLY_COMMENT_TO_ALL,
				InputEntryType.CHECKBOX,
				new string[]{RES_APPLY_COMMENT_TO_ALL},
				true,
				new Size(250, 20));

			// Get prerequisite options from preference.
			commitOptionsCache = new Hashtable();
			object recursiveInPref = PropertyService.Instance.GetProperty("Preferences.General.Recursive");
			// The preference value is read through ToString and bool.Parse, so it must be stored
			// in a form such as True or False.
			commitOptionsCache[KEY_CONFIRM_COMMIT_IS_RECURSIVE] = bool.Parse(recursiveInPref.ToString());

			commitCancelFlag = false;
		}

		/// <summary>
		/// 获得此类的唯一实例
		/// </summary>
		public static DlgCommit Instance
		{
			get
			{
				if (dlgCommit == null)
					dlgCommit = new DlgCommit();
				return dlgCommit;
			}
		}

		/// <summary>
		/// 执行Commit过程中的用户取消标识
		/// </summary>
		public bool CommitCancelFlag
		{
			get {return commitCancelFlag;}
			set {commitCancelFlag = value;}
		}

		private string comment = string.Empty;
		/// <summary>
		/// 提交注释
		/// </summary>
		public string Comment
		{
			get {return comment;}
			set {comment = value;}
		}

		private bool isApplyToAll = false;
		/// <summary>
		/// 是否应用到下面的所有子项
		/// </summary>
		public bool IsApplyToAll
		{
			get {return isApplyToAll;}
			set {isApplyToAll = value;}
		}

		private bool isRecursive = false;
		/// <summary>
		/// 是否递归到文件的子目录
		/// </summary>
		public bool IsRecursive
		{
			get {return isRecursive;}
			set {isRecursive = value;}
		}

		/// <summary>
		/// Unboxes a cache value. A missing key yields null, which counts as false.
		/// </summary>
		private bool IsTrue(object objBool)
		{
			if (objBool == null)
				return false;
			else
				return (bool)objBool;
		}
		public bool Show(string commitName)
		{
			object[] commitResults = null;

			object isApplyToAll = commitOptionsCache[KEY_CONFIRM_COMMIT_IS_APPLY_TO_ALL];
			object isRecursive = commitOptionsCache[KEY_CONFIRM_COMMIT_IS_RECURSIVE];
			
			// Set dialog caption 
			string dlgCaption = ResourceService.Instance.GetString("MENU_FILE_COMMIT", "Commit");

			LogManager.Instance.GetLogger().Debug(this, "isApplyToAll = " + isApplyToAll);

			// When apply-to-all was accepted earlier, no dialog is shown and the properties keep
			// their previous values; ResultOk below then still reflects the last dialog that was
			// shown.
			if (! IsTrue(isApplyToAll))
			{
				// ready to show dialog
				if (IsTrue(isRecursive))
				{
					InputEntry ie = commitEntries[1];
					// Keeps the checkbox label in slot 0 and adds true as slot 1 so the box starts
					// checked; this change stays on the shared entry for later calls.
					ie.InitValue = new object[]{ ie.InitValue[0], true};
				}
				string media = RES_MESSAGE + commitName + "'";

				// Custom commit options here
				commitResults = DlgMultiInputBox.Show(media, dlgCaption, commitEntries);
				// Check if commit canceled in the dialog.
				if (DlgMultiInputBox.Instance.ResultOk)
				{
					// Save commit options into cache
					commitOptionsCache[KEY_CONFIRM_COMMIT_COMMENT] = commitResults[0];
					commitOptionsCache[KEY_CONFIRM_COMMIT_IS_RECURSIVE] = commitResults[1];
					commitOptionsCache[KEY_CONFIRM_COMMIT_IS_APPLY_TO_ALL] = commitResults[2];

					// apply commit options
					comment = commitOptionsCache[KEY_CONFIRM_COMMIT_COMMENT].ToString();
					// The casts assume both checkbox entries come back as boxed bools.
					this.isRecursive = (bool)commitOptionsCache[KEY_CONFIRM_COMMIT_IS_RECURSIVE];
					this.isApplyToAll = (bool)commitOptionsCache[KEY_CONFIRM_COMMIT_IS_APPLY_TO_ALL];
				}
			}

			// Example: on the first call the user checks apply-to-all and clicks OK, so the cache
			// holds true. A second call skips the dialog and returns true again with the same
			// comment.
			commitCancelFlag = ! DlgMultiInputBox.Instance.ResultOk;

			return DlgMultiInputBox.Instance.ResultOk;
		}

		/// <summary>
		/// 清除cache
		/// </summary>
		public void ClearCommitOptionsCache()
		{
			// Clearing also removes the preference-seeded recursive value, so afterwards IsTrue
			// reads it as false until a dialog fills it again.
			commitCancelFlag = false;
			commitOptionsCache.Clear();
		}
	}
}
