/*
 * Base for Client and Server: holds the stream, writer and reader that a subclass's worker thread
 * opens, the address and port it uses, and the MessageArrival event through which GotMessage hands
 * status lines and received strings to listeners.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Windows.Forms;

namespace Framework.Controls.Messenger
{
	public abstract class Messenger
	{
		#region public access properties and events
		protected bool bConnected=false;
		protected Socket connection;
		protected NetworkStream socketStream;
		protected BinaryWriter writer;
		protected BinaryReader reader;

		protected string mAddress;
		protected string mPort;	
		
		public string Address{get{return mAddress;}set{mAddress=value;}}
		public string Port{get{return mPort;}set{mPort=value;}}

		public class MessageArrivalEventArgs : EventArgs 
		{
			public readonly string message;
			public MessageArrivalEventArgs(string message)
			{
				this.message=message;
			}
		}
		
		public delegate void MessageArrivalEventHandler(object sender,MessageArrivalEventArgs e) ;
		public event MessageArrivalEventHandler MessageArrival; 
		
		#endregion
		#region event handlers and delegates definition
		#endregion
		#region public methods defintion
		public bool isConnected{get{return bConnected;}}

		/// <summary>
		/// Writes one length-prefixed string when connected and otherwise shows a box; socket and
		/// IO errors are shown rather than thrown to the caller.
		/// </summary>
		public void SendMessage(string message) 
		{
			try 
			{
				if(isConnected) writer.Write(message);
				else MessageBox.Show("There is no connection to send message");
			}
			catch(SocketException ex) 
			{
				MessageBox.Show(ex.ToString());
		
			}
			catch(IOException ex)
			{
				// a peer that dropped the connection
				MessageBox.Show(ex.ToString());
			}
		}
		/// <summary>
		/// Raises MessageArrival on the calling thread, which for Client and Server is their
		/// worker, so handlers that touch controls need to marshal to the UI thread.
		/// </summary>
		public void GotMessage(string message)
		{
			MessageArrivalEventArgs messageArrivalEventArgs = new MessageArrivalEventArgs(message);
			if(MessageArrival!=null)MessageArrival(this,messageArrivalEventArgs);  

		}
		public abstract void Disconnect() ;
		#endregion
		#region constructors and destructors
		protected Messenger()
		{
		}
		#endregion
	}
}
