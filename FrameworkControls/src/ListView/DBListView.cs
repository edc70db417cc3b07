/*
 * A striped list view filled from a DataTable. InitColumns picks which table columns to show and
 * in what order. RefreshData then turns each row into a line keyed by one column, so InitColumns
 * must run first, with DataSource already set.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Framework.Core.Services.MessageService;
using Framework.Core.Logger;

namespace Framework.Controls.ListView
{
	/// <summary>
	/// Summary description for DBListView.
	/// </summary>
	public class DBListView : DualColorListView
	{
		private DataTable	dataSource;
		private int[]		orders = null;

		#region Members
		private	IContainer components = null;
		#endregion

		public DBListView() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.GridLines = true;
			this.HideSelection = false;
			this.MultiSelect = false;
		}
		#endregion
		
		#region Properties
		public DataTable DataSource
		{
			get { return dataSource;  }
			set { dataSource = value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Lengths is set before ColumnNames, and each setter rebuilds the columns, so the last
		/// rebuild uses the new names; orders {2,0} shows table column 2 and then column 0. Without
		/// a data source, the lengths and orders are still stored.
		/// </summary>
		public void InitColumns(int[] orders, int[] lengths)
		{	
			this.Lengths = lengths;
			this.orders = orders;
			
			DataColumnCollection columns = null;
			if (this.dataSource!=null)
			{
				columns = this.dataSource.Columns;
				string[] columnNames = new string[orders.Length];
				for (int i=0; i<orders.Length; i++)
				{
					columnNames[i] = columns[orders[i]].ColumnName;
				}
				this.ColumnNames = columnNames;
			}
			else
			{
				MessageService.Instance.ShowError("No data source found");
			}
		}

		/// <summary>
		/// keyIndex is a table column index whose value becomes each line's key; DBNull cells show
		/// as empty text, and RedrawContent stripes the rows afterwards.
		/// </summary>
		public void RefreshData(int keyIndex)
		{
			this.Items.Clear();
			if (orders==null || orders.Length<=0)
			{
				Framework.Core.Logger.LogManager.Instance.GetLogger().Error(this, "No orders for displaying data specified");
				return;
			}
			
			foreach(DataRow row in dataSource.Rows)
			{
				string[] details = new string[orders.Length];
				for (int j=0; j<orders.Length; j++)
				{
					// The text should always not be null
					if (row[orders[j]]==System.DBNull.Value)
					{
						details[j] = string.Empty;
					}
					else
					{
						details[j] = row[orders[j]].ToString();
					}
				}
				this.AddLine(row[keyIndex], details);
			}
			base.RedrawContent();
		}
		#endregion
	}
}
