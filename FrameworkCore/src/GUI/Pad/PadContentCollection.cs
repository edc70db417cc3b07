using System.Collections;

namespace Framework.Core.GUI.Pad
{
	/// <summary>
	/// The pad contents shown by a workbench.
	/// </summary>
	public class PadContentCollection : CollectionBase
	{
		public void Add(IPadContent pad)
		{
			List.Add(pad);
		}
	}
}
