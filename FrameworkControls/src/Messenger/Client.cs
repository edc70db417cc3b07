/*
 * Connects to Address and Port on a worker thread and reports status lines and each received
 * string through GotMessage. When the server sends TERMINATE, it answers RESPONSE, and in every
 * path it finishes by calling Disconnect.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Framework.Controls.Messenger
{
	/// <summary>
	/// Client
	/// </summary>
	public class Client:Messenger
	{

		#region variables and properties

		private Thread cThread;
		private TcpClient client;
		
		#endregion
		#region public methods
		/// <summary>
		/// Connects to Address and Port on a thread of its own.
		/// </summary>
		public void Start()
		{
			//Thread as Client
			ThreadStart ts = new ThreadStart(RunClient);
			cThread = new Thread(ts);
			// The thread is not marked as background, so a blocked read keeps the process running.
			cThread.Start();
		}
		public override void Disconnect() 
		{
			if(client!=null)client.Close();
			bConnected = false;

		}
		#endregion

		#region internal methods
		public void RunClient()
		{
			string response="";
			try
			{
				try
				{
					client = new TcpClient();
					//尝试连接

					try
					{
						client.Connect(mAddress,Convert.ToInt32(mPort));
					}
					catch
					{
						MessageBox.Show("connection failed");
						return;
					}
	
					//获取连接
					socketStream=client.GetStream();
					bConnected = true;
					GotMessage("Connection successed!");
					//创建发送
					writer=new BinaryWriter(socketStream);
					reader=new BinaryReader(socketStream);
                   
					//接收消息
					do
					{
						// The first pass raises an empty message; each later pass raises the
						// string read on the one before.
						GotMessage(response);
						response="";
						response = reader.ReadString();
					}while(response!="TERMINATE");
					//对方中断连接
					writer.Write("RESPONSE");
					GotMessage("connection has been terminated by remote");
				}
				catch(IOException ex)
				{
					MessageBox.Show(ex.ToString());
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
