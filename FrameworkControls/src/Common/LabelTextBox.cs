using System.Drawing;
using System.Windows.Forms;
using Framework.Core.Util;

namespace Framework.Controls.Common
{
	/// <summary>
	/// LabelTextBox is a control containing a label control and a text box control.
	/// </summary>
	public class LabelTextBox : UserControl
	{
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBox;
		/// <summary>
		/// Required private variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both constructors build the same label and text-box pair. Only the second sets the
		/// label's caption.
		/// </summary>
		public LabelTextBox()
		{
			InitializeComponent();
			}

		public LabelTextBox(string labelText)
		{
			InitializeComponent();
			this.label.Text = labelText;
			}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Bottom;
			this.label.Location = new System.Drawing.Point(8, 8);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(100, 24);
			this.label.TabIndex = 0;
			// 
			// textBox
			// 
			this.textBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Bottom;
			this.textBox.Location = new System.Drawing.Point(132, 8);
			this.textBox.Name = "textBox";
			this.textBox.TabIndex = 1;
			this.textBox.Text = "";
			// 
			// LabelTextBox
			// 
			this.BackColor = SystemColors.Desktop;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.label);
			this.Name = "LabelTextBox";
			this.Size = new System.Drawing.Size(244, 40);
			this.Resize += new System.EventHandler(this.LabelTextBox_Resize);
			this.ResumeLayout(false);
			}
		#endregion

		// property begin
		public int LabelLength
		{
			get { return label.Width;}
			set { label.Width = value;}
		}

		public int TextBoxLength
		{
			get { return textBox.Width; }
			set { textBox.Width = value; }
		}

		public string LabelText
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		public string TextBoxText
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		/// <summary>
		/// The label and text box are re-centred horizontally on every resize, in label-then-box
		/// order.
		/// </summary>
		private void LabelTextBox_Resize(object sender, System.EventArgs e)
		{
			Control[] controls = new Control[2];
			controls[0] = this.label;
			controls[1] = this.textBox;
			ControlLayoutUtil.ArrangeHCenter(controls);
		}
	}
}
