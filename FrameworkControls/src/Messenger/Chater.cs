/*
 * Runs a one-to-one text chat over TCP inside a user control, either listening for a peer or
 * connecting to one, depending on RunAs. Start copies the address and port boxes into fields and
 * launches RunServer or RunClient on a background thread. That worker opens the socket, creates
 * the shared writer and reader, enables the input box, and then blocks reading length-prefixed
 * strings until the word TERMINATE arrives. The UI thread sends through that same writer when
 * Enter or Send is pressed, and the input box stays disabled until a worker has created the
 * writer. Worker output reaches the controls only through BeginInvoke, mostly via Display.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.IO;

namespace Framework.Controls.Messenger
{
    public class Chater : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Selects which worker Start launches; RunAsServer is the default held in mRunAs.
        /// </summary>
        public enum RunType
        {
            RunAsServer = 0,
            RunAsClient
        }

        #region variables and properties
        
		/// <summary>
		/// Set by a worker once a peer is connected and cleared by Disconnect; RunServer reads it
		/// after TERMINATE to tell a peer's request, which it answers, from the echo of its own
		/// request.
		/// </summary>
		private bool bConnected = false;
		
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        internal TextBox txtInput;
        internal TextBox txtDisplay;
        internal Label lblStatus;
        internal Label Label1;
        internal Label Label2;
        internal TextBox txtIPAddress;
        internal TextBox txtPort;
        internal Button btnSend;
        
        /// <summary>
        /// Overwritten from txtIPAddress and txtPort by every Start, so values assigned through
        /// Address and Port beforehand are replaced.
        /// </summary>
        string mAddress;
		string mPort;
		private RunType mRunAs=RunType.RunAsServer;

		/// <summary>
		/// The connection objects below are created on the worker thread but are also used from the
		/// UI thread by Disconnect and the key handler; they stay null until a peer is connected.
		/// </summary>
		private Socket connection;
        private System.Threading.Thread sThread;
        private NetworkStream socketStream;
        private BinaryWriter writer;
        private BinaryReader reader;
        /// <summary>
        /// Last string read by RunClient; RunServer uses its own local of the same name instead.
        /// </summary>
        private string message;
        private TcpListener listener;
		private TcpClient client;
      

        #endregion

        #region constructors and destructures

        public Chater()
        {
            // This call is required by the Windows Forms Designer.
            InitializeComponent();
            // Enter in the input box sends the line; see txtInput_KeyDown.
            txtInput.KeyDown += new KeyEventHandler(txtInput_KeyDown);
            // The Send button sends the input as Enter does.
            btnSend.Click += delegate { txtInput_KeyDown(btnSend, new KeyEventArgs(Keys.Enter)); };

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.txtDisplay = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtInput
            // 
            this.txtInput.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.txtInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInput.Enabled = false;
            this.txtInput.Location = new System.Drawing.Point(12, 384);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(188, 21);
            this.txtInput.TabIndex = 4;
            this.txtInput.Text = "";
            // 
            // txtDisplay
            // 
            this.txtDisplay.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.txtDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDisplay.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtDisplay.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.txtDisplay.HideSelection = false;
            this.txtDisplay.Location = new System.Drawing.Point(12, 48);
            this.txtDisplay.MaxLength = 2000000000;
            this.txtDisplay.Multiline = true;
            this.txtDisplay.Name = "txtDisplay";
            this.txtDisplay.ReadOnly = true;
            this.txtDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplay.Size = new System.Drawing.Size(260, 328);
            this.txtDisplay.TabIndex = 3;
            this.txtDisplay.Text = "";
            // 
            // lblStatus
            // 
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.lblStatus.Location = new System.Drawing.Point(228, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(44, 24);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(12, 16);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(24, 16);
            this.Label1.TabIndex = 8;
            this.Label1.Text = "IP";
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(136, 16);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(32, 16);
            this.Label2.TabIndex = 9;
            this.Label2.Text = "Port";
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIPAddress.Location = new System.Drawing.Point(36, 12);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(92, 21);
            this.txtIPAddress.TabIndex = 10;
            this.txtIPAddress.Text = "192.168.1.2";
            // 
            // txtPort
            // 
            this.txtPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPort.Location = new System.Drawing.Point(172, 12);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(40, 21);
            this.txtPort.TabIndex = 11;
            this.txtPort.Text = "12345";
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(212, 384);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(52, 23);
            this.btnSend.TabIndex = 12;
            this.btnSend.Text = "Send";
            // 
            // Chater
            // 
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.txtDisplay);
            this.Name = "Chater";
            this.Size = new System.Drawing.Size(284, 416);
            this.ResumeLayout(false);

        }
        #endregion
        #region properties access
        public string Address{get{return mAddress;}set{mAddress=value;}}
		public string Port{get{return mPort;}set{mPort=value;}}
		public RunType RunAs{get{return mRunAs;}set{mRunAs=value;}}
		/// <summary>
		/// Reports the flag as last written by either thread, not a live check of the socket.
		/// </summary>
		public bool isConnected{get{return bConnected;}}
		#endregion

		#region methods provided to client
		/// <summary>
		/// Each call reads the boxes and starts a new worker, replacing the sThread reference; a
		/// RunAs value outside the two enum members starts nothing.
		/// </summary>
		public void Start()
		{
			mAddress = txtIPAddress.Text;
			this.Port = txtPort.Text;

			if(mRunAs==RunType.RunAsServer)
			{
				System.Threading.ThreadStart ts = new System.Threading.ThreadStart(RunServer);
				sThread = new System.Threading.Thread(ts);
				// the worker ends with the program, whatever it waits for
				sThread.IsBackground = true;
				sThread.Start();		  
			}
			else if(mRunAs == RunType.RunAsClient)
			{
				System.Threading.ThreadStart ts = new System.Threading.ThreadStart(RunClient);
				sThread = new System.Threading.Thread(ts);
				sThread.IsBackground = true;
				sThread.Start();	
			}
		}

		public void Disconnect()
		{
		
			// The literal TERMINATE ends the peer's read loop, and the peer's TERMINATE in answer
			// ends this side's, which then closes the streams; a server takes no new connection.
			// The flag and the listener come first, as the answer may arrive at once.
            bConnected = false;
            if (listener != null) listener.Stop();
			// Needs an open session, since writer is assigned only when a worker connects. For
			// example, the client sends TERMINATE, the server answers because its flag is still
			// true, and the client's loop ends on that answer.
			writer.Write("TERMINATE");
		}
		#endregion

        /// <summary>
        /// Appends to the log on the panel's own thread: the read loops run on a worker thread,
        /// and a text box changed from two threads at once can hang or break under Mono.
        /// </summary>
        private void Display(string text)
        {
            // BeginInvoke only queues the append, so text appears when the UI thread processes it,
            // in queued order; the control's handle must exist by then.
            BeginInvoke((MethodInvoker) delegate { txtDisplay.AppendText(text); });
        }

        /// <summary>
        /// Listens on the parsed address and port and serves peers one after another: each accepted
        /// socket replaces the shared connection, writer and reader, and the loop returns to
        /// AcceptSocket after every TERMINATE.
        /// </summary>
        public void RunServer()
        {
            string message = "";
            try
            {
                try
                {
                    IPAddress ipAddress = IPAddress.Parse(mAddress);
                    // Port goes through Convert.ToInt32, so it must hold a decimal number in the
                    // valid port range.
                    listener = new TcpListener(ipAddress, System.Convert.ToInt32(Port));
                    listener.Start();

                    while (true)
                    {
                        Display("Waiting for Connection\r\n");

                        // Blocks the worker until a peer connects; once Disconnect has stopped the
                        // listener, the next call throws InvalidOperationException, which ends the
                        // server quietly.
                        connection = listener.AcceptSocket();
                        socketStream = new NetworkStream(connection);
						bConnected = true;
                        writer = new BinaryWriter(socketStream);
                        reader = new BinaryReader(socketStream);

						Display("Connection received.\r\n");
						
                        // The first string the peer reads; RunClient displays it as its first
                        // received line.
                        writer.Write("Connection successful");
                        
                        // Typing is enabled only now that writer exists; the green label marks a
                        // live session.
                        BeginInvoke((MethodInvoker) delegate
                        {
                            lblStatus.BackColor = System.Drawing.Color.SeaGreen;
                            txtInput.Enabled = true;
                        });

                        // Each pass shows the string read on the previous pass, so the first pass
                        // prints an empty line and TERMINATE itself is never displayed.
                        do
                        {
                            //message loop 
                            Display(message + "\r\n");
                            // Blocks for one length-prefixed string; a peer that closes without
                            // TERMINATE makes this throw EndOfStreamException, an IOException,
                            // which shows a box and ends the server.
                            message = reader.ReadString();
                        } while (message != "TERMINATE");
                        // The answer ends the peer's read loop, as the client's does, unless this
                        // side's Disconnect asked.
                        if (bConnected) writer.Write("TERMINATE");
                        Display("\r\nConnection has been terminated ");
                        // The next connection's first pass starts empty again.
                        message = "";
                    }
                }
                catch (IOException ioe)
                {
                    MessageBox.Show(ioe.ToString(), "Server application closing");
                }
                catch (InvalidOperationException)
                {
                    // Disconnect stopped the listener, which ends the server.
                }
            }
            finally
            {
                // Null-conditional closes cover a failure before any peer connected; only the last
                // connection's objects are still referenced here.
                writer?.Close();
                reader?.Close();
                socketStream?.Close();
                listener?.Stop();
                connection?.Close();
            }
        }
        
        /// <summary>
        /// Connects once, shows every string the server sends until TERMINATE, then in finally
        /// sends TERMINATE back and closes the streams.
        /// </summary>
        public void RunClient()
        {
            try
            {
                try
                {
					// Replaces the log text instead of appending, so each attempt starts a fresh
					// log.
					BeginInvoke((MethodInvoker) delegate { txtDisplay.Text = "Attempting connection \r\n"; });
                    client = new TcpClient();

					try
					{
						// A failed connect shows a box and ends the session.
						client.Connect(mAddress,Convert.ToInt32(mPort));
					}
					catch
					{
						MessageBox.Show("connection failed");
						// Returning still runs the outer finally, where writer is null, so only
						// the TcpClient is closed.
						return;
					}

                    socketStream = client.GetStream();
					// Set before writer exists; the input box is enabled only by the call queued
					// after both writer and reader are assigned.
					bConnected = true;
					
                    writer = new BinaryWriter(socketStream);
                    reader = new BinaryReader(socketStream);
                 
                    BeginInvoke((MethodInvoker) delegate
                    {
                        lblStatus.Text = "";
                        lblStatus.BackColor = System.Drawing.Color.SeaGreen;
                        txtInput.Enabled = true;
                    });
                   
                    do
                    {
                        // The first pass shows an empty line, because message starts null or
                        // empty; the server's greeting appears on the next pass.
                        Display(message + "\r\n");
                        message = reader.ReadString();
                    }

                    while (message != "TERMINATE");
                    Display("\r\nThe teminated connection");
                    // Cleared so a later RunClient in this control again begins with an empty
                    // first line.
                    message = "";
                }
                catch (IOException ioe)
                {
                    MessageBox.Show(ioe.ToString(), "Server application closing");
                }
            }
            finally
            {
                // Tells the peer the session ended whenever the loop exits, unless the peer is gone
                // or was never reached.
                try
                {
                    // Sends TERMINATE back even when this side began the exchange; an IOException
                    // from a closed peer is ignored.
                    writer?.Write ("TERMINATE");
                }
                catch (IOException)
                {
                }
                writer?.Close();
                reader?.Close();
                socketStream?.Close();
                // Closing the TcpClient also releases the socket behind socketStream.
                client.Close();
            }
        } // end method RunClient

        /// <summary>
        /// Handles both the Enter key and the Send button, which passes a synthetic Enter; blank or
        /// whitespace-only input is ignored and the box keeps its text.
        /// </summary>
        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                // The single & evaluates both sides, so Text.Trim runs for every key pressed in
                // the box.
                if (e.KeyCode == Keys.Enter & txtInput.Text.Trim() != "")
                {
                    //writer message; Disconnect below sends TERMINATE itself
                    if (txtInput.Text != "TERMINATE")
                        writer.Write(txtInput.Text);
                    // Echoes locally without BeginInvoke, as this handler already runs on the UI
                    // thread.
                    txtDisplay.AppendText(txtInput.Text + "\r\n");
                    // Typing TERMINATE ends the session through Disconnect, which tells the peer.
                    if (txtInput.Text == "TERMINATE")
                        this.Disconnect();
                    // Reached only when nothing above threw; after a caught SocketException the
                    // text stays for another try.
                    txtInput.Clear();
                } 
            }
            catch (SocketException ex)
            {
                    MessageBox.Show(ex.ToString());
                    txtDisplay.AppendText("\r\nError writing object");
                    txtInput.Focus();
            }
        }
    }//end class Chater

}
