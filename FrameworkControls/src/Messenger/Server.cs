/*
 * Listens on Address and Port on a worker thread and serves one peer at a time, raising a status
 * line and each received string through GotMessage. A session ends when the peer sends TERMINATE
 * or RESPONSE, and the loop then waits for the next peer. Disconnect closes the current socket and
 * stops the listener, and the finally block calls it again when the worker ends.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Framework.Controls.Messenger
{
	/// <summary>
	/// Server.
	/// </summary>
	public class Server:Messenger
	{
		#region variables and properties
		private Thread sThread;
		private TcpListener listener;
		#endregion
		#region public methods
		/// <summary>
		/// Listens on Address and Port on a thread of its own.
		/// </summary>
		public void Start()
		{
			ThreadStart ts = new ThreadStart(RunServer);
			sThread = new Thread(ts);
			sThread.Start();
		}
		public override void Disconnect() 
		{
			if(connection!=null && connection.Connected)connection.Close();
			if(listener!=null)listener.Stop();
		}
		
		#endregion
		#region internal methods
		public void RunServer()
		{
			string message="";
			try
			{
				
				try
				{
					IPAddress ipAddress = IPAddress.Parse(mAddress);
					listener=new TcpListener(ipAddress,Convert.ToInt32(Port));
					listener.Start();

					//循环接收内容
					while(true)
					{
						
						GotMessage("Waitting for request......");
					
						connection=listener.AcceptSocket();
						socketStream=new NetworkStream(connection);
						bConnected = true;
						GotMessage("Received a request and make a connection");
						//创建发送处理流
						writer=new BinaryWriter(socketStream);
						reader=new BinaryReader(socketStream);
                        
						//接收消息
						do
						{
							GotMessage(message);
							message=reader.ReadString();
						}
						while(message!="TERMINATE" & message!="RESPONSE");
						// TERMINATE means the peer ended the session; RESPONSE is Client's answer
						// to a TERMINATE this side sent with SendMessage.
						if(message=="TERMINATE")
						{
							GotMessage("Connection has been terminated by remote");
						}
						else if(message=="RESPONSE")
						{
							GotMessage("Connection terminate succeed!");
						}
						
						// Reset so the next peer's first pass raises an empty message rather than
						// this session's last word.
						message="";
					
					}
				}
				catch(IOException ex)
				{
					
					MessageBox.Show(ex.ToString());
					
				}
				catch(SocketException)
				{
					// Disconnect stopped the listener, which ends the server.
				}
			}
			finally
			{
				Disconnect();
			}
		}
		#endregion
	}
}
