/*
 * Publish/subscribe pair in which a publisher exposes a Notify event and a subscriber attaches its
 * handler through Subscribe. Each notification carries an arbitrary payload in
 * PublishNotifyEventArgs.
 */
using System;
using System.Windows.Forms;

using Framework.Core.Services;

namespace Framework.Core
{
	public interface ISubscriber
	{
		void NotifyHandler(object sender, PublishNotifyEventArgs e);

		void Subscribe(IPublisher iPub);		
	}

	//Used by publisher
	public interface IPublisher
	{
		event PublishEventHandler Notify;
	}

	public delegate void PublishEventHandler(object sender, PublishNotifyEventArgs e);

	public class PublishNotifyEventArgs : EventArgs
	{
		public object NotifyInfo
		{
			get{return notifyInfo;}
		}
		object notifyInfo = null;
		public PublishNotifyEventArgs(object notifyInfo)
		{
			this.notifyInfo = notifyInfo;
		}
	}
}
