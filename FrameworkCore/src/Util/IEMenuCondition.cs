using System;

namespace Framework.Core.Util
{
	/// <summary>
	/// The values are single bits, so conditions combine with OR. Without [Flags], ToString prints
	/// combined values as numbers.
	/// </summary>
	public enum IEMenuCondition
	{
		DefaultObject = 0x01,	//The menu default enabled condition.
		Image = 0x02,			//To test if the current Object could return an image.
		Control = 0x04,			//To test if the current Object is a Control
		Form = 0x08,			//To test if the current Object is a Form
		SelectedText = 0x10,	//To test if the current object has selected textes
		Anchor  = 0x20,			//To test the current selected text corresponding to an anchor path
		OnLinkSelected = Anchor	//The current selection is a link
	};
}
