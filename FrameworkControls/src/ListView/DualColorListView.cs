/*
 * A list view that colors its rows in alternation when RedrawContent is called; it does not
 * recolor by itself as lines are added.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls.ListView
{
	/// <summary>
	/// Summary description for DualColorListView.
	/// </summary>
	public class DualColorListView : ExListView
	{
		protected Color	oddItemStyleColor  = Color.FromArgb(224,244,254);
		protected Color evenItemStyleColor = Color.Beige;

		public DualColorListView() : base()
		{
		}

		public Color OddItemBackColor
		{
			get { return oddItemStyleColor;  }
			set { oddItemStyleColor = value; }
		}

		public Color EvenItemBackColor
		{
			get { return evenItemStyleColor;  }
			set { evenItemStyleColor = value; }
		}
		
		/// <summary>
		/// Rows at indexes 0, 2, 4 (the first, third, fifth) get OddItemBackColor and the others
		/// get EvenItemBackColor; every item must be an ExListViewItem.
		/// </summary>
		public override void RedrawContent()
		{
			for(int i=0; i<Items.Count; i++)
			{
				ExListViewItem item = (ExListViewItem)Items[i];
				if(i%2 == 0)
				{
					item.BackColor = oddItemStyleColor;
				}
				else if(i%2 == 1)
				{
					item.BackColor = evenItemStyleColor;
				}
			}		
		}


	}
}
