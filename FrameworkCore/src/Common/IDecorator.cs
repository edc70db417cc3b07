namespace Framework.Core.Common
{
	/// <summary>
	/// Marks a class that decorates another object; IGUIDecorator adds the GUI events.
	/// </summary>
	public interface IDecorator
	{
	}
}
