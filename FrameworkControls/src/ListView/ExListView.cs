/*
 * A details-mode ListView that builds its columns from ColumnNames and Lengths, optionally behind
 * a leading row-number column. It adds rows as ExListViewItem objects carrying a key and serves as
 * pad content inside an ExTabPage. The constructor wires private handlers into the same delegates
 * the public events use. Setting ColumnNames or Lengths therefore rebuilds the columns through
 * InitColumns, and each added line widens the number column, before any outside subscriber runs.
 * Subclasses recolor rows by overriding RedrawContent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Framework.Core.GUI.Pad;
using Framework.Core.Logger;
using Framework.Core.Services.FileService;
using Framework.Core.Services.ImageService;  
using Framework.Core.Util;
using Framework.Controls.Common;

namespace Framework.Controls.ListView
{
	/// <summary>
	/// Summary description for ExListView.
	/// </summary>
	public class ExListView : System.Windows.Forms.ListView
							, IPadContent
	{
		#region Members
		/// <summary>
		/// The key given to lines added without one; several such lines share it, so GetLine finds
		/// only the first of them.
		/// </summary>
		public const string	DEFAULT_KEY				= "0";
		/// <summary>
		/// Width of a data column that has no entry in Lengths.
		/// </summary>
		public const int	DEFAULT_CELL_LENGTH		= 80;
		private const int	DEFAULT_ICON_WIDTH		= 16;
		private const int	DEFAULT_DIGIT_WIDTH		= 10;
		private const int	DEFAULT_NUM_COL_WIDTH	= 36;

		private	IContainer components = null;

		private EventHandler	titleChanged;
		private EventHandler	iconChanged;
		private EventHandler	columnsName_changed;
		private EventHandler	columnsLength_changed;
		private EventHandler	lineAdded;

		private string		title = string.Empty;
		private	string		icon  = string.Empty;
		private	bool		hasNumberColumn = true;


		private string[]			columnNames = null;
		private int[]				lengths		= null;
		private AbstractFilter		filter		= null;

		#endregion


		/// <summary>
		/// Subscribing here keeps the column and line delegates non-null, which the property
		/// setters and AddLine rely on when they invoke them without a check.
		/// </summary>
		public ExListView() : base()
		{
			InitializeComponent();

			this.View = View.Details;
						
			this.SmallImageList = IconService.Instance.IconList16;
			this.LargeImageList = IconService.Instance.IconList48;

			columnsName_changed += new EventHandler(this.ExListView_ColumnsChanged);
			columnsLength_changed += new EventHandler(this.ExListView_ColumnsChanged);
			lineAdded += new EventHandler(this.ExListView_LineAdded);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.components = new System.ComponentModel.Container ();
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FullRowSelect = true;
			this.GridLines = false;
			this.HideSelection = false;
			this.MultiSelect = true;
			this.Size = new System.Drawing.Size(500, 200);
			this.View = System.Windows.Forms.View.Details;
		}
		#endregion


		#region Event Handler
		protected virtual void ExListView_ColumnsChanged(object o, EventArgs e)
		{
			InitColumns();
		}
		
		/// <summary>
		/// Resizes the number column to fit the row count: 16 pixels plus 10 per digit, so 46 when
		/// GetNumberLength reports 3 digits.
		/// </summary>
		private void ExListView_LineAdded(object sender, EventArgs e)
		{
			if (!hasNumberColumn || Columns.Count<2)
			{
				return;
			}
			
			int  length = MathUtil.GetNumberLength(Items.Count);
			Columns[0].Width = DEFAULT_ICON_WIDTH + length*DEFAULT_DIGIT_WIDTH;
		}
		#endregion


		#region Properties		
		public string Title
		{
			get { return title;  }
			set { title = value; }
		}

		public string Icon
		{
			get { return icon;  }
			set { icon = value; }
		}

		public AbstractFilter Filter
		{
			get { return filter;  }
			set { filter = value; }
		}

		public bool HasNumberColumn
		{
			get { return hasNumberColumn;  }
			set { hasNumberColumn = value; }
		}

		public string[] ColumnNames
		{
			get { return columnNames;  }
			set 
			{ 
				columnNames = value;
				columnsName_changed(this, new EventArgs());
			}
		}

		public int[] Lengths
		{
			get { return lengths;  }
			set 
			{ 
				lengths = value;
				columnsLength_changed(this, new EventArgs());
			}
		}
		#endregion


		#region Public Method
		/// <summary>
		/// Needs both ColumnNames and Lengths; when one of them is assigned while the other is
		/// still null, this only logs a warning.
		/// </summary>
		private void InitColumns()
		{
			if (columnNames==null || lengths==null)
			{
				LogManager.Instance.GetLogger().Warning(this, "InitColumns() failed, for empty column names or lengths specified");
				return;
			}
			// the columns are made anew, not added to those there
			this.Columns.Clear();
			
			int totalLength = 0;
			if (hasNumberColumn)
			{
				ColumnHeader firstColumn = this.Columns.Add(string.Empty, DEFAULT_NUM_COL_WIDTH, HorizontalAlignment.Left);
				firstColumn.TextAlign = HorizontalAlignment.Center;
				totalLength = DEFAULT_NUM_COL_WIDTH;
			}
			
			for (int i=0; i<columnNames.Length; i++)
			{
				int width = DEFAULT_CELL_LENGTH;
				if (i<lengths.Length)
				{
					width = lengths[i];
				}				

				totalLength += width;
				this.Columns.Add(columnNames[i], width, HorizontalAlignment.Left);
			}
			
			// Redress the last column length if the total length not provide
			if (totalLength<this.Width)
			{
				// Stretches the last column to fill the control: at Width 500 with the number
				// column and lengths {100,150}, the total is 286 and the last column grows by 214
				// to 364.
				this.Columns[this.Columns.Count-1].Width += this.Width - totalLength;
			}
		}

		/// <summary>
		/// index counts data columns only and is shifted past the number column, so 0 becomes
		/// column 1; indexes at or above the column count are ignored.
		/// </summary>
		public void SetColTextAlignRight(int index)
		{
			if (HasNumberColumn)
			{
				index ++;
			}

			if (this.Columns!=null && this.Columns.Count>0 && index<this.Columns.Count)
			{
				this.Columns[index].TextAlign = HorizontalAlignment.Right;
			}
		}

		public void AddLine(string[] details)
		{
			AddLine(DEFAULT_KEY, details);
		}

		public ExListViewItem AddLine(object key, Color backColor, params string[] details)
		{
			ExListViewItem item = AddLine(key, details);
			if(item!=null)
			{
				item.BackColor = backColor;
			}
			return item;
		}

		/// <summary>
		/// The item goes into Items before SetNumber, because its number is its Index plus one;
		/// lineAdded then widens the number column for the new count.
		/// </summary>
		public ExListViewItem AddLine(object key, params string[] details)
		{
			ExListViewItem newItem = null;
			newItem = new ExListViewItem(key, details);
			newItem.ImageIndex = IconService.Instance.
								GetIconIndex("Common.PlainText", IconSize.Icon16);
			Items.Add(newItem);
			
			if (hasNumberColumn)
			{
				newItem.SetNumber();
			}
			
			lineAdded(this, new EventArgs());

			return newItem;
		}

		/// <summary>
		/// Linear search comparing each item's ID with Equals; returns the first match, or null if
		/// none matches.
		/// </summary>
		public ListViewItem GetLine(object key)
		{
			foreach (ExListViewItem item in Items)
			{
				if (item.ID.Equals(key) )
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Does nothing here; DualColorListView overrides it to stripe the rows.
		/// </summary>
		public virtual void RedrawContent()
		{
		}
		#endregion


		#region IPadContent
		protected virtual void OnTitleChanged(EventArgs e)
		{
			if (titleChanged != null)
			{
				titleChanged(this, e);
			}
		}

		protected virtual void OnIconChanged(EventArgs e)
		{
			if (iconChanged != null)
			{
				iconChanged(this, e);
			}
		}

		/// <summary>
		/// Selects the tab page holding this view.
		/// </summary>
		public void BringPadToFront()
		{
			// Acts only when the direct parent is an ExTabPage.
			Framework.Controls.ExTabControl.ExTabPage page = Parent as Framework.Controls.ExTabControl.ExTabPage;
			if (page != null)
				page.BringToTop();
		}

		public event EventHandler TitleChanged
		{
			add	   { titleChanged += value; }
			remove { titleChanged -= value; }
		}

		public event EventHandler IconChanged
		{
			add	   { iconChanged += value; }
			remove { iconChanged -= value; }
		}

		/// <summary>
		/// Adds to the delegate the constructor already hooked, so subscribers run after the
		/// columns have been rebuilt.
		/// </summary>
		public event EventHandler ColumnsNameChanged
		{
			add	   { columnsName_changed += value; }
			remove { columnsName_changed -= value; }
		}

		public event EventHandler ColumnsLengthChanged
		{
			add	   { columnsLength_changed += value; }
			remove { columnsLength_changed -= value; }
		}

		public event EventHandler LineAdded
		{
			add	   { lineAdded += value; }
			remove { lineAdded -= value; }
		}
		#endregion
	}
}
