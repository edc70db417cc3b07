namespace Framework.Core.GUI.View
{
	/// <summary>
	/// The whole content shown in a workbench window, made of one or more IBaseViewContents.
	/// </summary>
	public interface IViewContent : IBaseViewContent
	{
	}
}
