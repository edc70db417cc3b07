using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Framework.Core;
using Framework.Core.Logger;

namespace Framework.Controls
{
	/// <summary>
	/// Summary description for ExComboBox.
	/// </summary>
	public class ExComboBox : ComboBox, IPublisher, ISubscriber
	{
		private System.ComponentModel.IContainer components;
		private PublishEventHandler publishEvent = null;
		private string cascadeFilter = string.Empty;

		// all items are stored here, used by ReFilter()
		private ArrayList allItems = new ArrayList();
		private IPublisher publisher = null;

		/// <summary>
		/// Items start unfiltered, and a filter from a publisher only narrows what is shown.
		/// DropDownList plus OwnerDrawFixed means only listed items can be chosen, and they are
		/// painted by OnDrawItem.
		/// </summary>
		public ExComboBox()
		{
			InitializeComponent();

			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;
			this.Width = 100;

			this.SelectedIndexChanged += new EventHandler(ExComboBox_SelectedIndexChanged);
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
			this.components = new System.ComponentModel.Container();
			this.Name = "ExComboBox";
			this.Size = new System.Drawing.Size(224, 20);
		}
		#endregion

		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			// Draw Background
			e.DrawBackground();

			// Index is -1 when the box paints with nothing selected, so only the background is
			// drawn then.
			if(e.Index >= 0)
			{
				// Every entry in Items must be an ExComboItem, because this cast throws for any
				// other type added straight to Items.
				ExComboItem comboItem = (ExComboItem)Items[e.Index];

				// Draw Text
				e.Graphics.DrawString(comboItem.ToString(), this.Font, new SolidBrush(e.ForeColor), 2 , e.Bounds.Y);
			}

			base.OnDrawItem(e);
		}

		public void AddItem(DictionaryEntry entry)
		{
			AddItem(entry, string.Empty);
		}

		/// <summary>
		/// Each AddItem overload records the item in allItems before the display check, so a later
		/// ReFilter can bring back items the current filter hides.
		/// </summary>
		public void AddItem(DictionaryEntry entry, string category)
		{
			ExComboItem item = new ExComboItem(entry.Key.ToString(), entry.Value, category);
			allItems.Add(item);
			AddDisplayItemByFilter(item);
		}

		public void AddItem(ExComboItem item)
		{
			allItems.Add(item);
			AddDisplayItemByFilter(item);
		}

		public void AddItem(string name, object value)
		{
			ExComboItem item = new ExComboItem(name, value);
			allItems.Add(item);
			AddDisplayItemByFilter(item);
		}

		public void AddItem(string name, object value, string category)
		{
			ExComboItem item = new ExComboItem(name, value, category);
			allItems.Add(item);
			AddDisplayItemByFilter(item);
		}

		/// <summary>
		/// An empty filter shows everything. Otherwise only items whose Category equals the filter
		/// exactly are shown, and items with a null category never match.
		/// </summary>
		private void AddDisplayItemByFilter(ExComboItem item)
		{
			// can be added if it meets the filter condition
			if (cascadeFilter == string.Empty || cascadeFilter.Equals(item.Category))
			{
				Items.Add(item);
			}
		}
		/// <summary>
		/// The comparison ignores case and the first match wins. Only items shown under the current
		/// filter are searched, and an unknown name leaves the selection unchanged.
		/// </summary>
		public void SelectItem(string itemName)
		{
			// loop through items
			foreach ( ExComboItem item in Items )
			{
				// if a macth
				if (item.Name.ToLower() == itemName.ToLower())
				{
					// select the value
					SelectedItem = item;
					return;
				}
			}
		}

		/// <summary>
		/// Return text of selected item in combox box. If the combo box
		/// has no items or no selected item, return an empty string.
		/// </summary>
		/// <returns>text of selected item</returns>
		public string GetText()
		{
			if (Items.Count > 0 && SelectedItem != null)
			{
				return ((ExComboItem)SelectedItem).Name;
			} 
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// This rebuilds the visible list from allItems in insertion order. Clearing Items drops
		/// the current selection.
		/// </summary>
		public void ReFilter()
		{
			Items.Clear();
			// add items time by time
			for (int i = 0; i < allItems.Count; i++)
			{
				ExComboItem item = (ExComboItem)allItems[i];
				AddDisplayItemByFilter(item);
			}
		}

		/// <summary>
		/// The publisher is kept and a handler is added on each call, so subscribing twice to the
		/// same publisher runs ReFilter twice per notification.
		/// </summary>
		public void Subscribe(IPublisher iPub)
		{
			publisher = iPub;
			if (publisher != null)
			{
				publisher.Notify += new PublishEventHandler(NotifyHandler);
			}
		}

		/// <summary>
		/// The publisher's value becomes this box's category filter. For example, a parent box
		/// publishing "A" leaves only items with category "A".
		/// </summary>
		public void NotifyHandler(object sender, PublishNotifyEventArgs e)
		{
			LogManager.Instance.GetLogger().Debug(
				this, "Filtered by: " + e.NotifyInfo);

			// Has some bindings as combo box's value from other combo box
			cascadeFilter = e.NotifyInfo.ToString();
			ReFilter();
		}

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

		/// <summary>
		/// This publishes the selected item's Value rather than its Name, which lets a chained box
		/// filter on it. A cleared selection publishes nothing.
		/// </summary>
		private void ExComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (SelectedItem == null)
				return;
			object notifyInfo = ((ExComboItem)SelectedItem).Value;
			if(publishEvent != null)
				publishEvent(sender, new PublishNotifyEventArgs(notifyInfo));
		}
	}
}
