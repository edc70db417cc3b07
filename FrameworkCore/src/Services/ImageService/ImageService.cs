namespace Framework.Core.Services.ImageService
{
	using System;
    
	/// <summary>
	/// Summary description for ImageService.
	/// </summary>
	public abstract class ImageService:IService
	{
		public ImageService()
		{
		}

		//raises the Initialize Event
		public virtual void OnInitialize(object sender,EventArgs e)
		{
			if(Initialize!=null) Initialize(sender,e);
		}
		//raises the Unload Event
		public virtual void OnUnload(object sender,EventArgs e)
		{
			if(Unload!=null)	Unload(sender,e);
		}
		public event EventHandler Initialize;
		public event EventHandler Unload;

		//Template methods.
		public abstract void InitializeService();
		public abstract void UnloadService();

	}
}
