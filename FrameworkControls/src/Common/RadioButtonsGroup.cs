/*
 * Group box that turns an array of option strings into radio buttons and publishes a button's text
 * whenever its checked state changes. Assigning Options raises OptionsChanged. The handler each
 * constructor subscribes disposes the old buttons, creates one button per option, places each with
 * RangeRadioButton and adds them all to Controls. OnResize reruns the placement, and RangeStyle is
 * read only during placement, so a change to it shows on the next rebuild or resize.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Framework.Controls.Common;
using Framework.Core;
using Framework.Core.Util;

namespace Framework.Controls.Common
{
	/// <summary>
	/// Summary description for RadioButtonsGroup.
	/// </summary>
	public class RadioButtonsGroup : GroupBox, IPublisher
	{
		private const int OPTION_DISTANCE = 6;

		private EventHandler optionsChanged = null;
		public event EventHandler OptionsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { optionsChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { optionsChanged -= value; }
		}

		public RadioButton[] RadioButtons
		{
			get { return radioButtons; }
		}

		public RangeStyle RangeStyle
		{
			get { return rangeStyle; }
			set { rangeStyle = value; }
		}

		public string[] Options
		{
			get { return options; }
			set 
			{ 
				options = value; 
				// Relies on OptionsChanged having a subscriber, which both constructors add before
				// anything assigns Options; a null array makes RefreshButtons throw at
				// options.Length.
				optionsChanged(
					this,
					new EventArgs());
			}
		}

		private RadioButton[] radioButtons = null;
		private RangeStyle rangeStyle = RangeStyle.Horizontal;
		private string[] options = null;

		public RadioButtonsGroup()
		{
			OptionsChanged += new EventHandler(RadioButtonsGroup_OptionsChanged);
		}

		public RadioButtonsGroup(string title, string[] options, RangeStyle rangeStyle)
		{
			OptionsChanged += new EventHandler(RadioButtonsGroup_OptionsChanged);
			this.Text = title;
			this.rangeStyle = rangeStyle;
			// Assigned last, after the style, so the first layout already uses the requested
			// RangeStyle.
			this.Options = options;
		}


		// Componse the radio area
		private void RefreshButtons()
		{
			// the buttons of the options before go
			if (radioButtons != null)
				foreach (RadioButton old in radioButtons)
					old.Dispose();
			radioButtons = new RadioButton[options.Length];
			for(int i = 0 ;i < options.Length; i ++)
			{
				this.radioButtons[i] = new RadioButton();
				this.radioButtons[i].CheckedChanged += new EventHandler(RadioButtons_CheckedChanged);
				this.radioButtons[i].Text = options[i];
				RangeRadioButton(i);
			}
			// All radio button arranged, add all
			Controls.AddRange(radioButtons);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (radioButtons == null) return;
			for(int i = 0 ;i < radioButtons.Length; i ++)
			{
				RangeRadioButton(i);
			}
		}

		private void RangeRadioButton(int index)
		{
			// Only Horizontal and Vertical style must support
			if (this.rangeStyle == RangeStyle.Horizontal)
			{	// if begin at next line
				// Wraps when the previous button's next left position plus this button's width
				// would pass the group's Width; the first button never wraps.
				if (index != 0 
					&& ControlLayoutUtil.CalculateNextLeft(this.radioButtons[index-1], OPTION_DISTANCE)
						+this.radioButtons[index].Width > Width)
				{
					this.radioButtons[index].Left = OPTION_DISTANCE;
					this.radioButtons[index].Top = ControlLayoutUtil.CalculateNextTop(
						this.radioButtons[index-1], OPTION_DISTANCE);
				}
				else
				{
					// Same-row case: with the 6-pixel gap and buttons 80 pixels wide, the Lefts
					// come out as 6, 92 and 178.
					this.radioButtons[index].Left = (index == 0) ? OPTION_DISTANCE
						: this.radioButtons[index-1].Left
						+ this.radioButtons[index-1].Width
						+ OPTION_DISTANCE;
					// A button that stays on the row takes that row's Top.
					this.radioButtons[index].Top = (index == 0) ? this.radioButtons[index].Height
						: this.radioButtons[index-1].Top;
				}
			}
			else if (this.rangeStyle == RangeStyle.Vertical)
			{	// If first item or line is full
				this.radioButtons[index].Left = OPTION_DISTANCE;
				// Each Top leaves a full button height above it: buttons 24 high sit at 24, 72 and
				// 120, since the first Top is its own Height and each later one adds the previous
				// height plus its own.
				this.radioButtons[index].Top = (index == 0) 
					? this.radioButtons[index].Height
					: this.radioButtons[index-1].Top
						+ this.radioButtons[index-1].Height
						+ this.radioButtons[index].Height;
			}
		}

		public int GetSelectionIndex()
		{
			// Scans every button and keeps the last checked index, or -1 when none is checked.
			int selectedIndex = -1;
			for(int i = 0; i < this.radioButtons.Length; i ++)
				if (this.radioButtons[i].Checked)
					selectedIndex = i;
			return selectedIndex;
		}

		public string GetSelectionText()
		{
			// Needs a checked button, because it indexes the array directly with
			// GetSelectionIndex.
			return this.radioButtons[GetSelectionIndex()].Text;
		}

		private void RadioButtonsGroup_OptionsChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void RadioButtons_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires for both the newly checked and the newly unchecked button, so
			// one change of selection can publish twice, once with each button's text.
			if (publishEvent != null)
				publishEvent(sender, new PublishNotifyEventArgs(((RadioButton)sender).Text));
		}

		// ==================================
		// implementation of IPublisher
		private PublishEventHandler publishEvent = null;
		public event PublishEventHandler Notify
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				publishEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				publishEvent -= value;
			}
		}
	}
}
