/*
 * A single shared dialog that builds labelled input controls at run time from an array of
 * InputEntry descriptors and returns the values the user entered. The static Show overloads set
 * the message and caption. They rebuild the controls through Reform only when a different entries
 * array is passed, then reset the result, show the form modally and return resultList. Reform
 * creates one label and one control per entry, places them top to bottom and resizes the form to
 * fit. OK reads every control into resultList in entry order, while Cancel and the close box leave
 * it null. Clear blanks the existing controls without rebuilding them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Framework.Core.Util;
using Framework.Core.Services.Resources;
using Framework.Core.Services.MessageService;
using Framework.Core.Logger;
using Framework.Controls.Common;

namespace Framework.Controls.Dialogs
{
	public class DlgMultiInputBox : DialogFormBase
	{

		#region Texts
		/// <summary>
		/// Default message, replaced in the constructor by the resource string when one exists.
		/// </summary>
		protected string RES_INIT_FAIL = "Dialog initialization failed, no input entries specified";
		#endregion

		/// <summary>
		/// Labels have a fixed width; a control in a parallel row starts at LABEL_WIDTH + 12 = 112
		/// pixels.
		/// </summary>
		private const int LABEL_WIDTH = 100;
		private const int LABEL_HEIGHT = 20;

		#region Public Propoties
		private static DlgMultiInputBox dlgMultiInputBox = null;

		/// <summary>
		/// inputEntries and inputers are parallel: inputers[i] is the control built for
		/// inputEntries[i].
		/// </summary>
		private InputEntry[] inputEntries;
		private object[] resultList;
		
		public InputEntry[] InputEntries
		{
			get { return inputEntries; }
			set { inputEntries = value; }
		}
		
		public object[] ResultList
		{
			get { return resultList; }
			set { resultList = value; }
		}
		
		/// <summary>
		/// True only after OK; Show resets it to false before every display, and Cancel clears it.
		/// </summary>
		public bool ResultOk
		{
			get { return resultOK; }
			set { resultOK = value; }
		}

		public static DlgMultiInputBox Instance
		{
			get
			{
				if (dlgMultiInputBox == null) dlgMultiInputBox = new DlgMultiInputBox();
				return dlgMultiInputBox;
			}
		}
		#endregion

		private Control[] inputers = null;
		private bool resultOK = false;

		private DlgMultiInputBox()
		{
			// The message is looked up before any entries can be shown, so Reform can report an
			// empty set in the current language.
			RES_INIT_FAIL = ResourceService.Instance.GetString("DIALOG_MULTI_INPUT_INIT_FAIL", 
													RES_INIT_FAIL);
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.pnlButtons.Location = new System.Drawing.Point(0, 147);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(434, 40);
			this.btnOK.Location = new System.Drawing.Point(127, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(212, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.pnlInfo.Name = "pnlInfo";
			this.lblInfo.Name = "lblInfo";
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 187);
			this.Name = "DlgMultiInputBox";
			this.Text = "DlgInputBox";
		}


		/// <summary>
		/// Show one or more entries, return the input value as entered.
		/// </summary>
		public static object[] Show(string info, string caption, InputEntry[] inputEntries) 
		{
			// A null set returns null without showing anything.
			if (inputEntries == null) return null;

			if (dlgMultiInputBox == null) dlgMultiInputBox = new DlgMultiInputBox();
			dlgMultiInputBox.SetInfo(info);
			dlgMultiInputBox.Text = StringUtil.TrimShotCutKey(caption);
			// This is a reference comparison: passing the same array again reuses the existing
			// controls with whatever values they still hold, while changes made inside that array
			// are not picked up.
			if (dlgMultiInputBox.InputEntries != inputEntries) 
			{
				dlgMultiInputBox.InputEntries = inputEntries;
				dlgMultiInputBox.Reform();
			}
			// Null after Cancel or the close box; otherwise there is one value per entry.
			dlgMultiInputBox.resultOK = false;
			dlgMultiInputBox.resultList = null;
			// This call blocks until the form closes; resultList is then either filled by OK or
			// still null.
			dlgMultiInputBox.ShowDialog();
			return dlgMultiInputBox.resultList;
		}

		/// <summary>
		/// Show an input box with the special InputEntity and the given message, caption.
		/// </summary>
		public static object Show(string info, string caption, InputEntry inputEntry) 
		{
			// If the cached set already starts with this exact entry, the whole cached set is
			// shown again, possibly with more controls, and only the first value is returned.
			if (dlgMultiInputBox == null) dlgMultiInputBox = new DlgMultiInputBox();

			if (dlgMultiInputBox.InputEntries != null
				&& dlgMultiInputBox.InputEntries.Length > 0
				&& dlgMultiInputBox.InputEntries[0] == inputEntry)
			{
				Show(info, caption);
			}
			else
			{
				Show(info, caption, new InputEntry[] { inputEntry });
			}
			// Cancel and an empty set both give string.Empty, so a caller cannot tell them apart
			// from an empty text box.
			if (dlgMultiInputBox.resultList == null || dlgMultiInputBox.resultList.Length == 0)
				return string.Empty;
			return dlgMultiInputBox.resultList[0];
		}

		/// <summary>
		/// Show an input box for the set of InputEntries in the initialization time.
		/// </summary>
		/// <param name="info">The message to be shown on the form</param>
		/// <param name="caption">The caption</param>
		public static object[] Show(string info, string caption) 
		{
			if (dlgMultiInputBox == null) dlgMultiInputBox = new DlgMultiInputBox();
			// Reuses the entries from the last call; if none were ever set, the null set makes the
			// other overload return null.
			return Show(info, caption, dlgMultiInputBox.InputEntries);
		}

		/// <summary>
		/// Clear the form back to the initialized status, that is, all of the inputers
		/// are the same as while they are builded
		/// </summary>
		public void Clear()
		{
			resultList = null;
			if (inputers == null) return;
			// The loop relies on InputEntries still being the array that inputers were built from,
			// so the two arrays have the same length.
			for (int i = 0; i < inputers.Length; i ++)
			{
				InputEntry entry = InputEntries[i];
				switch(entry.Type)
				{
					case InputEntryType.TEXTBOX:
					case InputEntryType.TEXTAREA:
						TextBox textBox = inputers[i] as TextBox;
						textBox.Text = string.Empty;
						break;
					case InputEntryType.COMBOBOX:
						ComboBox comboBox = inputers[i] as ComboBox;
						// A combo box returns to its first item rather than to no selection.
						comboBox.SelectedIndex = 0;
						break;
					case InputEntryType.RADIOBUTTON:
						RadioButtonsGroup radioGroup = inputers[i] as RadioButtonsGroup;
						// All radio buttons are cleared, so the group starts with no selection.
						foreach (RadioButton radioButton in radioGroup.RadioButtons)
							radioButton.Checked = false;
						break;
					case InputEntryType.CHECKBOX:
						CheckBox checkBox = inputers[i] as CheckBox;
						checkBox.Checked = false;
						break;
					default:
						MessageService.Instance.ShowWarning("Unkown input entry type");
						break;
				}
			}
		}
		
		/// <summary>
		/// Show the input entries of this dialog.
		/// </summary>
		public void Reform()
		{
			LogManager.Instance.GetLogger().Debug(this, "Begin refrom all of the input entries in the dialog");

			// An empty set shows the error and no controls, and OK then gives no values.
			if (inputEntries == null || inputEntries.Length == 0)
			{
				// The error is shown from inside Show, before the empty form appears.
				MessageService.Instance.ShowError(RES_INIT_FAIL);
				this.pnlContent.Controls.Clear();
				// With an empty control array, OK yields a result of length zero, and the
				// single-entry Show turns that into string.Empty.
				inputers = new Control[0];
				return;
			}
		
			this.pnlContent.Controls.Clear();

			int count = inputEntries.Length;
			if (count <= 0) return;
			
			Label[] labels = new Label[count];
			inputers = new Control[count];
			for (int i = 0; i < count; i ++)
			{
				labels[i] = new Label();
				labels[i].Font = this.Font;
				labels[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				labels[i].Anchor = AnchorStyles.Left;
				labels[i].Text = inputEntries[i].Title;
				// Every control gets TabIndex i, so the tab order follows the entry order.
				inputers[i] = CreateEditableControl(inputEntries[i]);
				inputers[i].Anchor = AnchorStyles.Left | AnchorStyles.Right;
				inputers[i].TabIndex = i;
				
				labels[i].Left = 6;
				labels[i].Width = LABEL_WIDTH;
				// The width always comes from the entry's Size, while a Size height of 0 keeps the
				// control's default height.
				inputers[i].Width = inputEntries[i].Size.Width;
				labels[i].Height = LABEL_HEIGHT;
				inputers[i].Height = inputEntries[i].Size.Height == 0 ? 
										inputers[i].Height : inputEntries[i].Size.Height;
				
				// The first row starts at the top, and each later row starts 6 pixels below the
				// previous control as computed by CalculateNextTop.
				labels[i].Top = (i == 0 ? 0 : ControlLayoutUtil.CalculateNextTop(inputers[i-1], 6)); 
				// A parallel entry puts its label and control on one row, e.g. label at x 6 and
				// control at x 112 with the same top.
				if (inputEntries[i].IsParallel)
				{
					if (IsNeedShowLabel(inputEntries[i]))
						inputers[i].Left = labels[i].Width + 12;
					else
					{
						// Radio groups and check boxes carry their own text, so their label is
						// hidden and the control takes the label's place.
						labels[i].Visible = false;
						inputers[i].Left = 6;
					}
					inputers[i].Top = labels[i].Top;
				}
				else
				{
					// A non-parallel entry puts the control under its label at the left margin.
					inputers[i].Left = 6;
					if (IsNeedShowLabel(inputEntries[i]))
						inputers[i].Top = ControlLayoutUtil.CalculateNextTop(labels[i], 6);
					else
					{
						labels[i].Visible = false;
						inputers[i].Top = labels[i].Top;
					}
				}
			}
			// The content height runs to 6 pixels below the last control; the width of the form is
			// kept.
			int realHeight = ControlLayoutUtil.CalculateNextTop(inputers[inputEntries.Length-1], 6);
			this.ClientSize = new Size(this.ClientSize.Width
										,pnlInfo.Height + realHeight + pnlButtons.Height);
			
			AddContent(labels);
			AddContent(inputers);
		}

		private bool IsNeedShowLabel(InputEntry entry)
		{
			// These two types show their text themselves, so a separate title label would
			// duplicate it.
			if (entry.Type == InputEntryType.RADIOBUTTON
					|| entry.Type == InputEntryType.CHECKBOX)
				return false;

			return true;
		}
		
		private Control CreateEditableControl(InputEntry entry)
		{
			switch (entry.Type)
			{
				case InputEntryType.TEXTBOX:
					TextBox textBox = new TextBox();
					textBox.BorderStyle = BorderStyle.FixedSingle;
					// Text box initial values are joined with no separator: {"a","b"} gives "ab".
					if (entry.InitValue != null)
						for (int i = 0; i < entry.InitValue.Length; i ++)
							textBox.Text += entry.InitValue[i];
					return textBox;
				case InputEntryType.TEXTAREA:
					TextBox textArea = new TextBox();
					textArea.BorderStyle = BorderStyle.FixedSingle;
					textArea.Multiline = true;
					textArea.Size = entry.Size;
					if (entry.InitValue != null)
						for (int i = 0; i < entry.InitValue.Length; i ++)
							textArea.Text += "\r\n" + entry.InitValue[i];
					return textArea;
				case InputEntryType.COMBOBOX:
					ComboBox comboBox = new ComboBox();
					// For a combo box, InitValue[0] holds the drop-down style or null, and the
					// items follow from index 1.
					if (entry.InitValue == null || entry.InitValue.Length < 1)
						return comboBox;

					// Each pass resets the text to InitValue[1] and the selection to 0:
					// {DropDownList,"x","y"} gives items x and y with x selected.
					for (int i = 1; i < entry.InitValue.Length; i ++)
					{
						comboBox.Items.Add(entry.InitValue[i]);
						comboBox.Text = entry.InitValue[1].ToString();
						comboBox.SelectedIndex = 0;
					}
					if (entry.InitValue[0] != null)
						comboBox.DropDownStyle = (ComboBoxStyle)(entry.InitValue[0]);
					return comboBox;
				case InputEntryType.RADIOBUTTON:
					// The cast to string[] succeeds only when InitValue's runtime array type is
					// string[]; a plain object[] holding strings throws InvalidCastException.
					RadioButtonsGroup rbg = new RadioButtonsGroup(entry.Title, 
										(string[])(entry.InitValue), RangeStyle.Horizontal);
					return rbg;
				case InputEntryType.CHECKBOX:
					CheckBox checkBox = new CheckBox();
					if (entry.InitValue != null)
					{
						// For a check box, InitValue[0] is the text and InitValue[1] a boxed bool
						// for the initial check state.
						if (entry.InitValue.Length > 0)
							checkBox.Text = (string)(entry.InitValue[0]);
						if (entry.InitValue.Length > 1)
							checkBox.Checked = (bool)(entry.InitValue[1]);
					}
					return checkBox;
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns a string for text boxes, text areas and combo boxes, the selected index for a
		/// radio group, a bool for a check box, and null for any other type.
		/// </summary>
		private object GetControlValue(Control control, InputEntry entry)
		{
			switch(entry.Type)
			{
				case InputEntryType.TEXTBOX:
				case InputEntryType.TEXTAREA:
					return control.Text;
				case InputEntryType.COMBOBOX:
					// This returns the combo box's text, so an editable combo box can return typed
					// text that matches no item.
					return (control as ComboBox).Text;
				case InputEntryType.RADIOBUTTON:
					return (control as RadioButtonsGroup).GetSelectionIndex();
				case InputEntryType.CHECKBOX:
					return (control as CheckBox).Checked;
				default:
					return null;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			resultOK = true;
			// The result has one slot per control, in entry order.
			resultList = new object[inputers.Length];
			for (int i = 0; i < inputers.Length; i ++)
				resultList[i] = GetControlValue(inputers[i], inputEntries[i]);
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			resultOK = false;
			resultList = null;
			this.Close();
		}
	}

	/// <summary>
	/// Describes one input row: its title, its control type, type-specific initial values, whether
	/// the control sits beside the label, and its size.
	/// </summary>
	public class InputEntry
	{
		protected string title;
		protected InputEntryType type;
		protected object[] initValue;
		protected bool isParallel;
		protected Size size;

		public InputEntry(string title, InputEntryType type, object[] initValue, bool isParallel, Size size)
		{
			this.title = title;
			this.type = type;
			this.initValue = initValue;
			this.isParallel = isParallel;
			this.size = size;
		}
	
		public string Title
		{
			// The getter appends " : ", so a title "Name" shows as "Name : "; assigning the
			// getter's value back to the setter would give "Name :  : ".
			get { return title + " : "; }    
			set { title = value; }
		}

		public InputEntryType Type
		{
			get { return type; }
			set { type = value; }
		}

		public object[] InitValue
		{
			get { return initValue; }
			set { initValue = value;}
		}

		public bool IsParallel
		{
			get { return isParallel; }
			set { isParallel = value; }
		}

		/// <summary>
		/// Width sets the control width in Reform; a Height of 0 keeps the control's default
		/// height.
		/// </summary>
		public Size Size
		{
			get { return size; }
			set { size = value; }
		}
	}
}
