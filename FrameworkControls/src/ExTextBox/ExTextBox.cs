using System.Windows.Forms;
using Framework.Core;

namespace Framework.Controls.ExTextBox
{
	/// <summary>
	/// A text box showing the text its publisher notifies. While IsLoopExist is true, text typed
	/// into it is published back.
	/// </summary>
	public class ExTextBox : TextBox, IPublisher, ISubscriber
	{
		private bool isLoopExist = false;

		public event PublishEventHandler Notify;

		public ExTextBox()
		{
			TextChanged += new System.EventHandler(ExTextBox_TextChanged);
		}

		public bool IsLoopExist
		{
			get { return isLoopExist; }
			set { isLoopExist = value; }
		}

		public void Subscribe(IPublisher iPub)
		{
			if (iPub != null)
				iPub.Notify += new PublishEventHandler(NotifyHandler);
		}

		public void NotifyHandler(object sender, PublishNotifyEventArgs e)
		{
			Text = e.NotifyInfo.ToString();
		}

		private void ExTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (isLoopExist && Notify != null)
				Notify(this, new PublishNotifyEventArgs(Text));
		}
	}
}
