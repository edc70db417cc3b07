using System;

namespace Framework.Core.GUI.Pad
{
	/// <summary>
	/// A <code>IPadContent</code> object contains the data loaded in a 
	/// <code>IPadContainer/TabPane</code> object.
	/// Most of time, it represents one or more pads that are located in the same
	/// position. Several pads form a workbook view. Every workbook view occupies one pad space.
	/// </summary>
	public interface IPadContent : IDisposable
	{
		/// <summary>
		/// The name of this pad content,
		/// Usually displayed in the TabPages header.
		/// </summary>
		string Title {
			// Implementations raise TitleChanged when this changes, so the tab header can refresh.
			get;
		}

		/// <summary>
		/// Mostly it will be the icon used in title
		/// </summary>
		String Icon {
			// This is a string key, not an image. Raise IconChanged whenever it changes.
			get;
		}

		void RedrawContent();

		/// <summary>
		/// Fired if the title was changed.
		/// </summary>
		event EventHandler TitleChanged;

		/// <summary>
		/// Fired if the icon was changed.
		/// </summary>
		event EventHandler IconChanged;

		/// <summary>
		/// Brings  the pad containter of this pad content in the main window.
		/// </summary>
		void BringPadToFront();
	}
}
