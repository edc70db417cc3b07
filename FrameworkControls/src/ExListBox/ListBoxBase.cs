using System.Windows.Forms;
using Framework.Core;

namespace Framework.Controls.ExListBox
{
	/// <summary>
	/// A list box that publishes the text of the item selected and selects the item whose text
	/// its publisher notifies.
	/// </summary>
	public class ListBoxBase : ListBox, IPublisher, ISubscriber
	{
		public event PublishEventHandler Notify;

		public ListBoxBase()
		{
			SelectedIndexChanged += new System.EventHandler(ListBoxBase_SelectedIndexChanged);
		}

		/// <summary>
		/// The index of the item whose text is exactly item, or -1.
		/// </summary>
		public int IndexOf(string item)
		{
			return FindStringExact(item);
		}

		public void Subscribe(IPublisher iPub)
		{
			if (iPub != null)
				iPub.Notify += new PublishEventHandler(NotifyHandler);
		}

		/// <summary>
		/// Text that names no item leaves the selection as it is.
		/// </summary>
		public void NotifyHandler(object sender, PublishNotifyEventArgs e)
		{
			int index = IndexOf(e.NotifyInfo.ToString());
			if (index >= 0)
				SelectedIndex = index;
		}

		private void ListBoxBase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (SelectedItem != null && Notify != null)
				Notify(this, new PublishNotifyEventArgs(SelectedItem.ToString()));
		}
	}
}
