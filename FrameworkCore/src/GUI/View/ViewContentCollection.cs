using System.Collections;

namespace Framework.Core.GUI.View
{
	/// <summary>
	/// The view contents shown by a workbench.
	/// </summary>
	public class ViewContentCollection : CollectionBase
	{
		public void Add(IViewContent view)
		{
			List.Add(view);
		}

		public void Remove(IViewContent view)
		{
			List.Remove(view);
		}
	}
}
