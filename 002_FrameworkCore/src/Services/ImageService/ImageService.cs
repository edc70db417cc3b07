namespace Framework.Core.Services.ImageService
{
	using System;
    
	/// <summary>
	/// Summary description for ImageService.
	/// </summary>
	public abstract class ImageService:IService
	{
		/// <summary>
		/// The handlers subscribed here call the same events again when raised, so raising either
		/// event from outside recurses until the stack overflows.
		/// </summary>
		public ImageService()
		{
			Initialize+= new EventHandler(OnInitialize);
			Unload+= new EventHandler(OnUnload);

		}

		//involked by Initialize Event
		public virtual void OnInitialize(object sender,EventArgs e)
		{
			if(Initialize!=null) Initialize(sender,e);
		}
		//involked by Unload Event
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
